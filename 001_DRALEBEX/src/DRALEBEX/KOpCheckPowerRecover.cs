
/*
 * Per-frame watcher that turns the skill's power level into ready and not-ready events. Start
 * records whether current power already covers the skill's cost. UpdateSelf then fires failure
 * only when power drops below the cost and success only when it climbs back, so each event marks a
 * change, not a frame. While the skill's entity carries the configured buff, both changes are held
 * back. Power at or below one also fires the in-progress status on every frame it stays there.
 */
namespace DRALEBEX
{
    //检测能量回复
    public class KOpCheckPowerRecover : KBaseAction
    {
        public CheckPowerRecoverInfo Model;
        //本次技能是否是能量充足的技能
        private bool mPowerEnough;
        private bool isPowerEmpty;

        private KSkillPowerInfo mPowerInfo;

        public KOpCheckPowerRecover()
        {
            Model = new CheckPowerRecoverInfo();
            this.SetEditorInfo(Model);
            isPowerEmpty = false;
        }
        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpCheckPowerRecover>(EActionType.KOpCheckPowerRecover, "检测能量回复");
        }
        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            Model = this.EditorInfo as CheckPowerRecoverInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            // Start fires no event. Example: with cost 3 and current 5 the skill begins as enough,
            // and the first event only comes when power falls below 3.
            this.mPowerInfo = this.SkillInfo.Power;
            //记录本次技能是否能量充足
            this.mPowerEnough = mPowerInfo.Current >= this.SkillInfo.PowerCost;
        }
        protected override KActionResult UpdateSelf()
        {
            // A change that is held back by the buff is picked up on a later frame once the buff
            // is gone, because the flag has not moved.
            if (this.mPowerEnough)
            {
                //技能能否被本次能量进行回复
                if (this.mPowerInfo.Current < this.SkillInfo.PowerCost && !IsHasBuff())
                {
                    //不能回复，将本次技能记为不能量充足技能
                    this.mPowerEnough = false;
                    //将本次技能状态处于未就绪状态
                    EventTiming((int)E_ActionStatus.EXECUTE_FAILL);
                }
            }
            else
            {
                if (this.mPowerInfo.Current >= this.SkillInfo.PowerCost && !IsHasBuff())
                {
                    //记录本次技能能量已充足，复位标示
                    this.mPowerEnough = true;
                    //将本次技能由未就绪状态变为就绪状态
                    EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS);
                }
            }

            // This test is separate from the branches above, so a single frame can fire both a
            // failure and the in-progress status.
            if (this.mPowerInfo.Current <= LFixed.one)
            {
                EventTiming((int)E_ActionStatus.EXECUTE_ING);
            }
            return KActionResult.CONTINUE;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            this.mPowerInfo = null;
            this.mPowerEnough = false;
            isPowerEmpty = false;

            base.Reset();
        }

        /// <summary>
        /// 是否拥有Buff
        /// </summary>
        public bool IsHasBuff()
        {
            // A BuffID of 0 turns off the buff gate, so changes are never held back.
            if (Model.BuffID == 0)
            {
                return false;
            }

            var buff = base.GetBuffById(this.SkillInfo.Entity, Model.BuffID);
            if (buff != null)
            {
                return true;
            }
            return false;
        }
    }
}
