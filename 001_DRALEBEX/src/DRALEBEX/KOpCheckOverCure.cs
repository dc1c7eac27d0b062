/*
 * Long-running action that listens for OVER_CURE events on one entity and signals success whenever
 * an event carries a positive amount. Start resolves the entity (TargetEntity from the parent,
 * else the skill's own entity), registers with that entity's notifier, and fires failure as the
 * starting state. Each message stores the event's fixed value. Later actions can read the entity
 * (1), the raw amount (2) or the rounded amount (3). Reset unregisters before clearing the entity,
 * because SetEvent needs the entity to find its notifier.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpCheckOverCure : KBaseAction
    {
        public CheckOverCureActionInfo Model;

        private KernalEntity mDescTarget = null;
        private LFixed mEventParam;

        public KOpCheckOverCure()
        {
            Model = new CheckOverCureActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<DRALEBEX.KOpCheckOverCure>(EActionType.KOpCheckOverCure, "溢出治疗量");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckOverCureActionInfo;
        }
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam paramRet = new CommonActionParam();
            switch (id)
            {
                case 1: paramRet.O = mDescTarget; break;
                case 2: paramRet = mEventParam; break;
                // Parameter 3 is the amount rounded to an integer, so 12.6 gives 13.
                case 3: paramRet = mEventParam.round; break;
            }
            return paramRet;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            //解析实体
            if (StringExt.Filled(this.Model.TargetEntity))
            {
                this.SetParamValue(parent, Model.TargetEntity, out this.mDescTarget);
            }
            else
            {
                this.mDescTarget = this.SkillInfo.Entity;
            }
            SetEvent(true);
            // Failure is fired right after registering, so the action starts in the failed state
            // until a positive amount arrives.
            EventTiming((int)E_ActionStatus.EXECUTE_FAILL);
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            OnTrigger(ref e);
            base.OnMessage(ref e);
        }
        
        private void OnTrigger(ref EventArgumentsF e)
        {
            // The event parameter is read as a FixedValue. Zero or negative amounts are still
            // stored, but they fire no event.
            mEventParam = (e.param as FixedValue).value;
            if(mEventParam > LFixed.zero)
            {
                EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS);
            }
        }

        #region 事件接口
        //设置事件,更改原子状态
        private void SetEvent(bool enabled)
        {
            // With no entity, or an entity without a notifier, registration is skipped and no
            // events arrive.
            var notifier = this.mDescTarget != null ? this.mDescTarget.KNotifier : null;

            if (notifier != null)
            {
                if (enabled)
                {
                    notifier.Regist("OVER_CURE", this);
                }
                else
                {
                    notifier.Remove("OVER_CURE", this);
                }
            }
        }
        #endregion
        protected override void Reset()
        {
            this.SetEvent(false);
            base.Reset();
            mEventParam = LFixed.zero;
            mDescTarget = null;
        }
    }
}
