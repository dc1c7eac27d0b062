/*
 * Configures an instant circular area search around CircleCenter, with a radius up to CircleRadius
 * that changes in steps of CricleRadiusDelta. It also takes a value from the parent action in int
 * or LFixed form. Flags choose whether friendly heroes, friendly summons or enemy heroes can be
 * hit, and whether bosses and turrets are skipped. Further flags set whether only heroes or only
 * active entities count, and how shields and visibility are treated. Trigger 1 fires on a friendly
 * target and trigger 2 on an enemy; both pass the latest target and the parent value.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class EvieInstantCircleRangeInfo : EditorInfoNew
    {
        /// <summary>
        /// Only the type id is set here. The flags stay false and the strings keep their default
        /// until the designer fills them.
        /// </summary>
        public EvieInstantCircleRangeInfo()
        {
            mId = 2084;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id：",
                    "    id = 1 : 找到友方目标时",
                    "    id = 2 : 找到敌方目标时",
                    "参数id：",
                    "    id = 1 : 最近找到的目标(desc)",
                    "    id = 2 : 父原子传递过来的参数(动态的伤害值)",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("圆心(V3 逻辑)", "coder")]
        public string CircleCenter { get; set; }

        [ActionAttribute("最大的圆形半径", "designer")]
        public LFixed CircleRadius { get; set; }

        [ActionAttribute("从父原子获取的数值 (int 逻辑)", "coder")]
        public string TargetValue { get; set; }

        [ActionAttribute("从父原子获取的数值 (LFixed 逻辑)", "coder")]
        public string TargetValueLFix { get; set; }

        [ActionAttribute("半径变化最小单位", "coder")]
        public LFixed CricleRadiusDelta { get; set; }

        [ActionAttribute("是否会击中友方英雄", "designer")]
        public bool HitFriendHero { get; set; }

        [ActionAttribute("是否会击中友方召唤物", "designer")]
        public bool HitFriendSummon { get; set; }

        [ActionAttribute("是否会击中敌方英雄", "designer")]
        public bool HitEnemyHero { get; set; }

        [ActionAttribute("是否忽略Boss类型", "designer")]
        public bool IgnoreBoss { get; set; }

        [ActionAttribute("是否忽略炮塔类型", "designer")]
        public bool IgnoreBastion { get; set; }

        [ActionAttribute("是否只检测英雄单位", "designer")]
        public bool OnlyHero { get; set; }

        [ActionAttribute("是否穿盾", "designer")]
        public bool PierceSheld { get; set; }

        [ActionAttribute("是否会检测到盾牌", "designer")]
        public bool CheckSheld { get; set; }

        [ActionAttribute("是否判断可见性", "designer")]
        public bool DetectionCanSee { get; set; }

        [ActionAttribute("是否只选中ActiveEntity", "designer")]
        public bool OnlyActive { get; set; }

        [ActionAttribute("ExceptDescList是否把护盾视作目标", "designer")]
        public bool ShieldAsTarget { get; set; }

        #endregion
    }
}
