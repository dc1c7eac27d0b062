
/*
 * Instantly makes the skill's parent entity cast another skill. It builds a CmdSkillCtrl from the
 * parent's ID, Model.TriggerSkill, a control state derived from the current skill's use type and
 * the parent's move angle, and dispatches it through the parent's skill pipe.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 被动触发技能
    /// 使用一个技能
    /// </summary>
    public class KOpPassivityUseSkill : KInstantAction
    {
        public PassivityUseSkillActionInfo Model;
        /***************************** 成员方法 *****************************/
        public KOpPassivityUseSkill()
        {
            Model = new PassivityUseSkillActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpPassivityUseSkill>(E_KActionType.KOpPassivityUseSkill, "被动触发技能");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as PassivityUseSkillActionInfo;
        }
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            CmdSkillCtrl cmd = new CmdSkillCtrl();
            cmd.Caster = SkillInfo.Parent.ID;
            cmd.SkillID = (short)Model.TriggerSkill;
            cmd.CtrlState = GetCtrlState();
            cmd.Angle = (short)SkillInfo.Parent.AngleInfo.MoveAngle;
            SkillInfo.Parent.SkillStatusInfo.mPipe.Dispatch(cmd);
        }
        private byte GetCtrlState()
        {
            if(SkillInfo != null)
            {
                // Use type 1 maps to state 0 and type 2 to state 1; any other type, and a missing
                // SkillInfo, gives 128.
                switch (SkillInfo.Record.use_type)//触发类型;0辅助技能,立刻释放1分段释放,方向指示2分段释放-无方向
                {
                    case 1:return 0;
                    case 2:return 1;
                    default: return 128;
                }
            }
            return 128;
        }
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
    }
}
