/*
 * Builds and runs the view side of a battle scene. Create resets shared battle state, then either
 * reuses the scene VMCache already holds or builds a new one. A new scene is registered there and
 * gets its components through Add: first a common set, then those its game mode needs. Add keeps
 * each component in mMap by its Type, and also in Pipe and in the per-frame list when the
 * component asks. The constructor spawns a VDriver, so OnUpdate runs in every LateUpdate until
 * ExecuteBattleEnd or Dispose stops it. ExecuteBattleEnd freezes the battle view, and Dispose
 * releases components, input and global caches once.
 */
using System;
using System.Collections.Generic;
using TBL;
using TBL.X_Mode;
using UnityEngine;
using DG.Tweening;

namespace DRALEBEX
{
    public sealed class VGameScene : IDisposable, IUpdateItem
    {
        public SimplePipe Pipe;
        public SkillResData SkillResData;

        /// <summary>
        /// Integer message codes for scene-level readiness events, one distinct value each.
        /// </summary>
        public static class E_Msg
        {
            public const int RES_READY = 1;
            public const int HERO_CREATED = 2;
            public const int BOSS_READY = 3;
            public const int SUPPLY_DEPOT_READY = 4;
            public const int CASTLE_READY = 5;
            public const int CAR_READY = 6;
            public const int POWER_POINT = 7;
        }

        public bool GameModeReady;
        public int mCurGameMode;
        public string mCurMapID;
        /// <summary>
        /// Filled by InitScene from the mode table keyed by mCurGameMode; a mode with no entry
        /// leaves it at its default value.
        /// </summary>
        public TBL.X_Mode.Data.Values Record;

        /// <summary>
        /// 画质等级:
        /// 	关闭后期特效特效
        /// 	关闭光照
        /// 	关闭动态裁剪
        /// </summary>
        public int ViewQuality;
        public IInputUIModule inputUIMoudle;
        public InputProxy inputProxy;

        /// <summary>
        /// Guards CreateKernalScene so KGameScene.Create runs at most once per scene instance.
        /// </summary>
        private bool mKernalExisted;

        /// <summary>
        /// Components whose NeedUpdate was true right after Start; OnUpdate updates them in the
        /// order they were added.
        /// </summary>
        public List<VGameSceneComponent> mUpdateComponents;
        public CDTool CDTool = new CDTool();

        /// <summary>
        /// Only Create builds instances. VDriver.Make spawns a new driver object per scene with
        /// OnUpdate as its callback, so the scene is updated from the next LateUpdate on.
        /// </summary>
        private VGameScene() : base()
        {
            Pipe = new SimplePipe();
            mUpdateComponents = new List<VGameSceneComponent>();
            mNeedUpdate = true;
            VDriver.Make(OnUpdate);
        }

        public void SetGameModeReady(bool val)
        {
            GameModeReady = val;
        }

        /// <summary>
        /// Reads mCurGameMode and mCurMapID, so it only has meaning after Create has set them;
        /// later calls do nothing.
        /// </summary>
        public void CreateKernalScene()
        {
            if (!mKernalExisted)
            {
                mKernalExisted = true;
                KGameScene.Create(mCurGameMode, mCurMapID);
            }
        }

        /// <summary>
        /// Returns the cached scene if VMCache already holds one; on that path the global resets
        /// above still run but gameMode and mapID are not applied. Any exception is logged and
        /// the result is null, so callers must check for null.
        /// </summary>
        public static VGameScene Create(int gameMode, string mapID)
        {
            VGameScene res = null;
            try
            {
                // These resets and the reconnect registration run on every call, before the cache
                // check, including when the cached scene is returned.
                VMConfig.KernalError = null;
                GameInput.Reset();
                MapConfigData.LoadMapConfig();

                KVFacade.SetUp(gameMode);

                //监听网络重连事件
                GameLogic.Instance.mReconnector.RegisterAsyncEvent();

                VMCache cache = SimpleSingleton<VMCache>.Instance;
                if (cache.CurScene != null)
                {
                    return cache.CurScene;
                }
                // From here on the driver already calls OnUpdate each frame, which is why the
                // catch block clears mNeedUpdate before disposing.
                res = new VGameScene();
                res.ViewQuality = GameConfig.GetViewQuality();
                res.SkillResData = SkillResNameTool.GetSkillResData();
                SimpleSingleton<VMCache>.Instance.CreateMapInfoV(); // 地图
                res.mMapHypsogramInfo = MapHypsogramManager.CreateMapHypsogramInfo(mapID);//创建地图渐变信息
                res.mCurGameMode = gameMode;
                res.mCurMapID = mapID;
                // The scene is registered in VMCache before any component is added; if a later
                // step throws, the catch block removes it again.
                cache.SetCurScene(res);

                // Each Add runs the component's Start at once, so components start in the order
                // listed here. Adding two components with the same Type makes the dictionary
                // throw, which ends in the catch block.
                res.Add<VStatusListener>();
                res.Add<VUpdateBuildingLogic>();

                // 必须在创建scene后马上调用
                res.Add<VLoadResources>();
                res.Add<VCreateHeroList>();
                res.Add<VCreateBuffList>();
                res.Add<VSendKernalMsgComponent>();

                res.Add<VControlComponent>();

                res.Add<VFogOfWarLogic>();

                // The proxy is set up first because its Container is handed to the UI module's Run
                // before the module's own SetUp.
                res.inputProxy = new InputProxy();
                res.inputProxy.SetUp(res);
                res.inputUIMoudle = InputUIModuleFactory.Create();
				res.inputUIMoudle.Run(res.inputProxy.Container);
                res.inputUIMoudle.SetUp(res);

                // The game mode picks the extra components. For example THREE_ESCORT_TOWER adds
                // the supply depot, boss and castle, bastion effect and path line; the occupy-car
                // modes share car, path line and occupy-car effect; any mode not listed gets
                // VBaseGameEffect.
                switch (gameMode)
                {
                    //巡逻车模式
                    case E_GAME_MODE.ESCORT_CAR:
                        res.Add<VCreateCar>();
                        res.Add<VPathLine>();
                        res.Add<VEscortCarGameEffect>();
                        break;

                    //BT车走路护送
                    case E_GAME_MODE.OCCUPY_CAR:
                        res.Add<VCreateCar>();
                        res.Add<VPathLine>();
                        res.Add<VOccupyCarGameEffect>();
                        break;

                    //BOSS来袭模式
                    case E_GAME_MODE.ESCORT_TOWER:
                        res.Add<VCreateBossAndCastle>();
                        res.Add<VBastionGameEffect>();
                        break;

                    //粉碎补给箱模式
                    case E_GAME_MODE.THREE_ESCORT_TOWER:
                        res.Add<VCreateSupplyDepot>();
                        res.Add<VCreateBossAndCastle>();
                        res.Add<VBastionGameEffect>();
                        res.Add<VPathLine>();
                        break;
                    case E_GAME_MODE.KING_FIGHT:
                        res.Add<VKingGameEffect>();
                        break;
                    case E_GAME_MODE.THREE_ROAD_DESTROY_TOWER:
                        res.Add<VCreateBossAndCastle>();
                        res.Add<VCreatePowerPoint>();
                        res.Add<VDestroyTowerGameEffect>();
                        break;
                    case E_GAME_MODE.RANK_OCCUPY_CAR:
						res.Add<VCreateCar>();
						res.Add<VPathLine>();
						res.Add<VOccupyCarGameEffect>();
                        break;
                    case E_GAME_MODE.GUIDE_OCCUPY_CAR:
                        res.Add<VCreateCar>();
                        res.Add<VPathLine>();
                        res.Add<VOccupyCarGameEffect>();
                        break;
                    case E_GAME_MODE.GEMSTONE_FIGHT:
                        res.Add<VGemStoneGameEffect>();
                        break;
                    case E_GAME_MODE.SNOW_OCCUPY_CAR:
                        res.Add<VCreateCar>();
                        res.Add<VPathLine>();
                        res.Add<VOccupyCarGameEffect>();
                        break;
                    case E_GAME_MODE.OCCUPY_CAR_TEST:
						res.Add<VCreateCar>();
						res.Add<VPathLine>();
						res.Add<VOccupyCarGameEffect>();
						break;
                    case E_GAME_MODE.RANK_THREE_ESCORT_TOWER:
                        res.Add<VCreateSupplyDepot>();
                        res.Add<VCreateBossAndCastle>();
                        res.Add<VBastionGameEffect>();
                        res.Add<VPathLine>();
                        break;
                    default:
                        res.Add<VBaseGameEffect>();
                        break;
                }

                // 针对3D动态文字添加逻辑层
                SimpleSingleton<DynamicTextureMgr>.Instance.Init();

                return res;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                // When res is still null the failure came before construction and there is nothing
                // to undo. Otherwise updates are stopped, the cache entry is cleared only if it
                // still points to this scene, and a second exception from Dispose is logged rather
                // than thrown.
                if (res != null)
                {
                    res.mNeedUpdate = false;
                    if (SimpleSingleton<VMCache>.Instance.CurScene == res)
                    {
                        SimpleSingleton<VMCache>.Instance.SetCurScene(null);
                    }
                    try
                    {
                        res.Dispose();
                    }
                    catch (Exception de)
                    {
                        Debug.LogException(de);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// One component per E_VGameSceneComponent value, filled only by Add.
        /// </summary>
        private Dictionary<E_VGameSceneComponent, VGameSceneComponent> mMap = new Dictionary<E_VGameSceneComponent, VGameSceneComponent>();
        /// <summary>
        /// Returns null both when no component of that type was added and when the stored one is
        /// not a T.
        /// </summary>
        public T Get<T>(E_VGameSceneComponent e) where T : VGameSceneComponent
        {
            T res = null;
            VGameSceneComponent vc = null;
            if (mMap.TryGetValue(e, out vc))
            {
                res = vc as T;
                return res;
            }
            return null;
        }

        /// <summary>
        /// Looks up the mode's table record, so it needs mCurGameMode to be set first.
        /// </summary>
        public void InitScene()
        {
            TBL.X_Mode.Data.map.TryGetValue(mCurGameMode, out Record);
        }

        /// <summary>
        /// Maps HeroModelQuality to a global shader LOD: 0 gives 100, 1 and 2 give 150, and any
        /// other value leaves the current limit unchanged.
        /// </summary>
        private void SetQuality()
        {
            switch (GameConfig.HeroModelQuality)
            {
                case 0:
                    Shader.globalMaximumLOD = 100;
                    break;
                case 1:
                    Shader.globalMaximumLOD = 150;
                    break;
                case 2:
                    Shader.globalMaximumLOD = 150;
                    break;
            }
        }

        /// <summary>
        /// Set on the first Dispose; repeated calls return early, and OnUpdate stops doing work
        /// once it is set.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// Releases global battle state first (dynamic textures, kernel shutdown, battle timer,
        /// animation timing and string maps, life bars and number items), then components, input
        /// and the CD tool.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            SimpleSingleton<DynamicTextureMgr>.Instance.Release();
            KVFacade.StartToShutDown();
            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                SimpleSingleton<BattleTimer>.Instance.Dispose();
            }
            VMConfig.AnimationTimeInfoManager.Map.Clear();
            KVStringMap.CleanUp();
            Uimanager.Ins.DestoryLifeBar();
            Uimanager.Ins.DestoryBattleNumItem();
            // The update list only holds references; every added component is also in mMap, so
            // disposing through mMap reaches each one.
            if (mUpdateComponents != null)
            {
                mUpdateComponents.Clear();
            }
            if (mMap != null)
            {
                foreach (var vc in mMap.Values)
                {
                    vc.TryDispose();
                }
                mMap.Clear();
            }
            if (inputUIMoudle != null)
            {
                inputUIMoudle.Dispose();
                inputUIMoudle = null;
            }
            if (inputProxy != null)
            {
                inputProxy.Dispose();
                inputProxy = null;
            }
            CDTool = CDTool.TryDispose();
        }

        /// <summary>
        /// Scene is set before anything else so that Start can use it. NeedUpdate is read after
        /// Start, so a component can decide in Start whether it joins the per-frame list. A
        /// duplicate Type makes mMap.Add throw.
        /// </summary>
        public void Add<T>() where T : VGameSceneComponent, new()
        {
            T t = new T();
            t.SetScene(this);

            if (t.HandlePipeMsg)
            {
                Pipe.Add(t);
            }
            mMap.Add(t.Type, t);
            t.Start();
            if (t.NeedUpdate)
            {
                mUpdateComponents.Add(t);
            }
        }

        private bool mNeedUpdate = true;
        public MapHypsogramInfo mMapHypsogramInfo { get; private set; }

        /// <summary>
        /// Called by the VDriver with Time.deltaTime each LateUpdate, and always returns false. It
        /// does nothing once the battle has ended or the scene is disposed. Otherwise it updates
        /// components and the CD tool, flushes the network kernel cache and redraws map lines when
        /// asked.
        /// </summary>
        public bool OnUpdate(float t)
        {
            if (mNeedUpdate == false)
            {
                return false;
            }
            if (mDisposed)
            {
                return false;
            }
            // A null CDTool is replaced by the shared current instance before use.
            if (CDTool == null)
            {
                CDTool = DRALEBEX.CDTool.Current;
            }
            // Count is captured once, so a component added during this loop is first updated on
            // the next frame.
            int i = 0, length = mUpdateComponents.Count;
            while (i < length)
            {
                VGameSceneComponent vc = mUpdateComponents[i];
                vc.Update(t);

                i++;
            }
            CDTool.Update();
            if (SimpleSingleton<DRALEBEX.NetworkManager>.HasInstance())
            {
                SimpleSingleton<DRALEBEX.NetworkManager>.Instance.FlushKernalCache();
            }

            VMCache cache = SimpleSingleton<VMCache>.Instance;
            if (cache.mMapInfoV != null && cache.mMapInfoV.NeedDrawLine)
            {
                cache.mMapInfoV.DrawLine();
            }
            return false;
        }

        /// <summary>
        /// Calls Disappeared on every building of the current spawn data; does nothing when there
        /// is none or its list is null.
        /// </summary>
        private void HideBuildings()
        {
            BornPos bp = BornPos.Current;
            if (null != bp)
            {
                List<VBuildingCtrl> infos = bp.BuildingInfo;
                if (infos != null)
                {
                    for (int i = 0, iLenth = infos.Count; i < iLenth; ++i)
                    {
                        infos[i].Disappeared();
                    }
                }
            }
        }

        /// <summary>
        /// Stops the battle view without disposing it. Per-frame updates end and camera shake
        /// stops. The target marker, life bars, number items and timer go away, and effects and
        /// audio stop. Heroes are frozen and buildings hidden, then statistics are sent and the
        /// frame rate is set back to 30.
        /// </summary>
        public void ExecuteBattleEnd()
        {
            ViewEntity player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if (player != null && player.mVCameraCtrl != null)
            {
                player.mVCameraCtrl.StopShake();
            }
            mNeedUpdate = false;
            // Restores normal speed, undoing slow motion such as the half speed VKingGameEffect
            // sets at battle end.
            Time.timeScale = (float)LFixed.one;

            if (NewTargetSign.Current != null)
            {
                NewTargetSign.Current.HideMark();
            }
            Uimanager.Ins.DestoryLifeBar();
            Uimanager.Ins.DestoryBattleNumItem();
            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                SimpleSingleton<BattleTimer>.Instance.Dispose();
            }

            HideAllSkillEffects();
            SimpleSingleton<MAudioManager>.Instance.DestroyEffect();
            StopAllHeroActions();
            HideBuildings();
            // 结束战斗时关闭统计
            GameLogic.Instance.StopStatistics();
            // 结束战斗统计帧率
            GameLogic.Instance.SendFPSStatisticToServer();
            // 游戏结束时，恢复设定为30FPS
            GameLogic.Instance.ChangeTargetFPS(30);
        }

        /// <summary>
        /// Deactivates every skill effect entity and stops its updates; null slots are skipped.
        /// </summary>
        private void HideAllSkillEffects()
        {
            XFragmentList<ViewEntity> lst = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntitiesList;
            for (int i = 0, iLength = lst.Count; i < iLength; ++i)
            {
                ViewEntity ve = lst[i];
                if (null != ve)
                {
                    switch (ve.EntityType)
                    {
                        case E_KernalEntityType.SKILL: // 特效
                            {
                                ve.UpdateActive = false;
                                ve.SetActive(false);
                                break;
                            } // end of case
                    } // end of switch
                } // end of if
            } // end of for
        }

        /// <summary>
        /// Freezes heroes and summons by turning off their updates and view components.
        /// </summary>
        private void StopAllHeroActions()
        {
            XFragmentList<ViewEntity> lst = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntitiesList;
            for (int i = 0, iLength = lst.Count; i < iLength; ++i)
            {
                ViewEntity ve = lst[i];
                if (null != ve)
                {
                    switch (ve.EntityType)
                    {
                        case E_KernalEntityType.SUMMON:  // bt bot
                        case (int)E_KernalEntityType.HERO: // 人物
                            {
                                ve.UpdateActive = false;
                                ve.SetVComponentsEnabled(false);
                                ViewEntityModel model = ve.Model;
                                // Only living units are forced to idle; units at zero HP keep
                                // their current animation.
                                if (model != null && model.UiInfo != null && model.UiInfo.CurHp > 0)
                                {   // 这里只有在活着时设定新的动作
                                    VAnimCtrl m = ve.mVAnimCtrl;
                                    if (m != null)
                                    {
                                        m.ForcePlayIdle();
                                    }
                                }

                                break;
                            } // end of case
                    } // end of switch
                } // end of if
            } // end of for
        }
    }
}
