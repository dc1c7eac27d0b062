/*
 * Works out, for each team, which entities that team can currently see under fog of war. It also
 * lets game code open temporary vision at a map position, or make an entity visible to enemies for
 * a while. Every fourth Update it rebuilds per-team entity lists from the entity manager and
 * counts down timed vision. It then fills each team's set of visible entity IDs by testing range,
 * then walking the fog grid cells from viewer to target looking for obstacles and grass.
 * EntityCanSeeEntity and IsEntityInGrass answer from the last completed pass and the loaded
 * FowMapInfo. The static helpers do nothing until Start has published Instance.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 玩家给各自队伍的 某个坐标 开视野的信息
    /// </summary>
    public class KFowPositionRevealer : IResetable
    {
        /// <summary>
        /// A value of -1 marks a revealer that is not in use. StopRevealFowAtPosition ignores
        /// revealers with a negative team.
        /// </summary>
        public int teamId;
        public Vec3 position;
        public LFixed visionRange;
        /// <summary>
        /// Remaining time. TeamCanSeeSetUpdate subtracts Check_Interval_Time from it on each pass
        /// and pools the revealer when it reaches zero or less.
        /// </summary>
        public LFixed visionDuration;
        /// <summary>
        /// Constructed in the reset state, so a new instance starts unassigned, just like a pooled
        /// one.
        /// </summary>
        public KFowPositionRevealer() { Reset(); }
        public void Reset()
        {
            teamId = -1;
            position = Vec3.zero;
            visionRange = LFixed.zero;
            visionDuration = LFixed.zero;
        }
    }

    /// <summary>
    /// 战争迷雾逻辑
    /// </summary>
    public class KFogOfWarLogic : KGameSceneComponent
    {
        /// <summary>
        /// 战争迷雾是否可用
        /// </summary>
        public bool IsEnable { get; private set; }

        /// <summary>
        /// 战争迷雾地图数据
        /// </summary>
        public FowMapInfo fowMapInfo { get; private set; }

        /// <summary>
        /// 全局实例
        /// </summary>
        public static KFogOfWarLogic Instance { get; private set; }

        /// <summary>
        /// 战争迷雾逻辑类型
        /// </summary>
        public override int Type
        {
            get { return 16; }
        }

        /// <summary>
        /// 设置技能可以为敌人提供的视野
        /// </summary>
        /// <param name="entity">提供视野源实体</param>
        /// <param name="duration">提供视野持续时间</param>
        /// <param name="visionRange">提供视野范围</param>
        public static void SetEntityProvideVisionForEnemy(KernalEntity entity, LFixed duration, LFixed visionRange)
        {
            // Requests shorter than one check interval, or narrower than one fog cell, are
            // dropped; the countdown and the grid walk both work in those units.
            if (Instance == null)
                return;
            if (entity == null ||entity.KFoWRevealComponent==null)
            {
                return;
            }
            if (duration < Check_Interval_Time)
            {
                return;
            }
            if (visionRange < FowMapInfo.Fow_Unit_Length_LFixed)
            {
                return;
            }
            var revealComponent = entity.KFoWRevealComponent;
            // The range is always replaced, but the duration only grows. Example: a request of 1
            // on an entity with 3 left sets the new range and keeps the 3.
            revealComponent.VisionRangeForEnemy = visionRange;
            if (revealComponent.VisionRangeForEnemyDuration < duration)
            {
                revealComponent.VisionRangeForEnemyDuration = duration;
            }
        }

        /// <summary>
        /// 在地图的某个位置上临时显示视野
        /// </summary>
        /// <param name="position">坐标</param>
        /// <param name="teamId">队伍</param>
        /// <param name="duration">持续时间</param>
        /// <param name="visionRange">视野距离</param>
        /// <returns>视野显示器,视野源没有使用了可以调用Put回池子以备下次使用</returns>
        public static KFowPositionRevealer RevealFoWAtPosition(Vec3 position, int teamId, LFixed duration, LFixed visionRange)
        {
            if (Instance == null)
                return null;
            // The team's list is created before the range and duration checks, so a rejected
            // request still leaves an empty list for that team.
            if (Instance.teamPositionRevealerDictionary == null)
            {
                Instance.teamPositionRevealerDictionary = new XDictionary<int, List<KFowPositionRevealer>>();
            }
            if (!Instance.teamPositionRevealerDictionary.ContainsKey(teamId))
            {
                Instance.teamPositionRevealerDictionary.Add(teamId, new List<KFowPositionRevealer>());
            }
            if (visionRange < FowMapInfo.Fow_Unit_Length_LFixed)
            {
                return null;
            }
            // The duration must cover at least one frame. The countdown itself moves in steps of
            // Check_Interval_Time, which is four frames.
            if (duration < GameConfig.FTime)
            {
                return null;
            }

            // The pool exists whenever Instance is set, because Start creates it on the same path
            // that publishes Instance.
            KFowPositionRevealer revealer = Instance.positionRevealerPool.Get();

            revealer.teamId = teamId;
            revealer.position = position;
            revealer.visionRange = visionRange;
            revealer.visionDuration = duration;

            Instance.teamPositionRevealerDictionary[teamId].Add(revealer);

            // Signals the change to whoever reads this flag. Nothing in this class clears it.
            Instance.isPositionRevealersChanged = true;
            return revealer;
        }

        /// <summary>
        /// 停止某个视野源
        /// </summary>
        /// <param name="positionRevealer">视野源</param>
        public static void StopRevealFowAtPosition(KFowPositionRevealer positionRevealer)
        {
            if (Instance == null || Instance.teamPositionRevealerDictionary == null)
                return;
            // A negative team means the revealer was already reset, either by an earlier stop or
            // by expiry in TeamCanSeeSetUpdate.
            if (positionRevealer.teamId < 0)
            {
                return;
            }
            if (Instance.teamPositionRevealerDictionary.ContainsKey(positionRevealer.teamId))
            {
                var revealerList = Instance.teamPositionRevealerDictionary[positionRevealer.teamId];
                // Matches by reference. The revealer is reset and pooled only when it is found in
                // its team's list, so stopping it a second time does nothing.
                for (int i = 0; i < revealerList.Count; i++)
                {
                    if (revealerList[i] == positionRevealer)
                    {
                        Instance.isPositionRevealersChanged = true;
                        revealerList.RemoveAt(i);
                        positionRevealer.Reset();
                        Instance.positionRevealerPool.Put(positionRevealer);
                        return;
                    }
                }
            }
        }

        public override void Start()
        {
            // Three gates disable the logic and clear Instance: the global switch, an enable_fow
            // of 0 for the current mode, and a failed map load. A mode missing from the table
            // counts as enabled.
            if (!ModelActiveConfig.IsFogOfWarFunctionOpen)
            {
                IsEnable = false;
                Instance = null;
                return;
            }

            int curGameMode = SimpleSingleton<VMCache>.Instance.CurScene.mCurGameMode;
            if (TBL.X_Mode.Data.map.ContainsKey(curGameMode))
            {
                TBL.X_Mode.Data.Values list = TBL.X_Mode.Data.map[curGameMode];
                if (list.enable_fow == 0)
                {
                    IsEnable = false;
                    Instance = null;
                    return;
                }
            }

            // Map data is loaded once. isInited keeps it across Starts until Dispose clears the
            // flag.
            if (!isInited)
            {
                if (!LoadFogOfWarData())
                {
                    IsEnable = false;
                    Instance = null;
                    return;
                }
                isInited = true;
            }

            Instance = this;
            IsEnable = true;

            // The pool and the revealer dictionary are recreated on every enabled Start, so
            // revealers from a previous round are dropped.
            positionRevealerPool = new XPool<KFowPositionRevealer>();
            teamPositionRevealerDictionary = new XDictionary<int, List<KFowPositionRevealer>>();

        }

        public override bool NeedUpdate
        {
            get
            {
                // Repeats the switch and mode checks from Start but not the map load. Update can
                // therefore be called after a failed load, and it relies on IsEnable to return
                // early.
                if (!ModelActiveConfig.IsFogOfWarFunctionOpen)
                {
                    return false;
                }

                int curGameMode = SimpleSingleton<VMCache>.Instance.CurScene.mCurGameMode;
                if (TBL.X_Mode.Data.map.ContainsKey(curGameMode))
                {
                    TBL.X_Mode.Data.Values list = TBL.X_Mode.Data.map[curGameMode];
                    if (list.enable_fow == 0)
                    {
                        return false;
                    }
                }
               
                return true;
            }
        }

        public override void Dispose()
        {
            // Clearing isInited and fowMapInfo makes the next Start load the map data again.
            isInited = false;
            IsEnable = false;
            fowMapInfo = null;
            Instance = null;

            if (teamEntityDictionary != null)
            {
                teamEntityDictionary.Clear();
                teamEntityDictionary = null;
            }
            if (teamCanSeeSetDictionary != null)
            {
                teamCanSeeSetDictionary.Clear();
                teamCanSeeSetDictionary = null;
            }
            if (teamPositionRevealerDictionary != null)
            {
                teamPositionRevealerDictionary.Clear();
                teamPositionRevealerDictionary = null;
            }
            if (positionRevealerPool != null)
            {
                positionRevealerPool.Dispose();
            }
        }

        public override void Update()
        {
            if (!IsEnable)
            {
                return;
            }
            // frameCount reaches Check_Interval_Frame on every fourth call. Calls 1 to 3 return
            // early; the fourth resets the counter and runs a full pass.
            frameCount++;
            if (frameCount < Check_Interval_Frame)
            {
                return;
            }
            frameCount = 0;
            CanSeeUpdate();
        }

        private const int Check_Interval_Frame = 4;
        /// <summary>
        /// Game time between two passes: four frames of GameConfig.FTime. Every timed vision is
        /// reduced by this amount once per pass.
        /// </summary>
        private readonly static LFixed Check_Interval_Time = Check_Interval_Frame * GameConfig.FTime;

        private int frameCount = 0;

        private int type = 0;
        private bool isInited = false;

        public const bool ALWAYS_ENABLE_FOW = false;

        /// <summary>
        /// 玩家视野源已发生变化
        /// </summary>
        public bool isPositionRevealersChanged = false;

        /// <summary>
        /// <队伍,视野源>
        /// </summary>
        public XDictionary<int, List<KFowPositionRevealer>> teamPositionRevealerDictionary;
        /// <summary>
        /// Holds the revealers handed out by RevealFoWAtPosition. Stopped and expired revealers
        /// come back here after Reset.
        /// </summary>
        private XPool<KFowPositionRevealer> positionRevealerPool;

        /// <summary>
        /// 队伍分开的实体字典
        /// </summary>
        private XDictionary<int, List<KernalEntity>> teamEntityDictionary;
        /// <summary>
        /// 队伍分开的可视野的实体字典
        /// </summary>
        private XDictionary<int, XHashSet<int>> teamCanSeeSetDictionary;
        #region CanSeeUpdate
        /// <summary>
        /// 可见性更新
        /// </summary>
        private void CanSeeUpdate()
        {
            // The lists are rebuilt first, because TeamCanSeeSetUpdate reads them.
            TeamListUpdate();
            TeamCanSeeSetUpdate();
        }

        /// <summary>
        /// 队伍实体列表更新
        /// </summary>
        private void TeamListUpdate()
        {
            if (teamEntityDictionary == null)
            {
                teamEntityDictionary = new XDictionary<int, List<KernalEntity>>();
            }

            // Existing team lists are emptied and reused, not removed. A team with no entities
            // left keeps an empty list and is still processed as a team.
            var keyValues = teamEntityDictionary.GetList();
            for (int i = 0; i < keyValues.Count; i++)
            {
                keyValues[i].Value.Clear();
            }

            var KEM = KernalCache.Instance.EntitiesManager;
            var mapList = KEM.AllEntity;
            foreach (var _dictList in mapList)
            {
                // AllEntity holds several dictionaries. Every non-null entry in each of them is
                // sorted into a list by Model.TeamID.
                var _list = _dictList.GetList();
                for (var i = 0; i < _list.Count; i++)
                {
                    if (_list[i] == null)
                        continue;
                    var _entity = _list[i].value;
                    var _teamID = _entity.Model.TeamID;
                    if (!teamEntityDictionary.ContainsKey(_teamID))
                    {
                        teamEntityDictionary.Add(_teamID, new List<KernalEntity>() { _entity });
                    }
                    else
                    {
                        teamEntityDictionary[_teamID].Add(_entity);
                    }
                    // While it provides vision for the enemy, the entity is also added to every
                    // other team's list. Other teams are those already keyed in the dictionary.
                    if (_entity.KFoWRevealComponent != null && _entity.KFoWRevealComponent.IsProvideVisionForEnemy)
                    {
                        for (int j = 0; j < keyValues.Count; j++)
                        {
                            int teamId = keyValues[j].Key;
                            if (teamId == _teamID)
                                continue;
                            if (!teamEntityDictionary.ContainsKey(teamId))
                            {
                                teamEntityDictionary.Add(teamId, new List<KernalEntity>() { _entity });
                            }
                            else
                            {
                                teamEntityDictionary[teamId].Add(_entity);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 队伍分开的可视野的实体字典更新
        /// </summary>
        private void TeamCanSeeSetUpdate()
        {
            if (teamEntityDictionary == null)
                return;
            if (teamCanSeeSetDictionary == null)
            {
                teamCanSeeSetDictionary = new XDictionary<int, XHashSet<int>>();
            }

            // Each team's visible set is cleared and rebuilt every pass, so a target stays visible
            // only while some source still reaches it.
            var keyValues = teamEntityDictionary.GetList();
            for (int i = 0; i < keyValues.Count; i++)
            {
                var teamId1 = keyValues[i].Key;
                if (!teamCanSeeSetDictionary.ContainsKey(teamId1))
                {
                    teamCanSeeSetDictionary.Add(teamId1, new XHashSet<int>());
                }
                var entityList1 = keyValues[i].Value;
                var mySeeEntityIdSet = teamCanSeeSetDictionary[teamId1];
                mySeeEntityIdSet.Clear();

                // Stays null when the team has no revealer list, which skips the revealer checks
                // further down.
                List<KFowPositionRevealer> revealerList = null;
                if (teamPositionRevealerDictionary.ContainsKey(teamId1))
                {
                    revealerList = teamPositionRevealerDictionary[teamId1];
                    // Walks backwards so RemoveAt does not skip the next revealer. Example: a
                    // revealer given three intervals of duration is used in two passes and removed
                    // at the start of the third.
                    for (int k = revealerList.Count - 1; k >= 0; k--)
                    {
                        KFowPositionRevealer revealer = revealerList[k];
                        revealer.visionDuration -= Check_Interval_Time;
                        if (revealer.visionDuration <= LFixed.zero)
                        {
                            revealerList.RemoveAt(k);
                            revealer.Reset();
                            positionRevealerPool.Put(revealer);
                            isPositionRevealersChanged = true;
                        }
                    }
                }

                for (int k = 0; k < entityList1.Count; k++)
                {
                    var revealComponent = entityList1[k].KFoWRevealComponent;
                    if (revealComponent == null || !revealComponent.HasFowVision || !revealComponent.IsProvideVisionForEnemy)
                        continue;
                    if (entityList1[k].Model.TeamID != teamId1)
                        continue;
                    revealComponent.VisionRangeForEnemyDuration -= Check_Interval_Time;
                    // Zeroing the range as well makes the fog-cell range check below skip this
                    // entity as a vision source.
                    if (revealComponent.VisionRangeForEnemyDuration <= LFixed.zero)
                    {
                        revealComponent.VisionRangeForEnemy = LFixed.zero;
                        revealComponent.VisionRangeForEnemyDuration = LFixed.zero;
                    }
                }

                // Pairs this team with each other team. The sources are this team's revealers and
                // every entity in this team's list; the targets are the entities in the other
                // team's list.
                for (int j = 0; j < keyValues.Count; j++)
                {
                    var teamId2 = keyValues[j].Key;
                    if (teamId1 == teamId2)
                        continue;
                    var entityList2 = keyValues[j].Value;

                    //我方的位置视野源 查看其他队伍的实体
                    if (revealerList != null)
                    {
                        // Revealers count down once per pass before the loop over other teams,
                        // each losing one Check_Interval_Time. An expired revealer is reset and
                        // pooled there before it reveals anything.
                        for (int k = revealerList.Count - 1; k >= 0; k--)
                        {
                            KFowPositionRevealer revealer = revealerList[k];

                            for (int l = 0; l < entityList2.Count; l++)
                            {
                                var entity2 = entityList2[l];
                                // A target already in the set is not tested again by later
                                // sources.
                                if (mySeeEntityIdSet.Contains(entity2.Model.ID))
                                    continue;
                                FowCannotSeeReason cannotSeeReason;
                                if (LineCheckNoBlock(revealer.position, entity2, revealer.visionRange, out cannotSeeReason))
                                {
                                    mySeeEntityIdSet.Add(entity2.Model.ID);
                                }
                            }
                        }
                    }

                    //自己能否看到 其他队伍 的实体
                    for (int k = 0; k < entityList1.Count; k++)
                    {
                        var entity1 = entityList1[k];
                        //过滤视野提供源中，不能提供视野的对象
                        if (entity1.KFoWRevealComponent == null)
                        {
                            continue;
                        }
                        var revealComponent = entity1.KFoWRevealComponent;
                        if (!revealComponent.HasFowVision)
                        {
                            continue;
                        }

                        //查看自己的视野
                        if (!revealComponent.IsProvideVisionForEnemy)
                        {
                            // Entities that are not giving vision to enemies see with their own
                            // VisionRange.
                            for (int l = 0; l < entityList2.Count; l++)
                            {
                                var entity2 = entityList2[l];
                                if (mySeeEntityIdSet.Contains(entity2.Model.ID))
                                    continue;
                                // A source whose range is below one fog cell never sees anything.
                                if (revealComponent.VisionRange < FowMapInfo.Fow_Unit_Length_LFixed)
                                {
                                    continue;
                                }
                                FowCannotSeeReason cannotSeeReason;
                                if (LineCheckNoBlock(entity1, entity2, revealComponent.VisionRange, out cannotSeeReason))
                                {
                                    mySeeEntityIdSet.Add(entity2.Model.ID);
                                }
                            }
                        }
                        //查看提供给敌方的视野
                        else
                        {
                            // Only the owning team's pass counts down the vision duration, once
                            // before the loop over other teams, so copies of the entity sitting in
                            // other teams' lists do not shorten it. While IsProvideVisionForEnemy
                            // is set, every team sees through VisionRangeForEnemy and the entity's
                            // own VisionRange is not used.
                            for (int l = 0; l < entityList2.Count; l++)
                            {
                                var entity2 = entityList2[l];
                                if (mySeeEntityIdSet.Contains(entity2.Model.ID))
                                    continue;
                                if (revealComponent.VisionRangeForEnemy < FowMapInfo.Fow_Unit_Length_LFixed)
                                {
                                    continue;
                                }
                                FowCannotSeeReason cannotSeeReason;
                                if (LineCheckNoBlock(entity1, entity2, revealComponent.VisionRangeForEnemy, out cannotSeeReason))
                                {
                                    mySeeEntityIdSet.Add(entity2.Model.ID);
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool LineCheckNoBlock(KernalEntity fromEntity, KernalEntity toEntity, LFixed visionRange, out FowCannotSeeReason cannotSeeReason)
        {
            // The viewer's current transform position is the start point of the line.
            Vec3 fromPos = fromEntity.Transform.position;
            return LineCheckNoBlock(fromPos, toEntity, visionRange, out cannotSeeReason);
        }
        private bool LineCheckNoBlock(Vec3 startPos, KernalEntity toEntity, LFixed visionRange, out FowCannotSeeReason cannotSeeReason)
        {
            cannotSeeReason = FowCannotSeeReason.None;
            Vec3 toPos = toEntity.Transform.position;
            // Compares squared lengths, so no square root is needed. A target exactly at
            // visionRange still passes.
            if ((toPos - startPos).fastSqrMagnitude > visionRange * visionRange)
            {
                cannotSeeReason = FowCannotSeeReason.OutOfVisionRange;
                return false;
            }

            //LineCheck FoV
            int startCoord;
            int startRow;
            int startCol;
            fowMapInfo.GetFowCoordinate(startPos, out startCoord, out startRow, out startCol);

            int endCoord;
            int endRow;
            int endCol;
            fowMapInfo.GetFowCoordinate(toPos, out endCoord, out endRow, out endCol);

            // The walk below moves from the start cell toward the end cell one cell at a time and
            // tests each cell it enters. The start cell is never tested; the end cell is. With
            // both deltas zero the loop does not run, and a target in range is visible.
            int deltaCol = endRow - startRow;
            int deltaRow = endCol - startCol;

            int absDeltaCol = MathX.Abs(deltaCol);
            int absDeltaRow = MathX.Abs(deltaRow);

            int stepCol = deltaCol > 0 ? 1 : -1;
            int stepRow = deltaRow > 0 ? 1 : -1;

            int currCol = startRow;
            int currRow = startCol;

            int count = 0;
            int count1 = 0;
            // Each iteration steps along the axis whose next cell boundary the straight line
            // crosses first; count and count1 are the steps taken so far. Example with absDeltaCol
            // 2 and absDeltaRow 1: 0.5 < 1 steps currCol, then 1.5 < 1 fails and currRow steps,
            // then 1.5 < 3 steps currCol, three cells in all.
            while (count < absDeltaCol || count1 < absDeltaRow)
            {
                // Doubled integer form of the comparison below. When the line passes exactly
                // through a cell corner, both counters advance together as one diagonal step.
                if ((1 + 2 * count) * absDeltaRow == (1 + 2 * count1) * absDeltaCol)
                {
                    currCol += stepCol;
                    currRow += stepRow;
                    count += 1;
                    count1 += 1;
                }
                else if ((LFixed._05 + count) * absDeltaRow < (LFixed._05 + count1) * absDeltaCol)
                {
                    currCol += stepCol;
                    count += 1;
                }
                else
                {
                    currRow += stepRow;
                    count1 += 1;
                }

                // Flattens the two counters into an index into fowData and fowGrassData, with
                // fowCols cells per row.
                int lineCoord = currCol + currRow * fowMapInfo.fowCols;

                // The walk stops at the first blocking cell; cells beyond it are not checked.
                if (IsBlock(startCoord, lineCoord, ref cannotSeeReason))
                {
                    //草丛的特殊判定
                    if (cannotSeeReason == FowCannotSeeReason.HideInGrass && toEntity.Model != null &&
                        toEntity.Model.FightStatus != null && toEntity.Model.FightStatus.IsInitiativeFighting)
                    {
                        // A target hidden by grass is still seen while it is initiative-fighting.
                        // This returns at once, without testing the remaining cells.
                        return true;
                    }
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// 检测从起点格到终点格的坐标是否是障碍物
        /// </summary>
        /// <param name="startCoord"></param>
        /// <param name="endCoord"></param>
        /// <returns></returns>
        bool IsBlock(int startCoord, int endCoord, ref FowCannotSeeReason cannotSeeReason)
        {
            var fowData = fowMapInfo.fowData[endCoord];
            // Obstacles come first: a cell whose fowData is 5 blocks no matter what grass it has.
            if (fowData == 5)
            {
                cannotSeeReason = FowCannotSeeReason.BlockByObstacle;
                return true;
            }
            var grassId = fowMapInfo.fowGrassData[endCoord];
            var startGrassId = fowMapInfo.fowGrassData[startCoord];
            // A grass cell blocks unless the viewer stands in grass with the same id, so units in
            // one patch see each other and outsiders do not.
            if (grassId > 0)
            {
                cannotSeeReason = FowCannotSeeReason.HideInGrass;
                if (startGrassId == grassId)
                {
                    return false;
                }
                return true;
            }
            return false;
        }



        /// <summary>
        /// 实体可以看到实体
        /// </summary>
        /// <param name="fromEntity"></param>
        /// <param name="toEntity"></param>
        /// <returns></returns>
        public bool EntityCanSeeEntity(KernalEntity fromEntity, KernalEntity toEntity)
        {
            if (fromEntity == null || toEntity == null)
            {
                return false;
            }
            // Before the first pass there are no sets, so nothing of another team is visible.
            if (teamCanSeeSetDictionary == null)
            {
                return false;
            }
            // Teammates always see each other, without consulting the sets.
            if (fromEntity.Model.TeamID == toEntity.Model.TeamID)
            {
                return true;
            }
            var teamId = fromEntity.Model.TeamID;
            XHashSet<int> canSeeEntityIdSet;
            // The sets come from the last pass, so the result can lag up to four updates behind.
            if (teamCanSeeSetDictionary.TryGetValue(teamId, out canSeeEntityIdSet))
            {
                if (canSeeEntityIdSet == null)
                    return false;
                return canSeeEntityIdSet.Contains(toEntity.Model.ID);
            }
            return false;
        }


        /// <summary>
        /// 实体可以看到实体
        /// </summary>
        /// <param name="fromEntity"></param>
        /// <param name="toEntity"></param>
        /// <returns></returns>
        public bool EntityCanSeeEntity(ViewEntity fromEntity, ViewEntity toEntity)
        {
            if (fromEntity == null || toEntity == null)
            {
                return false;
            }
            if (teamCanSeeSetDictionary == null)
            {
                return false;
            }
            if (fromEntity.Model.TeamId == toEntity.Model.TeamId)
            {
                return true;
            }
            var teamId = fromEntity.Model.TeamId;
            XHashSet<int> canSeeEntityIdSet;
            if (teamCanSeeSetDictionary.TryGetValue(teamId, out canSeeEntityIdSet))
            {
                if (canSeeEntityIdSet == null)
                    return false;
                // Looks up the view model's Uid in the same sets, which were filled with Model.ID
                // from kernel entities.
                return canSeeEntityIdSet.Contains(toEntity.Model.Uid);
            }
            return false;
        }

        /// <summary>
        /// 某个实体是否在草丛中
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>在草丛中则为true</returns>
        public bool IsEntityInGrass(KernalEntity entity)
        {
            int grassId;
            return IsEntityInGrass(entity, out grassId);
        }

        /// <summary>
        /// 某个实体是否在草丛中以及获取草丛id
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="grassId">输出草丛id</param>
        /// <returns>在草丛中则为true</returns>
        public bool IsEntityInGrass(KernalEntity entity, out int grassId)
        {
            grassId = 0;
            if (entity == null)
            {
                return false;
            }
            int fowCoord;
            int fowRow;
            int fowCol;
            fowMapInfo.GetFowCoordinate(entity.Transform.position, out fowCoord, out fowRow, out fowCol);
            // A position that maps outside the grass grid counts as not in grass.
            if (fowCoord < 0 || fowCoord >= fowMapInfo.fowGrassData.Length)
            {
                return false;
            }
            grassId = fowMapInfo.fowGrassData[fowCoord];
            // Grass id 0 means no grass; a positive id names a patch.
            return grassId > 0;
        }



        private bool LoadFogOfWarData()
        {
            //当前场景名字
            string curMapName = SimpleSingleton<DataManager>.Instance.GlobalData.MapName;
            // A null result makes Start disable fog of war.
            fowMapInfo = FowMapInfo.Create(curMapName);
            return fowMapInfo != null;
        }
        #endregion
    }
}
