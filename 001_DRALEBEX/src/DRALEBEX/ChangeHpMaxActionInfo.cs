/*
 * Holds editor settings for changing an entity's maximum HP for a set time. It stores a target
 * description, the change amount, optional card-effect ids written as comma-separated text, the
 * duration, and flags for showing an active state and for keeping HP when the effect ends. Its one
 * timing fires when the effect ends, and saving turns the card-effect text into an integer id
 * list.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 改变生命上限(只有上限，当前生命值不会变)
    /// </summary>
    [Serializable]
    public class ChangeHpMaxActionInfo : EditorInfoNew
    {

        public ChangeHpMaxActionInfo()
        {
            mId = 1034;
            // Card-effect text and id list both start empty, so an unsaved instance carries no
            // card-effect ids.
            ChangeValueCardEffect = string.Empty;
            CVCEIDList = new List<int>();
            IsFinishedNoResetHP = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id:",
                    "   id = 1 : 效果结束时"
                };
                return explain;
            }
        }

        [Action("目标(DescInfo 逻辑)", "coder")]
        public string Target { get; set; }

        [Action("改变的生命上限值", "designer")]
        public LFixed ChangeValue { get; set; }

        [Action("改变的生命上限值卡牌效果", "designer")]
        public string ChangeValueCardEffect { get; set; }

        /// <summary>
        /// Filled from ChangeValueCardEffect in OnSave. It has no Action attribute, so it is not
        /// edited directly.
        /// </summary>
        public List<int> CVCEIDList { get; set; }

        [Action("持续时间", "designer")]
        public LFixed Time { get; set; }

        [Action("是否需要显示激活状态", "coder")]
        public bool IsUseActiveType { get; set; }

        [Action("结束不重置血量", "coder")]
        public bool IsFinishedNoResetHP { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            // Clears the list before parsing so ids from an earlier save never remain. Empty
            // card-effect text therefore leaves an empty list, not null.
            if (CVCEIDList == null)
                CVCEIDList = new List<int>();
            else
                CVCEIDList.Clear();

            // When the text is filled, the list is replaced by what SplitToIntList returns for ','
            // separators; for example, "101,102" is split at the comma, and the cleared list is
            // dropped.
            if (ChangeValueCardEffect.Filled())
                CVCEIDList = ChangeValueCardEffect.SplitToIntList(',');
        }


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
