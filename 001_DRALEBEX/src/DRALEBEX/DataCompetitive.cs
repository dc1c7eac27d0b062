/*
 * Holds competitive ranking state, each value kept in a field and exposed through a plain property
 * with no checks. The state covers a global rank list, season settlement rewards, the weekly
 * reward response, upgrade and downgrade counts, and the time until the next clearing. DataManager
 * registers it among the models it clears together.
 */
using UnityEngine;
using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
    public class DataCompetitive : IDataManager
    {
        public bool IsUnderMaintenance = false;
        /// <summary>
        /// Backs GlobalRank and is null until a caller assigns the list.
        /// </summary>
        private List<PbRoleIconInfo> mGrandMasterRankData = null;
        /// <summary>
        /// Backs SettlementRewards and, like the rank list, stays null until assigned.
        /// </summary>
        private List<RankSeasonRewardsInfo> mSettlement = null;
        private RedeemRankWeekRewardsRsp mWeekRewardsData;
        private int mUpGradeNum;
        private int mDownGradeNum;
        /// <summary>
        /// Unsigned, so it cannot hold a negative delta.
        /// </summary>
        private uint mNextClearingDeltaTime;
        public int MyRankInGlobal = 0;
        public string CompetitiveNote = string.Empty;

        public int UpGradeNum { get { return mUpGradeNum; } set { mUpGradeNum = value; } }
        public int DownGradeNum { get { return mDownGradeNum; } set { mDownGradeNum = value; } }

        public RedeemRankWeekRewardsRsp WeekRewardsData
        {
            get
            {
                return mWeekRewardsData;
            }

            set
            {
                mWeekRewardsData = value;
            }
        }

        public List<PbRoleIconInfo> GlobalRank
        {
            get
            {
                return mGrandMasterRankData;
            }

            set
            {
                mGrandMasterRankData = value;
            }
        }

        public List<RankSeasonRewardsInfo> SettlementRewards
        {
            get
            {
                return mSettlement;
            }

            set
            {
                mSettlement = value;
            }
        }

        public uint NextClearingDeltaTime
        {
            get
            {
                return mNextClearingDeltaTime;
            }

            set
            {
                mNextClearingDeltaTime = value;
            }
        }

        public void Clear()
        {

        }
    }
}
