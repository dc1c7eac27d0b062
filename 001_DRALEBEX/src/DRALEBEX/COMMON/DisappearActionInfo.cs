/*
 * Disappear action settings with mId 60, an empty effect name and a default destroy distance of 5.
 * OnSave runs the base save and then hands EffectName to AddRes for registration.
 */
using System;

namespace DRALEBEX.COMMON
{
    /// <summary>
    /// 消失原子
    /// </summary>
    [Serializable]
    public class DisappearActionInfo : EditorInfo
    {
        #region 构造函数
        public DisappearActionInfo()
        {
            mId = 60;
            EffectName = string.Empty;
            DestroyDistance = Fix.ToFix(5d);
        }
        #endregion

        #region 接口实现
        [Action("消失的特效名称", "designer", "EffectName", E_EditType.EFFECT)]
        public string EffectName { get; set; }


        [Action("移动多远会消失", "designer", "DestroyDistance", E_EditType.INPUT)]
        public LFixed DestroyDistance { get; set; }

        #endregion

        #region 功能函数

        public override void OnSave()
        {
            base.OnSave();
            AddRes(EffectName);
        }

        /// <summary>
        /// Skips names that fail Filled(). Any other name is recorded in mSkillRes and in
        /// AddSkillEffectConfig.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        #endregion
    }
    
}
