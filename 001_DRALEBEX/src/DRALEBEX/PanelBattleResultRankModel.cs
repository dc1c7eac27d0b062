/*
 * Singleton store of praise counts keyed by sid. AddPraiseRecord increments a per-sid count,
 * GetPriaseCountBySid reads it and returns 0 for unknown sids, and Clear empties the store.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class PanelBattleResultRankModel : SimpleSingleton<PanelBattleResultRankModel>
    {
        //记录当前玩家是否赞过他人
        public Dictionary<uint, int> DicPraiseCount = new Dictionary<uint, int>();

        public PanelBattleResultRankModel()
        {

        }

        /// <summary>
        /// The first call for a sid inserts 0 and then increments it, so the count reads 1.
        /// </summary>
        public void AddPraiseRecord(uint sid)
        {
            if (!DicPraiseCount.ContainsKey(sid))
            {
                DicPraiseCount.Add(sid, 0);
            }
            DicPraiseCount[sid]++;
        }

        public int GetPriaseCountBySid(uint sid)
        {
            if (!DicPraiseCount.ContainsKey(sid))
            {
                return 0;
            }
            return DicPraiseCount[sid];
        }

        public void Clear()
        {
            DicPraiseCount.Clear();
        }
    }
}
