/*
 * Base game-mode scene component shared by concrete modes. Each frame, Update reloads Scene.Model
 * into a cached field and, once the battle has begun, advances its game clock by one fixed step.
 * Gate helpers enable or disable colliders listed in the current KPhys data, and the dynamic
 * variant also updates the path finder. SendBattleEnd reports the winner and records the battle
 * report from the cached model, so it relies on Update having run first. ResetHeros puts every
 * hero back to a round-start state, and registered rest actions run when a subclass calls
 * InvokeGameRestSkillActionS.
 */
using proto;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KBaseGameMode : KGameSceneComponent
    {
        /// <summary>
        /// Refreshed from Scene.Model on every Update; SendBattleEnd reads this cached copy rather
        /// than the scene.
        /// </summary>
        private KGameSceneModel Model;
        /// <summary>
        /// Holds callbacks added by RegistGameRestAction; it is emptied on both Start and Dispose,
        /// so registrations do not outlive a mode run.
        /// </summary>
        private XHashSet<Action> GameRestActionS = new XHashSet<Action>();


        //模式 升级打怪，个人赛，团队赛
        public KBaseGameMode()
        {

        }

        public override bool NeedUpdate
        {
            get { return true; }
        }

        public override int Type
        {
            // Subclasses override this with their own value; the escort mode returns 12.
            get { return 7; }
        }

        public override void Dispose()
        {
            GameRestActionS.Clear();
        }

        public override void Start()
        {
            GameRestActionS.Clear();
        }
        private void OnTest(ITimerContext ti)
        {

        }

        /// <summary>
        /// Game time grows by GameConfig.FTime per call only while mIsBattleBegin is set, so a
        /// pre-battle countdown is not counted.
        /// </summary>
        public override void Update()
        {
            Model = Scene.Model;
            if (Model == null)
                return;

            if (Model.mIsBattleBegin)
                Model.mGameTime += GameConfig.FTime;
        }

        public virtual void InitModel(int modeID) { }

#region GateAction

        /// <summary>
        /// 开关静态矩形门
        /// </summary>
        public void OpenGate()
        {
            SetGateOpen(true);
        }

        public void CloseGate()
        {
            SetGateOpen(false);
        }

        /// <summary>
        /// Opening disables the listed static rectangles (enabled = !isOpen) so they stop blocking,
        /// and closing re-enables them. Indices at or past the end of mStaticRects are skipped.
        /// Unlike the dynamic gates, the path finder is not told about the change.
        /// </summary>
        private void SetGateOpen(bool isOpen)
        {
            KPhys dataC = KPhys.Current;
            if (dataC == null)
                return;

            List<int> gateIndexList = dataC.mGateIndexList;
            List<KRectInfo> rects = dataC.mStaticRects;

            if(gateIndexList == null || rects == null) { return;}

            int rectsCount = rects.Count;
            for (int i = 0, count = gateIndexList.Count; i < count; i++)
            {
                int index = gateIndexList[i];
                if (index < rectsCount)
                {
                    KRectInfo r = rects[index];
                    r.SetEnabled(!isOpen);
                }
            }
        }

        /// <summary>
        /// 开关动态门
        /// </summary>
        /// <param name="gateIndex"></param>
        public void OpenDynamicGate(int gateIndex)
        {
            SetDynamicGateOpen(gateIndex, true);
        }

        public void CloseDynamicGate(int gateIndex)
        {
            SetDynamicGateOpen(gateIndex, false);
        }

        /// <summary>
        /// gateIndex selects one group in mDynamicRectGates and, independently, one in
        /// mDynamicCircleGates; if either list is too short, that part is skipped. Each listed
        /// collider is toggled, and when a path finder exists ChangeHit passes it the new blocking
        /// state, so paths match the gate.
        /// </summary>
        private void SetDynamicGateOpen(int gateIndex, bool isOpen)
        {
            KPhys dataC = KPhys.Current;
            if (dataC == null)
                return;
            KernalAStarPathFinder pathFinder = KernalCache.Instance.PathFinder;

            //Rectangle
            List<List<int>> rectGates = dataC.mDynamicRectGates;
            if (rectGates.Count > gateIndex)
            {
                List<int> rectGate = rectGates[gateIndex];
                List<KRectInfo> rects = dataC.mStaticRects;

                if(rectGate != null && rects != null)
                {
                    int rectsCount = rects.Count;
                    for (int i = 0, count = rectGate.Count; i < count; i++)
                    {
                        int index = rectGate[i];
                        if (index < rectsCount)
                        {
                            KRectInfo r = rects[index];
                            r.SetEnabled(!isOpen);
                            if (pathFinder != null)
                                pathFinder.ChangeHit(r, !isOpen);
                        }
                    }
                }
            }

            //Circle
            List<List<int>> circleGates = dataC.mDynamicCircleGates;
            if (circleGates.Count > gateIndex)
            {
                List<int> circleGate = circleGates[gateIndex];
                List<KCircleInfo> circles = dataC.mStaticCircles;

                if (circleGate != null && circles != null)
                {
                    // Despite its name, this holds the number of circles, and circle indices are
                    // bounded by it.
                    int rectsCount = circles.Count;
                    for (int i = 0, count = circleGate.Count; i < count; i++)
                    {
                        int index = circleGate[i];
                        if (index < rectsCount)
                        {
                            KCircleInfo c = circles[index];
                            c.SetEnabled(!isOpen);
                            if (pathFinder != null)
                                pathFinder.ChangeHit(c, !isOpen);
                        }
                    }
                }
            }
        }

#endregion

        /// <summary>
        /// 战斗结束请求
        /// </summary>
        /// <param name="winTeamID"></param>
        protected void SendBattleEnd(int winTeamID)
        {
            // In network mode a winTeamID of -1 means no winner and is sent as 0; any other id is
            // first mapped to the server's team id. After the GameEnd command is sent, the frame
            // check is stopped and the frame driver halted.
            if (VMConfig.NetworkMode)
            {
                int winID = 0;
                if (winTeamID != -1)
                {
                    winID = TeamUtils.GetServerTeamID(winTeamID);
                }
                GameLogic.Instance.mReconnector.StopCheckCurFrame();
                GameEnd request = new GameEnd { win_team = (uint)winID };
                VMConfig.MatchNetwork?.SendCmdKernal(1006, request);
                KFrameDriver.Current.SetStop(true);
            }
            //记录战报
            KGameScene scene = KGameScene.Current;
            if(scene != null)
            {
                if (scene.mBattleReport != null)
                    scene.mBattleReport.CalculateBattleReportData(Model.mGameTime);
            }
        }

        

        /// <summary>
        /// Entries missing a value, model or display are skipped. For every other hero, skills are
        /// stopped on both logic and display and their cooldowns are run, summons are removed and
        /// the current action node is stopped. Living heroes get their HP reset and are moved to
        /// their resurgence point; dead heroes are revived through KOpResurgence instead.
        /// </summary>
        protected void ResetHeros()
        {
            KernalCache kCache = KernalCache.Instance;
            //英雄
            XFragmentList<KeyValue<int, KernalEntity>> heroList = kCache.EntitiesManager.Heros.GetList();
            for (int i = 0; i < heroList.Count; i++)
            {
                KeyValue<int, KernalEntity> n = heroList[i];
                if(n == null)
                {
                    continue;
                }
                KernalEntity hero = n.value;
                if (hero == null)
                {
                    continue;
                }
                KernalEntityModel model = hero.Model;
                if (model == null)
                {
                    continue;
                }
                KDisplayComponent display = hero.KDisplay;
                if (display == null)
                {
                    continue;
                }
                KernalCache cache = KernalCache.Instance;
                //重置技能动作状态
                KSkillInfo[] skillInfos = model.SkillStatusInfo.mSkillInfos;
                for (int j = 0, count = skillInfos.Length; j < count; j++)
                {
                    KSkillInfo skill = skillInfos[j];
                    if (skill != null)
                    {
                        StopSkill(skill);
                        display.StopSkill(skill.SkillID);
                        //技能重为CD
                        if (skill.CD != null)
                            skill.CD.AutoCoolDown();
                    }
                }

                //召唤物死亡 状态在剧情结束之后，已死亡的召唤物需要不要继续被删除
                {
                    //全部召唤物直接删除
                    if(model.SummonInfo != null)
                        model.SummonInfo.RemoveAllSummons();
                }

                //停止动作
                hero.KNotifier.DispatchCmdInt("STOP_ACTION_NODE", 0);

                if (!model.HP.IsDead) //未死亡，回到马上生→出生点,和战斗开始一样
                {
                    model.HP.ResetValue();
                    KAnimAngleInfo angleInfo = model.AngleInfo;
                    //停止移动
                    if (angleInfo != null)
                        angleInfo.SetMoving(false);

                    //召唤物死亡 
                    {
                        //全部召唤物直接删除
                        KSummonInfo summonInfo = model.SummonInfo;
                        if (summonInfo != null)
                            summonInfo.RemoveAllSummons();
                    }

                    //位置重置
                    BornPosInfo b = BornPosInfo.Current;
                    // The resurgence point is looked up by the hero's model ID; its angle sets the
                    // rotation here and also the move angle below.
                    BornPosInfo.TransformData trans = b.GetResurgencePoint(hero.Model.ID);
                    KLogicTransform transform = hero.Transform;
                    transform.position = trans.Pos;
                    transform.rotation = new Rot(trans.Angle);

                    //移动方向重置
                    angleInfo.SetMoveAngle(trans.Angle);

                    //朝向重置
                    angleInfo.InitFireAngle();

                    //停止移动指令
                    hero.KMove.OnStopCmd_Internal();

                    // ForceStopAllSkill(-1) runs after the per-skill stops, and the life bar and
                    // display sync come last so the view matches the reset transform.
                    hero.Model.SkillStatusInfo.ForceStopAllSkill(-1);
                    display.SetLifeBarActive(true);
                    //位置同步
                    display.SyncPosAndRot();
                }
                else
                {
                    KOpResurgence.ExecuteRelive(hero);
                }
            }
        }

        /// <summary>
        /// 停止技能
        /// </summary>
        /// <param name="skill"></param>
        private void StopSkill(KSkillInfo skill)
        {
            skill.ResetSkillState();
            skill.ForceStopSkill(true);
            skill.ForceFinished = false;
            skill.mFiring = false;
            skill.mSettingDir = false;//重置无指示
            skill.mFireStateUI = false;     //退出大招释放
            skill.UserInfo.ShowBorder = false;          //重置指示
            skill.UserInfo.ShowBorderWithCD = false;
        }

        /// <summary>
        /// Actions are only stored here; they run when InvokeGameRestSkillActionS is called and
        /// stay registered until the next Start or Dispose.
        /// </summary>
        public void RegistGameRestAction(Action action)
        {
            GameRestActionS.Add(action);
        }

        /// <summary>
        /// The base mode never reports a rest round; subclasses override this to say otherwise.
        /// </summary>
        public virtual bool IsRestRound() { return false; }

        /// <summary>
        /// Runs each registered action in the order GetList returns, skipping null entries; actions
        /// stay registered after they run.
        /// </summary>
        protected void InvokeGameRestSkillActionS()
        {
            XList<Action> list =  GameRestActionS.GetList();
            for (int i = 0, count = list.Count; i < count; i++)
            {
                Action act = list[i];
                if(act != null)
                    act();
            }
        }
    }
}
