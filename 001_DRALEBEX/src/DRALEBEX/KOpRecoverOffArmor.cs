/*
 * Drains a buff's value on a target while that target is out of combat, and ends the action when
 * the value reaches zero. Start resolves the target and its fight status. Each UpdateSelf then
 * subtracts the per-second amount divided by the number of ticks in one second. At zero it marks
 * the buff for forced removal and raises OnBuffEnd. During combat, or while the buff is missing,
 * the action simply continues.
 */
namespace DRALEBEX
{
    public class KOpRecoverOffArmor : KBaseAction
    {
        public RecoverOffArmorActionInfo Model;

        public KOpRecoverOffArmor()
        {
            Model = new RecoverOffArmorActionInfo();

            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRecoverOffArmor>(E_AtomType.AT_RECOVER_OFFARMOR, "技能原子");
        }

        private KernalEntity targetInfo;
        private KFightStatusInfo fs;
        KOpBuff mTempBuff;

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RecoverOffArmorActionInfo;
        }

        /// <summary>
        /// This action exposes no values to child actions; every id returns the default param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = default(CommonActionParam);
          
            return param;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.BuffTarget, out targetInfo);
            // With no target, fs stays null and the first update finishes the action.
            if (targetInfo == null)
            {
                return;
            }
            fs = targetInfo.Model.FightStatus;
        }

        protected override void Reset()
        {
            base.Reset();
            targetInfo = null;
            fs = null;
        }

        protected override void OnBeforeReset()
        {

        }

        protected override KActionResult UpdateSelf()
        {
            if (fs == null)
            {
                return KActionResult.FINISHED;
            }

            if (!fs.IsFighting)
            {
                mTempBuff = targetInfo.Model.AllBuffs.GetBuff(Model.BuffId);
                if (mTempBuff != null)
                {
                    // Ticks per second come from the frame time. For example, a frame time of 0.05
                    // gives 20 ticks, so a rate of 10 per second removes 0.5 per tick.
                    int totalTick = (LFixed.one / GameConfig.FTime).round;
                    LFixed val = Model.ValuaPerSecond / totalTick;
                    LFixed newValue = mTempBuff.mBuffValue;
                    newValue -= val;
                    bool bRemove = false;
                    // The value is clamped to zero so the buff is never set negative before its
                    // removal is forced.
                    if (newValue <= LFixed.zero)
                    {
                        newValue = LFixed.zero;
                        bRemove = true;
                    }
                    mTempBuff.SetBuffValue(newValue, true);

                    if (bRemove)
                    {
                        mTempBuff.ForceRemove = true;
                        EventTiming((int)E_Timing.OnBuffEnd, null);
                        return KActionResult.FINISHED;
                    }
                }
            }
            
            return KActionResult.CONTINUE;
        }
    }
}
