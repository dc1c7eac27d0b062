/*
 * Editor configuration for a random trigger, tagged E_ActionType.RandomTrigger, with a single
 * percent chance held in RandomValue.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 随机触发器
    /// </summary>
    [Serializable]
    public class RandomTriggerInfo : EditorInfoNew
    {
        public RandomTriggerInfo() : base()
        {
            mId = E_ActionType.RandomTrigger;
            // A new trigger starts at 100 on the percent scale.
            RandomValue = 100;
        }

        [ActionAttribute("随机概率(百分比）", "designer", "RandomValue", E_EditType.INPUT, null)]
        public int RandomValue { get; set; }

        //时机 
        public override string[] opportunityExplain
        {
            get
            {
                // Timing 1 is success and timing 2 is failure; parameters are not its own but are
                // taken from the parent atom.
                string[] opportunity =
                {
                "时机id：",
                    "    id = 1 : 随机成功",
                    "    id = 2 : 随机失败",
                    "参数id：",
                    "    从父原子中获取"
            };

                return opportunity;
            }
        }
    }
}
