/*
 * Keeps one match's scoreboard: per-sid kill counts, death counts and total kill counts in three
 * dictionaries, plus the two team scores. Record and Set methods overwrite a sid's entry with the
 * latest absolute count rather than adding to it. They ignore sids at or below zero and negative
 * counts. Getters return 0 for unknown sids, and the MySelf variants look up the local player's
 * sid from DataManager's fight info. Sorted views copy a dictionary into a new list, and Clear
 * empties everything for the next match.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class GameScoreData : IDataManager
    {
        //PlayerScoreInfo
        private Dictionary<int, int> mDicKillCount = new Dictionary<int, int>();//阵营杀敌数
        private Dictionary<int, int> mDicDeadCount= new Dictionary<int, int>();//阵亡数

        private uint mMyTeamScore = 0;
        private uint mOhterTeamScore= 0;

        private Dictionary<int, int> mDicTotalKilledCount = new Dictionary<int, int>();//总击杀数

        /// <summary>
        /// 记录击杀数
        /// </summary>
        public void RecordKilledCount(int sid, int score)
        {
            if (sid <= 0 || score < 0)
            {
                return;
            }
            
            if (!mDicKillCount.ContainsKey(sid))
            {
                mDicKillCount.Add(sid, score);
            }

            // The count is a snapshot, not an increment: sending 3 then 5 for one sid leaves 5,
            // not 8.
            mDicKillCount[sid] = score;
        }

        /// <summary>
        /// 记录阵亡数
        /// </summary>
        public void RecordDeadCount(int sid, int count)
        {
            if (sid <= 0 || count < 0)
            {
                return;
            }

            if (!mDicDeadCount.ContainsKey(sid))
            {
                mDicDeadCount.Add(sid, count);
            }

            // Same overwrite rule as kills: the latest count replaces the old one.
            mDicDeadCount[sid] = count;
        }

        /// <summary>
        /// 根据玩家Sid查询击杀数
        /// </summary>
        public int GetKilledCountBySid(int sid)
        {
            if (mDicKillCount.ContainsKey(sid))
            {
                return mDicKillCount[sid];
            }
            return 0;
        }

        /// <summary>
        /// 根据玩家Sid查询死亡数
        /// </summary>
        public int GetDeadCountBySid(int sid)
        {
            if (mDicDeadCount.ContainsKey(sid))
            {
                return mDicDeadCount[sid];
            }
            return 0;
        }
        /// <summary>
        /// 自己的击杀数
        /// </summary>
        public int GetMySelfKilledCount()
        {
            // Casts the local player's match_role sid to int before the lookup;
            // mFightListInfo.mMyRoleInfo must already be set, since every link is dereferenced.
            return GetKilledCountBySid((int)SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo.match_role.sid);
        }

        /// <summary>
        /// 自己的死亡数
        /// </summary>
        public int GetMySelfDeadCount()
        {
            return GetDeadCountBySid((int)SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo.match_role.sid);
        }

        /// <summary>
        /// 自己的总击杀数
        /// </summary>
        public int GetTotalKilledCount()
        {
            int sid = (int)SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo.match_role.sid;

            return GetTotalKilledCountBySid(sid);
        }

        /// <summary>
        /// 获取总击杀数
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        public int GetTotalKilledCountBySid(int sid)
        {
            if (mDicTotalKilledCount.ContainsKey(sid))
            {
                return mDicTotalKilledCount[sid];
            }
            return 0;
        }

        public void SetTotalKilledCountBySid(int sid, int count)
        {
            if (sid <= 0 || count < 0)
            {
                return;
            }

            if (!mDicTotalKilledCount.ContainsKey(sid))
            {
                mDicTotalKilledCount.Add(sid, 0);
            }

            mDicTotalKilledCount[sid] = count;
        }

        public int GetAssitsCount(int sid)
        {
            // Assists are derived as total kills minus own kills, so a total of 7 and kills of 4
            // give 3; a sid missing from a table counts as 0 there.
            return GetTotalKilledCountBySid(sid) - GetKilledCountBySid(sid);
        }

        /// <summary>
        /// 按击杀数排序
        /// </summary>
        public List<KeyValuePair<int, int>> GetKilledCountSortedList()
        {
            //Dictionary<TKey,TValue> key:sid value：击杀数
            if (mDicKillCount.Count>0)
            {
                List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>(mDicKillCount);
                // Sorts by kill count, highest first, so {sid 2:1, sid 7:4} becomes [7:4, 2:1].
                // Equal counts fall back to the pairs' hash codes, so their order is not tied to
                // sid. Returns null rather than an empty list when no kills are recorded.
                list.Sort(delegate(KeyValuePair<int, int> s1, KeyValuePair<int, int> s2)
                {
                    if (s1.Value != s2.Value)
                    {
                        return s2.Value - s1.Value;
                    }
                    else
                    {
                        return s1.GetHashCode() - s2.GetHashCode();
                    }
                });
                return list;
            }

            return null;
        }

        /// <summary>
        /// 按总阵亡数排序
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<int, int>> GetTotalDeadCoount()
        {
            if (mDicDeadCount.Count > 0)
            {
                List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>(mDicDeadCount);
                // Same shape, but ascending by deaths, with ties in reverse hash order; returns
                // null when the table is empty.
                list.Sort(delegate(KeyValuePair<int, int> s1, KeyValuePair<int, int> s2)
                {
                    if (s1.Value != s2.Value)
                    {
                        return s1.Value - s2.Value;
                    }
                    else
                    {
                        return s2.GetHashCode() - s1.GetHashCode();
                    }
                });
                return list;
            }
           
            return null;
        }

        /// <summary>
        /// 按总阵亡数排序
        /// </summary>
        /// <returns></returns>
        public List<int> GetDeadCountSort()
        {
            // Reduces the death table to its distinct values in ascending order, so deaths {3:2,
            // 5:0, 8:2} give [0, 2]; returns null when no deaths are recorded.
            List<KeyValuePair<int, int>> list = GetTotalDeadCoount();
            if (list != null)
            {
                List<int> deadCounts = new List<int>();
                for (int i = 0,li = list.Count; i < li; i++)
                {
                    KeyValuePair<int, int> kDeCountPair = list[i];
                    if (!deadCounts.Contains(kDeCountPair.Value))
                    {
                        deadCounts.Add(kDeCountPair.Value);
                    
                    }
                }
                deadCounts.Sort(delegate(int item1, int item2)
                {
                    return item1 - item2;
                });

                return deadCounts;
            }
            return null;
        }

        /// <summary>
        /// 按总击杀数排序
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<int, int>> GetTotalKilledCountSortedList()
        {
            if (mDicTotalKilledCount.Count > 0)
            {
                List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>(mDicTotalKilledCount);
                // Total kills, highest first, with the same tie rule as GetKilledCountSortedList.
                list.Sort(delegate(KeyValuePair<int, int> s1, KeyValuePair<int, int> s2)
                {
                    if (s1.Value != s2.Value)
                    {
                        return s2.Value - s1.Value;
                    }
                    else
                    {
                        return s1.GetHashCode() - s2.GetHashCode();
                    }
                });
                return list;
            }

            return null;
        }

        public uint MyTeamScore
        {
            get
            {
                return mMyTeamScore;
            }
            set
            {
                mMyTeamScore = value;
            }
        }
        public uint OtherTeamScore
        {
            get
            {
                return mOhterTeamScore;
            }
            set
            {
                mOhterTeamScore = value;
            }
        }

        /// <summary>
        /// 是否初始化化
        /// </summary>
        /// <returns></returns>
        public bool IsGameScoreInit()
        {
            // True only while all three tables are empty, that is before any record arrives or
            // after Clear; team scores are not checked.
            if (mDicKillCount.Count > 0 || mDicDeadCount.Count > 0 || mDicTotalKilledCount.Count > 0)
            {
                return false;
            }

            return true;
        }
        public void Clear()
        {
            // Resets both team scores and all three tables, so IsGameScoreInit returns true
            // afterwards.
            mMyTeamScore = 0;
            mOhterTeamScore = 0;
            mDicKillCount.Clear();
            mDicDeadCount.Clear();
            mDicTotalKilledCount.Clear();
        }
    }
}
