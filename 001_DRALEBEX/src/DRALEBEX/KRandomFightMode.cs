/*
 * Runs the random PvP mode as a start countdown followed by a race to a score cap or a time limit.
 * InitModel reads the mode record, the score cap and the total game time, and Update opens the
 * gate once the countdown runs out. During battle, each frame checks the time limit and the score
 * cap and, when either is reached, sends the winner once.
 */
using System;
using TBL;

namespace DRALEBEX
{
    public class KRandomFightMode : KBaseGameMode
    {
        #region Values


        public KGameSceneModel mModel;
        public LFixed mBeginBattleCD;
        /// <summary>
        /// Score cap read from integer config 107; either team reaching it ends the battle.
        /// </summary>
        public int mMaxScore;

        bool mDisposed;

        #endregion

        #region Interface
        public KRandomFightMode()
        {
        }

        public override int Type
        {
            get
            {
                return (int)E_PVPMode.RANDOM_P_LIST;
            }
        }

        public override void Start()
        {
        }

        public override void Update()
        {
            base.Update();

            if (mModel.mIsBattleBegin)
            {
                if (!mModel.mIsBattleEnd)
                {
                    CheckBattleEnd();
                }
            }
            else
            {
                mBeginBattleCD -= GameConfig.FTime;
                // The gate opens at LFixed._07 or below, and the countdown is then clamped to
                // zero.
                if (mBeginBattleCD <= LFixed._07)
                {
                    mBeginBattleCD = LFixed.zero;
                    mModel.mIsBattleBegin = true;

                    OpenGate();
                }
            }
        }

        void CheckBattleEnd()
        {
            bool isMeetBattleEndCondition = false;
            // A total time of zero turns off the time limit and leaves only the score cap.
            if (mModel.mGameTotalTime != LFixed.zero
                && mModel.mGameTime >= mModel.mGameTotalTime)
            {
                isMeetBattleEndCondition = true;
            }
            else if (mModel.mTeamAScore >= mMaxScore
                     || mModel.mTeamBScore >= mMaxScore)
            {
                isMeetBattleEndCondition = true;
            }

            if (isMeetBattleEndCondition)
            {
                // Example: with a cap of 10, scores of 10 and 7 give team 0, while time running
                // out at 5 to 5 sends -1.
                int winTeam = -1;
                if (mModel.mTeamAScore > mModel.mTeamBScore)
                {
                    winTeam = 0;
                }
                else if (mModel.mTeamBScore > mModel.mTeamAScore)
                {
                    winTeam = 1;
                }
                else
                {
                    winTeam = -1;
                }

                SendBattleEnd(winTeam);

                // Setting the flag stops Update from checking again, so the end is sent only once.
                mModel.mIsBattleEnd = true;
            }
        }

        public override void InitModel(int modeID)
        {
            mModel = new KGameSceneModel();
            mModel.Init();
            Scene.Model = mModel;

            if (TBL.X_Mode.Data.map.TryGetValue(modeID, out Scene.PVPRecord))
            {
                Scene.CurMapID = Scene.PVPRecord.map_id;
                mMaxScore = E_ConstantValue.GetIntValue(107);

                mBeginBattleCD = mModel.GetBattleBeginTime(Scene.PVPRecord);
                mModel.mGameTotalTime = Fix.ToFix(Scene.PVPRecord.GameTime);
                mModel.mIsBattleBegin = false;
            }
            else
            {
            }
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            // The model takes TryDispose's result, and the mDisposed guard keeps this to one run.
            mModel = mModel.TryDispose();
        }

        #endregion
    }
}
