/*
 * Drives the battle minimap panel: it opens the view, fills it with pooled markers for entities,
 * HP buffs and occupy points, keeps them moving, and flashes short-lived tip markers when battle
 * events arrive. Opening is split into two steps. Active builds the view and puts OnInitUpdate on
 * the late timer, and the real setup in ExecuteRealInit waits until the player model exists. Setup
 * registers all event handlers plus OnLateUpdate, which refreshes the markers every third late
 * tick. ShutDown and Dispose release every marker through Clear and undo the registrations, and
 * only Dispose also drops the PANEL_OPEN_MINIMAP hook that InitEvent adds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PanelMiniMapLogic : BasePanelLogic
    {
        #region Varible

        private PanelMiniMapView miniMapView;

        private MiniMapHeadAreaView headAreaView;

        /// <summary>
        /// Long-lived markers keyed by id. Entity uids, HP buff instance ids and occupy point ids
        /// all share this one key space, and only AddEntity checks for an existing key before
        /// adding.
        /// </summary>
        private XDictionary<int, MiniMapBasePoint> pointDic = new XDictionary<int, MiniMapBasePoint>();

        /// <summary>
        /// Released and cleared by Clear and walked by OnLateUpdate, but nothing shown here adds
        /// entries to it.
        /// </summary>
        private XDictionary<int, MiniMapSkillPoint> skillPointDic = new XDictionary<int, MiniMapSkillPoint>();

        private MiniMapArrowLineLogic arrowLine;

        /// <summary>
        /// Counts late ticks from 0 to 2, and markers are refreshed only when it is 0.
        /// </summary>
        private int iTickCount = 0;

        /// <summary>
        /// Set while the notifier handlers and OnLateUpdate are registered, so RegistEvents and
        /// RemoveEvents each run their body at most once per pairing.
        /// </summary>
        private bool mAddEvents = false;
        /// <summary>
        /// Makes Dispose run only once.
        /// </summary>
        private bool mIsDisposed = false;

        #endregion

        #region Interface
        public PanelMiniMapLogic()
            : base()
        {
            
        }

        /// <summary>
        /// Clear runs first, so reopening releases any markers left from an earlier activation and
        /// drops the old head area before a new view is shown. When there is no current scene,
        /// headAreaView stays null and ExecuteRealInit skips its Init. Mode 13 uses the
        /// KingHeadArea object and every other mode uses HeadArea; the unused one is hidden.
        /// </summary>
        public override void Active()
        {
            Clear();
            mView = UIPanelManager.ShowPanelByCanvas2("PanelMiniMapView", null);
            mView.mLogic = this;
            miniMapView = mView as PanelMiniMapView;
            GameObject headAreaGameObject = mView.FindChildObj("HeadArea");
            GameObject kingHeadAreaGameObject = mView.FindChildObj("KingHeadArea");
            VGameScene scene = SimpleSingleton<VMCache>.Instance.CurScene;
            if(scene != null)
            {
                if (scene.mCurGameMode == 13)
                {
                    kingHeadAreaGameObject.SetActive2(true);
                    headAreaGameObject.SetActive2(false);
                    headAreaView = new MiniMapHeadAreaView(kingHeadAreaGameObject);
                }
                else
                {
                    kingHeadAreaGameObject.SetActive2(false);
                    headAreaGameObject.SetActive2(true);
                    headAreaView = new MiniMapHeadAreaView(headAreaGameObject);
                }
            }
            arrowLine = new MiniMapArrowLineLogic(mView.FindChildObj("MapArea/Points/ArrowLine"));
            // 初始化调用较为复杂，加个timer等等初始化
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnInitUpdate);
        }

        /// <summary>
        /// Runs on each late tick until the view data, the player and the player model all exist.
        /// It returns true only in the call that runs ExecuteRealInit. OnLateUpdate, by contrast,
        /// always returns false and is taken off the timer explicitly in RemoveEvents.
        /// </summary>
        private bool OnInitUpdate(float t)
        {
            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gameViewData != null && gameViewData.Player != null && gameViewData.Player.Model != null)
            {
                ExecuteRealInit();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Events are registered before any markers are built. The static sets follow (HP buffs,
        /// then occupy points), then every current view entity and the car. AddEntity skips uids
        /// already present, so the car is not added twice if it is also in mViewEntities. The
        /// player's own marker can only be raised to the top once every entity marker exists. Last,
        /// the head area is initialised.
        /// </summary>
        private void ExecuteRealInit()
        {
            RegistEvents();
            AddHpBuffs();
            AddOccupyPoints();
            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gameViewData != null && gameViewData.mViewEntities != null)
            {
                XList<KeyValuePair<int, ViewEntity>> entityList = gameViewData.mViewEntities.GetList();
                if(entityList != null)
                {
                    for (int i = 0, length = entityList.Count; i < length; i++)
                    {
                        AddEntity(entityList[i].Value);
                    }
                }
                if(gameViewData.Car != null)
                {
                    AddEntity(gameViewData.Car);
                }

                // 保证自己的在最上层，避免被别人挡住了
                int myId = gameViewData.Player.Uid;
                // The player's marker is looked up by Uid, the same key AddEntity uses, so this
                // finds it only when the player entity produced a marker.
                if (pointDic != null && pointDic.ContainsKey(myId))
                {
                    MiniMapBasePoint point = pointDic[myId];
                    if (point != null)
                    {
                        GameObject goPoint = point.Content;
                        if (goPoint != null)
                        {
                            goPoint.transform.SetAsLastSibling();
                        }
                    }
                }
            } 
            if (headAreaView != null)
            {
                headAreaView.Init();
            }
        }

        #endregion

        #region Event
        /// <summary>
        /// Registers nine battle events, three panel events and the late-update refresh. The timer
        /// handler is added only when a BattleTimer instance already exists.
        /// </summary>
        private void RegistEvents()
        {
            if(mAddEvents)
            {
                return;
            }
            mAddEvents = true;
            Notifier notifier = E_BattleEvent.sNotifier;
            notifier.Regist("SHOW_SKILL_MOVE", OnAddMiniMapSkill);
            notifier.Regist("BATTLE_BEGIN", OnBattleBegin);
            notifier.Regist("GAME_BOSS_START_CREATE", OnCreateBoss);
            notifier.Regist("GAME_BOSS_DEAD", OnRemoveBoss);
            notifier.Regist("BASTION_HURT", OnEntityHurt);
            notifier.Regist("POWER_POINT_REBORN", OnPowerPointReborn);
            notifier.Regist("BATTLE_TIPS_POINT", OnBattleTipsPoint);
            notifier.Regist("BATTLE_CAR_ARRIVE", OnCarBeenArrive);
            notifier.Regist("ON_CARMODE_BEGINTIP", OnCarModeBegin);
            Notifier panEvtNotifier = PanelEvents.notifier;
            panEvtNotifier.Regist("SHOW_MSG_NOTIFY_IN_MINI_MAP", OnShowMsgNotifyInMiniMap);
            panEvtNotifier.Regist("ENTITY_PLAYER_DEAD", OnPlayerDead);
            panEvtNotifier.Regist("ENTITY_PLAYER_REVIVE", OnPlayerRevive);
            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnLateUpdate);
            }
        }

        /// <summary>
        /// Mirrors RegistEvents handler for handler. It returns at once when nothing is registered,
        /// so ShutDown followed by Dispose does not remove twice.
        /// </summary>
        private void RemoveEvents()
        {
            if (!mAddEvents)
            {
                return;
            }
            mAddEvents = false;
            Notifier notifier = E_BattleEvent.sNotifier;
            notifier.Remove("SHOW_SKILL_MOVE", OnAddMiniMapSkill);
            notifier.Remove("BATTLE_BEGIN", OnBattleBegin);
            notifier.Remove("GAME_BOSS_START_CREATE", OnCreateBoss);
            notifier.Remove("GAME_BOSS_DEAD", OnRemoveBoss);
            notifier.Remove("BASTION_HURT", OnEntityHurt);
            notifier.Remove("POWER_POINT_REBORN", OnPowerPointReborn);
            notifier.Remove("BATTLE_TIPS_POINT", OnBattleTipsPoint);
            notifier.Remove("BATTLE_CAR_ARRIVE", OnCarBeenArrive);
            notifier.Remove("ON_CARMODE_BEGINTIP", OnCarModeBegin);
            Notifier panEvtNotifier = PanelEvents.notifier;
            panEvtNotifier.Remove("SHOW_MSG_NOTIFY_IN_MINI_MAP", OnShowMsgNotifyInMiniMap);
            panEvtNotifier.Remove("ENTITY_PLAYER_DEAD", OnPlayerDead);
            panEvtNotifier.Remove("ENTITY_PLAYER_REVIVE", OnPlayerRevive);
            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                BattleTimer.TryRemoveLateTimerHandler(OnLateUpdate);
            }
        }

        /// <summary>
        /// Only the open hook is registered here; the rest of the panel's events wait for
        /// ExecuteRealInit, so the panel listens to battle events only while it is actually shown.
        /// </summary>
        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_OPEN_MINIMAP", OnOpen);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        /// <summary>
        /// Only reacts when the dead entity is the local player; other deaths are ignored.
        /// </summary>
        private void OnPlayerDead(ref EventArguments e)
        {
            DeadMsg deadMsg = e.param as DeadMsg;
            if (deadMsg != null && SimpleSingleton<DataManager>.Instance.mFightListInfo.IsMySelf(deadMsg.DeaderID) && miniMapView != null)
            {
                miniMapView.OnPlayerDead();
            }
        }

        private void OnPlayerRevive(ref EventArguments e)
        {
            if(miniMapView != null)
            {
                miniMapView.OnPlayerRevive();
            }
        }

        /// <summary>
        /// The player id from the talk info is turned into a hero record index, and that index is
        /// used as the key into the view entities. If the message carries any non-zero coordinate,
        /// the marker is placed there, with mPos_x going to x, mPos_y going to z and y fixed at 0.
        /// For example, (12, 0) gives (12, 0, 0). When both coordinates are 0, the speaker's entity
        /// position is used instead.
        /// </summary>
        private void OnShowMsgNotifyInMiniMap(ref EventArguments e)
        {
            ChatModel.InFightPlayerTalkInfo playerTalkInfo = (ChatModel.InFightPlayerTalkInfo)e.param;
            MatchHeroInfo mhInfo = VMConfig.HeroInfo;
            Int32 index = mhInfo[playerTalkInfo.sPlayerId];
            MatchHeroInfo.Record record = mhInfo.VecRecord[index];
            XDictionary<int, ViewEntity> AllEntitys = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities;
            if(AllEntitys.ContainsKey(index))
            {
                ViewEntity entity = AllEntitys[index];
                Vector3 pos = entity.mTransform.position;
                MiniMapLightTipsPoint tipsPoint = MiniMapLightTipsPoint.Get();
                miniMapView.AddPoint(tipsPoint);
                if(playerTalkInfo.mPos_x != 0 || playerTalkInfo.mPos_y != 0)
                {
                    tipsPoint.SetPos(new Vector3(playerTalkInfo.mPos_x, 0, playerTalkInfo.mPos_y));
                }
                else
                {
                    tipsPoint.SetPos(pos);
                }
                tipsPoint.Start();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        #endregion

        #region Function
        /// <summary>
        /// Releases the markers before unhooking events. The PANEL_OPEN_MINIMAP hook stays in
        /// place, so the panel can be opened again.
        /// </summary>
        public override void ShutDown(bool bOnClose = true)
        {
            base.ShutDown(bOnClose);
            Clear();
            RemoveEvents();

            // 此时RemoveEvent已经停止了updatetimer
            
        }

        /// <summary>
        /// Refreshes the position markers, the arrow line and the head area on one call in three.
        /// The counter goes 0, 1, 2 and back to 0, so refreshes happen on calls 1, 4, 7 and so on.
        /// Note that the t passed to headAreaView is this single tick's value, not the time summed
        /// over the skipped ticks. It always returns false, so the handler stays on the timer until
        /// RemoveEvents takes it off.
        /// </summary>
        private bool OnLateUpdate(float t)
        {
            if (iTickCount == 0)
            {
                if(pointDic != null)
                {
                    XList<KeyValuePair<int, MiniMapBasePoint>> pointDicList =  pointDic.GetList();
                    for (int i = 0, length = pointDicList.Count; i < length; i++)
                    {
                        KeyValuePair<int, MiniMapBasePoint> item = pointDicList[i];
                        MiniMapBasePoint point = item.Value;
                        if (point != null)
                        {
                            point.Update();
                        }
                    }
                }
                if(skillPointDic != null)
                {
                    XList<KeyValuePair<int, MiniMapSkillPoint>> pointDicList = skillPointDic.GetList();
                    for (int i = 0, length = pointDicList.Count; i < length; i++)
                    {
                        KeyValuePair<int, MiniMapSkillPoint> item = pointDicList[i];
                        MiniMapSkillPoint point = item.Value;
                        if (point != null)
                        {
                            point.Update();
                        }
                    }
                }
                if (arrowLine != null)
                {
                    arrowLine.Update();
                }
                if (headAreaView != null)
                {
                    headAreaView.Update(t);
                }
            }
            iTickCount += 1;
            if (iTickCount >= 3)
            {
                iTickCount = 0;
            }
            return false;
        }

        /// <summary>
        /// A skill marker is updated once before it is added to the view, so it shows at the
        /// entity's current position straight away. It is not stored in either dictionary, so
        /// OnLateUpdate and Clear never reach it.
        /// </summary>
        private void OnAddMiniMapSkill(ref EventArguments e)
        {
            ShowMiniMapSkillMoveData data = e.param as ShowMiniMapSkillMoveData;
            if(data != null)
            {
                ViewEntity skillEntity = SimpleSingleton<VMCache>.Instance.ViewData.GetViewEntity(data.EntityId);
                if (skillEntity != null)
                {
                    MiniMapSkillPoint point = CreateSkillPoint(skillEntity);
                    point.Start();
                    point.Update();
                    miniMapView.AddPoint(point);
                }
            }
        }

        /// <summary>
        /// Does nothing until the view exists, and does nothing for uids that already have a
        /// marker, so calling it twice for one entity is harmless. Entity types outside the seven
        /// handled cases get no marker. A marker is started before it is stored and shown.
        /// </summary>
        private void AddEntity(ViewEntity entity)
        {
            if(entity == null || pointDic == null || miniMapView == null)
            {
                return;
            }
            int uid = entity.Uid;
            if (!pointDic.ContainsKey(uid))
            {
                MiniMapBasePoint point = null;
                switch (entity.EntityType)
                {
                    case E_KernalEntityType.HERO:
                        point = CreateHeroPoint(entity);
                        break;
                    case E_KernalEntityType.PAWN:
                        point = CreatePawnPoint(entity);
                        break;
                    case E_KernalEntityType.CAR:
                        point = CreateCarPoint(entity);
                        break;
                    case E_KernalEntityType.BOSS:
                        point = CreateBossPoint(entity);
                        break;
                    case E_KernalEntityType.BASTION:
                        point = CreateTowerPoint(entity);
                        break;
                    case E_KernalEntityType.SUPPLY:
                        point = CreateSupplyPoint(entity);
                        break;
                    case E_KernalEntityType.POWERPOINT:
                        point = CreatePowerPoint(entity);
                        break;
                    default:
                        break;
                }
                if (point != null)
                {
                    point.Start();
                    pointDic.Add(uid, point);
                    miniMapView.AddPoint(point);
                }
            }
        }

        /// <summary>
        /// Looks the marker up by entity.Model.Uid, while AddEntity stores it under entity.Uid. The
        /// entry is removed only when its stored value is not null.
        /// </summary>
        private void RemoveEntity(ViewEntity entity)
        {
            if (entity == null || pointDic == null)
            {
                return;
            }
            int uid = entity.Model.Uid;
            if (pointDic.ContainsKey(uid))
            {
                MiniMapBasePoint point = pointDic[uid];
                if (point != null)
                {
                    point.Release();
                    pointDic.Remove(uid);
                }
            }
        }

        /// <summary>
        /// Each Create method takes a pooled marker, loads its prefab and binds it to the entity.
        /// The caller still has to Start it and add it to the view.
        /// </summary>
        private MiniMapBasePoint CreateHeroPoint(ViewEntity entity)
        {
            MiniMapHeroPoint point = MiniMapHeroPoint.sPool.Get();
            point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapHeroPoint");
            point.SetData(entity);
            return point;
        }

        private MiniMapBasePoint CreatePawnPoint(ViewEntity entity)
        {
            MiniMapPawnPoint point = MiniMapPawnPoint.sPool.Get();
            point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapPawnPoint");
            point.SetData(entity);
            return point;
        }

        private MiniMapBasePoint CreateCarPoint(ViewEntity entity)
        {
            MiniMapCarPoint point = MiniMapCarPoint.sPool.Get();
            point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapCarPoint");
            point.SetData(entity);
            return point;
        }

        private MiniMapBasePoint CreateBossPoint(ViewEntity entity)
        {
            MiniMapBossPoint point = MiniMapBossPoint.sPool.Get();
            point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapBossPoint");
            point.SetData(entity);
            return point;
        }

        private MiniMapBasePoint CreatePowerPoint(ViewEntity entity)
        {
            MiniMapPowerPoint point = MiniMapPowerPoint.sPool.Get();
            point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapPowerPoint");
            point.SetData(entity);
            return point;
        }

        /// <summary>
        /// Picks the prefab by scene mode: modes 5 and 14 use MiniMapTowerPoint, and modes 6 and 8
        /// use MiniMapTowerPoint2. For any other mode, no InitResources call is made before
        /// SetData.
        /// </summary>
        private MiniMapBasePoint CreateTowerPoint(ViewEntity entity)
        {
            MiniMapTowerPoint point = MiniMapTowerPoint.sPool.Get();
            int mode = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
            switch (mode)
            {
                case 5:
                case 14:
                    point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapTowerPoint");
                    break;
                case 6:
                case 8:
                    point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapTowerPoint2");
                    break;
            }
           
            point.SetData(entity);
            return point;
        }

        private MiniMapBasePoint CreateSupplyPoint(ViewEntity entity)
        {
            MiniMapSupplyPoint point = MiniMapSupplyPoint.sPool.Get();
            point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapSupplyPoint");
            point.SetData(entity);
            return point;
        }

        private MiniMapSkillPoint CreateSkillPoint(ViewEntity entity)
        {
            MiniMapSkillPoint point = MiniMapSkillPoint.sPool.Get();
            point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapSkillPoint");
            point.SetData(entity);
            return point;
        }

        /// <summary>
        /// One HP marker per entry in the view data's buff list, keyed by the buff's mInstID. Its
        /// position is set once here, before Start.
        /// </summary>
        private void AddHpBuffs()
        {
            if(miniMapView == null || pointDic == null)
            {
                return;
            }
            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gameViewData != null && gameViewData.mBuffList != null)
            {
                XList<KeyValuePair<int, VBuffCtrl>> bufflist = gameViewData.mBuffList.GetList();
                for (int i = 0, length = bufflist.Count; i < length; i++)
                {
                    VBuffCtrl buff = bufflist[i].Value;

                    MiniMapHpPoint point = MiniMapHpPoint.sPool.Get();
                    point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapHpPoint");
                    point.SetHpBuff(buff);
                    point.UpdatePos();
                    point.Start();
                    miniMapView.AddPoint(point);
                    pointDic.Add(buff.mInstID, point);
                }
            }
        }

        /// <summary>
        /// One marker per non-null occupy point, keyed by the point's ID. Null entries in
        /// PointsList are skipped.
        /// </summary>
        private void AddOccupyPoints()
        {
            if(OccupyPoints.Current == null || miniMapView == null || pointDic == null)
            {
                return;
            }
            if (OccupyPoints.Current.PointsList == null)
            {
                return;
            }
            for (int i = 0; i < OccupyPoints.Current.PointsList.Count; i++)
            {
                OccupyPointLogic pointLogic = OccupyPoints.Current.PointsList[i];
                if (pointLogic == null)
                {
                    continue;
                }
                MiniMapOccupyPoint mnPoint = MiniMapOccupyPoint.sPool.Get();
                mnPoint.InitResources("UI/UIpanel/Battle/Prefab/MiniMapOccupyPoint");
                mnPoint.SetOccupyPoint(pointLogic);
                mnPoint.UpdatePos();
                mnPoint.Start();
                miniMapView.AddPoint(mnPoint);
                pointDic.Add(pointLogic.ID, mnPoint);
            }
        }

        /// <summary>
        /// Flashes a light tip at every occupy point when the battle begins. These tips are not
        /// stored and are not tracked afterwards by this class.
        /// </summary>
        private void OnBattleBegin(ref EventArguments e)
        {
            if(OccupyPoints.Current == null)
            {
                return;
            }
            List<OccupyPointLogic> pointList = OccupyPoints.Current.PointsList;
            for(int i = 0,imax = pointList.Count; i < imax;++i)
            {
                OccupyPointLogic point = pointList[i];
                MiniMapLightTipsPoint tipsPoint = MiniMapLightTipsPoint.Get();
                miniMapView.AddPoint(tipsPoint);
                tipsPoint.SetLightPointOrder();
                tipsPoint.SetPos(point.transform.position);
                tipsPoint.Start();

            }
           
        }

        /// <summary>
        /// A reborn power point gets a warning tip at its current position. An event without a
        /// ViewEntity parameter is ignored.
        /// </summary>
        private void OnPowerPointReborn(ref EventArguments e)
        {
            ViewEntity entity = e.param as ViewEntity;
            if (entity != null)
            {
                Vector3 pos = entity.mTransform.position;
                MiniMapWarningLightTipsPoint tipsPoint = MiniMapWarningLightTipsPoint.Get();
                miniMapView.AddPoint(tipsPoint);
                tipsPoint.SetPos(pos);
                tipsPoint.Start();

            }
        }

        /// <summary>
        /// An IntValue of 1 shows the tips with IsShowMyTeam false; any other value sets it true.
        /// One tip is made per occupy point, and nothing happens when there is no current
        /// OccupyPoints.
        /// </summary>
        private void OnBattleTipsPoint(ref EventArguments e)
        {
            IntValue value = e.param as IntValue;
            if (OccupyPoints.Current != null)
            {
                foreach (OccupyPointLogic point in OccupyPoints.Current.PointsList)
                {
                    MiniMapLightTipsPoint tipsPoint = MiniMapLightTipsPoint.Get();
                    if ((int)value == 1)
                    {
                        tipsPoint.IsShowMyTeam = false;
                    }
                    else
                    {
                        tipsPoint.IsShowMyTeam = true;
                    }
                    
                    miniMapView.AddPoint(tipsPoint);
                    tipsPoint.SetLightPointOrder();
                    tipsPoint.SetPos(point.transform.position);
                    tipsPoint.Start();

                }
            }
        }

        /// <summary>
        /// Flashes a my-team light tip at the car's position. The event parameter is not read; the
        /// car is taken from the view data.
        /// </summary>
        private void OnCarBeenArrive(ref EventArguments e)
        {
            ViewEntity entity = SimpleSingleton<VMCache>.Instance.ViewData.Car;
            if (entity != null)
            {
               
                MiniMapLightTipsPoint tipsPoint = MiniMapLightTipsPoint.Get();
                tipsPoint.IsShowMyTeam = true;
                miniMapView.AddPoint(tipsPoint);
                tipsPoint.SetPos(entity.mTransform.position);
                tipsPoint.SetLightPointOrder();
                tipsPoint.Start();

            }

        }

        /// <summary>
        /// Besides the light tip, adds a path tip at the car's position, with SetTipsSize(true)
        /// called on it.
        /// </summary>
        private void OnCarModeBegin(ref EventArguments e)
        {
            ViewEntity entity = SimpleSingleton<VMCache>.Instance.ViewData.Car;
            if (entity != null)
            {

                MiniMapLightTipsPoint tipsPoint = MiniMapLightTipsPoint.Get();
                tipsPoint.IsShowMyTeam = true;
                miniMapView.AddPoint(tipsPoint);
                tipsPoint.SetPos(entity.mTransform.position);
                tipsPoint.SetLightPointOrder();
                tipsPoint.Start();

                MiniMapCarPathTips carPointPath = MiniMapCarPathTips.Get();
                miniMapView.AddPoint(carPointPath);
                carPointPath.SetTipsSize(true);
                carPointPath.SetPos(entity.mTransform.position);
                carPointPath.Start();
               
             
        
            }
        }

        /// <summary>
        /// The boss is read from the view data rather than from the event. Once its marker is
        /// added, a light tip flags where it appeared.
        /// </summary>
        private void OnCreateBoss(ref EventArguments e)
        {
            ViewEntity entity = SimpleSingleton<VMCache>.Instance.ViewData.Boss;
            if (entity != null)
            {
                AddEntity(entity);
                OnBeforeCreateBoss(entity.Model);
            }
        }

        private void OnRemoveBoss(ref EventArguments e)
        {
            ViewEntity entity = SimpleSingleton<VMCache>.Instance.ViewData.Boss;
            if (entity != null)
            {
                RemoveEntity(entity);
            }
        }

        /// <summary>
        /// Whether the tip shows as my team depends on comparing the local player's TeamId with the
        /// boss model's TeamId.
        /// </summary>
        private void OnBeforeCreateBoss( ViewEntityModel Model)
        {
            MiniMapLightTipsPoint tipsPoint = MiniMapLightTipsPoint.Get();
            if (SimpleSingleton<VMCache>.Instance.GetPlayer().Model.TeamId == Model.TeamId)
            {
                tipsPoint.IsShowMyTeam = true;
            }
            else
            {
                tipsPoint.IsShowMyTeam = false;
            }
            miniMapView.AddPoint(tipsPoint);
            tipsPoint.SetPos(Model.Position);
            tipsPoint.Start();
        }

        /// <summary>
        /// Only hurt entities on the local player's team raise a warning tip; hits on enemy
        /// entities are ignored.
        /// </summary>
        private void OnEntityHurt(ref EventArguments e)
        {
            ViewEntity entity = e.param as ViewEntity;
            if (entity != null && entity.Model != null && entity.Model.IsMyTeamate())
            {
                Vector3 pos = entity.mTransform.position;
                MiniMapWarningLightTipsPoint tipsPoint = MiniMapWarningLightTipsPoint.Get();
                miniMapView.AddPoint(tipsPoint);
                tipsPoint.SetPos(pos);
                tipsPoint.Start();
            }
        }
      
        /// <summary>
        /// Calls Release on every stored marker, then empties both dictionaries. The head area is
        /// cleared and set to null, and Active builds a new one later.
        /// </summary>
        private void Clear()
        {
            foreach (KeyValuePair<int, MiniMapBasePoint> kv in pointDic)
            {
                MiniMapBasePoint point = kv.Value;
                point.Release();
            }
            foreach (KeyValuePair<int, MiniMapSkillPoint> kv in skillPointDic)
            {
                MiniMapBasePoint point = kv.Value;
                point.Release();
            }
            skillPointDic.Clear();
            pointDic.Clear();
            if(headAreaView != null)
            {
                headAreaView.Clear();
                headAreaView = null;
            }
        }
        /// <summary>
        /// Clear runs before RemoveEvents, matching ShutDown, and then the PANEL_OPEN_MINIMAP hook
        /// from InitEvent is removed as well. Each TryDispose result is assigned back to its field.
        /// </summary>
        public override void Dispose()
        {
            if(mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            base.Dispose();
            Clear();
            RemoveEvents();

            PanelEvents.notifier.Remove("PANEL_OPEN_MINIMAP", OnOpen);


            pointDic = pointDic.TryDispose();
            skillPointDic = skillPointDic.TryDispose();
            miniMapView = miniMapView.TryDispose();
            headAreaView = headAreaView.TryDispose();
            arrowLine = arrowLine.TryDispose();

        }

        #endregion
    }
}
