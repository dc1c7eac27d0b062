/*
 * Holds the settings for a step with ID 2098 that stops audio, using a text list that maps skin
 * ids to audio ids. OnSave runs the base save first. It then parses that text into
 * mAudioOpSkinInfoList and adds each audio id, as a string, to ActionVoiceRes without repeats.
 * When the text is empty, the parsed list is cleared to null.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class StopAudioActionInfo : EditorInfoNew
    {
        [ActionAttribute("皮肤id对应AudioID 序列(以逗号隔开)", "designer","Skin2AudioList", DRALEBEX.E_EditType.INPUT)]
        public string Skin2AudioList { get; set; }

        [ActionAttribute("技能主体是召唤物", "designer", "IsSummon", DRALEBEX.E_EditType.INPUT)]
        public bool IsSummon { get; set; }

        /// <summary>
        /// This is derived data rebuilt on every save from Skin2AudioList. Edits made to it
        /// directly are lost on the next save.
        /// </summary>
        public AudioOpSkinInfoList mAudioOpSkinInfoList { get; set; }
        public StopAudioActionInfo()
        {
            mId = 2098;
            IsSummon = false;
        }
        public override string[] opportunityExplain
        {
            get
            {
                string[] s = new string[]{"时机",
                "参数"
                };
                return s;
            }
        }

        public override void OnSave()
        {
            base.OnSave();

            // Empty or unset text skips parsing entirely and takes the null branch.
            if (StringExt.Filled(Skin2AudioList))
            {
                // A new parser runs on each save, so the previous list is never merged with the
                // new one.
                mAudioOpSkinInfoList = new AudioOpSkinInfoList().Parse(Skin2AudioList);
                for (int i = 0, length = mAudioOpSkinInfoList.Count; i < length; i++)
                {
                    // The ids are stored as text because ActionVoiceRes holds strings. For
                    // example, audio id 42 becomes "42".
                    string id = mAudioOpSkinInfoList[i].AudioId.ToString();
                    // The Contains check keeps ActionVoiceRes free of duplicates when several
                    // skins share an audio id or when the step is saved again.
                    if (!ActionVoiceRes.Contains(id))
                    {
                        ActionVoiceRes.Add(id);
                    }
                }
            }
            else
            {
                // Setting the list to null means that removing the text also removes the parsed
                // list. Readers must handle null.
                mAudioOpSkinInfoList = null;
            }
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
