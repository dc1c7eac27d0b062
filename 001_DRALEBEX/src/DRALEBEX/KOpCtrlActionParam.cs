/*
 * Saves, reads or zeroes the Vec3 slot of the action param object from SkillInfo, chosen by
 * Model.CtrlAction and Model.CtrlParam. Save reads a Vec3 from action parameters and writes it
 * into the slot. Find copies the slot into mVecParam, and init zeroes the slot. Later actions read
 * mVecParam as parameter 1, and only the Vec3 type does anything.
 */
namespace DRALEBEX
{
    public class KOpCtrlActionParam : KInstantAction
    {
        public CtrlActionParamActionInfo Model;
        Vec3 mVecParam;
        public KOpCtrlActionParam()
        {
            Model = new CtrlActionParamActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCtrlActionParam>(E_ActionTag.KOp_CtrlActionParam, "操作SkillContext ActionParam");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CtrlActionParamActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (0 == Model.CtrlAction)
            {
                return;
            }
            // When CtrlAction is 1, an empty GetParamValue ends Start before any slot is touched.
            if (1 == Model.CtrlAction && !StringExt.Filled(Model.GetParamValue))
            {
                return;
            }
            if (0 == Model.CtrlParam)
            {
                return;
            }
            // Without a SkillInfo nothing is saved, found or reset.
            if (SkillInfo != null)
            {
                KActionParam param = SkillInfo.GetActionParam;
                switch (Model.CtrlAction)
                {
                    case (int)E_Action.Save: SaveHandle(parent, param); break;
                    case (int)E_Action.Find: FindHandle(param); break;
                    case (int)E_Action.Init: ResetHandle(param); break;
                }
            }
        }

        void SaveHandle(KBaseAction parent, KActionParam param)
        {
            switch (Model.CtrlParam)
            {
                case (int)E_CtrlType.Vec3:
                    SetParamValue_Vec3(parent, Model.GetParamValue, out mVecParam);
                    param.mVec3 = mVecParam;
                    // mVecParam also takes the saved value, so parameter 1 returns it after a save
                    // as well as after a find.
                    EventTiming((int)E_EventPoint.OptEvent_SaveEnd);
                    break;
                default: break;
            }
        }

        void FindHandle(KActionParam param)
        {
            switch (Model.CtrlParam)
            {
                case (int)E_CtrlType.Vec3:
                    mVecParam = param.mVec3;
                    EventTiming((int)E_EventPoint.OptEvent_FindEnd);
                    break;
                default: break;
            }
        }

        void ResetHandle(KActionParam param)
        {
            switch (Model.CtrlParam)
            {
                case (int)E_CtrlType.Vec3:
                    // Init fires no event and leaves mVecParam as it was.
                    param.mVec3 = Vec3.zero;
                    break;
                default: break;
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case 1: param = mVecParam; break;
                default: break;
            }
            return param;
        }
    }
}
