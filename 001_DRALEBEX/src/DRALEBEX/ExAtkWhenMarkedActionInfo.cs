/*
 * Configures bonus damage against a marked target. When the target entity passed from the parent
 * carries buff TargetBuffID, damage is applied through buff HurtBuffID, with ExtRatio as the bonus
 * ratio. opportunityExplain holds only the two headings, so no trigger or parameter ids are
 * documented.
 */
namespace DRALEBEX
{
    using System;


    // 1071                 目标身上特殊标记，触发额外伤害
    [Serializable]
    public class ExAtkWhenMarkedActionInfo : EditorInfoNew
    {
        /// <summary>
        /// All ids and the ratio start at zero; ParamTarget is left unset.
        /// </summary>
        public ExAtkWhenMarkedActionInfo()
        {
            mId = 1071;
            HurtBuffID = 0;
            ExtRatio = LFixed.zero;
            TargetBuffID = 0;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机",
                   
                    "参数",
                    
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("当敌人身上有这个buff的时候生效", "coder")]
        public int TargetBuffID { get; set; }

        [ActionAttribute("伤害加成比例", "coder")]
        public LFixed ExtRatio { get; set; }

        [ActionAttribute("伤害的buff的ID", "coder")]
        public int HurtBuffID { get; set; }

        [ActionAttribute("受伤害目标(KernalEntity)", "coder")]
        public string ParamTarget { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Registers a name in mSkillRes and the effect config only when Filled() accepts it.
        /// </summary>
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
