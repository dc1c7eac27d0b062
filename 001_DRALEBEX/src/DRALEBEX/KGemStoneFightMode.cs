/*
 * Runs the gem-stone PvP mode. InitModel reads the mode record, sets up the stone logic with the
 * record's show time and loads the stone timing constants. Update then counts down until the
 * battle begins and opens the gate. After that, every frame advances the stone logic, refreshes
 * the model and checks the model's end condition until mIsBattleEnd is set. The team holding more
 * stones wins, and -1 is sent on a tie.
 */
using System;
using TBL;

namespace DRALEBEX
{
    public class KGemStoneFightMode : KBaseGameMode
    {
        #region Interface

        public KGemStoneFightModel mModel;
        public LFixed mBeginBattleCD;
        public KGemStoneLogic mStoneLogic;

        bool mDisposed;

        public KGemStoneFightMode()
        {
        }

        public override int Type
        {
            get
            {
                return (int)E_PVPMode.GEM_MODE;
            }
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            // The field takes whatever TryDispose returns, and the mDisposed guard above keeps
            // this to one run.
            mStoneLogic = mStoneLogic.TryDispose();
        }

        public override void Start()
        {
        }

        public override void Update()
        {
            base.Update();

            if (mModel.mIsBattleBegin)
            {
                mStoneLogic.Update();

                mModel.UpdateData();
                if (!mModel.mIsBattleEnd)
                {
                    CheckBattleEnd();
                }
            }
            else
            {
                // The countdown drops by one frame's time. Unlike the other modes here, the gate
                // opens only once it reaches zero.
                mBeginBattleCD -= GameConfig.FTime;
                if (mBeginBattleCD <= LFixed.zero)
                {
                    mBeginBattleCD = LFixed.zero;
                    mModel.mIsBattleBegin = true;

                    OpenGate();
                }
            }
        }

        public override void InitModel(int modeID)
        {
            mModel = new KGemStoneFightModel();
            Scene.Model = mModel;

            TBL.X_Mode.Data.Values data = null;
            if (TBL.X_Mode.Data.map.TryGetValue(modeID, out data))
            {
                Scene.PVPRecord = data;
                Scene.CurMapID = data.map_id;

                mStoneLogic = new KGemStoneLogic();
                mStoneLogic.Init(Fix.ToFix(data.show_time));

                mBeginBattleCD = mModel.GetBattleBeginTime(data);
                mModel.mGameTotalTime = Fix.ToFix(data.GameTime);
                // The constant is read as fixed point and the cast truncates it to int, so 30.5
                // becomes 30.
                mModel.StoneTimeCount = (int) E_ConstantValue.GetFloatLFixedValue(121);
                mModel.CountDownMax =
                    E_ConstantValue.GetFloatLFixedValue(122);
                mModel.mIsBattleBegin = false;
            }
            else
            {
            }
        }
        #endregion

        #region Private Method

        void CheckBattleEnd()
        {
            bool isMeetBattleEndCondition = mModel.CheckEnd();
            if (isMeetBattleEndCondition)
            {
                // Example: 4 stones against 2 gives team 0, and 3 against 3 gives -1, meaning no
                // team wins.
                int winTeam = -1;
                if (mModel.TeamAStoneCount > mModel.TeamBStoneCount)
                {
                    winTeam = 0;
                }
                else if (mModel.TeamBStoneCount > mModel.TeamAStoneCount)
                {
                    winTeam = 1;
                }
                else
                {
                    winTeam = -1;
                }

                SendBattleEnd(winTeam);

                // The flag is set after SendBattleEnd, so Update never calls this again and the
                // end is sent only once.
                mModel.mIsBattleEnd = true;
            }
        }
        #endregion

    }

}
