/*
 * Holds a step with ID 3004 that swaps positions with a shadow summon. Its constants name the
 * before and after swap triggers and three parameters: the main body's desc, the summon's desc,
 * and the GameEntity whose position is swapped. Saving defers to the base class.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    public class SwapShadowPosActionInfo : EditorInfoNew
    {

        /// <summary>
        /// Triggers 1 and 2 fire around the swap, and the text below describes them in the same
        /// order.
        /// </summary>
        public const int T_BeforeSwap = 1;
        public const int T_AfterSwap = 2;
        public const int ID_HeroDesc = 1;
  		public const int ID_SummonDesc = 2;
        /// <summary>
        /// Parameter 3 is a GameEntity rather than a DescInfo, unlike parameters 1 and 2.
        /// </summary>
        public const int ID_SummonEntity = 3;
        public SwapShadowPosActionInfo()
        {
            mId = 3004;
        }
        public override string[] opportunityExplain
        {
            get
            {
                string[] s = new string[]{
                    "触发时机:",
                    "  1:T_BeforeSwap换位前",
                    "  2:T_AfterSwap换位后",
                    "获取参数:",
                    "  1:(DescInfo)主体的Desc",
                    "  2:(DescInfo)换位的召唤物",
                    "  3:(GameEntity)获取交换位置的Entity",
                };
                return s;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
