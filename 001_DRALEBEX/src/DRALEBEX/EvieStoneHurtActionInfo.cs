/*
 * Holds a base damage for a stone hit. Trigger 1 fires when the skill ends and passes the final
 * damage and the elapsed time as parameters 1 and 2. OnSave only runs the base save. AddRes
 * registers a name in mSkillRes and in the effect config only when Filled() accepts it.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class EvieStoneHurtActionInfo : EditorInfoNew
    {
        public EvieStoneHurtActionInfo()
        {
            mId = 3035;
            BaseDamage = LFixed.zero;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id:",
                    "   id = 1 : 技能结束时",
                    "参数id:",
                    "   id = 1 :最终伤害",
                    "   id = 2 :流逝的时间",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("基础伤害(DescInfo)", "designer")]
        public LFixed BaseDamage { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }

        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
