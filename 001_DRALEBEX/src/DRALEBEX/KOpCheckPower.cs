
/*
 * Instant check of a skill's power store. When PowerID is positive, the store is looked up through
 * SkillInfo.mParent; otherwise the skill's own power is used. With a positive PowerCost, the check
 * succeeds when current power covers at least one cost; otherwise it succeeds only on full power.
 * The number of affordable uses is passed on as parameter 1, and the full-power case sets it to 1.
 * If no power info is found, Start fires no event.
 */
namespace DRALEBEX
{
    //检测能量
    public class KOpCheckPower : KInstantAction
    {
        public CheckPowerInfo Model;
        private KSkillPowerInfo mPowerInfo = null;
        private int mPowerCount = 0;

        public KOpCheckPower()
        {
            Model = new CheckPowerInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<DRALEBEX.KOpCheckPower>(EActionType.KOpCheckPower, "检测能量");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckPowerInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (Model.PowerID > 0)
            {
                mPowerInfo = SkillInfo.mParent.GetPowerInfo(Model.PowerID);
            }
            else
            {
                mPowerInfo = SkillInfo.Power;
            }

            if (mPowerInfo != null)
            {
                if (Model.PowerCost > 0)
                {
                    // Equal power counts, so current 3 with cost 3 succeeds with a count of 1.
                    if (mPowerInfo.Current >= Model.PowerCost)
                    {
                        // mPowerCount is how many costs fit. Current 7 with cost 3 gives 2,
                        // the whole costs only.
                        mPowerCount = (mPowerInfo.Current / Model.PowerCost).floor;
                        EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS, null);
                    }
                    else
                    {
                        // On failure mPowerCount keeps its previous value, which is 0 after Reset.
                        EventTiming((int)E_ActionStatus.EXECUTE_FAILL, null);
                    }
                }
                else
                {
                    if (mPowerInfo.IsFullPower)
                    {
                        mPowerCount = 1;
                        EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS, null);
                    }
                    else
                    {
                        EventTiming((int)E_ActionStatus.EXECUTE_FAILL, null);
                    }
                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            // Any id other than 1 returns an empty parameter.
            return (id == 1) ? this.mPowerCount : new CommonActionParam();
        }
        protected override void Reset()
        {
            this.mPowerInfo = null;
            this.mPowerCount = 0;
            base.Reset();
        }
    }
}
