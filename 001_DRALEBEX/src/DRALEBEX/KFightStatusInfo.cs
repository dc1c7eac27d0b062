/*
 * Counts down two combat timers per entity: one for fighting the entity starts and one for being
 * engaged. Each restarts from a constant duration read at construction. Update lowers both by
 * GameConfig.FTime, and IsFighting reports whether either is still running.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 战斗状态计时
    /// </summary>
    public class KFightStatusInfo : KProperty
    {
        private LFixed mFightingContinueTime1 = LFixed.zero;//进入战斗状态持续时间:主动
        private LFixed mFightingContinueTime2 = LFixed.zero;//进入战斗状态持续时间:被动
        private LFixed mInitiativeCombatTime = LFixed.zero;//当前剩余战斗状态时间:主动
        private LFixed mPassiveCombatTime = LFixed.zero;//当前剩余战斗状态时间:被动

        /// <summary>
        /// The durations are read from E_ConstantValue once, here. Later changes to those constants
        /// do not reach an existing instance.
        /// </summary>
        public KFightStatusInfo()
        {
            mFightingContinueTime1 = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.FIGHTING_TIME1);
            mFightingContinueTime2 = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.FIGHTING_TIME2);
        }

        public bool IsInitiativeFighting
        {
            get
            {
                return mInitiativeCombatTime > LFixed.zero;
            }
        }

        public bool IsFighting
        {
            get
            {
                // VMConfig.NonFighting forces IsFighting to true regardless of the timers.
                // IsInitiativeFighting ignores this setting.
                if (VMConfig.NonFighting)
                {
                    return true;
                }
                return mInitiativeCombatTime > LFixed.zero || mPassiveCombatTime > LFixed.zero;
            }
        }

        /// <summary>
        /// 进入主动战斗状态
        /// </summary>
        public void ResetInitiativeCombatTime()
        {
            // Resets rather than extends: entering combat with time left restarts the full
            // duration.
            mInitiativeCombatTime = mFightingContinueTime1;
        }

        /// <summary>
        /// 进入被动战斗状态
        /// </summary>
        public void ResetPassiveCombatTime()
        {
            mPassiveCombatTime = mFightingContinueTime2;
        }

        /// <summary>
        /// 直接退出战斗
        /// </summary>
        public void SetCombatTimeToZero()
        {
            mInitiativeCombatTime = LFixed.zero;
            mPassiveCombatTime = LFixed.zero;
        }

        /// <summary>
        /// 减少战斗时间
        /// </summary>
        private void ReduceCombatTime()
        {
            if (mInitiativeCombatTime > LFixed.zero)
            {
                // Each timer floors at zero. For example, a duration of 3 with an FTime of 0.5
                // runs out after six Update calls.
                mInitiativeCombatTime -= GameConfig.FTime;
                if (mInitiativeCombatTime < LFixed.zero)
                {
                    mInitiativeCombatTime = LFixed.zero;
                }
            }
            if (mPassiveCombatTime > LFixed.zero)
            {
                mPassiveCombatTime -= GameConfig.FTime;
                if (mPassiveCombatTime < LFixed.zero)
                {
                    mPassiveCombatTime = LFixed.zero;
                }
            }
        }

        public void Update()
        {
            ReduceCombatTime();
        }
    }
}
