/*
 * Builds the per-battle roster for both teams, where each Record holds one hero's starting setup,
 * read from the X_Hero table. The Record constructor looks up the hero's table row, keeps a
 * trimmed copy of its skill list and resolves its summons into their own table rows. A hero id
 * missing from the table leaves only the ids and an empty skill list.
 */
using TBLDB;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KBattleUnit
    {
        public IList<Record> mTeamA;
        public IList<Record> mTeamB;
        public int mRandom;

        /// <summary>
        /// One unit's setup; when the hero id is not in the table, HeroRecord stays at its default
        /// and SummonList stays null.
        /// </summary>
        public class Record
        {
            public int HeroID;
            public int EntityID;
            public List<int> Skills;

            public bool IsRobot;
            public int LockType = (int)KLockEnemyType.CLOSEST;
            public int AILevel = IntValueManager.IV_1000;
            public int AssistAimType;

            public TBL.X_Hero.Data.Values HeroRecord;
            public List<TBL.X_Hero.Data.Values> SummonList;

            /// <summary>
            /// Example: a row with five skills and init_skill_count 3 keeps the first three skills;
            /// summon ids {0, 7} add only the row for 7, if that row exists.
            /// </summary>
            public Record(int heroID, int entityID)
            {
                HeroID = heroID;
                EntityID = entityID;
                if (!TBL.X_Hero.Data.map.TryGetValue(HeroID, out HeroRecord))
                {
                    Skills = new List<int>();
                    return;
                }
                // Copies the table's skill array into a new list, so the trimming below removes
                // entries from this unit's list only, not from the shared table row.
                Skills = new List<int>(HeroRecord.skill);
                if (Skills.Count > HeroRecord.init_skill_count)
                {
                    // Drops skills from the end, so the first init_skill_count skills keep their
                    // table order.
                    while (Skills.Count > HeroRecord.init_skill_count)
                    {
                        Skills.RemoveAt(Skills.Count - 1);
                    }
                }
                if (HeroRecord.summon.Length > 0)
                {
                    for (int i = 0; i < HeroRecord.summon.Length; ++i)
                    {
                        int summon = HeroRecord.summon[i];
                        TBL.X_Hero.Data.Values summonRecord;
                        // Zero summon ids and ids with no table row are skipped; SummonList is
                        // created on the first match, so it stays null when the hero has no valid
                        // summon.
                        if (summon != 0 && TBL.X_Hero.Data.map.TryGetValue(summon, out summonRecord))
                        {
                            if (this.SummonList == null)
                            {
                                this.SummonList = new List<TBL.X_Hero.Data.Values>(2);
                            }
                            this.SummonList.Add(summonRecord);
                        }
                    }
                }
            }
        }
    }
}
