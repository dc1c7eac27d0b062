/*
 * Editor settings for a state atom about whether a card can take effect. CardEffectID names the
 * card and, not being set by the constructor, starts at 0. Timing 1 fires when the card exists and
 * timing 2 when it does not.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 卡牌可以发挥作用
    /// </summary>
    [Serializable]
    public class CardEffectStateActionInfo : EditorInfoNew
    {
        public CardEffectStateActionInfo()
            : base()
        {
            mId = 2034;
        }

		public override string[] opportunityExplain
		{
			get
			{
				string[] result = new string[]
					{
                        "时机id:",
                        "    1 : 存在卡牌时",
                        "    2 : 不存在卡牌时",
					};
				return result;
			}
		}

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

        [Action("卡牌ID", "coder", "CardEffectID", E_EditType.INPUT)]
        public int CardEffectID { get; set; }
    }
}
