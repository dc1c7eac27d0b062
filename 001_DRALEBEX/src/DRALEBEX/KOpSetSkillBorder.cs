/*
 * Turns a skill's border display on or off for one entity. Start resolves the target parameter,
 * scans that entity's skill infos for the configured SkillID and copies both border flags from
 * editor data onto the match. Nothing happens when Target is empty or resolves to null.
 */
namespace DRALEBEX
{
    public class KOpSetSkillBorder : KInstantAction
    {
        public SetSkillBorderActionInfo Model;  //action的数据结构

        public KOpSetSkillBorder()
        {
            Model = new SetSkillBorderActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSetSkillBorder>(E_KActionType.KOpSetSkillBorder, "设置技能Border状态");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SetSkillBorderActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if(StringExt.Filled(Model.Target))
            {
                KernalEntity target;
                SetParamValue(parent, Model.Target, out target);
                if(target != null)
                {
                    // Null slots in the list are skipped. The loop stops at the first info whose
                    // SkillID matches, so duplicate entries after it keep their old flags.
                    foreach (var mySkillInfo in target.Model.SkillStatusInfo.mSkillInfos)
                    {
                        if(mySkillInfo != null)
                        {
                            if(mySkillInfo.SkillID == Model.SkillID)
                            {
                                mySkillInfo.UserInfo.ShowBorder = Model.IsShowBorder;
                                mySkillInfo.UserInfo.ShowBorderWithCD = Model.IsShowBorderWithCD;
                                break;
                            }
                        }
                    }
                    
                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return default(CommonActionParam);
        }
    }
}
