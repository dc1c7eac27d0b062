/*
 * Game-logic entity that owns a KernalEntityModel and a set of optional components. Each component
 * is built on demand by a Create method that returns the existing one if present, so for KAI and
 * KDead the first factory called fixes the subclass. Entities attach to one another through
 * AttachData, AttachData2 and a parent link, and each parent lists its children's IDs in Children.
 * OnUpdate steps the model first, then the traced transform copy, movement, animation, AI, hero
 * birth and fog reveal. Reset clears links, callbacks and component state for reuse while keeping
 * the components; Dispose tears them down once and stops further updates.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{


    public sealed class KernalEntity : IDisposable, IResetable, IUpdateItemLogic
    {
        // for attach
        public AttachInfo AttachData = null;
        /// <summary>
        /// Second attach slot, filled by the two-entity AttachTo and by AttachTo2. DisAttach and
        /// Reset release it to the pool and null it, whereas AttachData is only reset and kept.
        /// </summary>
        public AttachInfo AttachData2 = null;
        public KernalEntity AttachParent = null;  // who attaches me.
        /// <summary>
        /// Holds IDs, not references; Reset resolves them through the entity manager to unlink each
        /// child.
        /// </summary>
        public List<int> Children = null;   // the entities attach to me.
        /// <summary>
        /// When set, OnUpdate copies it into Transform each frame, after the model update and
        /// before movement.
        /// </summary>
        public KLogicTransform TraceTransform;

        /// <summary>
        /// Weak link to the owning entity, which GetParentEntityOrSelf consults for SUMMON
        /// entities.
        /// </summary>
        public WeakRef<KernalEntity> ParentEntity = new WeakRef<KernalEntity>(null);

        /// <summary>
        /// Called by BearDamage with each hit's value and source, after the running total is
        /// updated. Reset and Dispose clear it.
        /// </summary>
        public Action<int, KernalEntity> BearDamageCallBack = null;
        public bool UseGrassCheck = false;

        /// <summary>
        /// One of the E_KernalEntityType codes. CanBeAttacked and CheckIsActiveEntity branch on it,
        /// and Dispose sets it back to INVALID.
        /// </summary>
        public byte EntityType = E_KernalEntityType.INVALID;
        public FastNotifier KNotifier;
        public KernalEntityModel Model;
        public KLogicTransform Transform;
        public KMoveComponent KMove;
        public KDisplayComponent KDisplay;
        public KAnimComponent KAnim;
        public KNetworkComponent KNetwork;
        public KAIComponent KAI;
        public KBastionHitLogic KBastionHit;
        public KHeroBornComponent KHeroBorn;
        public KBornExtraComponent KBornExtra;
        public KBaseDeadComponent KDead;
        public KFogOfWarRevealComponent KFoWRevealComponent;
        public KSkillCmdQueueComponent KCmdQueue;

        /// <summary>
        /// Set by the first Dispose. After that, further Dispose calls return at once and OnUpdate
        /// does no work.
        /// </summary>
        private bool mDisposed = false;

        /// <summary>
        /// The model exists from construction, and AttachData is created with new here. As a
        /// result, the pooled branches in CreateAttachData and the AttachTo overloads run only
        /// after AttachData has been cleared.
        /// </summary>
        public KernalEntity()
        {
            CreateModel();
            Children = null;
            AttachData = new AttachInfo();
        }

        public AttachInfo CreateAttachData()
        {
            if (AttachData == null)
            {
                AttachData = AttachData = KernalCache.Instance.DataPool.AttachPool.GetNode();
            }
            return AttachData;
        }

        /// <summary>
        /// Records the attach point, target ID, offset and attach type in the first slot; Angle
        /// keeps whatever it held. With setAttachParent, the target also gets this entity's ID in
        /// its Children, through SetAttachParent.
        /// </summary>
        public void AttachTo(KernalEntity entity, LFixed x, LFixed y, LFixed z, byte attachPoint, byte attachType, bool setAttachParent = true)
        {
            if (AttachData == null)
            {
                AttachData = KernalCache.Instance.DataPool.AttachPool.GetNode();
            }
            AttachData.SetAttachID(attachPoint);
            AttachData.SetAttachEntityID(entity.Model.ID);
            AttachData.SetPos(x, y, z);
            AttachData.SetAttachType(attachType);
            if (setAttachParent)
            {
                SetAttachParent(entity, true);
            }
        }

        /// <summary>
        /// Works like the coordinate overload, but also stores the rotation angle, truncated to a
        /// short.
        /// </summary>
        public void AttachTo(KernalEntity entity, Vec3 pos, Rot rot, byte attachPoint, byte attachType, bool setAttachParent = true)
        {
            if (AttachData == null)
            {
                AttachData = KernalCache.Instance.DataPool.AttachPool.GetNode();
            }
            AttachData.SetAttachID(attachPoint);
            AttachData.SetAttachEntityID(entity.Model.ID);
            AttachData.SetPos(pos);
            AttachData.Angle = (short)rot.Angle;
            AttachData.SetAttachType(attachType);
            if (setAttachParent)
            {
                SetAttachParent(entity, true);
            }
        }

        /// <summary>
        /// Fills both slots with zero offset, zero angle and ATTACH_TO_PARENT; a null entity resets
        /// its slot instead. The parent link follows entity1 only, so a null entity1 with
        /// setAttachParent detaches the entity from any current parent.
        /// </summary>
        public void AttachTo(KernalEntity entity1, byte attachPoint1, KernalEntity entity2, byte attachPoint2, bool setAttachParent = true)
        {
            if (AttachData == null)
            {
                AttachData = KernalCache.Instance.DataPool.AttachPool.GetNode();
            }
            if (entity1 != null)
            {
                AttachData.SetAttachID(attachPoint1);
                AttachData.SetAttachEntityID(entity1.Model.ID);
                AttachData.SetPos(Vec3.zero);
                AttachData.Angle = 0;
                AttachData.SetAttachType(AttachInfo.ATTACH_TO_PARENT);
            }
            else
            {
                AttachData.Reset();
            }

			if (AttachData2 == null)
            {
                AttachData2 = KernalCache.Instance.DataPool.AttachPool.GetNode();
            }
			if (entity2 != null)
            {
                AttachData2.SetAttachID(attachPoint2);
                AttachData2.SetAttachEntityID(entity2.Model.ID);
                AttachData2.SetPos(Vec3.zero);
                AttachData2.Angle = 0;
                AttachData2.SetAttachType(AttachInfo.ATTACH_TO_PARENT);
            }
            else
            {
                AttachData2.Reset();
            }

			if (setAttachParent)
            {
                SetAttachParent(entity1, true);
            }
        }

		/// <summary>
		/// Sets only the second slot and leaves the parent link and every Children list unchanged.
		/// entity2 must not be null.
		/// </summary>
		public void AttachTo2(KernalEntity entity2, byte attachPoint2)
		{
			if (AttachData2 == null)
			{
				AttachData2 = KernalCache.Instance.DataPool.AttachPool.GetNode();
			}

			AttachData2.SetAttachID(attachPoint2);
			AttachData2.SetAttachEntityID(entity2.Model.ID);
			AttachData2.SetPos(Vec3.zero);
			AttachData2.Angle = 0;
			AttachData2.SetAttachType(AttachInfo.ATTACH_TO_PARENT);
		}

        /// <summary>
        /// Keeps the first slot object for reuse but returns the second to the pool, then removes
        /// this entity from its parent's Children.
        /// </summary>
        public void DisAttach()
        {
            if (AttachData != null)
            {
                AttachData.Reset();
            }

            if (AttachData2 != null)
            {
                AttachData2.Release();
                AttachData2 = null;
            }
            SetAttachParent(null);
        }

        /// <summary>
        /// Returns early when the parent is unchanged, so reattaching to the same parent does not
        /// add its ID to Children twice. Passing RemoveChild as false is for callers that are
        /// iterating the old parent's Children themselves, as Reset does; removing from the list
        /// mid-loop would shift the remaining IDs.
        /// </summary>
        public void SetAttachParent(KernalEntity entity, bool RemoveChild = true)
        {
            if (AttachParent == entity)
            {
                return;
            }

            if (AttachParent != null && RemoveChild)
            {
                AttachParent.RemoveChild(this);
            }

            AttachParent = entity;
            if (AttachParent != null)
            {
                AttachParent.AddChild(this);
            }
        }

        /// <summary>
        /// Adds the ID without checking for duplicates; SetAttachParent's same-parent check is what
        /// keeps repeats out.
        /// </summary>
        public void AddChild(KernalEntity child)
        {
            if (Children == null)
            {
                Children = new List<int>();
            }
      
            Children.Add(child.Model.ID);
        }

        /// <summary>
        /// Removes the first occurrence of the child's ID. An absent ID or a null list is ignored.
        /// </summary>
        public void RemoveChild(KernalEntity child)
        {
            if (Children != null)
            {
                if (!Children.Remove(child.Model.ID))
                {
                    // no log                    
                }
            }
        }

        public void SetTraceTarget(KLogicTransform TraceTransform)
        {
            this.TraceTransform = TraceTransform;
        }

        public KernalEntity GetParentEntity()
        {
            return ParentEntity;
        }

        /// <summary>
        /// Only SUMMON entities resolve to their owner, falling back to themselves when the weak
        /// link yields null. Every other type returns itself.
        /// </summary>
        public KernalEntity GetParentEntityOrSelf()
        {

            if (EntityType == E_KernalEntityType.SUMMON)
            {
                KernalEntity res = GetParentEntity();
                return res == null ? this : res;
            }
            return this;
        }

        public void SetParentEntity(KernalEntity parent)
        {
            ParentEntity.Target = parent;
        }

        // 用于标识客户端登录时同步地图数据情况，必须与英雄一致
        public int DistinguishSign
        {
            get;
            private set;
        }

        /// <summary>
        /// This is the only writer of DistinguishSign, so the value only grows.
        /// </summary>
        public void AddDistinguishSign()
        {
            DistinguishSign++;
        }

        // card Ids
        public List<int> CardIds
        {
            get; set;
        }

        public int BearDamageValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Adds to the running total before the callback runs, so the callback sees a
        /// BearDamageValue that already includes this hit. Reset leaves the total as it is; Dispose
        /// sets it to zero.
        /// </summary>
        public void BearDamage(int value, KernalEntity entity)
        {
            BearDamageValue += value;
            if (BearDamageCallBack != null)
            {
                BearDamageCallBack(value, entity);
            }
        }

        public void SetUseGrassCheck(bool value)    
        {
            UseGrassCheck = value;
        }

        public void SetEntityType(byte type)
        {
            EntityType = type;
        }

        /// <summary>
        /// Eight kinds can be hit: the seven of E_KernalEntityType.IsAliveTarget plus SHIELD.
        /// Example: a SHIELD entity gives true here and false there.
        /// </summary>
        public bool CanBeAttacked
        {
            get
            {
                switch (EntityType)
                {
                    case E_KernalEntityType.PAWN:
                    case E_KernalEntityType.BOSS:
                    case E_KernalEntityType.BASTION:
                    case E_KernalEntityType.SUMMON:
                    case E_KernalEntityType.SHIELD:
                    case E_KernalEntityType.SUPPLY:
                    case E_KernalEntityType.POWERPOINT:
                    case E_KernalEntityType.HERO:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// False when the model has no HP, is dead or is invincible. A null EntityStateInfo counts
        /// as not invincible.
        /// </summary>
        public bool IsActiveEntity
        {
            get
            {
                if (Model.HP == null ||
                    Model.HP.IsDead ||
                    ((Model.EntityStateInfo != null) && Model.EntityStateInfo.Invincible))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Only HERO and PAWN are checked; every other type returns true. Death is read from
        /// ResurgenceInfo, not HP. With filtInvincible true, invincibility is ignored and only
        /// death gives false; with the default false, either death or invincibility gives false.
        /// </summary>
        public bool CheckIsActiveEntity(bool filtInvincible = false)
        {
            switch (EntityType)
            {
                case E_KernalEntityType.HERO:
                case E_KernalEntityType.PAWN:
                    KernalEntityModel modele = Model;
                    if (filtInvincible)
                    {
                        if (modele.ResurgenceInfo.IsDead)
                        {
                            return false;
                        }
                    }
                    else if (modele.ResurgenceInfo.IsDead || modele.EntityStateInfo.Invincible)
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        public void CreateNotifier()
        {
            if (KNotifier == null)
            {
                KNotifier = new FastNotifier();
            }
        }

        public KernalEntityModel CreateModel()
        {
            if (Model == null)
            {
                Model = new KernalEntityModel();
                Model.SetEntity(this);
            }

            return Model;
        }

        /// <summary>
        /// The transform receives Model.AngleInfo, as KMove does in CreateMoveComponent, or null
        /// when there is no model.
        /// </summary>
        public KLogicTransform CreateTransform()
        {
            if (Transform == null)
            {
                Transform = new KLogicTransform();
                KAnimAngleInfo angle = (Model != null) ? Model.AngleInfo : null;
                Transform.SetAngleInfo(angle);
            }

            return Transform;
        }

        /// <summary>
        /// Transform must already exist through CreateTransform. The move angle is updated only
        /// when a move component with angle info is present.
        /// </summary>
        public void SetPos(Vec3 pos, Rot rot)
        {
            Transform.position = pos;
            Transform.rotation = rot;
            if (KMove != null && KMove.AngleInfo != null)
            {
                KMove.AngleInfo.SetMoveAngle((int)rot.Angle);
            }
        } 

        public KMoveComponent CreateMoveComponent()
        {
            if (KMove == null)
            {
                KMove = new KMoveComponent();
                KAnimAngleInfo angle = (Model != null) ? Model.AngleInfo : null;
                KMove.SetAngleInfo(angle);
                KMove.SetEntity(this);
            }

            return KMove;
        }

        public KDisplayComponent CreateDisplayComponent()
        {
            if (KDisplay == null)
            {
                KDisplay = new KDisplayComponent();
                KDisplay.SetEntity(this);
            }

            return KDisplay;
        }

        public KAnimComponent CreateAnimComponent()
        {
            if (KAnim == null)
            {
                KAnim = new KAnimComponent();
                KAnim.SetEntity(this);
            }

            return KAnim;
        }

        public KNetworkComponent CreateNetworkComponent()
        {
            if (KNetwork == null)
            {
                KNetwork = new KNetworkComponent();
                KNetwork.SetEntity(this);
            }

            return KNetwork;
        }

        /// <summary>
        /// Every AI factory writes the same KAI field and returns an existing component untouched,
        /// whatever its class. Example: calling CreateBossAIComponent after CreateCarAIComponent
        /// returns the car AI.
        /// </summary>
        public KAIComponent CreateHeroAIComponent()
        {
            if (KAI == null)
            {
                KAI = new KAdvancedAIComponent();
                KAI.SetEntity(this);
            }

            return KAI;
        }

        public KAIComponent CreateBehaviourTreeAIComponent()
        {
            if (KAI == null)
            {
                KAI = new KBehaviourTreeAIComponent();
                KAI.SetEntity(this);
            }

            return KAI;
        }

        /// <summary>
        /// The skin ID is applied only when this call creates the AI; if KAI already exists, the
        /// argument has no effect.
        /// </summary>
        public KAIComponent CreateDefenseBatteryAI(int skinID = 1)
        {
            if (KAI == null)
            {
                KAI = new KSummonAI_DefenseBattery();
                Model.SetSkinID(skinID);
                KAI.SetEntity(this);
            }

            return KAI;
        }

        public KAIComponent CreateHighestAlertAI(int skinid = 1)
        {
            if (KAI == null)
            {
                KAI = new KSummonAI_HighestAlert();
                Model.SetSkinID(skinid);
                KAI.SetEntity(this);
            }

            return KAI;
        }

        public KAIComponent CreateCarAIComponent()
        {
            if (KAI == null)
            {
                KAI = new KCarAIComponent();
                KAI.SetEntity(this);
            }

            return KAI;
        }

        public KAIComponent CreateBossAIComponent()
        {
            if (KAI == null)
            {
                KAI = new KBossAIComponent();
                KAI.SetEntity(this);
            }

            return KAI;
        }

        public KAIComponent CreateSupplyAIComponent()
        {
            if (KAI == null)
            {
                KAI = new KSupplyAIComponent();
                KAI.SetEntity(this);
            }

            return KAI;
        }

        public KAIComponent CreateBastionAIComponent()
        {
            if (KAI == null)
            {
                KAI = new KBastionAIComponent();
                KAI.SetEntity(this);
            }

            return KAI;
        }

        public KBastionHitLogic CreateBastionHitLogic()
        {
            if (KBastionHit == null)
            {
                KBastionHit = new KBastionHitLogic();
                KBastionHit.SetEntity(this);
            }

            return KBastionHit;
        }

        public KHeroBornComponent CreateHeroBornComponent()
        {
            if (KHeroBorn == null)
            {
                KHeroBorn = new KHeroBornComponent();
                KHeroBorn.SetEntity(this);
            }

            return KHeroBorn;
        }

        public KBornExtraComponent CreateBornExtraComponent()
        {
            if (KBornExtra == null)
            {
                KBornExtra = new KBornExtraComponent();
                KBornExtra.SetEntity(this);
            }

            return KBornExtra;
        }

        /// <summary>
        /// The hero and boss dead components get Init right after SetEntity; the bastion, supply
        /// and power point ones are created without it. All of them share KDead, so the first dead
        /// factory called decides the class.
        /// </summary>
        public KBaseDeadComponent CreateHeroDeadComponent()
        {
            if (KDead == null)
            {
                KDead = new KHeroDeadComponent();
                KDead.SetEntity(this);
                KDead.Init();
            }

            return KDead;
        }

        public KBaseDeadComponent CreateBossDeadComponent()
        {
            if (KDead == null)
            {
                KDead = new KBossDeadComponent();
                KDead.SetEntity(this);
                KDead.Init();
            }

            return KDead;
        }

        public KBaseDeadComponent CreateBastionDeadComponent()
        {
            if (KDead == null)
            {
                KDead = new KBastionDeadComponent();
                KDead.SetEntity(this);
            }

            return KDead;
        }

        public KBaseDeadComponent CreateSupplyDeadComponent()
        {
            if (KDead == null)
            {
                KDead = new KSupplyDeadComponent();
                KDead.SetEntity(this);
            }

            return KDead;
        }

        public KBaseDeadComponent CreatePowerPointDeadComponent()
        {
            if (KDead == null)
            {
                KDead = new KPowerPointDeadComponent();
                KDead.SetEntity(this);
            }

            return KDead;
        }

        /// <summary>
        /// Init runs once, after SetEntity, when the component is created.
        /// </summary>
        public KFogOfWarRevealComponent CreateFoWRevealComponent()
        {
            if (KFoWRevealComponent == null)
            {
                KFoWRevealComponent = new KFogOfWarRevealComponent();
                KFoWRevealComponent.SetEntity(this);
                KFoWRevealComponent.Init();
            }

            return KFoWRevealComponent;
        }

        public KSkillCmdQueueComponent CreateCmdQueue()
        {
            if (KCmdQueue == null)
            {
                KCmdQueue = new KSkillCmdQueueComponent();
                KCmdQueue.SetEntity(this);
            }

            return KCmdQueue;
        }

        // IDisposable:
        public void Dispose()
        {
            // The flag is set before any teardown, so a repeat call returns at once.
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            KMove = DisposeExt.TryDispose(KMove);           
            Children = DisposeExt.TryDispose(Children);
            AttachData = DisposeExt.TryDispose(AttachData);
            AttachData2 = DisposeExt.TryDispose(AttachData2);
            KDisplay = DisposeExt.TryDispose(KDisplay);
            KAnim = DisposeExt.TryDispose(KAnim);
            Model = DisposeExt.TryDispose(Model);
            Transform = DisposeExt.TryDispose(Transform);
            TraceTransform = DisposeExt.TryDispose(TraceTransform);
            CardIds = null;
            BearDamageValue = 0;
            BearDamageCallBack = null;

            KNotifier = DisposeExt.TryDispose(KNotifier);

            EntityType = E_KernalEntityType.INVALID;

            KNetwork = DisposeExt.TryDispose(KNetwork);
            KAI = DisposeExt.TryDispose(KAI);
            KHeroBorn = DisposeExt.TryDispose(KHeroBorn);
            KDead = DisposeExt.TryDispose(KDead);
            KBornExtra = DisposeExt.TryDispose(KBornExtra);
        }

        // IResettable:
        public void Reset()
        {
            // Clears attach state, links, callbacks and per-component state so the entity can be
            // reused, while the components stay allocated. The first slot is reset for reuse and
            // the second is released to the pool, as in DisAttach.
            if (AttachData != null)
            {
                AttachData.Reset();
            }

            if (AttachData2 != null)
            {
                AttachData2.Release();
                AttachData2 = null;
            }

            SetAttachParent(null);

            // Each child still found in the entity manager has its parent link cleared with
            // RemoveChild false, so the loop does not edit Children while walking it. The list is
            // cleared afterwards, which also drops children the manager no longer holds.
            if (Children != null && Children.Count > 0)
            {
                KEntityManager em = KernalCache.Instance.EntitiesManager;
                for (int i = 0, imax = Children.Count; i < imax; i++)
                {
                    int childEntityID = Children[i];
                    KernalEntity child = em.FindEntityByID(childEntityID);
                    if (child != null)
                    {
                        child.SetAttachParent(null, false);
                    }
                }

                Children.Clear();
            }

            TraceTransform = null;

            BearDamageCallBack = null;

            if (KNotifier != null)
            {
                KNotifier.Clear();
            }

            if (Model != null)
            {
                Model.Reset();
            }

            // Only scale and angle are restored; position keeps its last value.
            if (Transform != null)
            {
                Transform.localScale = Vec3.one;
                Transform.Angle = 0;
            }

            if (KMove != null)
            {
                KMove.Reset();
            }

            if (KDisplay != null)
            {
                KDisplay.Reset();
            }

            if (KAnim != null)
            {
                KAnim.Reset();
            }

            if (KNetwork != null)
            {
                KNetwork.Reset();
            }

            if (KAI != null)
            {
                KAI.Reset();
            }

            if (KHeroBorn != null)
            {
                KHeroBorn.Reset();
            }

            if (KBornExtra != null)
            {
                KBornExtra.Reset();
            }

            if (KDead != null)
            {
                KDead.Reset();
            }

            if (KFoWRevealComponent != null)
            {
                KFoWRevealComponent.Reset();
            }
        }

        /// <summary>
        /// Returns false on every path, including after Dispose. The components run in a fixed
        /// order, and KNetwork, KDisplay, KDead, KBornExtra, KBastionHit and KCmdQueue are not
        /// stepped here.
        /// </summary>
        public bool OnUpdate()
        {
            if (mDisposed)
            {
                return false;
            }

            // process Model fisrt
            PerformanceStatistic.BeginLogicSample("ModelUpdate", FrameInfo.CurFrame);
            if (Model != null)
            {
                Model.OnUpdate();
            }
            PerformanceStatistic.EndLogicSample("ModelUpdate", FrameInfo.CurFrame);

            // The copy happens after the model update and before KMove, so movement this frame
            // starts from the traced transform.
            if (TraceTransform != null)
            {
                Transform.CopyFrom(TraceTransform);
            }

            PerformanceStatistic.BeginLogicSample("KMove", FrameInfo.CurFrame);
            if (KMove != null)
            {
                KMove.OnUpdate();
            }
            PerformanceStatistic.EndLogicSample("KMove", FrameInfo.CurFrame);

            // animation ai
            PerformanceStatistic.BeginLogicSample("KAnim", FrameInfo.CurFrame);
            if (KAnim != null)
            {
                KAnim.OnUpdate();
            }
            PerformanceStatistic.EndLogicSample("KAnim", FrameInfo.CurFrame);

            // AI and hero birth run without performance samples; the other steps are bracketed by
            // begin and end samples keyed with the current frame.
            if (KAI != null)
            {
                KAI.OnUpdate();
            }

            if (KHeroBorn != null)
            {
                KHeroBorn.OnUpdate();
            }

            PerformanceStatistic.BeginLogicSample("KFoWRevealComponent", FrameInfo.CurFrame);
            if (KFoWRevealComponent != null)
            {
                KFoWRevealComponent.OnUpdate();
            }
            PerformanceStatistic.EndLogicSample("KFoWRevealComponent", FrameInfo.CurFrame);
            return false;
        }
    }
}
