/*
 * Configures a drag action. The constructor sets its type id, and the properties hold what the
 * designer, artist and coder fill in. opportunityExplain lists the trigger ids and parameter ids
 * that the action reports. On save, the base save runs first; then the hook and chain effect
 * names, when filled, are added to the skill's resource list and its effect config.
 */
namespace DRALEBEX
{
    using System;

    // 1032				拖拽
    [Serializable]
    public class DragActionInfo : EditorInfoNew
    {
        public DragActionInfo()
        {
            mId = 1032;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id:",
                    "   id = 1 : 有目标，拖拽开始时",
                    "   id = 2 : 有目标，拖拽结束时",
                    "   id = 3 : 拖拽结束时",
                    "",
                    "参数id:",
                    "   id = 1 : 开始位置(V3 逻辑)",
                    "   id = 2 : 当前时机对应的位置(V3 逻辑)",
                    "   id = 3 : 拖拽目标(DescInfo 逻辑)",
                };
                return arr;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
            // res
            AddRes(HookEffect);
            AddRes(ChainEffect);
        }

        /// <summary>
        /// A name that fails Filled() is skipped, so an unset effect adds nothing to mSkillRes or
        /// to the effect config.
        /// </summary>
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        #endregion

        // 由外面的子弹原子赋值，不要颗粒化给策划去配

        [ActionAttribute("拖拽目标(Desc 逻辑)", "coder", "Target", E_EditType.INPUT, null)]
        public string Target { get; set; }

        [ActionAttribute("默认位置(Vec3 逻辑)", "coder", "DefaultPos", E_EditType.INPUT, null)]
        public string DefaultPos { get; set; }

        [ActionAttribute("钩子效果", "artist", "HookEffect", E_EditType.EFFECT, null)]
        public string HookEffect { get; set; }

        [ActionAttribute("锁链效果", "artist", "ChainEffect", E_EditType.EFFECT, null)]
        public string ChainEffect { get; set; }

        [ActionAttribute("拖拽位置相对偏移", "designer")]
        public Serializable_Vector3 EndPosDelta { get; set; }

        /// <summary>
        /// Get() converts the serializable offset to a Vec3 on every read, so a change to
        /// EndPosDelta shows up at once.
        /// </summary>
        public Vec3 EndPosDelta_V3
        {
            get { return EndPosDelta.Get(); }
        }

        [ActionAttribute("拖拽速度", "designer")]
        public LFixed DragSpeed { get; set; }

        [ActionAttribute("拖拽延迟", "designer")]
        public LFixed DragDelay { get; set; }
    }
}
