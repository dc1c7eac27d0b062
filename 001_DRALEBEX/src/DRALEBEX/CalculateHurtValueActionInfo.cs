/*
 * Configures a distance-based damage calculation. Its settings are the distances of highest and
 * lowest damage (C, D), the damage upper and lower limits (A, E), a maximum blast range, a circle
 * centre, a formula id and the buff that applies the damage. The constants name the single timing
 * and the two parameter ids listed in the help text. OnSave adds nothing beyond the base save.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    [Serializable]
    public class CalculateHurtValueActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Matches timing 1 in opportunityExplain, the moment the damage value has been computed.
        /// </summary>
        public const int T_AFTER_CAL_VALUE = 1;

        /// <summary>
        /// Parameter ids: 1 yields the damage value and 2 yields the target to be hit.
        /// </summary>
        public const int ID_HurtValue = 1;
        public const int ID_HurtTarget = 2;

        public CalculateHurtValueActionInfo()
            : base()
        {
            mId = 3007;
            // C and D start at zero and the range at 5 through Fix.ToFix. valA, valE, formulaID
            // and hurtBuffID are not set here and keep their defaults.
            valC = valD = LFixed.zero;
            maxRange = Fix.ToFix(5);
            CircleCenter = string.Empty;
        }

		public override string[] opportunityExplain
		{
			get
            {
                string[] result = new string[]
					{
						"时机:",
						"   1:计算完伤害值",
						"参数:",
						"   1:(double)获取伤害值",
						"   2:(DescINfo)要受击的目标",
					};
				return result;
			}
		}

        [Action("公式参数C(伤害最高的距离值)", "coder", "valC", E_EditType.INPUT)]
        public LFixed valC { get; set; }

        [Action("公式参数D(伤害最低的距离值)", "coder", "valD", E_EditType.INPUT)]
        public LFixed valD { get; set; }

        [Action("公式参数A(伤害上限)", "coder", "valA", E_EditType.INPUT)]
        public LFixed valA { get; set; }

        [Action("公式参数E(伤害下限)", "coder", "valE", E_EditType.INPUT)]
        public LFixed valE { get; set; }

        [Action("最大爆炸范围", "coder", "maxRange", E_EditType.INPUT)]
        public LFixed maxRange { get; set; }

        [Action("Get受击目标的参数", "coder", "paramDescTarget", E_EditType.INPUT)]
        public string paramDescTarget { get; set; }

        [Action("造成伤害的buff的id", "coder", "hurtBuffID", E_EditType.INPUT)]
        public int hurtBuffID { get; set; }

        [Action("公式ID", "coder", "formulaID", E_EditType.INPUT)]
        public int formulaID { get; set; }

        [Action("圆心位置(V3 逻辑)", "coder", "CircleCenter", E_EditType.INPUT)]
        public String CircleCenter { get; set; }

		public override void OnSave()
		{
			base.OnSave();



        }

        /// <summary>
        /// Records a resource name that passes Filled() in both mSkillRes and AddSkillEffectConfig.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
