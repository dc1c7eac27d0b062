/*
 * Editor configuration for changing an armor buff over time, tagged E_ActionType.RecoverOffArmor.
 * BuffTarget names a Desc target as text, BuffId gives the armor buff, and ValuaPerSecond the
 * armor removed each second. The help text gives timing 1 for when the add or removal completes,
 * and lists no parameters.
 */
using System;


namespace DRALEBEX
{
    [Serializable]
    public class RecoverOffArmorActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Defaults leave the buff id at 0, the target empty and the rate at zero.
        /// </summary>
        public RecoverOffArmorActionInfo() : base()
        {
            mId = E_ActionType.RecoverOffArmor;
            ValuaPerSecond = LFixed.zero;
            BuffId = 0;
            BuffTarget = string.Empty;
        }

        [ActionAttribute("buff目标(Desc 逻辑)", "coder", "BuffTarget", E_EditType.INPUT, null)]
        public string BuffTarget { get; set; }

        [ActionAttribute("需要改变的护甲buffId", "coder", "BuffId", E_EditType.INPUT, null)]
        public int BuffId { get; set; }

        [ActionAttribute("每秒扣护甲值", "designer", "ValuaPerSecond", E_EditType.INPUT, null)]
        public LFixed ValuaPerSecond { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                string[] opportunity =
                {
                    "时机",
                    "    id = 1 : 增加或扣除完成",
                    "参数"
                };

                return opportunity;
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
