/*
 * Battle scene that owns components keyed by their Type and drives the ones that ask for per-frame
 * updates. Create registers the scene with KernalCache first, loads the height and shield data,
 * and initializes the model. It then adds the components in a fixed order, each started inside
 * Add, and adds the game-mode object chosen from the mode code last. Only after all of that are
 * the frame driver created and the timer thread started. The constructor adds the scene to
 * KernalCache's DriverTimer, and Dispose tears down every component and the pipe once.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	public sealed class KGameScene : IUpdateItemLogic, IDisposable
    {
		/// <summary>
		/// Add places components whose RegistPipMsg is true here. Dispose disposes the pipe and
		/// sets it to null.
		/// </summary>
		public SimplePipe Pipe = new SimplePipe();
        /////////////////模块流入流出处理
		public int CurGameMode;             // 当前游戏模式
		public string CurMapID = string.Empty;
        /// <summary>
        /// Keyed by each component's Type value. Get reads from it and Dispose disposes every
        /// entry.
        /// </summary>
        public XDictionary<int, KGameSceneComponent> mComponents = new XDictionary<int, KGameSceneComponent>();
        // 游戏制作者数据访问接口
        public KGameSceneModel Model;
        public KBaseGameMode mGameMode;
        public TBL.X_Mode.Data.Values PVPRecord;
        
		public KGameScene()
		{
			KernalCache.Instance.DriverTimer.Add(this);
		}

		/// <summary>
		/// Returns whatever scene KernalCache holds. Create sets it first, so components started
		/// during Create already see this scene.
		/// </summary>
		public static KGameScene Current {
			get { return KernalCache.Instance.Scene; }
		}

		/// <summary>
		/// 战地场景创建
		/// </summary>
		public static KGameScene Create(int gameMode, string mapID)
		{
			KGameScene scene = new KGameScene();

			try {
				// The scene is set before any component is added because Start methods such as
				// KCreatePhysWorld's reach it through KGameScene.Current.
				KernalCache.Instance.SetScene(scene);
                scene.mMapHypsogramInfo = MapHypsogramManager.CreateMapHypsogramInfo(mapID);
                scene.mShieldData = KShieldData.LoadShieldData();
                // The model must exist before the components are added, because their Start
                // methods read Model and CurMapID.
                scene.InitModel(gameMode, mapID);
                scene.Add<KCreatePhysWorld>(new KCreatePhysWorld());
                
                // The preload component is added before KCreateHeroEntities, so skill sequences
                // are requested before the heroes are created.
                KLoadSequenceConfig loadSeq = new KLoadSequenceConfig();
                loadSeq.GameMode = gameMode;
                scene.Add<KLoadSequenceConfig>(loadSeq);			// 加载序列
                
                scene.Add<KCreateHeroEntities>(new KCreateHeroEntities());
                scene.Add<KPromotion>(new KPromotion());
                scene.Add<KBuffLogic>(new KBuffLogic());
                scene.Add<KGrassLogic>(new KGrassLogic());
				scene.Add<KBattleReport>(new KBattleReport());

                scene.Add<KFogOfWarLogic>(new KFogOfWarLogic());


                // Codes without a case, such as TRAINED or REPLAY, fall back to KBaseGameMode.
                switch(gameMode)
                {
                case E_GAME_MODE.OCCUPY_CAR:
                case E_GAME_MODE.RANK_OCCUPY_CAR:
                case E_GAME_MODE.GUIDE_OCCUPY_CAR:
                case E_GAME_MODE.SNOW_OCCUPY_CAR:
                case E_GAME_MODE.OCCUPY_CAR_TEST:
                {
                    scene.mGameMode = new KOccupyGameMode();
                }
                break;
                case E_GAME_MODE.ESCORT_TOWER:
                {
                    scene.mGameMode = new KEscortTowerMode();
                }
                break;
                case E_GAME_MODE.THREE_ESCORT_TOWER:
                case E_GAME_MODE.RANK_THREE_ESCORT_TOWER:
                {
                    scene.mGameMode = new KThreeEscortTowerMode();
                }
                break;
                case E_GAME_MODE.RANDOM_FIGHT:
                {
                    scene.mGameMode = new KRandomFightMode();
                }
                break;
                case E_GAME_MODE.GEMSTONE_FIGHT:
                {
                    scene.mGameMode = new KGemStoneFightMode();
                }
                break;
                case E_GAME_MODE.KING_FIGHT:
                {
                    scene.mGameMode = new KKingFightMode();
                }
                break;
                case E_GAME_MODE.THREE_ROAD_DESTROY_TOWER:
                {
                    scene.mGameMode = new KThreeRoadDestroyTowerMode();
                }
                break;
                default:
                {
                    scene.mGameMode = new KBaseGameMode();
                }
                break;
                }

                // The mode receives its scene and model before Add runs its Start.
                scene.mGameMode.SetScene(scene);
                scene.mGameMode.InitModel(gameMode);
                scene.Add<KBaseGameMode>(scene.mGameMode);
            }
			catch(Exception) {
				throw;
			}
			// This is reached only if every step above finished; an exception skips the frame
			// driver and timer thread.
			KFrameDriver.Create();
			KernalCache.Instance.KTimer.StartThread();
			return scene;
		}
	
		/// <summary>
		/// 战地伙伴设置 
		/// </summary>
		public KGameScene SetUp()
		{
			// Changes nothing and returns this scene.
			return this;
		}

        /// <summary>
        /// Registers the component, gives it the scene and runs Start immediately, so Start can use
        /// Scene and any component added earlier. Only then are RegistPipMsg and NeedUpdate read to
        /// route pipe messages and frame updates.
        /// </summary>
        public T Add<T>(T component) where T : KGameSceneComponent, new()
        {
            T newCmd = component;
			mComponents.Add(newCmd.Type, newCmd);
            newCmd.SetScene(this);
            newCmd.Start();
			if(newCmd.RegistPipMsg)
			Pipe.Add<T>(newCmd);
            if (newCmd.NeedUpdate)
            {
                mUpdateList.Add(newCmd);
            }
            return newCmd;
        }
        
        /// <summary>
        /// Returns null when no component of that Type was added.
        /// </summary>
        public KGameSceneComponent Get(int t)
        {
			KGameSceneComponent c = null;
			if(mComponents.TryGetValue(t, out c)){
				return c;
			}
			return null;
        }
        /// <summary>
        /// Height data that KCreateHeroEntities uses to set spawn heights. InitModel reloads it for
        /// the current map.
        /// </summary>
        public MapHypsogramInfo mMapHypsogramInfo
        {
            get;
            private set;
        }
        public KShieldData mShieldData
        {
            get;
            private set;
        }
        private KBattleReport _mBattleReport = null;
		public KBattleReport mBattleReport{
			get{
				// A null result is not cached, so a call made before KBattleReport is added
				// retries the lookup later.
				if(_mBattleReport == null){
					_mBattleReport = Get(E_KGameSceneComponentType.KBattleReport) as KBattleReport;
				}
				return _mBattleReport;
			}
		}

        /// <summary>
		/// 初始化数据。
		/// </summary>
        /// <param name="gameMode"></param>
        /// <param name="mapID"></param>
		public void InitModel(int gameMode, string mapID)
		{
            // Replaces any earlier model with a fresh one.
            Model = new KGameSceneModel();
            CurGameMode = gameMode;
            CurMapID = mapID;
            mMapHypsogramInfo = MapHypsogramManager.CreateMapHypsogramInfo(CurMapID);
		}

        /// <summary>
        /// KGameScene内存释放。
        /// </summary>
		public void Dispose()
        {
			// Only the first call does any work; later calls return early.
			if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

			XList<KeyValuePair<int,KGameSceneComponent>> ls = mComponents.GetList();
			for(int i = 0 , count = ls.Count ; i < count ; i++){
				KGameSceneComponent component = ls[i].Value;
				component.Dispose();
			}
			// Clears the list returned by GetList after all its components are disposed.
			ls.Clear();

            if (Pipe != null)
            {
                Pipe.Dispose();
                Pipe = null;
            }
        }
		
		/// <summary>
		/// 每帧运行
		/// </summary>
		public Boolean OnUpdate()
		{
			// Only components whose NeedUpdate was true when they were added are updated. The
			// method always returns false.
			for(int i = 0 , count = mUpdateList.Count ; i < count ; i++){
				KGameSceneComponent component = this.mUpdateList[i];
				component.Update();
			}
			return false;
		}
        
		private bool mDisposed = false;
		private List<KGameSceneComponent> mUpdateList = new List<KGameSceneComponent>();
    }
}
