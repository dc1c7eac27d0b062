
/*
 * Puts a skill's cooldown into effect for a target entity, either by restarting it through ResetCD
 * or by lowering its Percent. The target is the parent's Target output, or the skill's own entity
 * when Target is unfilled. The skill is Model.SkillID, or the current skill when that is zero, and
 * GetInstantActionParam exposes both choices.
 */
namespace DRALEBEX
{

    public class KOpRunCD : KInstantAction
    {
        public RunCDActionInfo Model;

        private KernalEntity mTargetDesc;

        public KOpRunCD()
        {
            Model = new RunCDActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRunCD>(E_KActionType.KOpRunCD, "开始进入冷却");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RunCDActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            if (Model.Target.Filled())
            {
                this.SetParamValue<KernalEntity>(parent, Model.Target, out mTargetDesc);
            }
            else if (SkillInfo != null)
            {
                mTargetDesc = SkillInfo.Entity;
            }

            if (mTargetDesc != null && mTargetDesc.Model != null && mTargetDesc.Model.SkillStatusInfo != null)
            {
                KSkillCDLogic cdContext;
                
                if (Model.SkillID == 0)
                {
                    cdContext = mTargetDesc.Model.SkillStatusInfo.GetCD(SkillInfo.SkillID);
                }
                else
                {
                    cdContext = mTargetDesc.Model.SkillStatusInfo.GetCD(Model.SkillID);
                }
                if (cdContext != null)
                {
                    // A Percent of zero or below restarts the cooldown through ResetCD.
                    if (Model.Percent <= LFixed.zero)
                    {
                        cdContext.ResetCD();
                    }
                    else
                    {
                        //取最大值
                        LFixed p = LFixed.one - Model.Percent;

                        // Percent only ever goes down here: with Model.Percent 0.3, p is 0.7, so a
                        // cooldown at 0.9 becomes 0.7 while one at 0.5 is left alone.
                        if (p < cdContext.Percent)
                        {
                            cdContext.Percent = p;
                        }

                    }
                }
            }
        }
        
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam cp = new CommonActionParam();
            // Id 1 is the target and id 2 the skill id, chosen the same way as in Start; other ids
            // return an empty parameter.
            switch (id)
            {
                case 1:
                    cp.O = mTargetDesc;
                    break;
                case 2:
                    if (Model.SkillID == 0 && SkillInfo != null)
                    {
                        cp = SkillInfo.SkillID;
                    }
                    else
                    {
                        cp = Model.SkillID;
                    }
                    break;
            }
            return cp;
        }

        protected override void Reset()
        {
            base.Reset();
            mTargetDesc = null;
        }
    }
}
