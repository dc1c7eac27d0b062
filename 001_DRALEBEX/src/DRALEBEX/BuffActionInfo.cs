/*
 * Buff action settings for the skill editor: the constructor fixes mId at 5 with BuffId 0 and an
 * empty effect, and OnSave runs the base save before registering a BuffEffect that passes Filled()
 * in both mSkillRes and AddSkillEffectConfig.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// Buff加成动作配置
    /// </summary>
    [Serializable]
    public class BuffActionInfo : EditorInfoNew
    {
        #region 构造函数
        public BuffActionInfo()
        {
            mId = 5;
            BuffId = 0;
            BuffEffect = string.Empty;
        }
        #endregion

        #region 字段属性
        [Action("BuffId", "BuffId", "BuffId", E_EditType.INPUT)]
        public int BuffId { get; set; }

        [Action("Buff特效", "Buff特效", "BuffEffect", E_EditType.EFFECT)]
        public string BuffEffect { get; set; }
        /// <summary>
        /// Returns null, not an empty array, for the timing notes.
        /// </summary>
        public override string[] opportunityExplain => null;

        #endregion

        #region 功能函数
        public override void OnSave()
        {
            base.OnSave();
            if (BuffEffect.Filled())
            {
                mSkillRes.Add(BuffEffect);
                AddSkillEffectConfig(BuffEffect);
            }
        }
        #endregion
    }
}
