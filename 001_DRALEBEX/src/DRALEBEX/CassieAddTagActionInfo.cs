/*
 * Holds editor settings for a tag action: a target description and a buff id, with an empty timing
 * list. On save it looks the buff id up in the buff table and, when a row exists, passes that
 * row's atr_effect name to AddRes, which adds it to mSkillRes and calls AddSkillEffectConfig.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CassieAddTagActionInfo : EditorInfoNew
    {
        public CassieAddTagActionInfo()
        {
            mId = 3019;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {

                };
                return explain;
            }
        }

        [Action("标记目标（desc)", "coder")]
        public string TagTarget { get; set; }

        [Action("标记buffID", "coder")]
        public int BuffID { get; set; }


        public override void OnSave()
        {
            base.OnSave();
            var buffMap = TBL.X_Buff.Data.map;
            // The lookup is guarded by ContainsKey, so an id missing from the table adds nothing.
            if (buffMap.ContainsKey(BuffID))
            {
                TBL.X_Buff.Data.Values buffVal = buffMap[BuffID];
                AddRes(buffVal.atr_effect);
            }
        }

        private void AddRes(string resName)
        {
            // Names that Filled() rejects are skipped, so a buff row with no effect name adds
            // nothing.
            if (resName.Filled())
            {
                mSkillRes.Add(resName);

                AddSkillEffectConfig(resName);
            }
        }

    }
}
