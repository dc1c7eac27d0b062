
/*
 * Instant check of whether an entity is moving. The entity is the one named by DescTarget in the
 * parent, or the skill's own entity when that name is empty. With UseNetStatus set it tests the
 * cached move angle; otherwise it tests the angle info's Moving flag. A null entity fails in both
 * modes. The checked entity is passed on as parameter 1.
 */
namespace DRALEBEX
{/// <summary>
 /// 检测移动原子
 /// </summary>
    public class KOpCheckMoving : KInstantAction
    {
        public CheckMovingActionInfo Model;

        private KernalEntity mDescTarget = null;

        public KOpCheckMoving()
        {
            Model = new CheckMovingActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<DRALEBEX.KOpCheckMoving>(EActionType.KOpCheckMoving, "OpCheckMoving原子");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckMovingActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            //解析实体
            if (StringExt.Filled(Model.DescTarget))
            {
                this.SetParamValue(parent, Model.DescTarget, out this.mDescTarget);
            }
            else
            {
                // Falling back to the skill's entity gives the check a subject even when no target
                // is configured.
                this.mDescTarget = this.SkillInfo.Entity;
            }

            if (Model.UseNetStatus == true)
            {
                // A cached angle of -1 or below counts as not moving, so only angles of 0 or more
                // succeed.
                if (this.mDescTarget != null && this.mDescTarget.Model.CacheMoveAngle > -1)
                {
                    EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS, null);
                }
                else
                {
                    EventTiming((int)E_ActionStatus.EXECUTE_FAILL, null);
                }
            }
            else if (this.mDescTarget != null && this.mDescTarget.Model.AngleInfo.Moving)
            {
                EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS, null);
            }
            else
            {
                EventTiming((int)E_ActionStatus.EXECUTE_FAILL, null);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam paramRet = new CommonActionParam();
            switch (id)
            {
                case 1: paramRet.O = this.mDescTarget; break;
            }
            return paramRet;
        }

        protected override void Reset()
        {
            base.Reset();
            // Clearing the entity stops a reused action from handing a stale target to later
            // actions.
            this.mDescTarget = null;
        }
    }
}
