/*
 * Groups every reusable data pool the game uses, so that a single object holds them all. One
 * instance is built for the kernel side and one for the display side, and they are reached as
 * KernalCache.Instance.DataPool and SimpleSingleton<VMCache>.Instance.DataPool. The constructor
 * passes the same kernal flag into each event-data pool. Objects taken with GetNode are stamped
 * with that flag, and their Release methods read it back to choose which of the two instances gets
 * the object again. The command pools use plain XPool instances, and most of them reset an object
 * as it is put back.
 */
namespace DRALEBEX
{
    public class KVDataPool
    {
        public AudioData.Pool AudioPool;
        public BloodEntityModel.Pool BloodPool;
        public TransCtrlModel.Pool TransPool;
        public ViewEntityModel.Pool ViewPool;
        public AttachInfo.Pool AttachPool;
        public SyncPosData.Pool SyncPosPool;
        public HurtEffectData.Pool HurtEffectPool;
        public KVAngleInfo.Pool AngleInfoPool;
        public KVBossInfo.Pool BossInfoPool;
        public KVBastionInfo.Pool BastionInfoPool;

        public KVSkillUse.Pool SkillUsePool;
        public KVSkillForceStop.Pool SkillForceStopPool;

        public KVSkillSender.Pool SkillSenderPool;

        public UpdateOldViewPosData.Pool UpdateOldViewPosDataPool;
        public ViewToKernalData.Pool ViewToKernalDataPool;
        /// <summary>
        /// The only nested pool that is built without the kernal flag, so its objects get no side
        /// stamp from this class.
        /// </summary>
        public ViewToKernalData.DataPool ViewToKernalData_DataPool;

        /// <summary>
        /// Generic pools for command and view-info objects. Seven of them get a put handler in the
        /// constructor, and the VSkillInfo and VTalentInfo pools do not.
        /// </summary>
        public XPool<CmdChangeLockType> CmdChangeLockType_Pool;
        public XPool<CmdLevelUp> CmdLevelUp_Pool;
        public XPool<CmdMove> CmdMove_Pool;
        public XPool<CmdSkillCtrl> CmdSkillCtrl_Pool;
        public XPool<CmdStop> CmdStop_Pool;
        public XPool<CmdReload> CmdReload_Pool;
        public XPool<VSkillInfo> VSkillInfo_Pool;
        public XPool<VTalentInfo> VTalentInfo_Pool;
        public XPool<CmdRotate> CmdRotate_Pool;

        //HeroUi
        public HeroUiInfo.Pool HeroUIPool;
        //隐身，藏身
        public KVHideInfo.Pool HidePool;

        //死亡
        public EntityDeadData.Pool DeadPool;

        //Maeve 路牛大招
        public MaeveCameraEffectData.Pool MaeveCameraEffectPool;

        //堡垒受击伤害
        public KVBastionHitData.Pool BastionHitPool;

        //Effect播放指定Anim
        public EffectAnimData.Pool EffectAnimPool;

        public KVExpChangedData.Pool KVExpChangedPool;

        public ShowMiniMapSkillMoveData.Pool SkillMovePool;

        public CameraShakeData.Pool CameraShakeDataPool;
        
        public ResetGameControlData.Pool ResetGameControlDataPool;

        public RandomBulletMoveData.Pool RandomBulletMoveDataPool;

        public FlashbangEffectData.Pool FlashbangEffectDataPool;

        public KVFoWRevealerInfo.Pool KVFoWRevealerInfoPool;

        public HeroInfoRecord.Pool HeroInfoRecordPool;

        /// <summary>
        /// kernal is true for the instance held by KernalCache and false for the display-side
        /// VMCache instance. Each event-data pool keeps the flag and copies it onto every node
        /// handed out by GetNode.
        /// </summary>
        public KVDataPool(bool kernal)
        {
            AudioPool = new AudioData.Pool(kernal);
            BloodPool = new BloodEntityModel.Pool(kernal);
            TransPool = new TransCtrlModel.Pool(kernal);
            ViewPool = new ViewEntityModel.Pool(kernal);
            AttachPool = new AttachInfo.Pool(kernal);
            SyncPosPool = new SyncPosData.Pool(kernal);
            HurtEffectPool = new HurtEffectData.Pool(kernal);
            HeroUIPool = new HeroUiInfo.Pool(kernal);
            HidePool = new KVHideInfo.Pool(kernal);
            AngleInfoPool = new KVAngleInfo.Pool(kernal);
            BossInfoPool = new KVBossInfo.Pool(kernal);
            BastionInfoPool = new KVBastionInfo.Pool(kernal);
            SkillUsePool = new KVSkillUse.Pool(kernal);
            SkillForceStopPool = new KVSkillForceStop.Pool(kernal);
            SkillSenderPool = new KVSkillSender.Pool(kernal);

            UpdateOldViewPosDataPool = new UpdateOldViewPosData.Pool(kernal);
            ViewToKernalDataPool = new ViewToKernalData.Pool(kernal);
            ViewToKernalData_DataPool = new ViewToKernalData.DataPool();

            // No put handler is assigned to this pool, so nothing here resets a VTalentInfo when
            // it is returned.
            VTalentInfo_Pool = new XPool<VTalentInfo>();
            CmdChangeLockType_Pool = new XPool<CmdChangeLockType>();
            // mPutHandler runs x.Reset() on each command put back, so the next Get hands out a
            // command without values left over from its last use. The same pattern repeats for the
            // six command pools that follow.
            CmdChangeLockType_Pool.mPutHandler = delegate(CmdChangeLockType x)
            {
                x.Reset();
            };

            CmdLevelUp_Pool = new XPool<CmdLevelUp>();
            CmdLevelUp_Pool.mPutHandler = delegate(CmdLevelUp x)
            {
                x.Reset();
            };

            CmdMove_Pool = new XPool<CmdMove>();
            CmdMove_Pool.mPutHandler = delegate(CmdMove x)
            {
                x.Reset();
            };

            CmdSkillCtrl_Pool = new XPool<CmdSkillCtrl>();
            CmdSkillCtrl_Pool.mPutHandler = delegate(CmdSkillCtrl x)
            {
                x.Reset();
            };
            
            CmdStop_Pool = new XPool<CmdStop>();
            CmdStop_Pool.mPutHandler = delegate(CmdStop x)
            {
                x.Reset();
            };

            CmdReload_Pool = new XPool<CmdReload>();
            CmdReload_Pool.mPutHandler = delegate(CmdReload x)
            {
                x.Reset();
            };

            CmdRotate_Pool = new XPool<CmdRotate>();
            CmdRotate_Pool.mPutHandler = delegate(CmdRotate x)
            {
                x.Reset();
            };

            // Like VTalentInfo_Pool, this pool gets no put handler here.
            VSkillInfo_Pool = new XPool<VSkillInfo>();
            // These pools come after the command pools in construction order. Order does not
            // matter, because each pool is independent and only needs the flag.
            DeadPool = new EntityDeadData.Pool(kernal);
            MaeveCameraEffectPool = new MaeveCameraEffectData.Pool(kernal);
            BastionHitPool = new KVBastionHitData.Pool(kernal);
            EffectAnimPool = new EffectAnimData.Pool(kernal);
            KVExpChangedPool = new KVExpChangedData.Pool(kernal);
            SkillMovePool = new ShowMiniMapSkillMoveData.Pool(kernal);
            CameraShakeDataPool = new CameraShakeData.Pool(kernal);
            ResetGameControlDataPool = new ResetGameControlData.Pool(kernal);
            RandomBulletMoveDataPool = new RandomBulletMoveData.Pool(kernal);
            FlashbangEffectDataPool = new FlashbangEffectData.Pool(kernal);
            KVFoWRevealerInfoPool = new KVFoWRevealerInfo.Pool(kernal);
            HeroInfoRecordPool = new HeroInfoRecord.Pool(kernal);


        }
    }
}
