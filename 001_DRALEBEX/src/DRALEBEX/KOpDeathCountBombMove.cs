/*
 * Attaches the skill's entity to a nearby hero, chosen by a priority order of self, friend and
 * enemy. It counts up past Model.BombTime, then starts another skill of the parent entity. Start
 * builds the rank order from Model.TargetRank and checks physics with a circle of Model.Radius
 * around the entity. It attaches to the first match of the first rank that finds one. UpdateSelf
 * moves the entity's x and z onto that target, keeping its own height, and finishes after the bomb
 * or once the entity has gone. The disappear event is registered in Start and removed when it
 * fires or on Reset.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    // KOpDeathCountBombMove
    public class KOpDeathCountBombMove : KOpBaseEntrance
    {
        public DeathCountBombMoveActionInfo Model;
        /// <summary>
        /// Set to null when the entity disappears, which ends the action on its next update.
        /// </summary>
        KernalEntity CasterEntity;
		LFixed sumTime;
        /// <summary>
        /// 该对象附着的对象
        /// </summary>
        KernalEntity AdhereTarget;

        /// <summary> 是否爆炸 </summary>
        bool IsBomb;

        KCircleInfo mChecker;
        Vec3 TempVec3;

        /// <summary>
        /// Rank codes in default priority order; TargetRank entries are 1-based positions into
        /// RANK.
        /// </summary>
        private const int SELF = 1;
        private const int FRIEND = 2;
        private const int ENEMY = 4;
        List<int> RANK = new List<int>() { SELF, FRIEND, ENEMY };
        /// <summary>
        /// The rank order for the current run, refilled on each Start.
        /// </summary>
        List<int> newRank = new List<int>();

        public KOpDeathCountBombMove()
        {
            Model = new DeathCountBombMoveActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpDeathCountBombMove>(E_ActionTag.KOp_DeathCountBombMove, "KOpDeathCountBombMove阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as DeathCountBombMoveActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            newRank.Clear();
            //该法术体在该动作开始执行的时候是会出现在作用范围中间的
            //但是为了以后扩展使用，我们使用传参的方式将空间坐标作为除entity外的选择
            CasterEntity = SkillInfo.Entity;

            //注册消息机制
            CasterEntity.KNotifier.Regist(E_EntityEvent.ENTITY_DISAPPEARED, this);

            sumTime = LFixed.zero;
            AdhereTarget = null;
            IsBomb = false;

            // The circle comes from KCircleInfo.Get and is returned with Release in Reset. It is
            // centred on the entity at start and not moved afterwards.
            mChecker = KCircleInfo.Get();
            mChecker.mLogicTransform.position = CasterEntity.Transform.position;
            mChecker.radius = Model.Radius;
            mChecker.CalculatePoints();

            if (StringExt.Filled(Model.TargetRank))
            {
                List<int> rankList = StringExt.SplitToIntList(Model.TargetRank);
                // Example: TargetRank "3,1" gives ENEMY then SELF; at most RANK.Count (3) entries
                // are read.
                for (int i = 0, max = System.Math.Min(RANK.Count, rankList.Count); i < max; i++)
                {
                    int index = rankList[i] - 1;
                    int rank = RANK[index];
                    newRank.Add(rank);
                }
            }
            else
            {
                // Without a TargetRank the order is self, friend, enemy.
                newRank.AddRange(RANK);
            }
            KPhys.ContentList cl = KPhys.Current.Check(mChecker, null, false);
            for (int i = 0, max = newRank.Count; i < max; i++)
            {
                int item = newRank[i];
                // Each rank scans the whole contact list, and the loop stops at the first rank
                // that yields a hero.
                AdhereTarget = CheckTeamTarget(cl, item);
                if (AdhereTarget != null)
                {
                    //绑定对象，和玩家保持同步
                    CasterEntity.AttachTo(AdhereTarget, LFixed.zero, LFixed.zero, LFixed.zero,
                        AttachPointConvertor.ToInt(E_AttachPoint.BODY_3), (byte)(E_AttachPointInFlag.BindOffset | E_AttachPointInFlag.DirFollowTarget), true);
                    break;
                }
            }

            EventTiming((int)E_EventPoint.OptEvent_StartMove);
        }

        KernalEntity CheckTeamTarget(KPhys.ContentList contentList, int team)
        {
            KernalEntity result = null;
            for (int i = 0, size = contentList.Count; i < size; i++)
            {
                KPhys.Content cont = contentList[i];
                KTrigger trigger = cont.Target;
                if (trigger != null && trigger.Entity != null)
                {
                    KernalEntity entity = trigger.Entity;
                    // Only living target types are considered, and every rank also requires the
                    // hero type.
                    if (entity != null && E_KernalEntityType.IsAliveTarget(entity.EntityType))
                    {
                        if (team == SELF)
                        {
                            // SELF matches the hero whose model is that of the entity returned by
                            // GetParentEntity on SkillInfo.Parent.Entity; with no such entity,
                            // SELF and FRIEND never match.
                            if (entity.EntityType == E_KernalEntityType.HERO && SkillInfo.Parent.Entity.GetParentEntity() != null
                                && entity.Model == SkillInfo.Parent.Entity.GetParentEntity().Model)
                            {
                                result = entity;
                                break;
                            }
                        }
                        else if (team == FRIEND)
                        {
                            // FRIEND matches a same-team hero whose model differs from that
                            // entity's model.
                            if ((entity.Model.TeamID == SkillInfo.Parent.TeamID) && (entity.EntityType == E_KernalEntityType.HERO)
                                && SkillInfo.Parent.Entity.GetParentEntity() != null && entity.Model != SkillInfo.Parent.Entity.GetParentEntity().Model)
                            {
                                result = entity;
                                break;
                            }
                        }
                        else if (team == ENEMY)
                        {
                            // ENEMY matches any hero on a different team.
                            if (entity.Model.TeamID != SkillInfo.Parent.TeamID && entity.EntityType == E_KernalEntityType.HERO)
                            {
                                result = entity;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
            RemoveCasterEntity();        
            sumTime = LFixed.zero;
            AdhereTarget = null;

            IsBomb = false;
            TempVec3 = Vec3.zero;

            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }
        }

        protected override KActionResult UpdateSelf()
        {
            LFixed delta = GameConfig.FTime;
            if (CasterEntity == null)
            {
                return KActionResult.FINISHED;
            }
            if (IsBomb)
            {
                return KActionResult.FINISHED;
            }
            sumTime += delta;
            if (IsBomb)
            {
                return KActionResult.FINISHED;
            }
			if (AdhereTarget != null) {
				// Only x and z follow the target; the entity keeps its own height.
				TempVec3 = AdhereTarget.Transform.position;
				TempVec3.y = CasterEntity.Transform.position.y;
				CasterEntity.Transform.position = TempVec3;
			}
            
            // The comparison is strict, so Bomb runs on the first tick where sumTime is above
            // BombTime, not when it is equal.
            if (sumTime > Model.BombTime)
            {
                Bomb();
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        void Bomb()
        {
            IsBomb = true;
            // The skill is found on SkillInfo.Parent by Model.FromSkillId and started by adding
            // its first action to its entry. A missing skill still leaves IsBomb set.
            KSkillInfo skillInfo = SkillInfo.Parent.SkillStatusInfo.GetSkillInfoBySkillID(Model.FromSkillId);
            if (skillInfo != null)
            {
                KBaseAction frist = skillInfo.CreateFirst();
                skillInfo.Entry.AddToList(frist);
                frist.InvokeStart();
            }
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                case E_EntityEvent.ENTITY_DISAPPEARED:
                    // With CasterEntity cleared, UpdateSelf finishes on its next call.
                    RemoveCasterEntity();
                    break;
            }

            // The base handler still receives every message after the local handling.
            base.OnMessage(ref e);
        }

        void RemoveCasterEntity()
        {
            if (CasterEntity != null)
            {
                CasterEntity.KNotifier.Remove(E_EntityEvent.ENTITY_DISAPPEARED, this);
                CasterEntity = null;
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();

            switch (id)
            {
                case (int)E_Action.DeathCountBombMove_FindTarget:
                    // Returns the attached hero, or null when none was found.
                    param.O = AdhereTarget;
                    break;
                default: break;
            }

            return param;
        }
    }
}
