/*
 * Runs the occupy PvP mode, which alternates occupy rounds and escort-cart rounds. Start prepares
 * the source team, the map's Bezier path data and the occupy points. After the start countdown,
 * Update opens the gate, shows the guide line for ten time units and starts the point logic. An
 * occupy round ends when the points report mOccupyIsOver; it is scored and a cart owned by the
 * points' winner is spawned or reused. A cart round ends when the cart reaches the path end or
 * runs out of path and extra time, and after RESET_POS_TIME the next occupy round resets heroes,
 * buffs and the cart, until the model reports the game finished.
 */
using System;
using System.Collections.Generic;
using TBL;

namespace DRALEBEX
{
    public class KOccupyGameMode : KBaseGameMode
    {
        #region Values

        public KOccupyGameSceneModel mModel;
        public LFixed mBeginBattleCD;

        KOccupyPoints mOccupyPoints;

        /// <summary>
        /// The cart is created in the first cart round, and mCarData then refers to its model's
        /// CarData in every later round.
        /// </summary>
        bool mCarInited = false;
        KCarData mCarData;

        KernalEntity mCar;

        /// <summary>
        /// Filled lazily by the KCache property.
        /// </summary>
        KernalCache mCache;

        bool mDisposed;

        #endregion

        #region Interface
        public KOccupyGameMode()
        {
        }

        public override int Type
        {
            get
            {
                return (int)E_PVPMode.OCCUPY_MODE;
            }
        }

        public override void InitModel(int modeID)
        {
            mModel = new KOccupyGameSceneModel();
            Scene.Model = mModel;
            // The out argument overwrites Scene.PVPRecord even when the ID is missing, and in that
            // case no countdown is set.
            if (TBL.X_Mode.Data.map.TryGetValue(modeID, out Scene.PVPRecord))
            {
                Scene.CurMapID = Scene.PVPRecord.map_id;
                mBeginBattleCD = mModel.GetBattleBeginTime(Scene.PVPRecord);

                mModel.mIsBattleBegin = false;
            }
            else
            {
            }
        }

        private void Prepare()
        {
            // Reads Scene.CurMapID and Scene.PVPRecord, so InitModel must run before Start.
            mModel.SetSrcTeam();
            KBezierPathData.Current.ReadData(Scene.CurMapID);
            mOccupyPoints = KOccupyPoints.Current;
            mOccupyPoints.InitAllLogic(Scene.PVPRecord);
        }

        private void AddBuffs()
        {
            var deadFactors = GameConfig.DEAD_ADD_BUFF;
            var opFactory = KActionRoot.Current;
            var eManager = KCache.EntitiesManager;

            var heroList = eManager.Heros.GetList();
            for (int i = 0; i < heroList.Count; i++)
            {
                var pair = heroList[i];
                // Null entries are skipped, and every other hero gets the whole DEAD_ADD_BUFF
                // list.
                if (pair == null)
                {
                    continue;
                }
                KernalEntity heroEntity = pair.value;
                opFactory.AddBuffs(heroEntity, deadFactors);
            }
        }

        private void RemoveBuffs()
        {

            var deadFactors = GameConfig.DEAD_ADD_BUFF;
            var opFactory = KActionRoot.Current;
            var eManager = KCache.EntitiesManager;

            var heroList = eManager.Heros.GetList();
            for (int i = 0; i < heroList.Count; i++)
            {
                var pair = heroList[i];
                if (pair == null)
                {
                    continue;
                }
                KernalEntity heroEntity = pair.value;
                // Mirrors AddBuffs by removing each buff ID of DEAD_ADD_BUFF, one at a time, from
                // every hero.
                for (int j = 0, count = deadFactors.Count; j < count; j++)
                {
                    int buffId = deadFactors[j];
                    opFactory.RemoveBuff(heroEntity, buffId);
                }
            }
        }

        void ClearGameControl()
        {
            var heroList = KCache.EntitiesManager.Heros.GetList();
            var evData = KCache.DataPool.ResetGameControlDataPool.Get();
            // Needs at least one hero. The reset event goes only to the first hero's event cache
            // and carries that hero's ID.
            KernalEntity firstHero = heroList[0].value;
            evData.SetType(E_EventDataType.ResetGameControl);
            evData.SetEntityId(firstHero.Model.ID);

            firstHero.Model.EventCache.Add(evData);
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            mModel = mModel.TryDispose();
            mOccupyPoints = mOccupyPoints.TryDispose();
            // The model, points and cart data take TryDispose's result. The cart and the cache are
            // only dropped, so KCache would fetch KernalCache.Instance again if it were used
            // later.
            mCarData = mCarData.TryDispose();

            mCar = null;
            mCache = null;
        }

        public override void Start()
        {
            Prepare();
        }

        public override void Update()
        {
            base.Update();

            // A GM reset forces a switch back to an occupy round when a cart round is running. The
            // flag is then cleared, and that frame skips the normal round and end checks.
            if (VMConfig.GmResetHeros)
            {
                if (mModel.CurLinkType == E_OCCUPY_LINK_TYPE.ESCORT_CAR)
                {
                    ChangeToOccupyRound();
                }
                VMConfig.GmResetHeros = false;
            }
            else
            {

                if (mModel.mIsBattleBegin)
                {
                    if (!mModel.mIsBattleEnd)
                    {
                        CheckRoundMode();
                        CheckBattleEnd();
                    }
                }
                else
                {
                    mBeginBattleCD -= GameConfig.FTime;
                    // The gate opens at LFixed._07 or below and the countdown is clamped to zero.
                    // This path runs again after each cart round, because ChangeToOccupyRound sets
                    // mIsBattleBegin back to false.
                    if (mBeginBattleCD <= LFixed._07)
                    {
                        mBeginBattleCD = LFixed.zero;
                        mModel.mIsBattleBegin = true;

                        OpenGate();
                        PlayGuideLine();
                        ExecuteOccupyStart();
                    }
                }
            }
        }

        void ExecuteOccupyStart()
        {
            mOccupyPoints.SetUpAllPointLogic();
            // Dynamic gate 0 stays closed during occupy rounds; OnPlayOpenGateEffect reopens it
            // during cart rounds.
            CloseDynamicGate(0);
        }

        void PlayGuideLine()
        {
            mModel.mIsShowPathLine = true;
            // The path line is hidden by a timer ten time units later.
            KCache.DriverTimer.SetTimeout(OnHideGuideLine, Fix.ToFix(10));
        }

        void OnHideGuideLine(ITimerContext ti)
        {
            mModel.mIsShowPathLine = false;
        }

        void CheckBattleEnd()
        {
            if (mModel.IsGameFinished)
            {
                mModel.mIsBattleEnd = true;

                // Team 0 needs a strictly higher score, so a tie goes to team 1.
                int winTeamID = mModel.mTeamAScore > mModel.mTeamBScore ? 0 : 1;
                var game = KGameScene.Current;
                if (game != null)
                {
                    if (game.mBattleReport != null)
                    {
                        game.mBattleReport.MoveCar(winTeamID);
                    }
                }

                SendBattleEnd(winTeamID);
            }
        }

        void CheckRoundMode()
        {
            if (mModel.CurLinkType == E_OCCUPY_LINK_TYPE.ESCORT_CAR)
            {
                CheckCarModeRound();
            }
            else
            {
                CheckOccupyModeRound();
            }
        }

        void CheckCarModeRound()
        {
            // After a cart round ends, mNextRoundRemain counts down from RESET_POS_TIME before the
            // next occupy round starts.
            if (mModel.mIsCarModeEnd)
            {
                mModel.mNextRoundRemain -= GameConfig.FTime;
                if (mModel.mNextRoundRemain <= LFixed.zero)
                {
                    ChangeToOccupyRound();
                }
            }
            else
            {
                // Reaching the end of the path wins the round for the cart's own team, and
                // CalScore gets true when that team is 0.
                if (mCarData.CurPathRatio >= LFixed.one)
                {
                    int winTeamId = mCar.Model.TeamID;
                    mModel.CalScore(winTeamId == 0); // team A
                    ExecuteCarModeEnd(winTeamId);
                    var control = mCar.KAI as KCarAIComponent;
                    if (control != null)
                    {
                        control.EndAllPath();
                    }
                }
                else
                {
                    if (mCarData.mAdditionalTime > LFixed.zero)
                    {
                        if (mCarData.mAdditionalTime <= LFixed.zero)
                        {
                            int winTeamId = mCar.Model.TeamID == 0 ? 1 : 0;
                            mModel.CalScore(winTeamId == 0); // team A
                            ExecuteCarModeEnd(winTeamId);
                            var control = mCar.KAI as KCarAIComponent;
                            if (control != null)
                            {
                                control.GameFail();
                            }
                        }
                    }
                    else
                    {
                        // With no extra time left, running out of path gives the round to the
                        // other team; a team 0 cart makes team 1 win.
                        if (mCarData.mPathResidue <= LFixed.zero
                            && mCarData.mAdditionalTime <= LFixed.zero)
                        {
                            int winTeamId = mCar.Model.TeamID == 0 ? 1 : 0;
                            mModel.CalScore(winTeamId == 0); // team A
                            ExecuteCarModeEnd(winTeamId);
                            var control = mCar.KAI as KCarAIComponent;
                            if (control != null)
                            {
                                control.GameFail();
                            }
                        }
                    }
                }
            }
        }

        void ExecuteCarModeEnd(int winTeamID)
        {
            mModel.WinTeamId = winTeamID;
            mModel.mIsCarModeEnd = true;
            mModel.mNextRoundRemain = KOccupyGameSceneModel.RESET_POS_TIME;

            // The buffs added here stay on every hero until ChangeToOccupyRound removes them.
            AddBuffs();
        }

        void ChangeToOccupyRound()
        {
            var instance = KernalCache.Instance;
            var battleNotifier = instance.BattleNotifier;
            // Listeners are notified first. Then a new model round starts, the countdown and game
            // start frame are reset, and the gates, points, buffs, heroes and control state are
            // reset in that order.
            battleNotifier.DispatchCmd("OCCUPY_CARD_MODE_ROUND_FINISHED");
            mModel.NewRound();
            mModel.mIsBattleBegin = false;
            mBeginBattleCD = mModel.GetBattleBeginTime(Scene.PVPRecord);
            instance.BattleMessageManager.GameStartFrame = FrameInfo.CurFrame;
            CloseGate();
            ExecuteOccupyStart();

            RemoveBuffs();
            ResetHeros();
            InvokeGameRestSkillActionS();

            ClearGameControl();

            // The cart is kept but hidden. Its hit rectangle leaves both physics and path finding,
            // so it blocks nothing until ExecuteCreateCar adds it back.
            if (mCar != null)
            {
                mCar.KDisplay.SetActive(false);
                var rectInfo = mCar.Model.TriggerInfo.mHitRectInfo;
                KCache.Phys.mDynamicRectItems.Remove(rectInfo);
                KCache.PathFinder.mDynamicRect.Remove(rectInfo);
            }
        }

        void CheckOccupyModeRound()
        {
            // The points are updated first, so the copied ratios and mOccupyIsOver reflect the
            // current frame.
            mOccupyPoints.OnUpdate();

            mModel.TeamARatio = mOccupyPoints.TeamARatio;
            mModel.TeamBRatio = mOccupyPoints.TeamBRatio;

            if (mOccupyPoints.mOccupyIsOver)
            {
                ChangeToCarMode();
            }
        }

        void ChangeToCarMode()
        {
            // The round is scored by whether team A's ratio has reached KOccupyPoints.Max_Ratio.
            mModel.CalScore(mModel.TeamARatio >= KOccupyPoints.Max_Ratio);
            mModel.NewRound();
            mOccupyPoints.CutDown();

            ExecuteCreateCar();
            KCache.BattleNotifier.DispatchCmd("GAME_OCCUPY_ESCORT_CAR_START_MOVE");
            var closeTime = E_ConstantValue.GetFloatLFixedValue(1076);
            // The dynamic gate opens only after the delay read from config 1076.
            KCache.DriverTimer.SetTimeout(OnPlayOpenGateEffect, closeTime);
        }

        void OnPlayOpenGateEffect(ITimerContext ti)
        {
            OpenDynamicGate(0);
        }

        void ExecuteCreateCar()
        {
            // The cart is created once and reused; later rounds give it the new winner's team and
            // show it again with its collision and pathing rectangles.
            if (!mCarInited)
            {
                mCar = KCache.Factory.CreateCar(false);
                // The cart belongs to the team that won the occupy points.
                mCar.Model.SetTeamID(mOccupyPoints.WinTeamID);
                if (mCar.KAI != null)
                {
                    mCar.KAI.Init();
                }
                mCarInited = true;
                mCarData = mCar.Model.CarData;
            }
            else
            {
                mCar.Model.SetTeamID(mOccupyPoints.WinTeamID);
                mCar.KDisplay.SetActive(true);
                var rectInfo = mCar.Model.TriggerInfo.mHitRectInfo;
                KCache.Phys.mDynamicRectItems.Add(rectInfo);
                KCache.PathFinder.mDynamicRect.Add(rectInfo);
            }
        }

        public KernalEntity GetCar()
        {
            return mCar;
        }

        #endregion

        #region Helper

        KernalCache KCache
        {
            get
            {
                // Cached on first use; Dispose resets it to null.
                if (mCache == null)
                {
                    mCache = KernalCache.Instance;
                }
                return mCache;
            }
        }
        #endregion
    }

}
