/*
 * Swaps one skill for another on a target entity in a single instant step. Start checks that both
 * IDs are non-zero and that both skills exist on the target, then fires FINISH_KERNAL_EVENT. It
 * deactivates the target skill, activates the replacement, hands control over with
 * ChangeCtrlSkill, and then fires ACTION_KERNAL_EVENT. With CallStopSkill, each skill whose active
 * flag changes also has its state reset and is force-stopped.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class KOpChangeSkill : KInstantAction
    {
        public ChangeSkillActionInfo Model;

        private KernalEntity mTargetDesc;

        public KOpChangeSkill()
        {
            Model = new ChangeSkillActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpChangeSkill>(E_KActionType.KOpChangeSkill, "触发替换技能");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ChangeSkillActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // A zero in either ID skips everything, including both timing events.
            if (Model.ReplaceSkillID == 0 || Model.TargetSkillID == 0)
            {

                return;
            }


            SetParamValue(parent, Model.TargetDesc, out mTargetDesc);


            KernalEntityModel model = mTargetDesc.Model;
            if (model != null)
            {
                //检测是否都存在目标技能
                bool replaceIsExist = false;
                bool targetIsExist = false;
                // The scan stops early once both IDs are found; if either one is missing, the swap
                // and both events do not happen.
                foreach (var item in model.SkillStatusInfo.mSkillInfos)
                {
                    if(item.SkillID == Model.ReplaceSkillID)
                    {
                        replaceIsExist = true;
                    }
                    if (item.SkillID == Model.TargetSkillID)
                    {
                        targetIsExist = true;
                    }

                    if(replaceIsExist && targetIsExist)
                    {
                        break;
                    }
                }
                
                if (replaceIsExist && targetIsExist)
                {

                    //当完成时回调,可以做一些表现。
                    EventTiming((int)E_TimingFrame.FINISH_KERNAL_EVENT, null);   



                    //先失活被替换技能
                    KSkillInfo skillInfo_Target = model.SkillStatusInfo.GetSkillInfoBySkillID(Model.TargetSkillID);
                    // Only an active target skill is switched off; an already inactive one is left
                    // alone, but the swap still goes ahead.
                    if (skillInfo_Target != null && skillInfo_Target.SkillActive)
                    {
                        skillInfo_Target.SkillActive = false;
                        //需要打断被顶替的主动技能
                        if (Model.CallStopSkill)
                        {
                            if (skillInfo_Target != null)
                            {
                                skillInfo_Target.ResetState();
                                skillInfo_Target.ResetSkillState();
                            }
                            skillInfo_Target.ForceStopSkill(true);
                        }

                    }
                    else
                    {

                    }
                    //在激活替换技能
                    KSkillInfo skillInfo_Replace = model.SkillStatusInfo.GetSkillInfoBySkillID(Model.ReplaceSkillID);
                    // Likewise, only an inactive replacement is switched on and, with
                    // CallStopSkill, has its state reset and is stopped before use.
                    if (skillInfo_Replace != null && !skillInfo_Replace.SkillActive)
                    {
                        skillInfo_Replace.SkillActive = true;

                        //需要打断被顶替的主动技能
                        if (Model.CallStopSkill)
                        {
                            if (skillInfo_Replace != null)
                            {
                                skillInfo_Replace.ResetState();
                                skillInfo_Replace.ResetSkillState();
                            }
                            skillInfo_Replace.ForceStopSkill(true);
                        }


                    }
                    else
                    {

                    }


                    // Runs whatever the active flags were, moving control from TargetSkillID to
                    // ReplaceSkillID.
                    model.SkillStatusInfo.ChangeCtrlSkill(Model.TargetSkillID, Model.ReplaceSkillID);

                    //全部完成时回调,可以做一些表现。
                    EventTiming((int)E_TimingFrame.ACTION_KERNAL_EVENT, null);   
                }
            }


        }

        /// <summary>
        /// Id 1 gives child actions the target entity; other ids return an empty param.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();

            switch (id)
            {

                case 1:
                    result.O = mTargetDesc;//这种情况需要赋值
                    break;
                default://默认情况统一父类处理
                    break;
            }
            return result;
        }
    }
}
