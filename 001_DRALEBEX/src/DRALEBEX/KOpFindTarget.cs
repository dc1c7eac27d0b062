

/*
 * Runs the caster's lock-target logic once and reports whether it produced an acceptable entity.
 * Start takes the search range from the skill's maximum attack range unless the editor value is
 * non-zero. It asks KLockTargetLogic.Find for a result and filters that result by entity type
 * through IsFindTarget. On success it can save the target ID, fire direction and rotation into the
 * shared SkillInfo before firing Start. On failure it can clear the saved ID, and it fires
 * NotFind. End fires after either branch, and parameter 1 returns the recorded entity.
 */
namespace DRALEBEX
{
    using TBL;
    using DRALEBEX;

    // 依据条件找未知或者已知的目标，如果找到了返回该实体对象给requester
    /*-- 原子说明【寻找目标原子】：
     * 搜索范围默认是技能的最大攻击距离，编辑器输入值不为0时采用输入值
     * --*/
    public class KOpFindTarget : KInstantAction
    {
        public FindTargetActionInfo Model;
        public KOpFindTarget()
        {
            Model = new FindTargetActionInfo();
            SetEditorInfo(Model);
        }
        /// ---Reflector START.
        /// /public/("/原子在编辑器内的ID//", /原子在编辑器内显示的名称})
        ///||似乎有问题，直接贴到类型为KOpFindTarget的代码中了||
		public static void SetUp(KActionReflector R) {
            R.Regist<KOpFindTarget>(E_KActionType.KOpFindTarget, "找一次目标原子");
        }
        /// ---Reflector END.
        /// <summary>
        /// 由于PLACE_HODLER的机制，当EditorInfo中含有加号写的PLACE_HODLER时，会用来替换KInstantAction类中的 Info属性
        /// 切换实例之后需要我们手动将info切换过来，就是几乎所有的原子中大量存在的OnEditorChange
        /// </summary>
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as FindTargetActionInfo;
        }
        //重置，需要重置部分成员变量的值
        protected override void Reset()
        {
            base.Reset();
            // Clearing the result keeps an entity from a previous run from showing up in parameter
            // 1.
            mFindResult = null;
        }
        
        //开始执行
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            //获取施法者
            KernalEntity srcEntity = SkillInfo.Entity;

            //获取查找逻辑
            var mgr = SkillInfo.Entity.Model.LockTargetInfo;
            KLockTargetLogic logic = mgr.TargetLogic;

            //获取查找范围
            LFixed range = SkillInfo.MaxAttackRange;
            // 如果编辑器输入值不为0,则采用预制件的查找范围
            if (Model.SearchRange != LFixed.zero)
            {
                // With MaxAttackRange 8 and SearchRange 0 the search covers 8. With SearchRange 5
                // it covers 5.
                range = Model.SearchRange;
            }

            KTargetResult result = logic.Find(srcEntity, range, Model.UseVisionField, SkillInfo.Record);
            int resultId = result.targetID;

            //查找到目标
            if ((IsFindTarget(resultId)))
            {
                // SaveContext writes into SkillInfo, which later actions of the same skill read.
                // The ID, fire direction, aim vector and rotation are therefore set together.
                if (Model.SaveContext)
                {
                    SkillInfo.CurrentTargetID = resultId;
                    short angle = result.angle;
                    SkillInfo.SetFireDir(angle);

                    // The angle becomes a rotation that is applied to the forward vector. Only the
                    // x and z of the result are stored as the target direction.
                    Rot q = new Rot(angle);
                    Vec3 f = q * Vec3.forward;

                    SkillInfo.TargetX = f.x;
                    SkillInfo.TargetZ = f.z;

                    SkillInfo.SkillRot = q;
                }
                EventTiming((int)E_EditorPointID.Start, null);
            }else
            {
                if (Model.SaveContext)
                {
                    // -1 is outside the range IsFindTarget accepts, so later reads of
                    // CurrentTargetID see no locked target.
                    SkillInfo.CurrentTargetID = -1;
                }
                EventTiming((int)E_EditorPointID.NotFind, null);
            }

            // End fires after Start or NotFind in both branches.
            EventTiming((int)E_EditorPointID.End, null);

        }
        private KernalEntity mFindResult;
        //判断是否找到目标，并记录找到的实体
        private bool IsFindTarget(int entityID)
        {
            // IDs below zero are treated as Find having returned no target.
            if (entityID > -1)
            {
                KernalEntity entity = KernalCache.Instance.EntitiesManager.FindEntityByID(entityID);
                // mFindResult keeps the looked-up entity even when a type filter below then
                // rejects it.
                mFindResult = entity;
                if (entity != null)
                {
                    // Each filter flag rejects one entity type. Types not listed in the switch are
                    // accepted whenever the entity exists.
                    switch (entity.EntityType)
                    {
                        case TargetType.SummonedActor:
                            if (Model.IsFilterSummon) return false;
                            break;
                        case TargetType.FixedActor:
                            if (Model.IsFilterBastion) return false;
                            break;
                        case TargetType.BossActor:
                            if (Model.IsFilterBoss) return false;
                            break;
                        case TargetType.ScorePoint:
                            if (Model.IsFilterSupply) return false;
                            break;
                    }
                    return true;
                }
            }
            return false;
        }

        //获取子节的参数，如果找到列表为空，在使用出参的时候一定要判断一下，我真是服气了
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam info = new CommonActionParam();
            switch (id)
            {
                case 1:
                    info.O = mFindResult;
                    break;
            }
            return info;
        }
    }
}
