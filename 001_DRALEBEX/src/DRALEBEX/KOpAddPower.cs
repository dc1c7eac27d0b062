/*
 * Instant action that adds a configured amount to one of the caster's power meters. A card effect
 * can reshape the amount first, and the result is clamped at the meter's maximum.
 */
namespace DRALEBEX
{
    public class KOpAddPower : KInstantAction
    {
        public AddPowerActionInfo Model;
        private KernalEntityModel mCasterModel;
        private LFixed mPowerValue;

        public KOpAddPower()
        {
            Model = new AddPowerActionInfo(); SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpAddPower>(E_KActionType.KOpAddPower, "触发恢复能量");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AddPowerActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // A PowerID of 0 means no meter is touched.
            if (Model.PowerID == 0)
            {
                return;
            }
            mCasterModel = SkillInfo.Parent;
            mPowerValue = Model.PowerValue;
            if (mCasterModel.SkillStatusInfo != null)
            {
                var power = mCasterModel.SkillStatusInfo.GetPowerInfo(Model.PowerID);
                if (power != null)
                {
                    // Only the first card effect id is used; the card utility turns the base value
                    // into the final amount.
                    if (Model.PowerCardEffect.Filled() && Model.PowerCardEffectIDL != null && Model.PowerCardEffectIDL.Count > 0)
                    {
                        int effectid = Model.PowerCardEffectIDL[0];
                        mPowerValue = KCache.CardUtil.GetCardValue(effectid, SkillInfo.Entity, mPowerValue);
                    }
                    power.AddCurrent(mPowerValue);
                    // Only the top is clamped: current 80, max 100, add 30 gives 100.
                    if (power.Current > power.Max)
                    {
                        power.SetCurrent(power.Max);
                    }
                }
            }
        }

        protected override void Reset()
        {
            base.Reset();
            mCasterModel = null;
            mPowerValue = 0;
        }

        /// <summary>
        /// No parameters are exposed; every id gives the default.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            switch (id)
            {
                default:
                    return default(CommonActionParam);
            }
        }
    }
}
