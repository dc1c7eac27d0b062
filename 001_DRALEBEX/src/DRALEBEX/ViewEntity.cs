/*
 * Holds the view side of one game entity, taken from a factory and reused through pools. Setters
 * attach its Transform, GameObject, Animator, description and factory. The Create methods take
 * visual components from the shared VMCache pools, bind them to this entity and, except where told
 * not to, add them to the per-frame update list. Each frame, Update takes the active state from
 * the attached model, runs the per-frame components and, in 0.2-second steps, the lazy list.
 * OnEventRecv routes incoming event data to the component or global notifier that handles it.
 * Release gives the entity, its components and its GameObject back to their pools for reuse, while
 * Dispose tears the components down for good.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    /// <summary>
    /// View 的实体
    /// </summary>
    public sealed class ViewEntity : IDisposable, IReleaseable, IResetable
    {
        /// <summary>
        /// Entities reserved for one summon id, created together with consecutive uids.
        /// </summary>
        public class SummonList : List<ViewEntity>
        {
            public int SummonID;
            /// <summary>
            /// Example: summonID 7, count 3 and startID 100 clear the list, then make entities with
            /// uids 100, 101 and 102, register each in the shared active map under its uid and
            /// append them in that order.
            /// </summary>
            public void MakeReserved(int summonID, int count, int startID)
            {
                SummonID = summonID;
                this.Clear();
                // The factory and the active-entity map both come from the shared VMCache, so
                // reserved entities are found by uid like any other view entity.
                SummonEntityFactory factory = SimpleSingleton<VMCache>.Instance.SummonFactroy;
                XDictionary<int, ViewEntity> activeObjects = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities;
                for (int i = 0; i < count; i++)
                {
                    ViewEntity viewEntity = factory.Make();
                    int id = startID + i;
                    viewEntity.SetUid(id);
                    activeObjects.Add(id, viewEntity);
                    Add(viewEntity);
                }
            }
        }

        /// <summary>
        /// The summon lists of one entity, looked up by their SummonID.
        /// </summary>
        public class SummonMap
        {
            public List<SummonList> L = new List<SummonList>();
            /// <summary>
            /// Linear scan that returns the first list with a matching SummonID, or null when none
            /// matches.
            /// </summary>
            public SummonList this[int id]
            {
                get
                {
                    for (int i = 0, j = L.Count; i < j; i++)
                    {
                        SummonList sl = L[i];
                        if (sl.SummonID == id)
                        {
                            return sl;
                        }
                    }
                    return null;
                }
            }
            /// <summary>
            /// The returned list is empty, and the indexer finds it only after MakeReserved has set
            /// its SummonID.
            /// </summary>
            public SummonList AddList(int summonID)
            {
                SummonList result = new SummonList();
                L.Add(result);
                return result;
            }
        }


        public int Uid;
        public ViewEntity OwnerOfSummon;
        public ViewEntity.SummonMap SummonSet;
        public int EntityType;
        public bool Active; 
        /// <summary>
        /// While true, every Update copies Model.ActiveStatus into Active; Release sets it back to
        /// true for the next use.
        /// </summary>
        public bool UpdateActive = true;
        public Transform mTransform;
        public DescInfo Desc;
        public GameObject mGameObject;
        /// <summary>
        /// Pool the GameObject is returned to on Release.
        /// </summary>
        public XPool<GameObject> GObjPool;
        public Animator Anim;
        public IViewEntityFactory Factory;
        public ViewEntityModel Model;

        /// <summary>
        /// Makes Dispose run only once.
        /// </summary>
        bool mDisposed;
        public bool mReleased; //状态必须被外部知道，不能设为private

        //兼容原程序，逻辑需要在时间的线性方向上必须做到相对精确的事件点。
        //Lazy管理以0.2秒为粒度，懒加载，它们的Update不是每帧都被调用。
        float mElapsedTime = 0f;
        /// <summary>
        /// Example: with 0.15 s frames the lazy list runs on the 2nd and 3rd frames, since the
        /// leftover goes 0.30→0.10, then 0.25→0.05.
        /// </summary>
        const float LAZY_TIME = 0.2f;


        /// <summary>
        /// Components run on every Update and toggled by SetVComponentsEnabled; the lazy list below
        /// runs only on 0.2 s steps. Dispose sets both lists to null.
        /// </summary>
        public List<VComponent> mUpdateListComponents = new List<VComponent>();
        public List<VComponent> mLazyUpdateComponents = new List<VComponent>();

        #region Components
        public VisibleCtrl mVisibleCtrl;
        public VModelCtrl mModelMaterialCtrl;
        public VCarWheelCtrl mVCarWheelCtrl;
        public VNcAnimationCtrl mVNcAnimationCtrl;
        public VBossCtrl mVBossCtrl;
        public VBastionCtrl mVBastionCtrl;
        public VAudioCtrl mAudioCtrl;
        public VAIShowCtrl mAIShowCtrl;
        public VBulletMoveCtrl mVBulletMoveCtrl;
        public VParticleCtrl mParticleCtrl;
        public VTransCtrl mVTransCtrl;
        public VCameraCtrl mVCameraCtrl;
        public VHintCtrl mVHintCtrl;
        public VSkillSenderCtrl mVSkillSenderCtrl;
        public VDetailCtrl mVDetailCtrl;
        public VPowerCtrl mVPowerCtrl;
        public VAnimCtrl mVAnimCtrl;
        public VEffectCtrl mVEffectCtrl;
        public VSupplyCtrl mVSupplyCtrl;
        public VisionTargetCtrl mVisionCtrl;
        #endregion Components
        public static VMCache Cache
        {
            get { return SimpleSingleton<VMCache>.Instance; }
        }
        /// <summary>
        /// Each entity owns its pool, so the death message is reused across events.
        /// </summary>
        private XPool<DeadMsg> DeadMsgPool = new XPool<DeadMsg>();


        /// <summary>
        /// Returns null while the shared cache holds no ViewData.
        /// </summary>
        public static ViewEntity Player
        {
            get
            {
                if (SimpleSingleton<VMCache>.Instance.ViewData == null)
                    return null;
                return SimpleSingleton<VMCache>.Instance.ViewData.Player;
            }
        }

        public void SetUid(int id)
        {
            Uid = id;
        }

        public void SetOwnerOfSummon(ViewEntity ve)
        {
            OwnerOfSummon = ve;
        }

        /// <summary>
        /// Creates the map on first use; later calls return the same map.
        /// </summary>
        public ViewEntity.SummonMap CreateSummonSet()
        {
            if (SummonSet == null)
            {
                SummonSet = new ViewEntity.SummonMap();
            }
            return SummonSet;
        }

        public void SetEntityType(int type)
        {
            EntityType = type;
        }

        /// <summary>
        /// Components are toggled before the flag and the GameObject change, so disabling stops
        /// component work before the object is hidden.
        /// </summary>
        public void SetActive(bool active)
        {
            SetVComponentsEnabled(active);
            Active = active;
            if (null != mGameObject)
                mGameObject.SetActive2(Active);
        }

        /// <summary>
        /// Touches only the update list; components created with addToList false and lazy
        /// components are not enabled or disabled here.
        /// </summary>
        public void SetVComponentsEnabled(bool value)
        {
            if (mUpdateListComponents != null)
                for (int i = 0, j = mUpdateListComponents.Count; i < j; i++)
                {
                    VComponent comp = mUpdateListComponents[i];
                    comp.SetEnabled(value);
                }
        }

        public void SetTransform(Transform t)
        {
            mTransform = t;
        }

        /// <summary>
        /// Copies EntityType into the desc, so SetEntityType has to come first, and gives the desc
        /// a back-reference to this entity.
        /// </summary>
        public void SetDesc(DescInfo desc)
        {
            Desc = desc;
            desc.EntityType = EntityType;
            Desc.viewEntity = this;
        }

        public void SetGameObject(GameObject go)
        {
            mGameObject = go;
        }

        public void SetGObjPool(XPool<GameObject> pool)
        {
            GObjPool = pool;
        }

        public void SetAnim(Animator anim)
        {
            Anim = anim;
        }

        public void SetFactory(IViewEntityFactory factory)
        {
            Factory = factory;
        }

        /// <summary>
        /// Permanent teardown: every component is disposed and its field cleared, and both lists
        /// are dropped; the GameObject, pools and factory are left alone. Since the Create methods
        /// add to the lists, the entity must not be reused after this.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
                return;

            mDisposed = true;

            mVisibleCtrl = mVisibleCtrl.TryDispose();
            mModelMaterialCtrl = mModelMaterialCtrl.TryDispose();
            mVCarWheelCtrl = mVCarWheelCtrl.TryDispose();
			mVNcAnimationCtrl = mVNcAnimationCtrl.TryDispose();
            mVBossCtrl = mVBossCtrl.TryDispose();
            mVBastionCtrl = mVBastionCtrl.TryDispose();
            mAudioCtrl = mAudioCtrl.TryDispose();
            mVBulletMoveCtrl = mVBulletMoveCtrl.TryDispose();
            mAIShowCtrl = mAIShowCtrl.TryDispose();
            mParticleCtrl = mParticleCtrl.TryDispose();
            mVTransCtrl = mVTransCtrl.TryDispose();
            mVCameraCtrl = mVCameraCtrl.TryDispose();
            mVHintCtrl = mVHintCtrl.TryDispose();
            mVSkillSenderCtrl = mVSkillSenderCtrl.TryDispose();
            mVDetailCtrl = mVDetailCtrl.TryDispose();
			mVAnimCtrl = mVAnimCtrl.TryDispose();
			mVEffectCtrl = mVEffectCtrl.TryDispose();
            mVSupplyCtrl = mVSupplyCtrl.TryDispose();
            mVisionCtrl = mVisionCtrl.TryDispose();
            mVPowerCtrl = mVPowerCtrl.TryDispose();
            mUpdateListComponents = null;
            mLazyUpdateComponents = null;
        }

        /// <summary>
        /// Sends the entity back for reuse; mReleased is set first, so a second call does nothing,
        /// and without a factory nothing else is cleared.
        /// </summary>
        public void Release()
        {
            if (mReleased)
                return;

            mReleased = true;

            if (Factory == null)
                return;
            Factory.Put(this);
            Factory = null;

            Model = null;

			UpdateActive = true;

            // The lists are cleared rather than dropped, so the same list objects serve the
            // entity's next use.
            if (mUpdateListComponents != null)
                mUpdateListComponents.Clear();

            if (mLazyUpdateComponents != null)
                mLazyUpdateComponents.Clear();

            // ReleaseComponent always yields null, so each field is emptied as its component goes
            // back to its pool.
            mVAnimCtrl = ReleaseComponent(mVAnimCtrl);
            mAudioCtrl = ReleaseComponent(mAudioCtrl);
            mVTransCtrl = ReleaseComponent(mVTransCtrl);
            mVCameraCtrl = ReleaseComponent(mVCameraCtrl);
            mVDetailCtrl = ReleaseComponent(mVDetailCtrl);
            mVPowerCtrl = ReleaseComponent(mVPowerCtrl);
            mVHintCtrl = ReleaseComponent(mVHintCtrl);
            mVisibleCtrl = ReleaseComponent(mVisibleCtrl);
            mVCarWheelCtrl = ReleaseComponent(mVCarWheelCtrl);
            mParticleCtrl = ReleaseComponent(mParticleCtrl);
            mVEffectCtrl = ReleaseComponent(mVEffectCtrl);
            mVSkillSenderCtrl = ReleaseComponent(mVSkillSenderCtrl);
            mVBossCtrl = ReleaseComponent(mVBossCtrl);
            mVBastionCtrl = ReleaseComponent(mVBastionCtrl);
            mVNcAnimationCtrl = ReleaseComponent(mVNcAnimationCtrl);
            mVSupplyCtrl = ReleaseComponent(mVSupplyCtrl);
            mModelMaterialCtrl = ReleaseComponent(mModelMaterialCtrl);
            mVisionCtrl = ReleaseComponent(mVisionCtrl);
            mVBulletMoveCtrl = ReleaseComponent(mVBulletMoveCtrl);
            mAIShowCtrl = ReleaseComponent(mAIShowCtrl);

            if (mGameObject != null)
            {
                // Detached from its parent before pooling so the pooled object no longer follows
                // this entity's former hierarchy.
                mGameObject.transform.parent = null;
                // Entities of type 10 whose desc has an animated ext info, with
                // VMConfig.UseAnimEnable on, are not deactivated: they are moved by
                // SKILL_OUT_SCENE_MOVE_POSITION and their effects and ext info are switched off;
                // all others are deactivated.
                if (EntityType == 10 && Desc.ExtInfo.HasAnim && VMConfig.UseAnimEnable)
                {
                    mGameObject.transform.position += GameConfig.SKILL_OUT_SCENE_MOVE_POSITION;
                    mGameObject.SetEffect(false, false, false);
                    Desc.ExtInfo.SetEnabled(false);
                }
                else
                {
                    mGameObject.SetActive2(false);
                }
                // GObjPool has to be set whenever a GameObject is attached, because it is used
                // here without a check.
                GObjPool.Put(mGameObject);
                GObjPool = null;
            }
            mGameObject = null;

            Desc = null;
            mTransform = null;
        }

        /// <summary>
        /// Only swaps the model; unlike FlushImmidiately, no component is forced to refresh.
        /// </summary>
        public void Flush(ViewEntityModel data)
        {
            Model = data;
        }

        /// <summary>
        /// Routes each event type to the component that handles it, skipping components this entity
        /// lacks; some types go to global notifiers instead.
        /// </summary>
        public void OnEventRecv(EventData ed)
        {
            switch (ed.Type)
            {
                case E_EventDataType.AudioData:
                    if (mAudioCtrl != null)
                        mAudioCtrl.OnEventRecv(ed);
                    break;

                case E_EventDataType.BloodEntityModel:
                    if (mVDetailCtrl != null)
                        mVDetailCtrl.OnEventRecv(ed);
                    break;

                case E_EventDataType.KVSkillSender:
                    if (mVSkillSenderCtrl != null)
                        mVSkillSenderCtrl.OnEventRecv(ed);
                    break;

                case E_EventDataType.KVBossInfo:
                    if (mVBossCtrl != null)
                        mVBossCtrl.OnEventRecv(ed);
                    break;

                // Forces the transform and detail components to catch up at once instead of on
                // their next updates.
                case E_EventDataType.UpdateOldViewPosData:
                    if (mVTransCtrl != null)
                        mVTransCtrl.FlushImmediately();
                    if (mVDetailCtrl != null)
                        mVDetailCtrl.FlushImmediately();
                    break;

                case E_EventDataType.KVHideInfo:
                    if (mModelMaterialCtrl != null)
                        mModelMaterialCtrl.OnEventRecv(ed);
                    break;

                case E_EventDataType.MaeveCameraEffectData:                       
                    if (mVEffectCtrl != null)
                        mVEffectCtrl.OnReceiveMaeveEffect(ed);
                    break;
                
                // The data is copied into a pooled message, dispatched synchronously and pooled
                // again straight after, so listeners must not keep the message beyond the call.
                case E_EventDataType.EntityDeadData:
                    EntityDeadData deadData = ed as EntityDeadData;
                    DeadMsg msg = DeadMsgPool.Get();
                    msg.DeaderID = deadData.DeaderID;
                    msg.AttackerID = deadData.AttackerID;
                    msg.SkillID = deadData.SkillID;
                    msg.DeathActionTime = deadData.DeathActionTime;
                    msg.ContinueKillCount = deadData.ContinueKillCount;
                    msg.MultiplyKillCount = deadData.MultiplyKillCount;
                    msg.Shutdown = deadData.Shutdown;
                    // Needs Model to be set, since the entity's own multi-kill count is worked out
                    // from the full list of counts.
                    msg.SelfMultiKillCount = Model.GetPlayerMultiKillCount(deadData.AllMultiKillCounts);
                    PanelEvents.notifier.DispatchCmd("ENTITY_PLAYER_DEAD", msg);
                    DeadMsgPool.Put(msg);
                    break;

                case E_EventDataType.KVSkillUse:
                    E_BattleEvent.sNotifier.DispatchCmd("BATTLE_USE_SKILL", ed);
                    break;

                case E_EventDataType.KVSkillForceStop:
                    E_BattleEvent.sNotifier.DispatchCmd("BATTLE_FORCE_STOP_SKILL", ed);
                    break;

                // Sends the entity itself rather than the event data.
                case E_EventDataType.KVBastionHit:
                    E_BattleEvent.sNotifier.DispatchCmd("BASTION_HURT", this);
                    break;

                case E_EventDataType.EffectAnimData:
                    if (null != Desc && null != Desc.playEffectAnimation)
                        Desc.playEffectAnimation.PlayAnimation(ed as EffectAnimData);
                    break;
                
                case E_EventDataType.HurtEffectData:
                    // Called without a null check, so an entity that receives this event must have
                    // a detail component.
                    mVDetailCtrl.OnEventRecv(ed);
                    break;

                case E_EventDataType.ShowMiniMapSkillMove:
                    E_BattleEvent.sNotifier.DispatchCmd("SHOW_SKILL_MOVE", ed);
                    break;
                case E_EventDataType.CameraShake:
                    if (mVCameraCtrl != null)
                        mVCameraCtrl.OnEventRecv(ed);
                    break; 
                
                case E_EventDataType.ResetGameControl:
                    GameInput.Reset();
                    break;

                case E_EventDataType.RandomBulletMoveData:
                    if (mVBulletMoveCtrl != null)
                        mVBulletMoveCtrl.OnEventRecv(ed);
                    break;
                
                case E_EventDataType.FlashbangEffectData:
                    if (mVEffectCtrl != null)
                        mVEffectCtrl.OnReceiveFlashbangEffect(ed);
                    break;

                case E_EventDataType.TransCtrlData:
                    if (mVTransCtrl != null)
                        mVTransCtrl.OnEventRecv(ed);
                    break;
            }
        }

        /// <summary>
        /// Sets the model and forces ten components (anim, audio, transform, camera, detail, hint,
        /// visible, particle, bullet move and power) to refresh now; the others, such as boss,
        /// bastion and effect, are left to their own updates.
        /// </summary>
        public void FlushImmidiately(ViewEntityModel data)
        {
            Model = data;

            if (mVAnimCtrl != null)
            {
                mVAnimCtrl.FlushImmediately();
            }

            if (mAudioCtrl != null)
            {
                mAudioCtrl.FlushImmediately();
            }

            if (mVTransCtrl != null)
            {
                mVTransCtrl.FlushImmediately();
            }

            if (mVCameraCtrl != null)
            {
                mVCameraCtrl.FlushImmediately();
            }

            if (mVDetailCtrl != null)
            {
                mVDetailCtrl.FlushImmediately();
            }

            if (mVHintCtrl != null)
            {
                mVHintCtrl.FlushImmediately();
            }

            if (mVisibleCtrl != null)
            {
                mVisibleCtrl.FlushImmediately();
            }

            if (mParticleCtrl != null)
            {
                mParticleCtrl.FlushImmediately();
            }

            if (mVBulletMoveCtrl != null)
            {
                mVBulletMoveCtrl.FlushImmediately();
            }

            if (mVPowerCtrl != null)
            {
                mVPowerCtrl.FlushImmediately();
            }
        }

        /// <summary>
        /// Resets only the animation component.
        /// </summary>
        public void OnDisable()
        {
            if (mVAnimCtrl != null)
            {
                mVAnimCtrl.Reset();
            }
        }


        /// <summary>
        /// Releases the component when present and always returns null, so callers can assign the
        /// result back to the field.
        /// </summary>
        private T ReleaseComponent<T>(T component)where T:VComponent
        {
            if (component != null)
            {
                component.Release();
            }

            return null;
        }


        public void Update(float t)
        {
            // With no model attached, nothing runs, not even the active-state sync.
            if (Model == null)
                return;

            if (UpdateActive)
			{
                SetActive(Model.ActiveStatus);
			}

            // Resetting the timer while inactive makes the lazy list wait a full 0.2 s after
            // reactivation.
            if (!Active)
            {
                mElapsedTime = 0f;
                return;
            }

            mElapsedTime += t;

            List<VComponent> list = mUpdateListComponents;
            if (list != null)
            {
                for (int i = 0, j = list.Count; i < j; i++)
                {
                    list[i].Update(t);
                }
            }

            // One lazy step per frame at most: after 0.2 s is subtracted, any leftover above 0.2 s
            // is discarded.
            if (mElapsedTime >= LAZY_TIME)
            {
                mElapsedTime -= LAZY_TIME;
                // Example: a 0.5 s frame leaves 0.3 after subtraction, which exceeds 0.2, so the
                // timer resets to 0 and no backlog of lazy updates builds up.
                if (mElapsedTime > LAZY_TIME)
                    mElapsedTime = 0f;

                List<VComponent> listLazy = mLazyUpdateComponents;
                if (listLazy != null)
                {
                    for (int i = 0, j = listLazy.Count; i < j; i++)
                    {
                        // Lazy components get only this frame's delta, not the time gathered since
                        // their last run.
                        listLazy[i].Update(t);
                    }
                }
            }
        }

        #region CreateComponent

        /// <summary>
        /// Create methods take a component from its pool on first call, bind it with Init and
        /// register it; with addToList false the visibility component is neither run by Update nor
        /// toggled, yet is still released and disposed through its field.
        /// </summary>
        public VisibleCtrl CreateVisibleCtrl(bool addToList = true)
        {
            if (mVisibleCtrl == null)
            {
                mVisibleCtrl = Cache.VisibleCtrlPool.Get();
                mVisibleCtrl.Init(this);
                if(addToList)
                    mUpdateListComponents.Add(mVisibleCtrl);
            }
            return mVisibleCtrl;
        }

        /// <summary>
        /// Like every Create method here, a second call returns the existing component without
        /// adding it to the list again.
        /// </summary>
        public VModelCtrl CreateModelMaterialCtrl()
        {
            if (mModelMaterialCtrl == null)
            {
                mModelMaterialCtrl = Cache.VModelMaterialCtrlPool.Get();
                mModelMaterialCtrl.Init(this);
                mUpdateListComponents.Add(mModelMaterialCtrl);
            }
            return mModelMaterialCtrl;
        }

        public VCarWheelCtrl CreateCarWheelCtrl()
        {
            if (mVCarWheelCtrl == null)
            {
                mVCarWheelCtrl = Cache.VCarWheelCtrlPool.Get();
                mVCarWheelCtrl.Init(this);
                mUpdateListComponents.Add(mVCarWheelCtrl);
            }
            return mVCarWheelCtrl;
        }


        public VNcAnimationCtrl CreateNcAnimationCtrl()
        {
            if (mVNcAnimationCtrl == null)
            {
                mVNcAnimationCtrl = Cache.VNcAnimationCtrlPool.Get();
                mVNcAnimationCtrl.Init(this);
                mUpdateListComponents.Add(mVNcAnimationCtrl);
            }
            return mVNcAnimationCtrl;
        }

        public VBossCtrl CreateBossCtrl()
        {
            if (mVBossCtrl == null)
            {
                mVBossCtrl = Cache.VBossCtrlPool.Get();
                mVBossCtrl.Init(this);
                mUpdateListComponents.Add(mVBossCtrl);
            }
            return mVBossCtrl;
        }

        public VBastionCtrl CreateBastionCtrl()
        {
            if (mVBastionCtrl == null)
            {
                mVBastionCtrl = Cache.VBastionCtrlPool.Get();
                mVBastionCtrl.Init(this);
                mUpdateListComponents.Add(mVBastionCtrl);
            }
            return mVBastionCtrl;
        }

        public VAudioCtrl CreateAudioCtrl()
        {
            if (mAudioCtrl == null)
            {
                mAudioCtrl = Cache.VAudioCtrlPool.Get();
                mAudioCtrl.Init(this);
                mUpdateListComponents.Add(mAudioCtrl);
            }
            return mAudioCtrl;
        }

        public VBulletMoveCtrl CreateVBulletMoveCtrl()
        {
            if (mVBulletMoveCtrl == null)
            {
                mVBulletMoveCtrl = Cache.VBulletMoveCtrl.Get();
                mVBulletMoveCtrl.Init(this);
                mUpdateListComponents.Add(mVBulletMoveCtrl);
            }
            return mVBulletMoveCtrl;
        }

        public VAIShowCtrl CreateAIShowCtrl()
        {
            if (mAIShowCtrl == null)
            {
                mAIShowCtrl = Cache.VAIShowCtrlPool.Get();
                mAIShowCtrl.Init(this);
                mUpdateListComponents.Add(mAIShowCtrl);
            }
            return mAIShowCtrl;
        }

        public VParticleCtrl CreateParticleCtrl()
        {
            if (mParticleCtrl == null)
            {
                mParticleCtrl = Cache.VParticleCtrlPool.Get();
                mParticleCtrl.Init(this);
                mUpdateListComponents.Add(mParticleCtrl);
            }
            return mParticleCtrl;
        }

        public VTransCtrl CreateVTransCtrl()
        {
            if (mVTransCtrl == null)
            {
                mVTransCtrl = Cache.VTransCtrlPool.Get();
                mVTransCtrl.Init(this);
                mUpdateListComponents.Add(mVTransCtrl);
            }
            return mVTransCtrl;
        }

        public VCameraCtrl CreateVCameraCtrl()
        {
            if (mVCameraCtrl == null)
            {
                mVCameraCtrl = Cache.VCameraCtrlPool.Get();
                mVCameraCtrl.Init(this);
                mUpdateListComponents.Add(mVCameraCtrl);
            }
            return mVCameraCtrl;
        }

        public VHintCtrl CreateVHintCtrl()
        {
            if (mVHintCtrl == null)
            {
                mVHintCtrl = Cache.VHintCtrlPool.Get();
                mVHintCtrl.Init(this);
                mUpdateListComponents.Add(mVHintCtrl);
            }
            return mVHintCtrl;
        }

        public VSkillSenderCtrl CreateVSkillSenderCtrl()
        {
            if (mVSkillSenderCtrl == null)
            {
                mVSkillSenderCtrl = Cache.VSkillSenderCtrlPool.Get();
                mVSkillSenderCtrl.Init(this);
                mUpdateListComponents.Add(mVSkillSenderCtrl);
            }
            return mVSkillSenderCtrl;
        }

        public VDetailCtrl CreateVDetailCtrl()
        {
            if (mVDetailCtrl == null)
            {
                mVDetailCtrl = Cache.VDetailCtrlPool.Get();
                mVDetailCtrl.Init(this);
                mUpdateListComponents.Add(mVDetailCtrl);
            }
            return mVDetailCtrl;
        }

        public VPowerCtrl CreateVPowerCtrl()
        {
            if (mVPowerCtrl == null)
            {
                mVPowerCtrl = Cache.VPowerCtrlPool.Get();
                mVPowerCtrl.Init(this);
                mUpdateListComponents.Add(mVPowerCtrl);
            }
            return mVPowerCtrl;
        }

        public VAnimCtrl CreateVAmimCtrl()
        {
            if (mVAnimCtrl == null)
            {
                mVAnimCtrl = Cache.VAmimCtrlPool.Get();
                mVAnimCtrl.Init(this);
                mUpdateListComponents.Add(mVAnimCtrl);
            }
            return mVAnimCtrl;
        }

		public VEffectCtrl CreateVEffectCtrl()
		{
			if (mVEffectCtrl == null)
			{
				mVEffectCtrl = Cache.VEffectCtrlPool.Get();
				mVEffectCtrl.Init(this);
				mUpdateListComponents.Add(mVEffectCtrl);
			}
			return mVEffectCtrl;
		}
        public VSupplyCtrl CreateVSupplyCtrl()
        {
			if (mVSupplyCtrl == null)
			{
                mVSupplyCtrl = Cache.VSupplyCtrlPool.Get();
                mVSupplyCtrl.Init(this);
                mUpdateListComponents.Add(mVSupplyCtrl);
			}
            return mVSupplyCtrl;
        }

        public VisionTargetCtrl CreateVisionCtrl()
        {
            if (mVisionCtrl == null)
            {
                mVisionCtrl = Cache.VisionCtrlPool.Get();
                mVisionCtrl.Init(this);
                mUpdateListComponents.Add(mVisionCtrl);
            }
            return mVisionCtrl;
        }
        #endregion CreateComponent

        /// <summary>
        /// The model material component is used without a check, so it must exist; the audio
        /// component is reset, returned to its pool and cleared, so a later CreateAudioCtrl takes a
        /// fresh one.
        /// </summary>
        public void Reset()
        {
            mModelMaterialCtrl.Reset();
            if (mAudioCtrl != null)
            {
                mAudioCtrl.Reset();
                mAudioCtrl.Release();
                mAudioCtrl = null;
            }
        }

    }
}
