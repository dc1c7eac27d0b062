/*
 * Long-running action that grows a damage value on each update from the time already spent in the
 * skill. It exposes that damage and the elapsed time as parameters 1 and 2. It never finishes by
 * itself, and it raises event 1 just before it is reset.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 随冰冻时间增加伤害
    /// </summary>
    public class KOPEvieIceStoneHurt : KBaseAction
    {
        public EvieStoneHurtActionInfo Model;
        private LFixed MaxTime;
        private LFixed Damage;
        private LFixed SurplusTime;

        protected Dictionary<int, CommonActionParam> actionParamDic = new Dictionary<int, CommonActionParam>();

        public KOPEvieIceStoneHurt()
        {
            this.Model = new EvieStoneHurtActionInfo(); this.SetEditorInfo(this.Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOPEvieIceStoneHurt>(E_KActionType.KOpEvieIceStoneHurt, "随冰冻时间增加伤害");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as EvieStoneHurtActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            // The skill's total time is the base for the elapsed time and also fixes the damage
            // cap.
            this.MaxTime = this.SkillInfo.TotalSkillTime;
            this.Damage = LFixed.zero;
            this.InitParam(prevNode);
        }

        /// <summary>
        /// 初始化参数信息
        /// </summary>
        /// <param name="parent"></param>
        private void InitParam(KBaseAction parent)
        {
        }


        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            // Id 1 gives the rounded damage and id 2 the elapsed time; any other id gives a
            // default param.
            switch (id)
            {
                case 1:
                    result = this.Damage.round;
                    break;
                case 2:
                    result = this.SurplusTime;
                    break;
            }
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override void OnBeforeReset()
        {
            this.EventTiming(1);
        }

        protected override KActionResult UpdateSelf()
        {
            // Elapsed time: a total of 10 with 7 remaining gives 3.
            this.SurplusTime = this.MaxTime - this.SkillInfo.RemainSkillTime;

            // Damage rises linearly with elapsed time at the LFixed._05 rate. It is capped at the
            // value the LFixed._04 rate gives over the full skill time.
            this.Damage = LFixed.Min((this.Model.BaseDamage * (1 + this.SurplusTime * LFixed._05)), (this.Model.BaseDamage*(1 + this.MaxTime * LFixed._04)));

            return KActionResult.CONTINUE;
        }


        private static int tic = 0;
    }
}
