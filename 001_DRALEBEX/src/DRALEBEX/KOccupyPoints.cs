/*
 * Drives the capture points of occupy-style modes and decides which team wins them. Current
 * creates the single instance through KernalCache, InitAllLogic builds the points and loads speeds
 * from the mode row, and SetUpAllPointLogic arms everything. OnUpdate then runs once per tick:
 * each point updates itself, points that report a change go through CalculateResult, which moves
 * point progress and team ratios and handles overtime, and the battle report and point-zone talent
 * buffs are updated. Play stops when a team's ratio reaches Max_Ratio or CutDown is called, and
 * CutDown broadcasts WinTeamID.
 */
using System;
using System.Collections.Generic;
using TBLDB;

namespace DRALEBEX
{
    /// <summary>
    /// 据点逻辑类
    /// </summary>
    public class KOccupyPoints : IDisposable, IUpdateItemLogic
    {
        /// <summary>
        /// 当前存在的据点集合
        /// </summary>
        public List<KOccupyPointLogic> PointsList = new List<KOccupyPointLogic>();

        /// <summary>
        /// 占领胜利进度
        /// </summary>
        public static readonly LFixed Max_Ratio = LFixed._100;

        /// <summary>
        /// A队的进度
        /// </summary>
        public LFixed TeamARatio = 0;

        /// <summary>
        /// B队的进度
        /// </summary>
        public LFixed TeamBRatio = 0;

        /// <summary>
        /// mOccupyIsOver stops further scoring; mIsSetUp gates OnUpdate; WinTeamID is 0 for team A,
        /// 1 for team B, and -1 while undecided.
        /// </summary>
        public bool mOccupyIsOver = false;
        public bool mIsSetUp = false;
        public int WinTeamID = -1;
        public int Point_TeamA_Count = 0;
        public int Point_TeamB_Count = 0;

        /// <summary>
        /// Adds one FTime per CalculateResult call, so with two changed points in a tick it grows
        /// by two steps; the total goes to the report as the occupy duration.
        /// </summary>
        private LFixed mTimer = 0;
        private bool isOverTime = false;
        private bool checkOverTime = false;
        private LFixed _99Percent = Fix.ToFix(99);
        private bool needAdditionalTime = false;
        /// <summary>
        /// Holds LFixed.minus while no overtime is running, and counts down from
        /// GAME_OCCUPY_ADDITIONAL_TIME while it is.
        /// </summary>
        public LFixed OccupyAdditionalTime = LFixed.minus;
        private bool mOccupyIsValid = false;
        private LFixed mOccupyBaseSpeed;
        private LFixed mOccupyMaxSpeed;
        private LFixed mOccupyOriginBaseSpeed;
        private LFixed mOccupyOriginMaxSpeed;
        private LFixed mOccupyPointOriginSpeed;

        private List<KernalEntity> mAllRecordList = new List<KernalEntity>();
        private List<int> mJoinOccupyEntities = new List<int>();
        private IntValuePool mIvPool = new IntValuePool();

        public KOccupyPoints()
        {

        }
        /// <summary>
        /// Creates the instance on first access and stores it in KernalCache, so later calls share
        /// it until the cache holds a different one.
        /// </summary>
        public static KOccupyPoints Current
        {
            get
            {
                KOccupyPoints orginal = KernalCache.Instance.OccupyPoints;
                if (orginal == null)
                {
                    orginal = new KOccupyPoints();
                    KernalCache.Instance.SetOccupyPoints(orginal);
                }
                return orginal;
            }
        }
        public List<KernalEntity> AllRecordList
        {
            get { return mAllRecordList; }
            set { mAllRecordList = value; }
        }
        /// <summary>
        /// CHECK_RANGE is static, so the value set here applies to every KOccupyPointLogic.
        /// </summary>
        private void InitRecord(TBL.X_Mode.Data.Values pvpRecord)
        {
            mOccupyOriginBaseSpeed = Fix.ToFix(pvpRecord.occupy_speed);
            mOccupyOriginMaxSpeed = Fix.ToFix(pvpRecord.max_occupy_speed);
            mOccupyPointOriginSpeed = Fix.ToFix(pvpRecord.occupy_point_speed);
            KOccupyPointLogic.CHECK_RANGE = Fix.ToFix(pvpRecord.check_range);
            ResetSpeed();
        }

        /// <summary>
        /// 重置比分
        /// </summary>
        public void Reset()
        {
            TeamARatio = LFixed.zero;
            TeamBRatio = LFixed.zero;
            mOccupyIsOver = false;

            Point_TeamA_Count = 0;
            Point_TeamB_Count = 0;

            WinTeamID = -1;
        }

        private void ResetSpeed()
        {
            mOccupyBaseSpeed = mOccupyOriginBaseSpeed;
            mOccupyMaxSpeed = mOccupyOriginMaxSpeed;
        }
        /// <summary>
        /// Example: speed 2 gives base speed 2 and max speed 20.
        /// </summary>
        private void SetSpeed(LFixed speed)
        {
            mOccupyBaseSpeed = speed;
            mOccupyMaxSpeed = speed * 10;
        }
        /// <summary>
        /// A zero or negative speed restores the table speeds instead of stopping capture.
        /// </summary>
        public void SetGMSpeed(LFixed speed)
        {
            if (speed <= LFixed.zero)
            {
                ResetSpeed();
            }
            else
            {
                SetSpeed(speed);
            }
        }

        /// <summary>
        /// 初始化占领点
        /// </summary>
        private void InitOccupyPoints()
        {
            // Adds one point per configured position without clearing PointsList, so calling this
            // twice doubles the points.
            List<BornPosInfo.TransformData> pointPosition = BornPosInfo.Current.OccupyPoints;
            for (int i = 0, count = pointPosition.Count; i < count; i++)
            {
                KOccupyPointLogic pointLogic = new KOccupyPointLogic();
                pointLogic.Init(pointPosition[i].Pos, this);
                PointsList.Add(pointLogic);
            }
        }
        private bool SetNeedAddTime()
        {
            bool isNeed = false;
            if (KGameScene.Current != null)
            {
                // Overtime applies only in these five modes; with no current scene, or in any
                // other mode, the first team to fill its ratio wins at once.
                switch (KGameScene.Current.CurGameMode)
                {
                    case (int)GAME_MODE.MODE_OCCUPY:
                    case (int)GAME_MODE.MODE_CAMP:
                    case (int)GAME_MODE.MODE_THREE_STAGE:
                    case (int)GAME_MODE.MODE_SOLDIER_SOLO:
                    case (int)GAME_MODE.MODE_SOLDIER:
                        isNeed = true;
                        break;
                }
            }
            return isNeed;
        }

        /// <summary>
        /// Must run before SetUpAllPointLogic, since that method sets up whatever PointsList holds.
        /// </summary>
        public void InitAllLogic(TBL.X_Mode.Data.Values pvpRecord)
        {
            InitOccupyPoints();
            needAdditionalTime = SetNeedAddTime();
            InitRecord(pvpRecord);
        }
        bool mDisposed = false;
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                // Stops the driver timer from calling OnUpdate before the points are released.
                if (KernalCache.HasInstance() && KernalCache.Instance.DriverTimer != null)
                {
                    KernalCache.Instance.DriverTimer.Remove(this);
                }
                mAllRecordList.Clear();
                if (PointsList != null && PointsList.Count > 0)
                {
                    for (int i = 0, count = PointsList.Count; i < count; i++)
                    {
                        KOccupyPointLogic point = PointsList[i];
                        if (point != null)
                        {
                            point.TryDispose();
                        }
                    }
                    PointsList.Clear();
                }
                // PointsList is null after disposal, so nothing else may call into this object
                // afterwards.
                PointsList = null;
            }
        }
        public bool OnUpdate()
        {
            // Does nothing before setup or after a winner is decided; it always returns false.
            if (!mIsSetUp)
            {
                return false;
            }
            if (mOccupyIsOver)
            {
                return false;
            }
            // Both per-tick lists start empty, so the talent check below only sees entities added
            // while this tick's points update.
            mAllRecordList.Clear();
            mJoinOccupyEntities.Clear();
            for (int i = 0, count = PointsList.Count; i < count; i++)
            {
                KOccupyPointLogic point = PointsList[i];
                // Only points whose UpdateSelf returns true take part in scoring this tick.
                if (point.UpdateSelf())
                {
                    CalculateResult(point);
                }
            }
            KGameScene gameScene = KGameScene.Current;
            KBattleReport report = gameScene != null ? gameScene.mBattleReport : null;
            if (report != null)
            {
                // A frame counts as a valid occupy frame only when some hero took part in it.
                if (mJoinOccupyEntities.Count > 0)
                {
                    report.AddValidOccupyFrame(mJoinOccupyEntities);
                }
                // The winning tick is reported once, because later ticks return early on
                // mOccupyIsOver.
                if (mOccupyIsOver)
                {
                    report.OccupyPointSuccess(WinTeamID);
                    report.OccupyFinished(WinTeamID, TeamARatio, TeamBRatio, mTimer);
                }
            }
            if (mOccupyIsOver)
            {
                // Emptying the list after the end removes the occupy-point talent buff from every
                // hero below.
                mAllRecordList.Clear();
            }
            CheckTalentTagBuff();
            return false;
        }

        /// <summary>
        /// Heroes in mAllRecordList get the occupy-point talent buff and all other heroes lose it,
        /// so the buff follows presence in a zone tick by tick.
        /// </summary>
        private void CheckTalentTagBuff()
        {
            XFragmentList<KeyValue<int, KernalEntity>> allHeroes = KEntityManager.Current.Heros.GetList();
            if (allHeroes == null)
            {
                return;
            }
            for (int i = 0, count = allHeroes.Count; i < count; i++)
            {
                if (allHeroes[i] == null)
                {
                    continue;
                }
                KernalEntity entity = allHeroes[i].value;
                if (mAllRecordList.Contains(entity))
                {
                    AddTalentTagBuff(entity);
                }
                else
                {
                    RemoveTalentTagBuff(entity);
                }
            }
        }

        /// <summary>
        /// Uses only the first OCCUPY_POINT talent: Param is its buff id, and the buff is added
        /// only when missing and when the comma-split ParamString includes IN_OCCUPY_POINT.
        /// </summary>
        private void AddTalentTagBuff(KernalEntity entity)
        {
            List<KTalentInfo> outputs = entity.Model.AllTalents.TryGetList((int)KHeroTagType.OCCUPY_POINT);
            if (outputs != null)
            {
                KTalentInfo talentInfo = outputs[0];
                if (talentInfo != null)
                {
                    int buffId = outputs[0].Param;
                    if (entity.Model.AllBuffs.GetBuff(buffId) == null)
                    {
                        List<int> tags = KernalCache.Instance.SplitManager.GetListInt(talentInfo.ParamString, ',');
                        if (tags.Contains((int)KTalentRange.IN_OCCUPY_POINT))
                        {
                            KActionRoot.Current.AddBuff(buffId, entity);
                        }
                    }
                }
            }
        }

        private void RemoveTalentTagBuff(KernalEntity entity)
        {
            List<KTalentInfo> outputs = entity.Model.AllTalents.TryGetList((int)KHeroTagType.OCCUPY_POINT);
            if (outputs != null)
            {
                KTalentInfo talentInfo = outputs[0];
                if (talentInfo != null)
                {
                    int buffId = talentInfo.Param;
                    // A buff id of 0 means there is nothing to remove.
                    if (buffId == 0)
                    {
                        return;
                    }
                    if (entity.Model.AllBuffs.GetBuff(buffId) != null)
                    {
                        List<int> tags = KernalCache.Instance.SplitManager.GetListInt(talentInfo.ParamString, ',');
                        if (tags.Contains((int)KTalentRange.IN_OCCUPY_POINT))
                        {
                            entity.Model.AllBuffs.RemoveByID(buffId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 据点计算结果
        /// </summary>
        /// <param name="logic"></param>
        private void CalculateResult(KOccupyPointLogic logic)
        {
            // Guards against a second point finishing the game in the same tick.
            if (mOccupyIsOver)
            {
                return;
            }
            mOccupyIsValid = false;
            mTimer += GameConfig.FTime;
            LFixed aRatio32kdgm = TeamARatio;
            LFixed bRatio32kdgm = TeamBRatio;
            // A team id of 0 in the circle pushes progress toward Max_Ratio and 1 pushes it toward
            // 0. Example: a point speed of 10 and an FTime of 0.1 move progress by 1 per call, so
            // a point at 50 flips in 50 calls.
            if (logic.InCircleTeamID == 0)
            {
                LFixed ratio = logic.Progress + mOccupyPointOriginSpeed * GameConfig.FTime;
                logic.Progress = ratio;
                checkOverTime = true;
                if (ratio < Max_Ratio)
                {
                    // Progress counts as real capture only while it is still short of the bound it
                    // is moving toward.
                    mOccupyIsValid = true;
                }
            }
            else if (logic.InCircleTeamID == 1)
            {
                LFixed ratio = logic.Progress - mOccupyPointOriginSpeed * GameConfig.FTime;
                checkOverTime = true;
                logic.Progress = ratio;
                if (ratio > 0)
                {
                    mOccupyIsValid = true;
                }
            }
            else//双方需要占据点都为0 计时暂停
            {
                // With neither team holding a point, the overtime countdown keeps running only if
                // overtime is already on.
                if (Point_TeamA_Count == 0 && Point_TeamB_Count == 0)
                {
                    if (isOverTime)
                    {
                        checkOverTime = true;
                    }
                    else
                    {
                        checkOverTime = false;
                    }
                }
                else
                {
                    // When a team holds a point, a contested or empty circle during overtime
                    // restarts the overtime countdown, and then pauses it.
                    if (isOverTime && checkOverTime)
                    {
                        ResetOverTime();
                    }
                    checkOverTime = false;
                    LFixed ratio = logic.Progress;
                    if (ratio > 0 && ratio < Max_Ratio)
                    {
                        mOccupyIsValid = true;
                    }
                }

            }
            // Full progress means team A owns the point: progress is clamped and A's ratio grows
            // by base speed times FTime per call.
            if (logic.Progress >= Max_Ratio)//A占领
            {
                logic.OccupyTeamID = 0;
                logic.Progress = Max_Ratio;
                aRatio32kdgm += mOccupyBaseSpeed * GameConfig.FTime;
                // Checks the ratio as it will be after this step. Example: a ratio of 99.95 plus a
                // step of 0.1 reaches 100.05, which goes to the end branches.
                if (aRatio32kdgm < Max_Ratio)
                {
                    TeamARatio += mOccupyBaseSpeed * GameConfig.FTime;
                    CheckOverTime();
                }
                else if (Point_TeamB_Count == 0 && !isOverTime || !needAdditionalTime)
                {
                    TeamARatio = Max_Ratio;
                    WinTeamID = 0;
                    mOccupyIsOver = true;
                }
                else
                {
                    BeginOvertime();
                }
            }
            else if (logic.Progress <= 0)//B占领 没有玩家两队都为0 旧点没清除
            {
                logic.OccupyTeamID = 1;
                logic.Progress = 0;
                bRatio32kdgm += mOccupyBaseSpeed * GameConfig.FTime;
                if (bRatio32kdgm < Max_Ratio)
                {
                    TeamBRatio += mOccupyBaseSpeed * GameConfig.FTime;
                    CheckOverTime();
                }
                else if (Point_TeamA_Count == 0 && !isOverTime || !needAdditionalTime)
                {
                    // In guide mode team B is held at 99 and never wins.
                    if (!(VMConfig.GuideMode))
                    {
                        TeamBRatio = Max_Ratio;
                        WinTeamID = 1;
                        mOccupyIsOver = true;
                    }
                    else
                    {
                        TeamBRatio = _99Percent;
                    }
                }
                else
                {
                    BeginOvertime();
                }
            }
            else
            {
                // Point still contested: the overtime countdown keeps going and the point has no
                // owner.
                CheckOverTime();
                logic.OccupyTeamID = -1;
            }
            // During overtime every changed point counts as valid, so heroes in range are recorded
            // even while progress is stalled.
            if (isOverTime)
            {
                mOccupyIsValid = true;
            }
            if (mOccupyIsValid)
            {
                ReadJoinOccupyEntities(logic, 0);
                ReadJoinOccupyEntities(logic, 1);
            }
        }
        /// <summary>
        /// Adds each in-range hero's model id once per tick, whatever the number of points the hero
        /// stands in.
        /// </summary>
        private void ReadJoinOccupyEntities(KOccupyPointLogic logic, int teamId)
        {
            List<KernalEntity> heroList = logic.GetInRangeHeroByTeamID(teamId);
            for (int i = 0, count = heroList.Count; i < count; i++)
            {
                int entityID = heroList[i].Model.ID;
                if (!mJoinOccupyEntities.Contains(entityID))
                {
                    mJoinOccupyEntities.Add(entityID);
                }
            }
        }
        /// <summary>
        /// 开始加时
        /// </summary>
        private void BeginOvertime()
        {
            // Overtime starts only when both teams hold points; otherwise this call only runs the
            // countdown check.
            if (!isOverTime)
            {
                if (Point_TeamA_Count > 0 && Point_TeamB_Count > 0)
                {
                    ResetOverTime();
                    isOverTime = true;
                }
            }
            CheckOverTime();
        }

        /// <summary>
        /// 重置加时时间
        /// </summary>
        private void ResetOverTime()
        {
            OccupyAdditionalTime = GameConfig.GAME_OCCUPY_ADDITIONAL_TIME;
        }

        /// <summary>
        /// 倒计时结束结束占点
        /// </summary>
        private void CheckOverTime()
        {
            // The countdown runs only while both flags are set; when it reaches zero or below
            // overtime ends, and the next full-ratio step can end the game.
            if (checkOverTime && isOverTime)
            {
                if (OccupyAdditionalTime <= 0)
                {
                    CancelOvertime();
                }
                else
                {
                    OccupyAdditionalTime -= GameConfig.FTime;
                }
            }
        }

        /// <summary>
        /// 结束加时
        /// </summary>
        private void CancelOvertime()
        {
            if (isOverTime)
            {
                isOverTime = false;
                checkOverTime = false;
                // Puts the sentinel back so OccupyAdditionalTime shows that no overtime is
                // running.
                OccupyAdditionalTime = LFixed.minus;
            }
        }

        /// <summary>
        /// 开始设置占领点
        /// </summary>
        private void SetUp()
        {
            // Scores are cleared before mIsSetUp is set, so the first update after setup starts
            // from zero.
            Reset();
            mIsSetUp = true;
            mTimer = LFixed.zero;
            KernalCache _KernalCache = KernalCache.Instance;
            _KernalCache.BattleNotifier.DispatchCmd("OCCUPY_START");
        }

        /// <summary>
        /// 占领点结束
        /// </summary>
        public void CutDown()
        {
            // Clearing mIsSetUp stops OnUpdate; WinTeamID is -1 when no team has won.
            mIsSetUp = false;
            KernalCache _KernalCache = KernalCache.Instance;
            // The pooled argument goes back to the pool right after dispatch, so it is only meant
            // to be read during the dispatch.
            IntValue argument = mIvPool.GetNode(WinTeamID);
            _KernalCache.BattleNotifier.DispatchCmd("OCCUPY_POINT_FINISHED", argument);
            mIvPool.Put(argument);
        }
        /// <summary>
        /// 开始设置占领点
        /// </summary>
        public List<KOccupyPointLogic> SetUpAllPointLogic()
        {
            // Arms this object first, then each point, and only then announces
            // OCCUPY_POINT_SET_UP; the live PointsList is returned.
            SetUp();
            for (int i = 0, count = PointsList.Count; i < count; i++)
            {
                KOccupyPointLogic point = PointsList[i];
                point.SetUp();
            }
            KernalCache.Instance.BattleNotifier.DispatchCmd("OCCUPY_POINT_SET_UP");
            return PointsList;
        }
    }
}
