/*
 * Holds per-battle view state as a singleton: entity factories, component pools, event pipes,
 * scene and camera references, lookups into hero and skill tables, and a name-keyed GameObject
 * pool. SetUp builds the factories, pools and GameViewData for one match and stores the two event
 * pipes it is given. CleanUp first runs every still-live handler registered through
 * SetAutoCleanup, then disposes most of those members and finishes with the TimeStepper and the
 * DescInfo map. GetFromPool and PutToPool find their pool through the object name, which
 * GetFromPool sets to the resource key. VMChecker compares the current thread with the kernel
 * thread id in DEBUG builds.
 */
using System;
using System.Collections.Generic;
using PBGame;
using proto;
using TBLX = TBL.X_Skill;
using UnityEngine;
using TBL.X_SkillResConfig;

namespace DRALEBEX
{
    /// <summary>
    /// view模块的缓存
    /// </summary>
    public class VMCache : SimpleSingleton<VMCache>
    {
        /// <summary>
        /// Cache that only GetEffectTime reads and fills. Keys are the full effect paths as passed
        /// in, so a path and its "_h" variant each get their own entry even though both resolve to
        /// the same table row.
        /// </summary>
        private Dictionary<string, float> mEffectPath2Time = new Dictionary<string, float>();
        private Dictionary<string, float> EffectPath2Time;
        public Vector3 mCameraOffset = Vector3.zero;
        public VCameraCtrl mCamCtrl;
        public LifeBar mPlayerLifeBar;
        //在指定操控时间内没有按键输入的话，就会弹出回合制提示
        public float StopOperate_ReminderTime;
        //当剩余操控时间等于指定值，就会弹出回合倒计时
        public float StopOperate_TipsTime;

        public Vector3 CameraPos;
        public GameViewData ViewData;
        public VGameScene CurScene;

        #region Pool
        /// <summary>
        /// Except for the two readonly audio pools, each pool in this region stays null until SetUp
        /// creates it, and CleanUp reassigns it with the result of TryDispose.
        /// </summary>
        public XPool<VAnimCtrl> VAmimCtrlPool;
        public XPool<VTransCtrl> VTransCtrlPool;
        public XPool<VAudioCtrl> VAudioCtrlPool;
        /// <summary>
        /// These two audio pools are readonly and built along with the instance, so neither SetUp
        /// nor CleanUp replaces them.
        /// </summary>
        public readonly XPool<MAudio> audioPool = new XPool<MAudio>();
        public readonly XPool<MAudioObject> AudioObjectPool = new XPool<MAudioObject>();
        public XPool<VCameraCtrl> VCameraCtrlPool;
        public XPool<VDetailCtrl> VDetailCtrlPool;
        public XPool<VHintCtrl> VHintCtrlPool;
        public XPool<VisibleCtrl> VisibleCtrlPool;
        public XPool<VCarWheelCtrl> VCarWheelCtrlPool;
        public XPool<VNcAnimationCtrl> VNcAnimationCtrlPool;
        public XPool<VBossCtrl> VBossCtrlPool;
        public XPool<VBastionCtrl> VBastionCtrlPool;
        public XPool<VModelCtrl> VModelMaterialCtrlPool;
        public XPool<VSkillSenderCtrl> VSkillSenderCtrlPool;
        public XPool<VEffectCtrl> VEffectCtrlPool;
        public XPool<VParticleCtrl> VParticleCtrlPool;
        public XPool<VBuffCtrl> VBuffCtrlPool;
        public XPool<VSupplyCtrl> VSupplyCtrlPool;
        public XPool<VisionTargetCtrl> VisionCtrlPool;
        public XPool<VAIShowCtrl> VAIShowCtrlPool;
        public XPool<VBulletMoveCtrl> VBulletMoveCtrl;
        public XPool<VPowerCtrl> VPowerCtrlPool;
        public EffectMovementTool.Pool EffectMovementTool_Pool;
        #endregion

        #region EntityFactory
        /// <summary>
        /// SetUp creates every factory here. CleanUp disposes the first ten. StoneFactory and
        /// PowerPackFactory are only replaced by the next SetUp.
        /// </summary>
        public HeroEntityFactory HeroFactory;
        public PlayerEntityFactory PlayerFactory;
        public SkillEntityFactory SkillFactory;
        public CarEntityFactory CarFactory;
        public BossEntityFactory BossFactory;
        public CastleEntityFactory CastleFactory;
        public SupplyDepotEntityFactory SupplyDepotFactory;
        public PowerPointEntityFactory PowerPointFactory;
        public SummonEntityFactory SummonFactroy;
        public BuffEntityFactory BuffFactory;
        public GemStoneFactory StoneFactory;
        public PowerPackFactory PowerPackFactory;
        #endregion
        #region DataPool
        public KVDataPool DataPool;
        #endregion

        public AsyncEventPipe_Frame AsyncEventPipe;
        public AsyncEventPipe EventPipeToKernal;

        /// <summary>
        /// Maps a resource name to its GameObject pool. It is supplied through SetResname2ObjPool,
        /// not by SetUp, and GetFromPool needs it set before its first use.
        /// </summary>
        public XDictionary<string, XPool<GameObject>> Resname2ObjPool;

        /// <summary>
        /// Weak references to handlers registered by SetAutoCleanup. Because they are weak,
        /// registering a handler does not keep it alive. CleanUp drops entries whose target has
        /// been collected.
        /// </summary>
        private readonly List<System.WeakReference> sCleanUpItemsWR = new List<System.WeakReference>();

        /// <summary>
        /// Returns a cached play time for an effect path. On a miss it looks up the last path
        /// segment in the skill resource config. With the high/low switch on, a trailing "_h" is
        /// stripped first, so "fx/hit_h" and "fx/hit" share one entry. An unknown name yields 0.1 and
        /// is not cached, so it is looked up again on every call.
        /// </summary>
        public float GetEffectTime(string effectPath)
        {
            // 0.1 is both the starting value and the result for names the config lacks. On a miss
            // TryGetValue overwrites it, which is why it is set again below.
            float time = 0.1f;
            if (!mEffectPath2Time.TryGetValue(effectPath, out time))
            {
                time = 0.1f;
                var res = StringExt.SubStrAt(effectPath, "/");
                if (GameConfig.OpenHighLowRes && res.EndsWith("_h"))
                {
                    res = StringExt.BeforeAt(res, "_h");
                }
                var effectRes = TBL.X_SkillResConfig.Data.map;
                if (effectRes.ContainsKey(res))
                {
                    time = effectRes[res].during;
                    // Only names found in the table are cached. A second call with the same path
                    // returns this value without reading the table.
                    mEffectPath2Time.Add(effectPath, time);
                }
            }
            return time;
        }

        /// <summary>
        /// Treats uid as a position in VecRecord when it is below the record count, and otherwise
        /// looks in OtherRecords. With 10 records, uid 3 returns VecRecord[3], while uid 100
        /// returns the OtherRecords entry or null. Returns null whenever VMConfig.HeroInfo is null,
        /// for example after VMConfig.Reset.
        /// </summary>
        public MatchHeroInfo.Record GetMatchHeroInfoByUid(int uid)
        {
            if (VMConfig.HeroInfo == null)
            {
                return null;
            }
            List<MatchHeroInfo.Record> VecRecord = VMConfig.HeroInfo.VecRecord;
            if (VecRecord.Count > uid)
                return VecRecord[uid];
            return VMConfig.HeroInfo.GetOtherRecord(uid);
        }

        public uint GetHeroSkinIdByUid(int uid)
        {
            var r = GetMatchHeroInfoByUid(uid);
            if (r != null)
            {
                if (r.BattleInfo != null)
                {
                    // Only the last two decimal digits of the skin id are kept: 10203 gives 3, and
                    // 10200 gives 0, which is mapped to 1 below.
                    uint value = r.BattleInfo.skin_id % 100;
                    return value == 0 ? 1u : value;
                }
            }
            return 1u; // 默认皮肤 id 后两位为01
        }

        /// <summary>
        /// 读取英雄技能
        /// </summary>
        public List<TBL.X_Skill.Data.Values> ReadSkillConfigByHeroID(int heroId)
        {
            // Keeps the order of the hero's skill array and skips zero entries and ids missing
            // from the skill table. An unknown hero yields an empty list, not null.
            TBL.X_Hero.Data.Values x_hero;
            var vecSkill = new List<TBL.X_Skill.Data.Values>();
            if (TBL.X_Hero.Data.map.TryGetValue(heroId, out x_hero))
            {
                var skills = x_hero.skill;
                int count = skills.Length;
                for (int i = 0; i < count; i++)
                {
                    int skillId = skills[i];
                    if (skillId == 0)
                        continue;
                    TBL.X_Skill.Data.Values x_skill;
                    if (TBL.X_Skill.Data.map.TryGetValue(skillId, out x_skill))
                    {
                        vecSkill.Add(x_skill);
                    }
                }
            }
            return vecSkill;
        }

        /// <summary>
        /// 加入自动清理的组件，一般用于Ctrl管理类
        /// 注意：这些组件需要自行实现CleanUp，所有非托管的东西都需要释放掉，否则会影响内存
        /// </summary>
        public void SetAutoCleanup(ICleanUpHandler handle)
        {
            // Takes a WeakReference to the handler from a shared pool; CleanUp returns it to that
            // pool once the handler has been collected. Registering the same handler twice adds
            // two entries, so its CleanUp then runs twice per pass.
            var wr = WeakRefferencePool.Get(handle);
            sCleanUpItemsWR.Add(wr);
        }

        public void SetCurScene(VGameScene scene)
        {
            CurScene = scene;
        }

        public void SetResname2ObjPool(XDictionary<string, XPool<GameObject>> map)
        {
            Resname2ObjPool = map;
        }

        public GameObject GetFromPool(string res)
        {
            // Renaming the pooled object to its resource key is what lets PutToPool find the pool
            // again from go.name. An unknown key returns null and takes no object.
            XPool<GameObject> pool = null;
            if (Resname2ObjPool.TryGetValue(res, out pool))
            {
                var go = pool.Get();
                go.name = res;
                return go;
            }
            return null;
        }
        public void PutToPool(GameObject go, bool bNeedActive = false)
        {
            // An object whose name matches no pool, including one renamed after GetFromPool, is
            // left as it is: it is neither deactivated nor pooled.
            if (go == null || Resname2ObjPool == null) { return; }

            XPool<GameObject> pool = null;
            if (Resname2ObjPool.TryGetValue(go.name, out pool))
            {
                var vinfo = DescInfo.GetDescInfo(go);
                if (null != vinfo)
                {
                    // Scale is restored before pooling so that the next GetFromPool caller gets
                    // the original size. Objects without DescInfo fall back to unit scale.
                    go.transform.localScale = vinfo.GetOriginalScale();
                }
                else
                {
                    go.transform.localScale = Vector3.one;
                }
                // With bNeedActive true, the object goes back into the pool still active.
                if (!bNeedActive)
                {
                    go.SetActive2(false);
                }
                pool.Put(go);
            }
        }

        public void CreateMapInfoV()
        {
            // Both helpers are built once and kept. The map name is read only when mMapInfoV is
            // null, so later calls do not rebuild it for another map unless that field is set back
            // to null.
            if (mMapInfoV == null)
            {
                var mapName = DataManager.Instance.GlobalData.MapName;
                mMapInfoV = MapInfoV.Create(mapName);
            }
            if (mIndicatorAdaptive == null)
            {
                mIndicatorAdaptive = new IndicatorAdaptive();
            }
        }
      

        public MapInfoV mMapInfoV;
        public IndicatorAdaptive mIndicatorAdaptive;
        public VTimeStepper TimeStepper;
        public bool KernalPaused = false;

        public void SetTimeStepper(VTimeStepper val)
        {
            this.TimeStepper = val;
        }

        public void CleanUp()
        {
            // Handlers run before anything is disposed, so when their CleanUp runs, the factories,
            // pools and pipes of this cache are still in place.
            if (null != sCleanUpItemsWR)
            {
                // Indices of collected entries are gathered during the pass and removed
                // afterwards, because removing inside the forward loop would shift the entries
                // still to be visited.
                List<int> remove = null;
                for (int i = 0, icnt = sCleanUpItemsWR.Count; i < icnt; i++)
                {
                    var item = sCleanUpItemsWR[i];
                    var obj = item.Target;
                    if (obj == null)
                    {
                        if (null == remove)
                        {
                            remove = new List<int>();
                        }
                        remove.Add(i);
                        // The weak reference goes back to its pool here, before the RemoveAt below
                        // takes it out of the list.
                        WeakRefferencePool.Put(item);
                    }
                    else
                    {
                        var cu = obj as ICleanUpHandler;
                        if (cu != null)
                        {
                            // Live handlers stay registered, so every later CleanUp calls them
                            // again for as long as they remain reachable.
                            cu.CleanUp();
                        }
                    }
                }
                if (null != remove)
                {
                    // Removing from the highest index down keeps the lower stored indices valid.
                    // With entries 1 and 4 dead, removing 4 first leaves index 1 still pointing at
                    // the right element.
                    for (int i = remove.Count - 1; i >= 0; --i)
                    {
                        int index = remove[i];
                        sCleanUpItemsWR.RemoveAt(index);
                    }
                }
            }

            ViewData = ViewData.TryDispose();
            // Entity |xxxFactory|
            DataPool = DataPool.TryDispose();
            #region PreRebderTime
            EffectPath2Time = EffectPath2Time.TryDispose();
            #endregion
            // The two pipes passed into SetUp are disposed here as well, so the cache treats them
            // as its own once they are handed over.
            AsyncEventPipe = AsyncEventPipe.TryDispose();
            EventPipeToKernal = EventPipeToKernal.TryDispose();
            HeroFactory = HeroFactory.TryDispose();
            PlayerFactory = PlayerFactory.TryDispose();
            SkillFactory = SkillFactory.TryDispose();
            CarFactory = CarFactory.TryDispose();
            BossFactory = BossFactory.TryDispose();
            CastleFactory = CastleFactory.TryDispose();
            SupplyDepotFactory = SupplyDepotFactory.TryDispose();
            PowerPointFactory = PowerPointFactory.TryDispose();
            SummonFactroy = SummonFactroy.TryDispose();
            BuffFactory = BuffFactory.TryDispose();

            // pool
            VAmimCtrlPool = VAmimCtrlPool.TryDispose();
            VTransCtrlPool = VTransCtrlPool.TryDispose();
            VAudioCtrlPool = VAudioCtrlPool.TryDispose();
            VCameraCtrlPool = VCameraCtrlPool.TryDispose();
            VDetailCtrlPool = VDetailCtrlPool.TryDispose();
            VHintCtrlPool = VHintCtrlPool.TryDispose();
            VisibleCtrlPool = VisibleCtrlPool.TryDispose();
            VCarWheelCtrlPool = VCarWheelCtrlPool.TryDispose();
            VNcAnimationCtrlPool = VNcAnimationCtrlPool.TryDispose();
            VModelMaterialCtrlPool = VModelMaterialCtrlPool.TryDispose();
            VBossCtrlPool = VBossCtrlPool.TryDispose();
            VBastionCtrlPool = VBastionCtrlPool.TryDispose();
            VSkillSenderCtrlPool = VSkillSenderCtrlPool.TryDispose();
            VEffectCtrlPool = VEffectCtrlPool.TryDispose();
            VParticleCtrlPool = VParticleCtrlPool.TryDispose();
            VBuffCtrlPool = VBuffCtrlPool.TryDispose();
            VSupplyCtrlPool = VSupplyCtrlPool.TryDispose();
            VisionCtrlPool = VisionCtrlPool.TryDispose();
            VAIShowCtrlPool = VAIShowCtrlPool.TryDispose();
            VBulletMoveCtrl = VBulletMoveCtrl.TryDispose();
            // CurScene is set by SetCurScene rather than SetUp, yet it is disposed in this same
            // pass.
            CurScene = CurScene.TryDispose();
            VPowerCtrlPool = VPowerCtrlPool.TryDispose();
            EffectMovementTool_Pool = EffectMovementTool_Pool.TryDispose();


            // go pool
            if (Resname2ObjPool != null)
            {
                Resname2ObjPool = Resname2ObjPool.TryDispose();
            }


            CleanInstance();
            TimeStepper = TimeStepper.TryDispose();

            DescInfo.CleanUpMap();
        }

        public void SetUp(int mpvp_game_sid, AsyncEventPipe_Frame aep, AsyncEventPipe aep2)
        {
            // Everything built here belongs to one match: the game sid goes into GameViewData, and
            // the two pipes are stored as given and later disposed by CleanUp.
            ViewData = new GameViewData(mpvp_game_sid);
            DataPool = new KVDataPool(false);
            EffectPath2Time = new Dictionary<string, float>();
            AsyncEventPipe = aep;
            EventPipeToKernal = aep2;
            // Entity |xxxFactory|
            HeroFactory = new HeroEntityFactory();
            PlayerFactory = new PlayerEntityFactory();
            SkillFactory = new SkillEntityFactory();
            CarFactory = new CarEntityFactory();
            BossFactory = new BossEntityFactory();
            CastleFactory = new CastleEntityFactory();
            SupplyDepotFactory = new SupplyDepotEntityFactory();
            PowerPointFactory = new PowerPointEntityFactory();
            SummonFactroy = new SummonEntityFactory();
            BuffFactory = new BuffEntityFactory();
            StoneFactory = new GemStoneFactory();
            PowerPackFactory = new PowerPackFactory();
            // pool
            VAmimCtrlPool = new XPool<VAnimCtrl>();
            VTransCtrlPool = new XPool<VTransCtrl>();
            VAudioCtrlPool = new XPool<VAudioCtrl>();
            VCameraCtrlPool = new XPool<VCameraCtrl>();
            VDetailCtrlPool = new XPool<VDetailCtrl>();
            VPowerCtrlPool = new XPool<VPowerCtrl>();
            VHintCtrlPool = new XPool<VHintCtrl>();
            VisibleCtrlPool = new XPool<VisibleCtrl>();
            VNcAnimationCtrlPool = new XPool<VNcAnimationCtrl>();
            VCarWheelCtrlPool = new XPool<VCarWheelCtrl>();
            VModelMaterialCtrlPool = new XPool<VModelCtrl>();
            VBossCtrlPool = new XPool<VBossCtrl>();
            VBastionCtrlPool = new XPool<VBastionCtrl>();
            VSkillSenderCtrlPool = new XPool<VSkillSenderCtrl>();
            VEffectCtrlPool = new XPool<VEffectCtrl>();
            VParticleCtrlPool = new XPool<VParticleCtrl>();
            VBuffCtrlPool = new XPool<VBuffCtrl>();
            VSupplyCtrlPool = new XPool<VSupplyCtrl>();
            VisionCtrlPool = new XPool<VisionTargetCtrl>();
            VAIShowCtrlPool = new XPool<VAIShowCtrl>();
            VBulletMoveCtrl = new XPool<VBulletMoveCtrl>();
            EffectMovementTool_Pool = new EffectMovementTool.Pool();
            VDrawLineImpl vd = VDrawLineImpl.Current;
        }

        public ViewEntity GetPlayer()
        {
            // Returns null whenever ViewData is null, for example before SetUp.
            return ViewData != null ? ViewData.Player : null;
        }


        KStringSplitManager mSplitManager;
        public KStringSplitManager SplitManager
        {
            get
            {
                // Created on first access and then kept; CleanUp does not reset it.
                if (mSplitManager == null)
                    mSplitManager = new KStringSplitManager();
                return mSplitManager;
            }
        }


        /// <summary>
        /// 设置battle逻辑暂停,协议到来时取消暂停
        /// </summary>
        /// <param name="val"></param>
        public void SetKernalPaused(bool val)
        {
            KernalPaused = val;
        }

    }


    /// <summary>
    /// main view checker
    /// </summary>
   public static class VMChecker
    {
        /// <summary>
        /// 检查代码是否在 kernal 线程执行
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void MakeSureKernal()
        {
            // Compares the recorded kernel thread id with the caller's managed thread id. The
            // Conditional attribute removes calls to this method from builds where DEBUG is not
            // defined.
            if (VMConfig.KernalThreadID != System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
            }
        }

        /// <summary>
        /// 确保代码在允许在主线程执行
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void MakeSureView()
        {
            // The reverse of MakeSureKernal: here a match means the caller is running on the
            // kernel thread.
            if (VMConfig.KernalThreadID == System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
                
            }
        }
    }
}
