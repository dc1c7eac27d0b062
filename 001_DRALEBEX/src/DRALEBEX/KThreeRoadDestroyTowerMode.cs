/*
 * Runs a three-road tower mode (Type 15). Each team has one main tower and two sub towers, and a
 * main tower keeps an invincibility buff until all of its sub towers are dead. Start builds the
 * towers, schedules the first power point and registers with the battle notifier; OnMessage then
 * reacts to bastion deaths and to the power point being destroyed and returning. Destroying a
 * power point gives the other team's towers a vulnerability debuff whose value grows each
 * generation, and gives the destroying team's heroes and summons two buffs until a timer removes
 * them. Update counts down to battle start, then updates gates and towers and ends the battle when
 * a main tower dies.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KThreeRoadDestroyTowerMode : KBaseGameMode, IObserver
    {
        /// <summary>
        /// Delay written into createPowerPointCountDown after each power point destruction; read
        /// from constant entry 9103.
        /// </summary>
        private LFixed powerPointRebornTime = E_ConstantValue.GetFloatLFixedValue(9103);
        private int winTeamID = -1; //获胜方，-1表示平局或未决出胜负
        /// <summary>
        /// Added to currentTowerVulnerableValue for every power point generation after the first.
        /// </summary>
        private int increasedTowerVulnerableValueEveryGeneration = E_ConstantValue.GetIntValue(9104);
        /// <summary>
        /// Delay before the first power point appears; Prepare uses it both for the timer and for
        /// createPowerPointCountDown.
        /// </summary>
        private LFixed powerPointCreateTime = E_ConstantValue.GetFloatLFixedValue(9106);

        public LFixed gameBeginCountDown; //游戏开始倒计时
        public KGameSceneModel mModel;
        public List<KTrdtTowerLogic> allTowerList; //所有防御塔逻辑
        private KOpBuff mainTowerAInvincibleBuff;
        private KOpBuff mainTowerBInvincibleBuff;
        public List<KTrdtTowerLogic> subTowerListA; //A队的两个副防御塔逻辑
        public List<KTrdtTowerLogic> subTowerListB; //B队的两个副防御塔逻辑
        public bool isTeamASubTowerAllDestroyed; //A队的副防御塔是否全部摧毁
        public bool isTeamBSubTowerAllDestroyed; //B队的副防御塔是否全部摧毁
        public LFixed createPowerPointCountDown; //开局后生成能量点的倒计时
        public Vec3 powerPointPosition; //能量点的位置
        public int destroyPowerPointTeamId = -1; //回收能量点的队伍ID（-1表示没有被回收过）
        public KAutoGates mAutoGates; //自动城门
        private KernalEntity powerPointEntity; //能量点实体
        private int powerPointGeneration; //能量点生成代数（最开始为0，回收后+1）
        private int currentTowerVulnerableValue; //即将给防御塔添加的易伤值
        /// <summary>
        /// ID of the pending team-buff removal timer. The previous timer is removed before a new
        /// one is set, so only the latest removal stays scheduled.
        /// </summary>
        private int teamBuffTimerId;
        public bool isPowerPointDestroyed; //能量点是否已被摧毁（等待被复原）
        /// <summary>
        /// True while a power point is on the map: set on creation and by message 22, cleared by
        /// message 21.
        /// </summary>
        public bool isPowerPointExist;
        /// <summary>
        /// Prepare fills this from the instant_value of buff 3000055; it stays zero if that entry
        /// is missing.
        /// </summary>
        public int powerPointBuffIncreasedHpValue;
        /// <summary>
        /// Prepare fills this from the instant_value of buff 3000054; it stays zero if that entry
        /// is missing.
        /// </summary>
        public int powerPointBuffIncreasedDamageValue;
        private bool mDisposed;

        public override int Type {
            get {
                return 15;
            }
        }

        public KTrdtTowerLogic MainTowerA { get; private set; } //A队的主防御塔逻辑
        public KTrdtTowerLogic MainTowerB { get; private set; } //B队的主防御塔逻辑

        /// <summary>
        /// The HP ratio is read from the main tower entity, so it is only valid after CreateTower
        /// has set MainTowerA.
        /// </summary>
        public LFixed MainTowerAHpRatio {
            get {
                return MainTowerA.TowerEntity.Model.HP.GetRatio();
            }
        }

        public LFixed MainTowerBHpRatio
        {
            get
            {
                return MainTowerB.TowerEntity.Model.HP.GetRatio();
            }
        }

        /// <summary>
        /// Exposes the value that the next vulnerability debuff will receive, as kept by
        /// UpdateNextTowerVulnerableValue.
        /// </summary>
        public int powerPointBuffIncreasedDamageToTowerValue
        {
            get
            {
                return currentTowerVulnerableValue;
            }
        }

        #region 外墙塔相关

        /// <summary>
        /// 外墙是否存在有效的建筑
        /// </summary>
        private bool IsOutSideBastionExist(List<KTrdtTowerLogic> towerList)
        {
            // A null list counts as having no living tower; a single living tower is enough to
            // return true.
            if (null == towerList)
            {
                return false;
            }
            for (int i = 0, imax = towerList.Count; i < imax; ++i)
            {
                if (!towerList[i].TowerEntity.Model.HP.IsDead)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置外墙城门强制开启
        /// </summary>
        private void SetAutoGateForceOpen(List<KTrdtTowerLogic> towerList, int teamId)
        {
            // A team's gates are forced open only while none of its sub towers is alive. Update
            // sets this again every frame.
            if (IsOutSideBastionExist(towerList))
            {
                mAutoGates.SetForceOpen(false, teamId);
            }
            else
            {
                mAutoGates.SetForceOpen(true, teamId);
            }
        }

        #endregion

        public override void Start()
        {
            Prepare();
        }

        private void Prepare()
        {
            // Prepare runs from Start, so InitModel must already have built mModel and mAutoGates.
            CreateTower(); //创建六个防御塔
            KernalDriverTimer driver = KernalCache.Instance.DriverTimer;
            // The timer creates the entity. createPowerPointCountDown mirrors the same delay so
            // that Update can count it down.
            driver.SetTimeout(CreatePowerPoint, powerPointCreateTime); //开局后生成一个能量点
            createPowerPointCountDown = powerPointCreateTime;
            // Uses the first PowerPoint entry of the born position data, the same entry
            // CreatePowerPoint places the entity at.
            powerPointPosition = KernalCache.Instance.BornPosData.PowerPoint[0].Pos;
            var battleNtf = KernalCache.Instance.BattleNotifier;
            // Dispose removes these three registrations. Message 23 is registered separately while
            // team buffs are active.
            battleNtf.Regist("1", this); //注册游戏事件
            battleNtf.Regist("21", this);
            battleNtf.Regist("22", this);
            TBL.X_Buff.Data.Values buffData;
            // The two buff values are looked up once here and are not refreshed later.
            if (TBL.X_Buff.Data.map.TryGetValue(3000054, out buffData))
            {
                powerPointBuffIncreasedDamageValue = buffData.instant_value;
            }
            if (TBL.X_Buff.Data.map.TryGetValue(3000055, out buffData))
            {
                powerPointBuffIncreasedHpValue = buffData.instant_value;
            }
            // powerPointGeneration is still 0 here, so this loads the base vulnerability value
            // from buff 3000053.
            UpdateNextTowerVulnerableValue();
        }

        private void CreatePowerPoint(ITimerContext timerContext)
        {
            var factory = KernalCache.Instance.Factory;
            List<BornPosInfo.TransformData> powerPointPosList = KernalCache.Instance.BornPosData.PowerPoint;
            powerPointEntity = factory.CreatePowerPoint(30);
            powerPointEntity.Transform.position = powerPointPosList[0].Pos;
            // The generation restarts at 0 on first creation; each destruction adds one in
            // OnMessage.
            powerPointGeneration = 0;
            isPowerPointExist = true;
        }

        public override void Update()
        {
            base.Update();
            if (mModel.mIsBattleBegin) 
            {
                if (!mModel.mIsBattleEnd)
                {
                    // Sub-tower list A drives the gates of team 0, and list B drives team 1.
                    SetAutoGateForceOpen(subTowerListA, 0);
                    SetAutoGateForceOpen(subTowerListB, 1);
                    mAutoGates.OnUpdate();
                    for (int i = 0; i < allTowerList.Count; ++i)
                    {
                        KTrdtTowerLogic tower = allTowerList[i];
                        tower.Update();
                    }
                    CheckBattleEnd();
                }
            }
            else
            {
                gameBeginCountDown -= GameConfig.FTime;
                // Once the countdown reaches LFixed._07 or below, the battle starts and the gates
                // open; mIsBattleBegin keeps this from running twice.
                if (gameBeginCountDown <= LFixed._07)
                {
                    gameBeginCountDown = LFixed.zero;
                    mModel.mIsBattleBegin = true;
                    OpenGate();
                }
            }
            // This runs every frame, before and after battle start, so the power point countdown
            // keeps falling from the moment the mode updates.
            if (createPowerPointCountDown > LFixed.zero)
            {
                createPowerPointCountDown -= GameConfig.FTime;
            }
        }

        private void CheckBattleEnd()
        {      
            if (MainTowerA == null || MainTowerB == null)
            {
                return;
            }
            var report = KernalCache.Instance.Scene.mBattleReport.mThreeRoadModeReport;
            bool isTeamADead = MainTowerA.TowerEntity.Model.HP.IsDead;
            bool isTeamBDead = MainTowerB.TowerEntity.Model.HP.IsDead;

            // Both main towers dead in one frame gives -1, a draw. Only A dead gives winner 1, and
            // only B dead gives winner 0. mIsBattleEnd stops any further checks.
            if (isTeamADead && isTeamBDead) //双方战平
            {
                mModel.mIsBattleEnd = true;
                SendBattleEnd(-1);
            }
            else if (isTeamADead) //A队战败
            {
                mModel.mIsBattleEnd = true;
                SendBattleEnd(1);
            }
            else if (isTeamBDead) //B队战败
            {
                mModel.mIsBattleEnd = true;
                SendBattleEnd(0);
            }
        }

        public override void InitModel(int modeID)
        {
            mModel = new KGameSceneModel();
            mModel.Init();
            mAutoGates = new KAutoGates();
            mAutoGates.InitLogic(Scene.PVPRecord);
            Scene.Model = mModel;
            // The record goes straight into Scene.PVPRecord and supplies the map, the begin
            // countdown and the total game time from GameTime. A missing ID only logs an error.
            if (TBL.X_Mode.Data.map.TryGetValue(modeID, out Scene.PVPRecord))
            {
                Scene.CurMapID = Scene.PVPRecord.map_id;
                gameBeginCountDown = mModel.GetBattleBeginTime(Scene.PVPRecord);
                mModel.mGameTotalTime = Fix.ToFix(Scene.PVPRecord.GameTime);
                mModel.mIsBattleBegin = false;
            }
            else
            {
                UnityEngine.Debug.LogError(string.Concat("Can't find mode id: ", modeID));
            }
        }

        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            // Notifier messages are removed only if the cache and its notifier still exist.
            // Everything else is released unconditionally.
            mModel = DisposeExt.TryDispose(mModel);
            MainTowerA = null;
            MainTowerB = null;
            mAutoGates = null;
            allTowerList.Clear();
            subTowerListA.Clear();
            subTowerListA = null;
            subTowerListB.Clear();
            subTowerListB = null;
            gameBeginCountDown = LFixed.zero;
            var cache = KernalCache.Instance;
            if (cache != null
                && cache.BattleNotifier != null)
            {
                cache.BattleNotifier.Remove("1", this);
                cache.BattleNotifier.Remove("21", this);
                cache.BattleNotifier.Remove("22", this);
            }
        }

        public void CreateTower()
        {
            allTowerList = new List<KTrdtTowerLogic>();
            subTowerListA = new List<KTrdtTowerLogic>();
            subTowerListB = new List<KTrdtTowerLogic>();

            const int teamAId = E_TEAM_ID.A;
            const int teamBId = E_TEAM_ID.B;
            KernalEntity tower;
            KernalFactory factory = KernalCache.Instance.Factory;
            // Team A towers: index 0 becomes MainTowerA with invincibility buff 3000052, and
            // indices 1 and 2 go to subTowerListA. For example, i = 1 creates
            // CreateBastion(300006, 25, A, 1) as a sub tower.
            for (int i = 0, imax = 3; i < imax; ++i)
            {
                tower = factory.CreateBastion(300005 + i, 24 + i, teamAId, i);
                var towerLogic = new KTrdtTowerLogic(tower);
                allTowerList.Add(towerLogic);
                if (i == 0)
                {
                    MainTowerA = towerLogic;
                    // The returned buff handle is kept so that OnTowerBeDestroyed can remove
                    // exactly this buff.
                    mainTowerAInvincibleBuff = MainTowerA.TowerEntity.Model.AllBuffs.AddBuffWithoutSkillInfo(3000052, null);
                    towerLogic.SetAsMainTower();
                }
                else
                {
                    subTowerListA.Add(towerLogic);
                }
                tower.KAnim.Decision.PlayDefault();
            }
            for (int i = 0, imax = 3; i < imax; ++i)
            {
                // Team B uses the same first argument with 27 + i as the second. For example, i =
                // 0 gives (300005, 27, B, 0) as MainTowerB.
                tower = factory.CreateBastion(300005 + i, 27 + i, teamBId, i);
                var towerLogic = new KTrdtTowerLogic(tower);
                allTowerList.Add(towerLogic);
                if (i == 0)
                {
                    MainTowerB = towerLogic;
                    mainTowerBInvincibleBuff = MainTowerB.TowerEntity.Model.AllBuffs.AddBuffWithoutSkillInfo(3000052, null);
                    towerLogic.SetAsMainTower();
                }
                else
                {
                    subTowerListB.Add(towerLogic);
                }
                tower.KAnim.Decision.PlayDefault();
            }
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                case "1":
                    // Only bastion entities are passed on; other entity types in message 1 are
                    // ignored.
                    KernalEntity deadEntity = e.param as KernalEntity;
                    if (deadEntity != null && deadEntity.EntityType == E_KernalEntityType.BASTION)
                    {
                        OnTowerBeDestroyed(deadEntity);
                    }
                    break;
                case "21":
                    KernalEntity[] param = e.param as KernalEntity[];
                    KernalEntity whoDestroyedPowerPointEntity = param[0];
                    // The debuff goes to the team opposite the destroyer: a destroyer in A gives
                    // B, and any other team ID gives A.
                    int teamId = whoDestroyedPowerPointEntity.Model.TeamID == E_TEAM_ID.A ? E_TEAM_ID.B : E_TEAM_ID.A;
                    AddVulnerableDebuffToTeamTowers(teamId); //易伤debuff，给对方防御塔添加
                    AddAttackDamageAndHpBuffToTeamEntity(whoDestroyedPowerPointEntity.Model.TeamID); //攻击力和生命值Buff，给己方队伍英雄加
                    // The reborn delay restarts the countdown. The generation is increased before
                    // UpdateNextTowerVulnerableValue, so the stored value grows for the next
                    // destruction.
                    createPowerPointCountDown = powerPointRebornTime;
                    isPowerPointDestroyed = true;
                    isPowerPointExist = false;
                    destroyPowerPointTeamId = whoDestroyedPowerPointEntity.Model.TeamID;
                    powerPointGeneration += 1;
                    UpdateNextTowerVulnerableValue();
                    break;
                case "22":
                    // Marks the power point as back and resets destroyPowerPointTeamId to -1.
                    isPowerPointExist = true;
                    isPowerPointDestroyed = false;
                    destroyPowerPointTeamId = -1;
                    break;
                case "23":
                    // Any summon that arrives through message 23 gets the two power point buffs. A
                    // wrong or missing entity logs an error and stops.
                    KernalEntity summon = e.param as KernalEntity;
                    if (summon == null || summon.EntityType != E_KernalEntityType.SUMMON)
                    {
                        UnityEngine.Debug.LogError(string.Concat("$KThreeRoadDestroyTowerMode::OnMessage() summon.EntityType != E_KernalEntityType.SUMMON"));
                        return;
                    }
                    summon.Model.AllBuffs.AddBuffWithoutSkillInfo(3000054, null);
                    summon.Model.AllBuffs.AddBuffWithoutSkillInfo(3000055, null);
                    break;
            }
        }

        private void AddVulnerableDebuffToTeamTowers(int teamId)
        {
            for (int i = 0; i < allTowerList.Count; ++i)
            {
                KernalEntity towerEntity = allTowerList[i].TowerEntity;
                // Only towers whose TeamID equals teamId get the debuff. Its value is set through
                // the OnBeforeTowerVulnerableDebuffStart callback.
                if (teamId != towerEntity.Model.TeamID)
                {
                    continue;
                }
                towerEntity.Model.AllBuffs.AddBuffWithoutSkillInfo(3000053, OnBeforeTowerVulnerableDebuffStart);
            }
        }

        private void UpdateNextTowerVulnerableValue()
        {
            // Generation 0 loads the base from buff 3000053's instant_value; a missing entry logs
            // an error and leaves the value unchanged. Later generations add the per-generation
            // increase, so a base of 10 with an increase of 5 gives 15 at generation 1 and 20 at
            // generation 2.
            if (powerPointGeneration == 0)
            {
                TBL.X_Buff.Data.Values debuff;
                if (!TBL.X_Buff.Data.map.TryGetValue(3000053, out debuff))
                {
                    UnityEngine.Debug.LogError(string.Concat("TOWER_VULNERABLE_DEBUFF_ID is missing. id = ", 3000053));
                    return;
                }
                currentTowerVulnerableValue = debuff.instant_value;
            }
            else
            {
                currentTowerVulnerableValue = currentTowerVulnerableValue + increasedTowerVulnerableValueEveryGeneration;
            }
        }

        /// <summary>
        /// 给己方队伍英雄加buff
        /// </summary> 
        /// <param name="teamId"></param>
        private void AddAttackDamageAndHpBuffToTeamEntity(int teamId)
        {
            KEntityManager eMgr = KernalCache.Instance.EntitiesManager;
            // last takes the duration of the first hero buff applied and becomes the delay of the
            // removal timer. If the team has no hero, it stays zero.
            LFixed last = LFixed.zero;
            XFragmentList<KeyValue<int, KernalEntity>> heroList = eMgr.Heros.GetList();
            for (int i = 0; i < heroList.Count; i++)
            {
                if (heroList[i] == null)
                    continue;
                KernalEntity he = heroList[i].value;
                if (he.Model.TeamID != teamId)
                    continue;
                KOpBuff buff1 = he.Model.AllBuffs.AddBuffWithoutSkillInfo(3000054, null);
                // RemoveByDead is set to false on hero buffs so they survive death and last until
                // the timer removes them.
                buff1.RemoveByDead = false;
                KOpBuff buff2 = he.Model.AllBuffs.AddBuffWithoutSkillInfo(3000055, null);
                buff2.RemoveByDead = false;
                if (last == LFixed.zero)
                    last = buff1.mBuffDuring;
            }
            XFragmentList<KeyValue<int, KernalEntity>> sumList = eMgr.Summons.GetList();
            for (int i = 0; i < sumList.Count; i++)
            {
                if (sumList[i] == null)
                    continue;
                KernalEntity he = sumList[i].value;
                // Summons get the same two buffs, skipping any summon with no model or buff list,
                // but without the RemoveByDead change.
                if (he.Model == null || he.Model.TeamID != teamId || he.Model.AllBuffs == null)
                    continue;
                he.Model.AllBuffs.AddBuffWithoutSkillInfo(3000054, null);
                he.Model.AllBuffs.AddBuffWithoutSkillInfo(3000055, null);
            }
            FastNotifier ntf = KernalCache.Instance.BattleNotifier;
            // Registers message 23 so summons that appear while the buffs last also receive them;
            // the removal callback unregisters it.
            ntf.Regist("23", this);
            KernalDriverTimer timer = KernalCache.Instance.DriverTimer;
            // Cancels the previous removal timer, so a new destruction restarts the buff duration
            // from now.
            timer.RemoveTimeout(teamBuffTimerId);
            teamBuffTimerId = timer.SetTimeout(RemoveAttackDamageAndHpBuffToTeamEntity, last);
        }

        /// <summary>
        /// 移除队伍的英雄Buff
        /// </summary> 
        private void RemoveAttackDamageAndHpBuffToTeamEntity(ITimerContext tc)
        {
            // Removal goes by buff ID across every hero and summon in the lists and tolerates null
            // managers, lists and models.
            FastNotifier ntf = KernalCache.Instance.BattleNotifier;
            ntf.Remove("23", this);

            KEntityManager eMgr = KernalCache.Instance.EntitiesManager;
            if (null == eMgr)
            {
                return;
            }
            XFragmentList<KeyValue<int, KernalEntity>> heroList = eMgr.Heros.GetList();
            if (heroList != null)
            {
                for (int i = 0; i < heroList.Count; i++)
                {
                    if (heroList[i] == null)
                        continue;
                    KernalEntity he = heroList[i].value;
                    if (he != null && he.Model != null && he.Model.AllBuffs != null)
                    {
                        he.Model.AllBuffs.RemoveByID(3000054);
                        he.Model.AllBuffs.RemoveByID(3000055);
                    }
                }
            }
            XFragmentList<KeyValue<int, KernalEntity>> sumList = eMgr.Summons.GetList();
            if (sumList != null)
            {
                for (int i = 0; i < sumList.Count; i++)
                {
                    if (sumList[i] == null)
                        continue;
                    KernalEntity he = sumList[i].value;
                    if (he != null && he.Model != null && he.Model.AllBuffs != null)
                    {
                        he.Model.AllBuffs.RemoveByID(3000054);
                        he.Model.AllBuffs.RemoveByID(3000055);
                    }
                }
            }
        }

        private void OnBeforeTowerVulnerableDebuffStart(KOpBuff vulnerableDebuff)
        {
            // Overrides the new debuff's value with the current generation's value and sets
            // IsUseTargetValue alongside it.
            vulnerableDebuff.TargetValue = currentTowerVulnerableValue;
            vulnerableDebuff.IsUseTargetValue = true;
        }

        private void OnTowerBeDestroyed(KernalEntity deadTowerEntity)
        {
            if (null == deadTowerEntity)
            {
                return;
            }

            // Every destroyed bastion plays its death action, main towers included. Main towers
            // stop here because CheckBattleEnd handles the battle end for them.
            deadTowerEntity.KAnim.Decision.PlayDead(LFixed.maxValue);
            if (deadTowerEntity == MainTowerA.TowerEntity || deadTowerEntity == MainTowerB.TowerEntity)
            {
                return;
            }

            // 检查员外侧主防御塔是否需要开启
            for (int i = 0; i < subTowerListA.Count; ++i)
            {
                KTrdtTowerLogic towerInfo = subTowerListA[i];
                if (towerInfo.TowerEntity == deadTowerEntity)
                {
                    // Checks IsRealDead for every sub tower of the team. Only when all are dead is
                    // the main tower's invincibility buff removed and the flag set; with two sub
                    // towers, the first death keeps the buff and the second removes it.
                    bool isAllSubTowerDestroyed = true;
                    for (int j = 0; j < subTowerListA.Count; ++j)
                    {
                        if (subTowerListA[j].TowerEntity.Model.HP.IsRealDead)
                        {
                            continue;
                        }
                        isAllSubTowerDestroyed = false;
                        break;
                    }
                    if (isAllSubTowerDestroyed)
                    {
                        MainTowerA.TowerEntity.Model.AllBuffs.Remove(mainTowerAInvincibleBuff);
                        isTeamASubTowerAllDestroyed = true;
                    }
                    return;
                }
            }

            // The same check runs for team B. A bastion found in neither list changes nothing.
            for (int i = 0; i < subTowerListB.Count; ++i)
            {
                KTrdtTowerLogic towerInfo = subTowerListB[i];
                if (towerInfo.TowerEntity == deadTowerEntity)
                {
                    bool isAllSubTowerDestroyed = true;
                    for (int j = 0; j < subTowerListB.Count; ++j)
                    {
                        if (subTowerListB[j].TowerEntity.Model.HP.IsRealDead)
                        {
                            continue;
                        }
                        isAllSubTowerDestroyed = false;
                        break;
                    }
                    if (isAllSubTowerDestroyed)
                    {
                        MainTowerB.TowerEntity.Model.AllBuffs.Remove(mainTowerBInvincibleBuff);
                        isTeamBSubTowerAllDestroyed = true;
                    }
                    break;
                }
            }
        }
    }
}
