/*
 * Caches skill sequences by skill ID and collects the resource and voice paths listed in their
 * configs; the file also declares plain PvP record holders. LoadSkillSequence must run first: it
 * creates and reads a KBaseSequence for each ID not yet cached. GetSkillRespath then looks the
 * sequence up through GetSkillSequenceById and appends entries from each config's mSkillRes and,
 * when present, ActionVoiceRes into lists the caller supplies. Dispose empties the cache once,
 * after which lookups return null and nothing is added.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KBattleConfigManager : IDisposable
    {
        private bool mDispose;

        /// <summary>
        /// Holds one loaded sequence per skill ID; only LoadSkillSequence fills it and Dispose
        /// empties it.
        /// </summary>
        private Dictionary<int, KBaseSequence> mSkillSequenceDic = new Dictionary<int, KBaseSequence>();

        /// <summary>
        /// Appends and never clears: the caller owns both lists and duplicates are kept, so calling
        /// twice for one skill lists its paths twice. An unknown ID, or a model with no configs,
        /// leaves both lists unchanged.
        /// </summary>
        public void GetSkillRespath(int skillId, List<string> cachedRes, List<string> cachedVoice)
        {
            KBaseSequence seq = GetSkillSequenceById(skillId);

            if (seq != null && seq.Model != null && seq.Model.ConfigCount > 0)
            {
                for (int i = 0, imax = seq.Model.ConfigCount; i < imax; ++i)
                {
                    EditorInfoNew item = seq.Model.At(i);
                    List<string> resList = item.mSkillRes;

                    for (int j = 0, jmax = resList.Count; j < jmax; j++)
                    {
                        var res = resList[j];
                        cachedRes.Add(res);
                    }

                    // Voice paths are optional per config; a null list adds nothing.
                    resList = item.ActionVoiceRes;

                    if (resList != null)
                    {
                        for (int k = 0, kmax = resList.Count; k < kmax; k++)
                        {
                            var voice = resList[k];
                            cachedVoice.Add(voice);
                        }
                    }
                }
            }
        }

        public void GetSkillVoiceRespatch() { }

        public void LoadSkillSequence(List<int> skillList)
        {
            for (int i = 0, imax = skillList.Count; i < imax; ++i)
            {
                int id = skillList[i];

                // Cached IDs are skipped, so duplicate IDs in skillList or repeated calls read
                // each sequence only once.
                if (mSkillSequenceDic.ContainsKey(id) == false)
                {
                    KBaseSequence bs = new KBaseSequence();
                    // SkillID is set on the model before Read runs, so Read sees the ID of the
                    // sequence being built.
                    bs.Model.SkillID = id;
                    bs.Model.Read();
                    mSkillSequenceDic[id] = bs;
                }
            }
        }

        public KBaseSequence GetSkillSequenceById(int skillId)
        {
            // Returns null before anything is loaded and for IDs never loaded; GetSkillRespath
            // checks for that null.
            if (mSkillSequenceDic.Count > 0 && mSkillSequenceDic.ContainsKey(skillId))
                return mSkillSequenceDic[skillId];
            return null;
        }

        public virtual void Dispose()
        {
            // The mDispose flag turns repeated Dispose calls into no-ops.
            if (mDispose)
            {
                return;
            }
            mDispose = true;
            mSkillSequenceDic.Clear();
        }
    }

    #region PvP数据记录

    /// <summary>
    /// The classes below are data-only PvP statistics records holding team IDs, counts and LFixed
    /// times or progress values, with no behaviour of their own.
    /// </summary>
    public class KOccupyFinishedRecord
    {
        public int WinTeam;
        public LFixed TotalTime;
        public LFixed ProgressA;
        public LFixed ProgressB;
        public LFixed ProgressWin;
        public LFixed ProgressLost;
    }

    public class KCarModeFinishedRecord
    {
        public int WinTeam;
        public LFixed TotalTime;
        public LFixed Progress;
    }

    public class KCarModeStepRecord
    {
        public int StepID;
        public LFixed UseTime;
    }

    public class KSupplyUseCountRecord
    {
        public int ID;
        public int UseCount;
    }

    public class KBossBornRecord
    {
        public LFixed UseTime;
        public int TeamID;
        public LFixed ProgressA;
        public LFixed ProgressB;
    }

    public class KSupplyDestroyRecord
    {
        public int ID;
        public int TeamID;
    }

    public class KSupplyAddHpRecord
    {
        public int TotalAddHp;
        public int TeamID;
    }

    public class KBastionHurtRecord
    {
        public int HurtTotalByPlayer;
        public int HurtTotal;
        public int TeamID;
    }

    public class KCarModeRecord
    {
        public LFixed CarModeStartTime;
        public LFixed CarModeEndTime;
        public LFixed CarMoveProgress;
        public int WinTeamID;
    }

    #endregion
}
