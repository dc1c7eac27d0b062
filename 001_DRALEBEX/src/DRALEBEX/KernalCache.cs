/*
 * Holds one shared set of battle-kernel services behind the static Instance: object pools, timers,
 * update managers, notifiers, the entity and command managers, the driver, the network link and a
 * seeded random source. CreateInstance builds the object, then SetUp must be called to fill it.
 * Clear releases the battle-level members and resets the sInited flag, so the next SetUp rebuilds
 * them. Dispose first tears down the timer and driver, then runs Clear, drops the static reference
 * and shuts the network side down. Small lookup caches turn action names into derived names and
 * effect paths into durations from the skill resource table.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// One instance serves as the global cache; SetUp, Clear and Dispose all act on the shared
    /// state of that one object.
    /// </summary>
    public sealed class KernalCache : System.IDisposable
    {
        /// <summary>
        /// Runs Dispose only if it was never called explicitly, because Dispose reaches
        /// CleanInstance, which suppresses finalization for this object.
        /// </summary>
        ~KernalCache()
        {
            Dispose();
        }

        /// <summary>
        /// Written by SetUp from the match network, or forced to false outside network mode; SetUp
        /// only builds the UDP manager when this is true.
        /// </summary>
        public bool NetworkOK;
        public void SetNetworkOK(bool val)
        {
            NetworkOK = val;
        }

        //call this to init
        public static void CreateInstance()
        {
            // Repeated calls keep the existing object. This does not call SetUp, so callers must
            // still run it before using any member.
            if (Instance == null)
            {
                Instance = new KernalCache();
            }
        }

        public static bool HasInstance()
        {
            return Instance != null;
        }

        /// <summary>
        /// Sets the static Instance to null whether or not it points at this object. After that,
        /// HasInstance returns false and CreateInstance will build a new object.
        /// </summary>
        public void CleanInstance()
        {
            Instance = null;
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Backed by its own field. SetUp checks VMConfig.NetworkMode instead, so setting this has
        /// no effect on setup.
        /// </summary>
        public bool NetworkMode
        {
            set
            {
                mNetWorkMode = value;
            }
            get
            {
                return mNetWorkMode;
            }
        }

        //must call this to init
        public void SetUp(int gameMode, AsyncEventPipe_Frame aep, AsyncEventPipe aep2)
        {
            // Runs on every SetUp call, including calls that the sInited guard below cuts short.
            VMConfig.CreateNewDelayStatistics();
            // NetworkOK is taken from the match network only in network mode (a replay's has no match link); otherwise
            // it is forced to false, which also blocks the UDP setup below.
            if (VMConfig.NetworkMode)
            {
                NetworkOK = VMConfig.MatchNetwork != null && VMConfig.MatchNetwork.NetworkOK;
            }
            else
            {
                NetworkOK = false;
            }

            // Rebuilt on every SetUp call, even when the guard below returns early, so each call
            // gets a fresh notifier.
            KernalNotifier = new FastNotifier();

		    // After the first full setup, later calls stop here and only reset the delay
		    // statistics, NetworkOK and KernalNotifier. Clear sets sInited back to false, so the
		    // SetUp after it rebuilds everything.
		    if(sInited)
		    {
			    return;
		    }
		    sInited = true;

            BattleConfigManager = new KBattleConfigManager();

            BulletMoveHandlerMgr = new KBulletMoveHandlerMgr();

		    //***** create custom pools
		    ContentListPool = new XPool<KPhys.ContentList>();
		    KSideInfoPool = new XPool<KSideInfo>();
		    KRectInfoPool = new XPool<KRectInfo>();
            KCircleInfoPool = new XPool<KCircleInfo>();
		    TriggerListPool = new XPool<KPhys.TriggerList>();
        
            KTimer = new KernalTimer();
            FrameTimer = new KernalFrameTimer();
            DriverTimer = new KernalDriverTimer();

            UpdateNetworkMgr = new KernalUpdateManager();
            SkillFsmMgr = new KernalUpdateManager();
            ComponentMgr = new KernalUpdateManager();
            KvCmdMgr = new KernalUpdateManager();
            // Groups only these three managers; UpdateNetworkMgr is kept outside the array, and
            // SkillOpMgr is not created here.
            UmList = new KernalUpdateManager[] { SkillFsmMgr, ComponentMgr, KvCmdMgr };

            //***** initialize the battle notifier
            CreateNotifier();

            // *****create queue pool instance
            ActionQueuePool = new XPool<System.Collections.Generic.Queue<KBaseAction>>();

            // *****create list fragment pool instance
            ActionListPool = new XPool<XFragmentList<KBaseAction>>();

            // *****create ID Generator
            IDGenerator = new IDGenerator();
            
            CmdCache = new KernalCmdCache();

            EntitiesManager = new KEntityManager();

            Factory = new KernalFactory();

            DelayReleaseTool = new DelayReleaseEntity();

            ActionReflector = new KActionReflector();

            // The reflector's map is filled right after construction, so it is ready before any
            // later step uses it.
            ActionReflector.InitMap();

            SkillActionRoot = new KSkillActionRoot();

            KActionRoot.Create();

            CycleList = new System.Collections.Generic.List<KBaseAction>();

            DataPool = new KVDataPool(true);

            // Clear disposes both pipes passed in here, so the cache takes them over once SetUp
            // has run.
            AsyncEventPipe = aep;

            EventPipeToView = aep2;

            ActPriority = new E_KActPriority();

            PoolManager = new KPoolManager();

            TreeManager = new KTreeManager();

            BattleMessageManager = new KBattleMessageManager();

            // Built before the UDP step below, because SetUpUdpManager creates a heartbeat only
            // when KDriver is not null.
            KDriver = new KernalDriver(gameMode);

            EntityCmdCenter = new KEntityCmdCenter();

            CDTool = new KCDTool();

            mParabolaAnimPool = new XPool<KEntityParabolaAnim>();

            if (VMConfig.NetworkMode && NetworkOK)
            {
                SetUpUdpManager();
            }

            Random = new XRandom((uint)VMConfig.RandomSeed);

            // Starts with a null argument; SetPathFinder can replace it later.
            PathFinder = new KernalAStarPathFinder(null);

            SkillOrderGenerator = new KOrderGenerator();
        }

        public KActionReflector ActionReflector { get; private set; }

        /// <summary>
        /// Returns at once unless a full SetUp has run since the last Clear, so a second call does
        /// nothing. Disposable members are disposed and their fields set to null, and other
        /// references are dropped so the next SetUp can create them again.
        /// </summary>
        public void Clear()
        {
            if(!sInited)
            {
                return;
            }
            sInited = false;

            if (EntitiesManager != null)
            {
                EntitiesManager.Dispose();
                EntitiesManager = null;
            }

            if (CmdCache != null)
            {
                CmdCache.Dispose();
                CmdCache = null;
            }

            if(FrameDriver != null)
            {
                FrameDriver.Dispose();
                FrameDriver = null;
            }

            BattleNotifier = null;
            IDGenerator = null;
            CycleList = null;
            ActionReflector = null;
            // Both backing fields are filled lazily by their properties and may still be null
            // here. The next read of ExpConfigMap or CardUtil builds a new object.
            mExpConfigMap = mExpConfigMap.TryDispose();
            mCardUtil = mCardUtil.TryDispose();
            PoolManager = PoolManager.TryDispose();
            UpdateNetworkMgr = null;
            SkillFsmMgr = null;
            SkillOpMgr = null;
            ComponentMgr = null;
            KvCmdMgr = null;
            UmList = null;
            ActionRoot = null;
            HeroDataMsgPool = null;
            KRectInfoPool = null;
            KCircleInfoPool = null;
            KSideInfoPool = null;
            TriggerListPool = null;
            ContentListPool = null;
            // AsyncEventPipe goes through TryDispose, while EventPipeToView is disposed directly
            // and set to null; both come from the arguments to SetUp.
            if (AsyncEventPipe != null)
            {
                AsyncEventPipe = AsyncEventPipe.TryDispose();
            }
            if (EventPipeToView != null)
            {
                EventPipeToView.Dispose();
                EventPipeToView = null;
            }
            Phys = null;
            ActPriority = null;
            DataPool = null;
            FrameTimer = null;
            DriverTimer = null;
            if (KTimer != null)
            {
                KTimer = KTimer.TryDispose();
            }
            if(Scene != null)
            {
                Scene.Dispose();
                Scene = null;
            }
            if(TreeManager != null)
            {
                TreeManager = TreeManager.TryDispose();
            }
        }

        /// <summary>
        /// The mDisposed flag makes repeat calls do nothing, including the call from the finalizer.
        /// Teardown order: timer, driver, Clear, static reference, UDP, match network, sender
        /// reset.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            // Disposed and set to null here, before Clear, so the KTimer branch in Clear finds
            // null and is skipped.
            if (KTimer != null)
            {
                KTimer.Dispose();
                KTimer = null;
            }
            if(KDriver != null)
            {
                KDriver.TryDispose();
                KDriver = null;
            }

            // If SetUp never completed, or Clear already ran, this returns at once and leaves the
            // members as they are.
            Clear();

            CleanInstance();

            if (NetworkManagerUDP != null)
            {
                NetworkManagerUDP.Dispose();
            }

            // The match network is a separate singleton; it is disposed here only if it exists.
            if (NetworkManagerMatch.HasInstance())
            {
                NetworkManagerMatch.Instance.Dispose(false);
            }
            
            VMSender.Reset();
        }

        //create notifier
        public void CreateNotifier()
        {
            // SetUp calls this after Clear has set BattleNotifier to null, so each new battle gets
            // a fresh notifier; while one exists, it is kept.
            if (BattleNotifier == null)
            {
                BattleNotifier = new FastNotifier();
            }
        }

        public void SetActionRoot(KActionRoot root)
        {
            ActionRoot = root;
        }

        public KPoolManager PoolManager { get; private set; }

        public List<KBaseAction> CycleList { get; private set; }

        public void SetMapInfoV(MapInfoV mapInfo)
        {
            mMapInfoV = mapInfo;
        }
        public KBulletMoveHandlerMgr BulletMoveHandlerMgr { get; private set; }

        //Member variables
        private bool mNetWorkMode = false;

        public FastNotifier BattleNotifier;

        public KActionRoot ActionRoot;

        public KernalFactory Factory;

        public DelayReleaseEntity DelayReleaseTool;

        public MapInfoV mMapInfoV;

        public IDGenerator IDGenerator { get; private set; }

        public KOrderGenerator SkillOrderGenerator { get; private set; }

        public XPool<Queue<KBaseAction>> ActionQueuePool;
        public XPool<XFragmentList<KBaseAction>> ActionListPool;

        //command from other side

        public KernalCmdCache CmdCache;

        public KBattleConfigManager BattleConfigManager;

        public KEntityManager EntitiesManager;

        public XRandom Random;
        public void SetRandom(XRandom random)
        {
            Random = random;
        }

        private KExpConfigMap mExpConfigMap;
        /// <summary>
        /// Created on the first read. Clear disposes the backing field, so the first read after
        /// Clear builds a new one.
        /// </summary>
        public KExpConfigMap ExpConfigMap
        {
            get
            {
                if (mExpConfigMap == null)
                {
                    mExpConfigMap = new KExpConfigMap();
                }
                return mExpConfigMap;
            }
        }

        public KTreeManager TreeManager;

        public KBattleMessageManager BattleMessageManager;

        public KernalAStarPathFinder PathFinder;
        public void SetPathFinder(KernalAStarPathFinder finder)
        {
            PathFinder = finder;
        }

        private KCardUtil mCardUtil;
        public KCardUtil CardUtil
        {
            get
            {
                if (mCardUtil == null)
                {
                    mCardUtil = new KCardUtil();
                }

                return mCardUtil;
            }
        }

        private KStringSplitManager mSplitManager;
        /// <summary>
        /// Created on the first read and never reset by Clear or Dispose, so one instance lasts for
        /// the whole life of the object.
        /// </summary>
        public KStringSplitManager SplitManager
        {
            get
            {
                if (mSplitManager == null)
                {
                    mSplitManager = new KStringSplitManager();
                }

                return mSplitManager;
            }
        }


        private PathSubStrManager mPathSubStrManager;
        /// <summary>
        /// Same lazy pattern as SplitManager; Clear never resets it.
        /// </summary>
        public PathSubStrManager PathSubStrManager
        {
            get
            {
                if (mPathSubStrManager == null)
                {
                    mPathSubStrManager = new PathSubStrManager();
                }

                return mPathSubStrManager;
            }
        }
        //**************

        public E_KActPriority ActPriority;

        //*****************

        //special action
        private const string FIRE_RUN_EXT = "_Move";
        /// <summary>
        /// Builds the derived name once per input and returns the cached string after that; for
        /// example, "Fire" gives "Fire_Move". A null act throws from the dictionary.
        /// </summary>
        public string GetFireRunAction(string act)
        {
            if (mFireAct_To_FireActRun == null)
            {
                mFireAct_To_FireActRun = new Dictionary<string, string>();
            }
            if (!mFireAct_To_FireActRun.ContainsKey(act))
            {
                mFireAct_To_FireActRun.Add(act, act + FIRE_RUN_EXT);
            }
            return mFireAct_To_FireActRun[act];
        }
        private Dictionary<string, string> mFireAct_To_FireActRun;

        /// <summary>
        /// Appends "Idle" and caches the result per input; for example, "Run" gives "RunIdle".
        /// </summary>
        public string GetIdleAction(string act)
        {
            if (mIdle_To_Idle == null)
            {
                mIdle_To_Idle = new Dictionary<string, string>();
            }
            if (!mIdle_To_Idle.ContainsKey(act))
            {
                mIdle_To_Idle.Add(act, string.Format("{0}Idle", act));
            }
            return mIdle_To_Idle[act];
        }
        private Dictionary<string, string> mIdle_To_Idle;

        /// <summary>
        /// Appends "AtkIdle" and caches the result per input; for example, "Run" gives
        /// "RunAtkIdle".
        /// </summary>
        public string GetAtkIdleAction(string act)
        {
            if (mIdle_To_AtkIdle == null)
            {
                mIdle_To_AtkIdle = new Dictionary<string, string>();
            }
            if (!mIdle_To_AtkIdle.ContainsKey(act))
            {
                mIdle_To_AtkIdle.Add(act, string.Format("{0}AtkIdle", act));
            }
            return mIdle_To_AtkIdle[act];
        }
        private Dictionary<string, string> mIdle_To_AtkIdle;
        //*****************


        //from independent modules
        public KFrameDriver FrameDriver;

        public KernalTimer KTimer;

        public KernalFrameTimer FrameTimer;

        public KernalDriverTimer DriverTimer;

        public KPhys Phys;

        public XPool<KSideInfo> KSideInfoPool;

        public XPool<KRectInfo> KRectInfoPool;

        public XPool<KCircleInfo> KCircleInfoPool;

        public XPool<KPhys.TriggerList> TriggerListPool;

        public XPool<KPhys.ContentList> ContentListPool;

        public KVDataPool DataPool;

        // KernalUpdateManager
        public KernalUpdateManager UpdateNetworkMgr;

        public KernalUpdateManager SkillFsmMgr;

        public KernalUpdateManager SkillOpMgr;

        public KernalUpdateManager ComponentMgr;

        public KernalUpdateManager KvCmdMgr;

        public KernalUpdateManager[] UmList;

        public void SetFrameDriver(KFrameDriver driver)
        {
            FrameDriver = driver;
        }

        public AsyncEventPipe_Frame AsyncEventPipe;
        public void SetKTimer(KernalTimer kt)
        {
            KTimer = kt;
        }

        public void SetFrameTimer(KernalFrameTimer ft)
        {
            FrameTimer = ft;
        }

        public void SetDriverTimer(KernalDriverTimer dt)
        {
            DriverTimer = dt;
        }

        public void SetPhys(KPhys p)
        {
            Phys = p;
        }

        public AsyncEventPipe EventPipeToView;

        //CarInfoEntity
        public KernalEntity CarEntity;
        public KernalEntity BossEntity;

        public KBezierPathData KBezierData;

        public BornPosInfo BornPosData;

        public KernalDriver KDriver;

        public KGameScene Scene;
        public KReplayLogic ReplayScene;

        public void SetCarEntity(KernalEntity entity)
        {
            CarEntity = entity;
        }

        public void SetBossEntity(KernalEntity entity)
        {
            BossEntity = entity;
        }

        public void SetBezierPathData(KBezierPathData data)
        {
            KBezierData = data;
        }

        public void SetBornPosData(BornPosInfo bpi)
        {
            BornPosData = bpi;
        }

        public void SetScene(KGameScene scene)
        {
            Scene = scene;
        }
        public void SetScene(KReplayLogic scene)
        {
            ReplayScene = scene;
        }

        /// <summary>
        /// Built together with the object and never set to null by Clear, so these pools outlive
        /// Clear and the SetUp that follows it.
        /// </summary>
        public readonly XPool<DrogozAssailableBulletPair> AssailableBulletPairPool = new XPool<DrogozAssailableBulletPair>();
        public readonly XPool<DrogozAttackBulletPair> AttackBulletPairPool = new XPool<DrogozAttackBulletPair>();

        public KBuffLogic BuffLogic;
        public void SetBuffLogic(KBuffLogic buffLogic)
        {
            BuffLogic = buffLogic;
        }

        public KOccupyPoints OccupyPoints;
        public void SetOccupyPoints(KOccupyPoints occupyPoints)
        {
            OccupyPoints = occupyPoints;
        }

        public KEntityCmdCenter EntityCmdCenter;

        public NetworkManagerUDP NetworkManagerUDP;

        public KCDTool CDTool;

        public void ShutDownUdpManager()
        {
            if(NetworkManagerUDP != null)
            {
                NetworkManagerUDP.Dispose();
                NetworkManagerUDP = null;
            }
        }

        /// <summary>
        /// Does nothing if a UDP manager already exists. ShutDownUdpManager sets the field to null,
        /// which lets a later call build a new one.
        /// </summary>
        public void SetUpUdpManager()
        {
            if (NetworkManagerUDP == null)
            {
                NetworkManagerUDP = new NetworkManagerUDP();
                NetworkManagerUDP.SetUp();

                // The heartbeat depends on the driver; in SetUp, KDriver is always built before
                // this runs.
                if (KDriver != null)
                {
                    KDriver.CreateHeartBeat();
                }
            }
        }

        public KSkillActionRoot SkillActionRoot;
        public KContinuouslyHurtLogic.Pool KContinuouslyHurtLogicPool;
        public XPool<KEntityParabolaAnim> mParabolaAnimPool;

        public XPool<EventHeroHurtData> HeroDataMsgPool = new XPool<EventHeroHurtData>();
        public FastNotifier KernalNotifier;

        public XPool<FrameBuffer.Record> FrameBuffer_Record_Pool = new XPool<FrameBuffer.Record>();
        public List<StreamTool> FrameBuffer_Record_StreamPool = new List<StreamTool>();
        public XPool<FrameBuffer.RecordList> FrameBuffer_RecordList_Pool = new XPool<FrameBuffer.RecordList>();

        public List<KSkillCmdQueueComponent> SkillCmdQueueList = new List<KSkillCmdQueueComponent>();

        /// <summary>
        /// Assigned only by CreateInstance and set to null by CleanInstance.
        /// </summary>
        public static KernalCache Instance;

        /// <summary>
        /// True from a full SetUp until the next Clear; it controls both the early return in SetUp
        /// and the one in Clear.
        /// </summary>
        private bool sInited = false;
        private bool mDisposed = false;
        /// <summary>
        /// Caches the duration for each effect path; only paths found in the skill resource table
        /// are stored.
        /// </summary>
        private Dictionary<string, LFixed> mEffectPath2Time = new Dictionary<string, LFixed>();

        /// <summary>
        /// On a cache miss, a key is taken from the path with StringExt.SubStrAt on "/". When
        /// OpenHighLowRes is on and the key ends in "_h", the key is cut with BeforeAt("_h"). If
        /// the key is in the skill resource table, its during value is turned into LFixed and
        /// cached. Otherwise LFixed._01 is returned without caching, so each later miss repeats the
        /// lookup.
        /// </summary>
        public LFixed GetEffectTime(string effectPath)
        {
            LFixed t = LFixed._01;
            if (!mEffectPath2Time.TryGetValue(effectPath, out t))
            {
                // TryGetValue sets t to the default LFixed when the key is missing, so the
                // fallback value has to be assigned again here.
                t = LFixed._01;
                string key = StringExt.SubStrAt(effectPath, "/");
                if (GameConfig.OpenHighLowRes && key.EndsWith("_h"))
                {
                    key = key.BeforeAt("_h");
                }
                Dictionary<string, TBL.X_SkillResConfig.Data.Values> map = TBL.X_SkillResConfig.Data.map;
                if (map.ContainsKey(key))
                {
                    t = Fix.ToFix(map[key].during);
                    // Uses the original effectPath as the cache key, not the trimmed key, so the
                    // fast path works on the next call with the same path.
                    mEffectPath2Time.Add(effectPath, t);
                }
            }
            
            return t;
        }
    }
}
