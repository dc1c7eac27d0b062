/*
 * Drives the big map panel. A PANEL_BIG_MAP_OPEN notification calls Active, which clears old
 * markers, shows the view and polls the late timer until the player model exists; only then are
 * battle events registered and markers built. Markers for entities, HP buffs and occupy points
 * share pointDic and are refreshed every third late-timer tick. Light tips, car path tips and
 * skill markers go straight to the view and are not tracked. ShutDown and Dispose release tracked
 * markers and unregister handlers, and Dispose also drops the open listener.
 */
using System.Collections.Generic;
using UnityEngine;
using proto;

namespace DRALEBEX
{
    public class PanelBigMapLogic : BasePanelLogic
    {
        /// <summary>
        /// Tracked markers keyed by id: entity uids, buff instance ids and occupy point IDs all
        /// share this one key space, and Clear releases everything in it.
        /// </summary>
        private XDictionary<int, MiniMapBasePoint> pointDic = new XDictionary<int, MiniMapBasePoint>();
        private XDictionary<int, MiniMapBasePoint> skillPointDic = new XDictionary<int, MiniMapBasePoint>();
        private PanelBigMapView mBigMapView;
        /// <summary>
        /// Cycles 0, 1, 2 so OnUpdate refreshes markers on one late-timer tick in three.
        /// </summary>
        private int iTickCount = 0;
        
        private bool mIsDisposed;

        public PanelBigMapLogic()
        {

        }

        /// <summary>
        /// Clears first so a reopened map does not keep markers from the previous opening; the real
        /// setup waits in OnInitUpdate because the player model may not exist yet.
        /// </summary>
        public override void Active()
        {
            Clear();

            mView = UIPanelManager.ShowPanelByCanvas2("PanelBigMapView", null);
            mView.mLogic = this;

            mBigMapView = mView as PanelBigMapView;
            
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnInitUpdate);
        }

        /// <summary>
        /// Returns false while the view data, the player or its model is missing; on the first tick
        /// where all exist it runs ExecuteRealInit and returns true.
        /// </summary>
        private bool OnInitUpdate(float t)
        {
            GameViewData gvd = SimpleSingleton<VMCache>.Instance.ViewData;

            if (gvd != null && gvd.Player != null && gvd.Player.Model != null)
            {
                ExecuteRealInit();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Order: battle handlers, then HP buff and occupy markers, then one marker per view entity
        /// plus the car. AddEntity ignores uids already present, so adding the car separately
        /// cannot give it a second marker.
        /// </summary>
        private void ExecuteRealInit()
        {
            RegistEvents();
            AddHpBuffs();
            AddOccupyPoints();

            GameViewData gvd = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gvd != null)
            {
                XList<KeyValuePair<int, ViewEntity>> viewEntities = gvd.mViewEntities.GetList();
                if (viewEntities != null)
                {
                    for (int i = 0, cnt = viewEntities.Count; i < cnt; i++)
                    {
                        AddEntity(viewEntities[i].Value);
                    }
                }

                if (gvd.Car != null)
                    AddEntity(gvd.Car);

                int uid = gvd.Player.Uid;
                if (pointDic.ContainsKey(uid))
                {
                    MiniMapBasePoint point = pointDic[uid];
                    // Moving the local player's marker to the last sibling makes UGUI draw it
                    // above the other markers in the points area.
                    point.Content.transform.SetAsLastSibling();
                }
            }
        }

        /// <summary>
        /// CHAT_POINTSHINE_INBATTLE shares OnBattleBegin, so it lights every occupy point too; the
        /// marker refresh handler is only attached when a BattleTimer already exists.
        /// </summary>
        public void RegistEvents()
        {
            Notifier notifier = E_BattleEvent.sNotifier;
            notifier.Regist("SHOW_SKILL_MOVE", OnAddMiniMapSkill);
            notifier.Regist("ON_CARMODE_BEGINTIP", OnCarModeBegin);
            notifier.Regist("BATTLE_BEGIN", OnBattleBegin);
            notifier.Regist("CHAT_POINTSHINE_INBATTLE", OnBattleBegin);
            notifier.Regist("GAME_BOSS_START_CREATE", OnCreateBoss);
            notifier.Regist("GAME_BOSS_DEAD", OnRemoveBoss);
            notifier.Regist("BATTLE_CAR_ARRIVE", OnCarBeenArrive);
            notifier.Regist("BASTION_HURT", OnEntityHurt);

            PanelEvents.notifier.Regist("SHOW_MSG_NOTIFY_IN_MINI_MAP", OnShowMsgNotifyInMiniMap);

            if (SimpleSingleton<BattleTimer>.HasInstance())
                SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnUpdate);
        }

        /// <summary>
        /// Mirrors RegistEvents handler for handler. PanelBigMapView.OpenMiniMap also calls it when
        /// the map closes, so tracked markers stop refreshing while the map is hidden.
        /// </summary>
        public void RemoveEvents()
        {
            Notifier notifier = E_BattleEvent.sNotifier;
            notifier.Remove("SHOW_SKILL_MOVE", OnAddMiniMapSkill);
            notifier.Remove("ON_CARMODE_BEGINTIP", OnCarModeBegin);
            notifier.Remove("BATTLE_BEGIN", OnBattleBegin);
            notifier.Remove("CHAT_POINTSHINE_INBATTLE", OnBattleBegin);
            notifier.Remove("GAME_BOSS_START_CREATE", OnCreateBoss);
            notifier.Remove("GAME_BOSS_DEAD", OnRemoveBoss);
            notifier.Remove("BATTLE_CAR_ARRIVE", OnCarBeenArrive);
            notifier.Remove("BASTION_HURT", OnEntityHurt);

            PanelEvents.notifier.Remove("SHOW_MSG_NOTIFY_IN_MINI_MAP", OnShowMsgNotifyInMiniMap);

            if (SimpleSingleton<BattleTimer>.HasInstance())
                BattleTimer.TryRemoveLateTimerHandler(OnUpdate);
        }

        /// <summary>
        /// Only the open listener is registered here; it lasts until Dispose, while the battle
        /// handlers come and go with each opening.
        /// </summary>
        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_BIG_MAP_OPEN", OnOpen);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

        }

        /// <summary>
        /// Releases tracked markers and detaches the battle handlers; the open listener stays, so
        /// the map can be opened again.
        /// </summary>
        public override void ShutDown(bool bOnClose = true)
        {
            base.ShutDown(bOnClose);
            Clear();
            RemoveEvents();
        }

        #region Update Position
        /// <summary>
        /// Example: with iTickCount starting at 0, calls 1, 4, 7 and so on run Update on each
        /// tracked marker, and the calls in between only advance the counter. Returns true only
        /// when pointDic is null, otherwise false.
        /// </summary>
        private bool OnUpdate(float t)
        {
            if (pointDic == null)
                return true;

            if (iTickCount == 0)
            {
                XList<KeyValuePair<int, MiniMapBasePoint>> point = pointDic.GetList();
                for (int i = 0, count = point.Count; i < count; i++)
                {
                    KeyValuePair<int, MiniMapBasePoint> mb = point[i];
                    MiniMapBasePoint p = mb.Value;
                    if (p != null)
                    {
                        p.Update();
                    }
                }
            }

            iTickCount++;
            if (iTickCount >= 3)
            {
                iTickCount = 0;
            }

            return false;
        }

        /// <summary>
        /// Ignores null entities and uids already tracked; entity types without a case leave p null
        /// and get no marker. Start runs before the view adopts the marker, and the view's AddPoint
        /// then positions it.
        /// </summary>
        private void AddEntity(ViewEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            int uid = entity.Uid;
            if (!pointDic.ContainsKey(uid))
            {
                MiniMapBasePoint p = null;
                switch (entity.EntityType)
                {
                    case E_KernalEntityType.HERO:
                        p = CreateHeroPoint(entity);
                        break;
                    case E_KernalEntityType.PAWN:
                        p = CreatePawnPoint(entity);
                        break;
                    case E_KernalEntityType.CAR:
                        p = CreateCarPoint(entity);
                        break;
                    case E_KernalEntityType.BOSS:
                        p = CreateBossPoint(entity);
                        break;
                    case E_KernalEntityType.BASTION:
                        p = CreateTowerPoint(entity);
                        break;
                    case E_KernalEntityType.SUPPLY:
                        p = CreateSupplyPoint(entity);
                        break;
                    case E_KernalEntityType.POWERPOINT:
                        p = CreatePowerPoint(entity);
                        break;
                }

                if (p != null)
                {
                    p.Start();
                    pointDic.Add(uid, p);
                    mBigMapView.AddPoint(p);
                }
            }
        }

        /// <summary>
        /// Releases the marker back to its pool and stops tracking it; untracked entities, or
        /// entries holding null, are left as they are.
        /// </summary>
        private void RemoveEntity(ViewEntity entity)
        {
            if (entity != null)
            {
                int uid = entity.Model.Uid;
                if (pointDic.ContainsKey(uid))
                {
                    MiniMapBasePoint p = pointDic[uid];
                    if (p != null)
                    {
                        p.Release();
                        pointDic.Remove(uid);
                    }
                }
            }
        }

        /// <summary>
        /// Like the other creators below: take a recycled marker from the class pool, load its
        /// prefab, then bind the entity with SetData.
        /// </summary>
        private MiniMapBasePoint CreateHeroPoint(ViewEntity entity)
        {
            MiniMapHeroPoint p = MiniMapHeroPoint.sPool.Get();
            p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapHeroPoint", false);
            p.SetData(entity);
            return p;
        }

        private MiniMapBasePoint CreatePawnPoint(ViewEntity entity)
        {
            MiniMapPawnPoint p = MiniMapPawnPoint.sPool.Get();
            p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapPawnPoint", false);
            p.SetData(entity);
            return p;
        }

        private MiniMapBasePoint CreateCarPoint(ViewEntity entity)
        {
            MiniMapCarPoint p = MiniMapCarPoint.sPool.Get();
            p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapCarPoint", false);
            p.SetData(entity);
            return p;
        }

        private MiniMapBasePoint CreateBossPoint(ViewEntity entity)
        {
            MiniMapBossPoint p = MiniMapBossPoint.sPool.Get();
            p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapBossPoint", false);
            p.SetData(entity);
            return p;
        }

        
        private MiniMapBasePoint CreatePowerPoint(ViewEntity entity)
        {
            MiniMapPowerPoint p = MiniMapPowerPoint.sPool.Get();
            p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapPowerPoint", false);
            p.SetData(entity);
            return p;
        }
        

        /// <summary>
        /// The prefab depends on the scene mode: car and supply modes use the second tower prefab,
        /// and any mode other than the four listed loads no prefab before SetData.
        /// </summary>
        private MiniMapBasePoint CreateTowerPoint(ViewEntity entity)
        {
            MiniMapTowerPoint p = MiniMapTowerPoint.sPool.Get();
            switch (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType)
            {
                case eSceneType.Fight:
                    p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapTowerPoint", false);
                    break;
                case eSceneType.FightCar:
                case eSceneType.FightSupply:
                    p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapTowerPoint2", false);
                    break;
                case eSceneType.FightBesiege:
                    p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapTowerPoint", false);
                    break;
            }

            p.SetData(entity);
            return p;
        }

        private MiniMapBasePoint CreateSupplyPoint(ViewEntity entity)
        {
            MiniMapSupplyPoint p = MiniMapSupplyPoint.sPool.Get();
            p.InitResources("UI/UIpanel/Battle/Prefab/MiniMapSupplyPoint", false);
            p.SetData(entity);
            return p;
        }
        #endregion

        /// <summary>
        /// One HP marker per buff in the view data, keyed by the buff's instance id; UpdatePos runs
        /// before Start, and AddPoint positions it again after parenting.
        /// </summary>
        private void AddHpBuffs()
        {
            GameViewData gvd = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gvd != null)
            {
                XList<KeyValuePair<int, VBuffCtrl>> buffList = gvd.mBuffList.GetList();
                for (int i = 0, cnt = buffList.Count; i < cnt; i++)
                {
                    VBuffCtrl buffCtrl = buffList[i].Value;

                    MiniMapHpPoint point = MiniMapHpPoint.sPool.Get();
                    point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapHpPoint", false);
                    point.SetHpBuff(buffCtrl);
                    point.UpdatePos();
                    
                    point.Start();
                    mBigMapView.AddPoint(point);

                    int uid = buffCtrl.mInstID;
                    pointDic.Add(uid, point);
                }
            }
        }

        private void AddOccupyPoints()
        {
            //必要的的非空判断
            if (null == OccupyPoints.Current || null == OccupyPoints.Current.PointsList ||
                mBigMapView == null || pointDic == null)
            {
                return;
            }

            // Null entries are skipped; each marker is keyed in pointDic by the occupy point's ID.
            for (int i = 0; i < OccupyPoints.Current.PointsList.Count; i++)
            {
                OccupyPointLogic oPoint = OccupyPoints.Current.PointsList[i];
                if (oPoint == null)
                    continue;

                MiniMapOccupyPoint point = MiniMapOccupyPoint.sPool.Get();
                point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapOccupyPoint", false);
                point.SetOccupyPoint(oPoint);
                point.UpdatePos();

                point.Start();
                mBigMapView.AddPoint(point);

                int uid = oPoint.ID;
                pointDic.Add(uid, point);
            }
        }

        /// <summary>
        /// Flashes a light tip over every occupy point; these tips are not stored in pointDic, so
        /// Clear and OnUpdate never see them.
        /// </summary>
        private void OnBattleBegin(ref EventArguments e)
        {
            if (null == OccupyPoints.Current)
                return;

            List<OccupyPointLogic> points = OccupyPoints.Current.PointsList;
            for (int i = 0, cnt = points.Count; i < cnt; i++)
            {
                OccupyPointLogic pointLogic = points[i];
                MiniMapLightTipsPoint lightPoint = MiniMapLightTipsPoint.Get();
                mBigMapView.AddPoint(lightPoint);
                lightPoint.SetLightPointOrder();
                lightPoint.SetPos(pointLogic.transform.position);
                lightPoint.Start();
            }
        }

        /// <summary>
        /// Reads the boss from the view cache, not from the event argument, and adds it like any
        /// other entity.
        /// </summary>
        private void OnCreateBoss(ref EventArguments e)
        {
            ViewEntity boss = SimpleSingleton<VMCache>.Instance.ViewData.Boss;
            if (boss != null)
            {
                AddEntity(boss);
            }
        }

        /// <summary>
        /// Removal goes through RemoveEntity, which releases the boss marker to its pool.
        /// </summary>
        private void OnRemoveBoss(ref EventArguments e)
        {
            ViewEntity boss = SimpleSingleton<VMCache>.Instance.ViewData.Boss;
            if (boss != null)
            {
                RemoveEntity(boss);
            }
        }

        /// <summary>
        /// Only bastions on the local player's team give a tip, placed at the entity's current
        /// world position with IsShowMyTeam false, as for the car arrival tip.
        /// </summary>
        private void OnEntityHurt(ref EventArguments e)
        {
            ViewEntity entity = e.param as ViewEntity;
            if (entity != null && entity.Model != null && entity.Model.IsMyTeamate())
            {
                Vector3 pos = entity.mTransform.position;

                MiniMapLightTipsPoint lightPoint = MiniMapLightTipsPoint.Get();
                lightPoint.IsShowMyTeam = false;
                mBigMapView.AddPoint(lightPoint);
                lightPoint.SetPos(pos);
                lightPoint.Start();
            }
        }

        private void OnCarBeenArrive(ref EventArguments e)
        {
            ViewEntity view = SimpleSingleton<VMCache>.Instance.ViewData.Car;
            if (view != null)
            {
                MiniMapLightTipsPoint lightPoint = MiniMapLightTipsPoint.Get();
                lightPoint.IsShowMyTeam = false;
                mBigMapView.AddPoint(lightPoint);
                lightPoint.SetPos(view.mTransform.position);
                lightPoint.Start();
            }
        }

        /// <summary>
        /// Adds two untracked markers at the car: a light tip drawn above the panel canvas with
        /// IsShowMyTeam true, and a path tip set up with SetTipsSize(false).
        /// </summary>
        private void OnCarModeBegin(ref EventArguments e)
        {
            ViewEntity view = SimpleSingleton<VMCache>.Instance.ViewData.Car;
            if (view != null)
            {
                MiniMapLightTipsPoint lightPoint = MiniMapLightTipsPoint.Get();
                lightPoint.IsShowMyTeam = true;
                mBigMapView.AddPoint(lightPoint);
                lightPoint.SetPos(view.mTransform.position);
                lightPoint.SetLightPointOrder();
                lightPoint.Start();

                MiniMapCarPathTips carPathTips = MiniMapCarPathTips.Get();
                mBigMapView.AddPoint(carPathTips);
                carPathTips.SetTipsSize(false);
                carPathTips.SetPos(view.mTransform.position);
                carPathTips.Start();
            }
        }

        /// <summary>
        /// The skill marker is for the entity named in the event; it is started and updated once
        /// before the view adopts it, and it is not tracked in pointDic.
        /// </summary>
        private void OnAddMiniMapSkill(ref EventArguments e)
        {
            ShowMiniMapSkillMoveData param = e.param as ShowMiniMapSkillMoveData;
            if (param != null)
            {
                ViewEntity viewEntity = SimpleSingleton<VMCache>.Instance.ViewData.GetViewEntity(param.EntityId);
                if (viewEntity != null)
                {
                    MiniMapSkillPoint skillPoint = CreateSkillPoint(viewEntity);
                    skillPoint.Start();
                    skillPoint.Update();
                    mBigMapView.AddPoint(skillPoint);
                }
            }
        }

        private MiniMapSkillPoint CreateSkillPoint(ViewEntity entity)
        {
            MiniMapSkillPoint point = MiniMapSkillPoint.sPool.Get();
            point.InitResources("UI/UIpanel/Battle/Prefab/MiniMapSkillPoint", false);
            point.SetData(entity);
            return point;
        }

        private void OnShowMsgNotifyInMiniMap(ref EventArguments e)
        {
            ChatModel.InFightPlayerTalkInfo info = (ChatModel.InFightPlayerTalkInfo)e.param;

            // The player id maps to an index that serves both as the record slot and as the key
            // into mViewEntities.
            MatchHeroInfo heroInfo = VMConfig.HeroInfo;
            int index = heroInfo[info.sPlayerId];
            MatchHeroInfo.Record record = heroInfo.VecRecord[index];

            XDictionary<int, ViewEntity> viewEntities = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities;
            if (record != null && viewEntities.ContainsKey(index))
            {
                ViewEntity entity = viewEntities[index];
                Vector3 pos = entity.mTransform.position;

                MiniMapLightTipsPoint lightPoint = MiniMapLightTipsPoint.Get();
                mBigMapView.AddPoint(lightPoint);
                // The light tip is handed to the view even when the panel is closed, but it is
                // only placed and started while the panel is open.
                if (mView.IsOpen())
                {
                    // A message position of exactly (0, 0) falls back to the talker's position;
                    // otherwise message x and y become world x and z, so (12, -5) gives (12, 0,
                    // -5).
                    if (info.mPos_x != 0 || info.mPos_y != 0)
                        lightPoint.SetPos(new Vector3(info.mPos_x, 0f, info.mPos_y));
                    else
                        lightPoint.SetPos(pos);
                    lightPoint.Start();
                }
            }
        }

        #region dispose
        /// <summary>
        /// Releases every tracked marker back to its pool, then empties the dictionary; untracked
        /// tips are not touched.
        /// </summary>
        private void Clear()
        {
            XList<KeyValuePair<int, MiniMapBasePoint>> point = pointDic.GetList();
            for (int i = 0, count = point.Count; i < count; i++)
            {
                KeyValuePair<int, MiniMapBasePoint> mb = point[i];
                MiniMapBasePoint p = mb.Value;
                if (p != null)
                {
                    p.Release();
                }
            }

            pointDic.Clear();
        }

        /// <summary>
        /// A second call does nothing. Unlike ShutDown, this also removes the PANEL_BIG_MAP_OPEN
        /// listener added in InitEvent, so the map cannot be reopened through that event
        /// afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
                return;

            mIsDisposed = true;

            base.Dispose();
            Clear();
            RemoveEvents();

            PanelEvents.notifier.Remove("PANEL_BIG_MAP_OPEN", OnOpen);
            pointDic = pointDic.TryDispose();
            skillPointDic = skillPointDic.TryDispose();
            mBigMapView = null;
        }

        #endregion
    }
}
