/*
 * Runs the tower-escort mode. InitModel must come first: it creates the model, assigns Scene.Model
 * and loads the mode record and map id that Start's Prepare reads. Before the battle, Update
 * counts mBeginBattleCD down; at zero it opens gates and sets up occupy points. During the battle,
 * a won occupy contest brings the hidden boss out for the winning team. Once the boss dies, a
 * timer taken from the mode record's show_time restarts the points. The battle ends as soon as
 * either bastion dies.
 */
using proto;
using System;
namespace DRALEBEX
{
    /// <summary>
    /// 保护魔气之塔
    /// </summary>
    public class KEscortTowerMode : KBaseGameMode
    {
        public KOccupyPointLogic mOPLogic;

        public KEscortTowerGameModel mModel;
        /// <summary>
        /// Reduced by one frame step per Update until the battle begins; nothing in this class
        /// gives it a start value, so if it is left at zero the battle begins on the first Update.
        /// </summary>
        public LFixed mBeginBattleCD;
        KernalEntity mBastionA;
        KernalEntity mBastionB;
        KernalEntity mBoss;

        public bool mBossBorn;

        //需要占领的点
        KOccupyPoints mOccupyPoints;
        //保留数据
        public LFixed mOccupyPointResetTime;
        bool mDisposed = false;

        public KEscortTowerMode()
        {
        }

        public override int Type
        {
            get
            {
                return 12;
            }
        }

        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
        }

        public override void Start()
        {
            Prepare();
        }

        /// <summary>
        /// base.Update runs before the countdown flips mIsBattleBegin, so game time starts
        /// advancing on the frame after the battle begins.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (mModel.mIsBattleBegin)
            {
                if (!mModel.mIsBattleEnd)
                {
                    CheckModeCondition();
                    CheckBattleEnd();
                }
            }
            else
            {
                mBeginBattleCD -= GameConfig.FTime;
                if (mBeginBattleCD <= LFixed.zero)
                {
                    mBeginBattleCD = LFixed.zero;
                    mModel.mIsBattleBegin = true;
                    OpenGate();
                    PlayGuideLine();
                    //also set up the occupied points here
                    ResetOccupyPoints();

                }
            }
        }

        void CheckModeCondition()
        {
            // A boss that was never created counts as dead. Clearing mBossBorn before
            // ExecuteBossDead makes this branch run once per boss life.
            if (mBossBorn)
            {
                if (mBoss == null || mBoss.Model.HP.IsDead)
                {
                    mBossBorn = false;
                    ExecuteBossDead();
                }
            }
            else
            {
                //confirm occupy point
                if (!mOccupyPoints.mIsSetUp)
                {
                    //正在初始化点,描述为膜拜魔神
                    mOccupyPointResetTime -= GameConfig.FTime;
                    // Points are reset on the first frame the timer reaches zero or goes below it.
                    if (mOccupyPointResetTime <= LFixed.zero)
                    {
                        ResetOccupyPoints();
                    }
                }
                else
                {
                    //检查状态
                    mOccupyPoints.OnUpdate();
                    //refresh data 
                    mModel.TeamARatio = mOccupyPoints.TeamARatio;
                    mModel.TeamBRatio = mOccupyPoints.TeamBRatio;

                    if (mOccupyPoints.mOccupyIsOver)
                    {
                        //jump 
                        ExecuteOccupyEnd();
                    }
                }
            }
        }

        void ExecuteBossDead()
        {
            //设置占领点重置倒计时
            mOccupyPointResetTime = Fix.ToFix(Scene.PVPRecord.show_time);
        }

        /// <summary>
        /// The boss is shown, moved to the winning team and has its AI reinitialized only when it
        /// and its AI exist. The AI is cast to KBossAIComponent, and the battle report records the
        /// birth.
        /// </summary>
        void ExecuteBossBorn(int occupyTeamID)
        {
            //confirm boss born
            mBossBorn = true;
            //boss attr
            if (mBoss != null && mBoss.KAI != null)
            {
                mBoss.KDisplay.SetActive(true);
                mBoss.Model.SetTeamID(occupyTeamID);
                ((mBoss.KAI as KBossAIComponent)).Init();

                KGameScene scene = KGameScene.Current;
                if (scene != null && scene.mBattleReport != null)
                    scene.mBattleReport.BossBornReport(occupyTeamID);
            }
        }

        void PlayGuideLine()
        {

        }

        void ResetOccupyPoints()
        {
            mOccupyPoints.SetUpAllPointLogic();
        }


        void ExecuteOccupyEnd()
        {
            // The winner id is read from the occupy points before CutDown is called on them.
            mBossBorn = true;
            ExecuteBossBorn(mOccupyPoints.WinTeamID);
            mOccupyPoints.CutDown();
        }

        //胜利检查
        void CheckBattleEnd()
        {
            if (mBastionA == null || mBastionB == null)
            {
                return;
            }

            if (mBastionA.Model.HP.IsDead || mBastionB.Model.HP.IsDead)
            {
                mModel.mIsBattleEnd = true;

                // If bastion A is dead the winner is 1, otherwise B is the dead one and the winner
                // is 0; if both die in the same frame, A's check decides and 1 is sent.
                int winTeamID = mBastionA.Model.HP.IsDead ? 1 : 0;
                SendBattleEnd(winTeamID);
            }
        }

        public override void InitModel(int modeID)
        {
            mModel = new KEscortTowerGameModel();
            Scene.Model = mModel;
          
            // If the mode id is missing, the error is logged and CurMapID is not set, though
            // Scene.Model has already been replaced by the new model.
            if (!TBL.X_Mode.Data.map.TryGetValue(modeID, out Scene.PVPRecord))
            {
                UnityEngine.Debug.LogErrorFormat("KEscortTowerMode error:Mode not find {0}", modeID);
                return;
            }
            Scene.CurMapID = Scene.PVPRecord.map_id;
        }

        void Prepare()
        {
            // Relies on InitModel having set mModel, Scene.PVPRecord and Scene.CurMapID.
            mModel.SetSrcTeam();

            KBezierPathData.Current.ReadData(Scene.CurMapID);

            mOccupyPoints = KOccupyPoints.Current;
            mOccupyPoints.InitAllLogic(Scene.PVPRecord);

            CreateBastions();
            CreateBoss();
        }

        /// <summary>
        /// 创建城堡
        /// </summary>
        private void CreateBastions()
        {
            // The two bastions differ only in the second and third arguments.
            KernalFactory factory = KernalCache.Instance.Factory;
            mBastionA = factory.CreateBastion(300002, 13, 0, 0);
            mBastionB = factory.CreateBastion(300002, 14, 1, 0);
        }

        void CreateBoss()
        {
            KernalCache kCache = KernalCache.Instance;
            mBoss = kCache.Factory.CreateBoss(200001);
            // The boss stays hidden until ExecuteBossBorn. Its hit circle gets the ENTITY tag if
            // it was untagged, starts disabled, and is queued into the dynamic circle items
            // through AddDelay.
            mBoss.KDisplay.SetActive(false);

            KCircleInfo ci = mBoss.KMove.mHitCircleInfo;
            if(ci != null)
            {
                if(ci.Tag == E_TagI.UNTAGGED)
                    ci.SetTag(E_TagI.ENTITY);
                ci.SetEnabled(false);
                kCache.Phys.mDynamicCircleItems.AddDelay(ci);
            }
        }
    }
}
