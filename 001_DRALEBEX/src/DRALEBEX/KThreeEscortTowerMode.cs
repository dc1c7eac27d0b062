/*
 * Runs a game mode (Type 11) in which two bastions, a set of supply entities, occupy points and a
 * boss interact in repeating phases. InitModel loads the mode record and the start countdown, and
 * Start builds the bastions, the supplies and a hidden boss. Update counts down to battle start,
 * then drives the occupy-point logic each frame until a team wins it; that win spawns the boss for
 * the winning team. The boss's death starts a reset timer, after which occupy points and supplies
 * are reset and the cycle repeats. The battle ends when either bastion dies.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KThreeEscortTowerMode : KBaseGameMode
    {
        /// <summary>
        /// Shared scene model. InitModel creates it and assigns it to Scene.Model, so the other
        /// methods depend on InitModel running first.
        /// </summary>
        public KThreeEscortTowerGameModel mModel;
        /// <summary>
        /// Pre-battle countdown. InitModel sets it from the mode record, and Update lowers it by
        /// GameConfig.FTime each frame until it reaches LFixed._07.
        /// </summary>
        public LFixed mBeginBattleCD;
        private KernalEntity mBastionA;
        private KernalEntity mBastionB;
        private KernalEntity mBoss;
        /// <summary>
        /// True from the occupy win until the boss is found dead or missing; it selects which
        /// branch CheckModeCondition runs.
        /// </summary>
        public bool mBossBorn;
        /// <summary>
        /// Boss HP per unit of game time, taken from the record's boss_max_hp; ExecuteBossBorn
        /// multiplies it by the elapsed game time.
        /// </summary>
        public LFixed mBossMaxHp;
        /// <summary>
        /// Set to 10 when the boss spawns and counted down toward zero while the boss lives.
        /// </summary>
        public LFixed mBossBornRemainTime;
        private KOccupyPoints mOccupyPointsLogic;
        /// <summary>
        /// Delay before the occupy points are set up again after the boss dies. It only counts down
        /// while the occupy logic is not set up.
        /// </summary>
        public LFixed mOccupyPointResetTime;
        private List<KernalEntity> mSupplyList;
        /// <summary>
        /// Starts after each occupy reset and counts down; SetSupplyEnabled(true) runs on the frame
        /// it crosses zero.
        /// </summary>
        private LFixed mSupplyWidiRemain;
        private bool mDisposed;

        public override int Type {
            get
            {
                return 11;
            }
        }

        /// <summary>
        /// The mDisposed flag makes a second call do nothing. The field stores whatever
        /// DisposeExt.TryDispose returns for the occupy logic.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            mBastionA = null;
            mBastionB = null;
            mBoss = null;
            mSupplyList = null;
            mOccupyPointsLogic = DisposeExt.TryDispose(mOccupyPointsLogic);
        }

        public override void Start()
        {
            Prepare();
        }

        public override void Update()
        {
            // base.Update runs every frame, both before and after battle start.
            base.Update();
            if (mModel.mIsBattleBegin)
            {
                if (!mModel.mIsBattleEnd)
                {
                    // Mode conditions are processed before the end check, so the occupy or boss
                    // step still runs in the frame a bastion dies.
                    CheckModeCondition();
                    CheckBattleEnd();
                }
            }
            else
            {
                // Once the countdown reaches LFixed._07 or below, the battle starts within that
                // frame: gates open, the guide line shows, occupy points and supplies reset, and
                // the bastions play Born. This happens once, because mIsBattleBegin stays true
                // afterwards.
                mBeginBattleCD -= GameConfig.FTime;
                if (mBeginBattleCD <= LFixed._07)
                {
                    mBeginBattleCD = LFixed.zero;
                    mModel.mIsBattleBegin = true;
                    OpenGate();
                    PlayGuideLine();
                    ResetOccupyPoints();
                    PlayBastionBornAction();
                }
            }
        }

        private void CheckModeCondition()
        {
            // Boss phase: the occupy points are not updated while the boss lives.
            if (mBossBorn)
            {
                if (mBossBornRemainTime > LFixed.zero)
                {
                    mBossBornRemainTime -= GameConfig.FTime;
                }
                // A missing or dead boss ends the boss phase. mBossBorn is cleared so the next
                // frame returns to the occupy branch.
                if (mBoss == null
                    || mBoss.Model.HP.IsDead)
                {
                    mBossBorn = false;
                    ExecuteBossDead();
                }
            }
            else
            {
                // While the occupy points are not set up, the code waits out mOccupyPointResetTime
                // and then calls ResetOccupyPoints to set them up again.
                if (!mOccupyPointsLogic.mIsSetUp)
                {
                    mOccupyPointResetTime -= GameConfig.FTime;
                    if (mOccupyPointResetTime <= LFixed.zero)
                    {
                        ResetOccupyPoints();
                    }
                }
                else
                {
                    // The check against zero makes the supplies turn on only on the frame the
                    // delay runs out, not on every later frame.
                    if (mSupplyWidiRemain > LFixed.zero)
                    {
                        mSupplyWidiRemain -= GameConfig.FTime;
                        if (mSupplyWidiRemain <= LFixed.zero)
                        {
                            SetSupplyEnabled(true);
                        }
                    }
                    mOccupyPointsLogic.OnUpdate();
                    // The team ratios are copied into the shared model every frame while the
                    // occupy points run.
                    mModel.TeamARatio = mOccupyPointsLogic.TeamARatio;
                    mModel.TeamBRatio = mOccupyPointsLogic.TeamBRatio;
                    // An occupy win switches to the boss phase within the same frame.
                    if (mOccupyPointsLogic.mOccupyIsOver)
                    {
                        ExecuteOccupyEnd();
                    }
                }
            }
        }


        public void ExecuteBossDead()
        {
            // The reset delay is the record's show_time plus 2.5. For example, a show_time of 5
            // gives 7.5 time units before the occupy points return.
            mOccupyPointResetTime = Fix.ToFix(Scene.PVPRecord.show_time) + Fix.ToFix(2.5f);
            // The boss is not destroyed. Its status is set to BACK_HOME, its hit circle is
            // disabled and its vision range is zeroed, so the same entity is reused on the next
            // spawn.
            mBoss.Model.BossInfo.SetBossCurStatus(K_E_BOSS_STATUS.BACK_HOME);
            KCircleInfo circleInfo = mBoss.KMove.mHitCircleInfo;
            if (circleInfo != null)
            {
                circleInfo.SetEnabled(false);
            }
            if (mBoss.KFoWRevealComponent != null)
            {
                mBoss.KFoWRevealComponent.VisionRange = LFixed.zero;
            }
        }

        private void ExecuteBossBorn(int occupyTeamID)
        {
            mModel.CurGameLink = THREE_ESCORT_TOWER_LINK_TYPE.BOSS_ATK;
            // The boss-phase timer starts at 10 and is counted down in CheckModeCondition.
            mBossBornRemainTime = Fix.ToFix(10);
            var battle = KGameScene.Current;
            // The report is skipped when there is no current scene or no battle report.
            if (battle != null
                && battle.mBattleReport != null)
            {
                battle.mBattleReport.BossBornReport(occupyTeamID);
            }
            if (mBoss != null
                && mBoss.KAI != null)
            {
                mBoss.Model.SetTeamID(occupyTeamID);
                mBoss.KDisplay.SetActive(true);
                mBoss.KDisplay.SyncPosAndRot();
                mBoss.KAI.Init();
                // Boss HP grows with elapsed game time as mGameTime * mBossMaxHp + RecordHP. For
                // example, game time 60, boss_max_hp 100 and RecordHP 500 give 6500, which becomes
                // both the base max and the current HP.
                var bossHp = battle.Model.mGameTime * mBossMaxHp + mBoss.Model.HP.RecordHP;
                mBoss.Model.HP.SetDeadLockHp(false);
                mBoss.Model.HP.SetBaseMaxHp(bossHp);
                mBoss.Model.HP.SetCurrent(bossHp);
                KCircleInfo circleInfo = mBoss.KMove.mHitCircleInfo;
                if (circleInfo != null)
                {
                    circleInfo.SetEnabled(true);
                }
                // Vision range is 20 while the boss is active and zero while it is hidden or back
                // home.
                if (mBoss.KFoWRevealComponent != null)
                {
                    mBoss.KFoWRevealComponent.VisionRange = Fix.ToFix(20f);
                }
            }
        }

        private void PlayGuideLine()
        {
            mModel.mIsShowPathLine = true;
            var driver = KernalCache.Instance.DriverTimer;
            // The path line is shown for 10 time units; after that the timer calls OnHideGuideLine
            // to clear the flag.
            driver.SetTimeout(OnHideGuideLine, Fix.ToFix(10));
        }

        private void OnHideGuideLine(ITimerContext ti)
        {
            mModel.mIsShowPathLine = false;
        }

        private void ResetOccupyPoints()
        {
            // Sets up every occupy point and resets the AI of each supply that has a
            // KSupplyAIComponent. It then disables all supplies and starts their delay from
            // constant entry 125.
            mOccupyPointsLogic.SetUpAllPointLogic();
            for (int i = 0, imax = mSupplyList.Count; i < imax; ++i)
            {
                KernalEntity entity = mSupplyList[i];
                var supplyAI = entity.KAI as KSupplyAIComponent;
                if (supplyAI != null)
                {
                    supplyAI.Reset();
                }
            }
            SetSupplyEnabled(false);
            mSupplyWidiRemain = E_ConstantValue.GetFloatLFixedValue(125);
        }

        private void ExecuteOccupyEnd()
        {
            // mBossBorn is set before the spawn. The team ID of the occupy winner becomes the
            // boss's team, and the occupy logic is then cut down.
            mBossBorn = true;
            ExecuteBossBorn(mOccupyPointsLogic.WinTeamID);
            mOccupyPointsLogic.CutDown();
        }

        private void CheckBattleEnd()
        {
            if (mBastionA == null
                || mBastionB == null)
            {
                return;
            }
            // If both bastions die in the same frame, A's death decides and winTeam is 1. If only
            // B is dead, winTeam is 0. Setting mIsBattleEnd first stops Update from checking
            // again.
            if (mBastionA.Model.HP.IsDead
                || mBastionB.Model.HP.IsDead)
            {
                mModel.mIsBattleEnd = true;
                int winTeam = mBastionA.Model.HP.IsDead ? 1 : 0;
                SendBattleEnd(winTeam);
            }
        }


        /// <summary>
        /// Reads Scene.PVPRecord and Scene.CurMapID, which InitModel sets, so InitModel must run
        /// before Start.
        /// </summary>
        private void Prepare()
        {
            mModel.SetSrcTeam();
            KBezierPathData.Current.ReadData(Scene.CurMapID);
            mOccupyPointsLogic = KOccupyPoints.Current;
            mOccupyPointsLogic.InitAllLogic(Scene.PVPRecord);
            CreateBastions();
            CreateSupplys();
            CreateBoss();
        }

        private void CreateBastions()
        {
            var factory = KernalCache.Instance.Factory;
            // The third argument is the team: bastion A is team 0 and bastion B is team 1,
            // matching the winTeam values in CheckBattleEnd.
            mBastionA = factory.CreateBastion(300003, 13, 0, 0);
            mBastionB = factory.CreateBastion(300003, 14, 1, 0);
            // Default is played with LFixed.maxValue as its play time. Born at battle start passes
            // default(LFixed) and so takes the PlaySkill call without a time.
            PlayBastionAction(mBastionA, "Default", LFixed.maxValue);
            PlayBastionAction(mBastionB, "Default", LFixed.maxValue);
        }

        private void PlayBastionBornAction()
        {
            PlayBastionAction(mBastionA, "Born", default(LFixed));
            PlayBastionAction(mBastionB, "Born", default(LFixed));
        }

        private void PlayBastionAction(KernalEntity entity, string actionName, LFixed playTime = default(LFixed))
        {
            if (entity != null)
            {
                KAnimComponent kAnim = entity.KAnim;
                if (kAnim != null
                    && kAnim.HasAction(actionName))
                {
                    // default(LFixed) stands for no play time and selects the overload without a
                    // time argument.
                    if (playTime != default(LFixed))
                    {
                        kAnim.Decision.PlaySkill(actionName, playTime);
                    }
                    else
                    {
                        kAnim.Decision.PlaySkill(actionName);
                    }
                }
            }
        }

        private void CreateSupplys()
        {
            mSupplyList = new List<KernalEntity>();
            int teamIdA = E_TEAM_ID.A;
            int teamIdB = E_TEAM_ID.B;

            var kConfigurableData = BornPosInfo.Current;
            // The count comes from SupplyBornA alone. Each index creates one team B supply and
            // then one team A supply, so two entries give a list of four.
            int supplyCount = kConfigurableData.SupplyBornA.Count;
            var factory = KernalCache.Instance.Factory;
            KernalEntity supply = null;
            for (int i = 0; i < supplyCount; i++)
            {
                supply = factory.CreateSupply(teamIdB, 20, i);
                mSupplyList.Add(supply);
                supply = factory.CreateSupply(teamIdA, 22, i);
                mSupplyList.Add(supply);
            }
        }

        private void CreateBoss()
        {
            var cache = KernalCache.Instance;
            mBoss = cache.Factory.CreateBoss(200001);
            // The boss starts hidden, without vision range and with its hit circle disabled;
            // ExecuteBossBorn turns these back on.
            if (mBoss.KFoWRevealComponent != null)
            {
                mBoss.KFoWRevealComponent.VisionRange = LFixed.zero;
            }
            mBoss.KDisplay.SetActive(false);
            var hitCircle = mBoss.KMove.mHitCircleInfo;
            if (hitCircle != null)
            {
                // An untagged hit circle gets the ENTITY tag before it is queued into the dynamic
                // circle items through AddDelay.
                if ((int)hitCircle.Tag == (int)E_TagI.UNTAGGED)
                {
                    hitCircle.SetTag(E_TagI.ENTITY);
                }
                hitCircle.SetEnabled(false);
                cache.Phys.mDynamicCircleItems.AddDelay(hitCircle);
            }
        }

        private void SetSupplyEnabled(bool value)
        {
            // Life bars and trigger hit circles are switched together. An entity missing either
            // part is skipped for that part only.
            for (int i = 0, imax = mSupplyList.Count; i < imax; ++i)
            {
                KernalEntity entity = mSupplyList[i];
                KDisplayComponent kDisplay = entity.KDisplay;
                if (kDisplay != null)
                {
                    kDisplay.SetLifeBarActive(value);
                }
                KTriggerInfo triggerInfo = entity.Model.TriggerInfo;
                if (triggerInfo != null && triggerInfo.mHitCircleInfo != null)
                {
                    triggerInfo.mHitCircleInfo.SetEnabled(value);
                }
            }
        }

        public override void InitModel(int modeID)
        {
            mModel = new KThreeEscortTowerGameModel();
            Scene.Model = mModel;
            // TryGetValue writes the record straight into Scene.PVPRecord. For a missing ID, only
            // an error is logged, and the map, countdown and boss HP keep their current values.
            if (TBL.X_Mode.Data.map.TryGetValue(modeID, out Scene.PVPRecord))
            {
                Scene.CurMapID = Scene.PVPRecord.map_id;
                mBeginBattleCD = mModel.GetBattleBeginTime(Scene.PVPRecord);
                mModel.mIsBattleBegin = false;
                mBossBorn = false;
                mBossMaxHp = Fix.ToFix(Scene.PVPRecord.boss_max_hp);
            }
            else
            {
                UnityEngine.Debug.LogError(string.Concat("Can't find mode id. id = ", modeID));
            }
        }
    }
}
