/*
 * Configures a chain pull-back action: a default logical position, hook and chain effect names
 * edited as effects, an end-position offset and a drag speed. Two timings are listed, chain start
 * (1) and chain end (2), and two parameters carry the start position and the position for the
 * current timing. The offset is stored in serializable form and read as a Vec3 through a read-only
 * property.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class ChainBackActionInfo : EditorInfoNew
    {
        public ChainBackActionInfo()
        {
            mId = 1049;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // The blank entry separates the timing-id block from the parameter-id block in the
                // displayed text.
                string[] explain = new string[]
                {
                    "时机id:",
                    "   id = 1 : 链条效果开始时",
                    "   id = 2 : 链条效果结束时",
                    string.Empty,
                    "参数id:",
                    "   id = 1 : 开始位置(V3 逻辑)",
                    "   id = 2 : 当前时机对应的位置(V3 逻辑)",
                };
                return explain;
            }
        }

        [Action("默认位置(Vec3 逻辑)", "coder")]
        public string DefaultPos { get; set; }
        
        [Action("钩子效果", "artist", E_EditType.EFFECT)]
        public string HookEffect { get; set; }

        [Action("锁链效果", "artist", E_EditType.EFFECT)]
        public string ChainEffect { get; set; }

        [Action("回收结束位置相对偏移", "designer")]
        public Serializable_Vector3 EndPosDelta { get; set; }

        /// <summary>
        /// Calls Get() on every read instead of caching, so a new EndPosDelta is seen on the next
        /// access.
        /// </summary>
        public Vec3 EndPosDelta_V3
        {
            get { return EndPosDelta.Get(); }
        }
        
        [Action("链条回收速度", "designer")]
        public LFixed DragSpeed { get; set; }

        public override void OnSave()
        {
            base.OnSave();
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
