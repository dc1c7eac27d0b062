/*
 * Builds the list of resources a battle scene needs from the hero, skill, buff, effect, game-mode
 * and preload tables. It then loads that list over several frames and keeps a pool of inactive
 * instances for each loaded path. Start turns the fight roster into parallel hero-id and team
 * lists and calls PreLoadRes. The Add helpers that PreLoadRes calls fill mLoadingQueue, the voice
 * queues, mLoadSummonList and the request counts in mCached. LoadResInQueue runs LoadResLogic in
 * an XCorountine, which loads each path, warms its pool, loads audio and preloads UI prefabs, and
 * can pre-render skill effects before it announces the scene is ready. Other code borrows and
 * returns instances through GetResFromPool, PutToPool and the indexer, and Dispose runs ClearCache
 * once to empty the pools and release every registered item.
 */
namespace DRALEBEX
{
    using proto;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using TBL;
    using UnityEngine;
    using X_AIParameter = TBL.X_AIParameter;
    using X_Audio = TBL.X_Audio;
    using X_AudioResConfig = TBL.X_AudioResConfig;
    using X_Buff = TBL.X_Buff;
    using X_CarmaAnimation = TBL.X_CarmaAnimation;
    using X_Effect = TBL.X_Effect;
    using X_EntityType = TBL.X_EntityType;
    using X_Hero = TBL.X_Hero;
    using X_HeroResExt = TBL.X_HeroResExt;
    using X_Power = TBL.X_Power;
    using X_PreloadRes = TBL.X_PreloadRes;
    using X_Skill = TBL.X_Skill;
    using X_SkillResConfig = TBL.X_SkillResConfig;
    using X_Skin = TBL.X_Skin;

    /// <summary>
    /// Scene component whose work starts in Start and continues in the coroutine that Start
    /// launches. It returns false for NeedUpdate and for HandlePipeMsg.
    /// </summary>
    public class VLoadResources : VGameSceneComponent
    {
        /// <summary>
        /// Set by the first Dispose call, so ClearCache runs only once per instance.
        /// </summary>
        private bool mDisposed;
        private VBattleConfigManager _BattleConfig;
        /// <summary>
        /// LoadResLogic passes these same literal paths, but it stores their pools under the keys
        /// hongquan, lanquan, RED_RECT_RES and BLUE_RECT_RES, not under the paths.
        /// </summary>
        public const string HongQuanPath = "Skill/EVIE/bingfengbao/Prefab/hongquan_h";
        public const string LanQuanPath = "Skill/EVIE/bingfengbao/Prefab/lanquan_h";
        public const string RectRedPath = "UI/Common/Prefab/Tx_prefab/yujing_red_ui";
        public const string RectBluePath = "UI/Common/Prefab/Tx_prefab/yujing_blue_ui";
        /// <summary>
        /// Static, so it is shared by every instance; once one scene has read the tables, later
        /// scenes skip LoadConfig's reads.
        /// </summary>
        private static bool ConfigLoadFinish = false;
        private XCorountine mCorountine;
        private const string CHARACTER_PREFIX = "Character/";
        /// <summary>
        /// Arguments are prefix, model folder, model name, quality string and skin id. For
        /// game_model Abc, quality string H and skin 3, the result is
        /// Character/Abc/Prefab/Abc_Game_H_V3.
        /// </summary>
        private const string CHARACTER_FMT = "{0}{1}/Prefab/{2}_Game_{3}_V{4}";
        private int iRenderCount;
        private Camera preloadingCamera;
        /// <summary>
        /// Skill effects chosen for pre-rendering are parked here; InitPreRenderCamera puts the
        /// camera 20 units behind this point on z, so the effects are in front of it.
        /// </summary>
        private Vector3 defaultPreRenderPos = new Vector3(-1000f, 1000f, 1000f);
        /// <summary>
        /// Share of the progress bar held back during the voice phase while pre-rendering is on.
        /// LoadResLogic sets it to 0.1 or 0 at the start of each run.
        /// </summary>
        private float preRenderReserveProgress = 0.1f;
        /// <summary>
        /// Paths that LoadResLogic loads in order. AddSkillResPath and AddCharacterResPath avoid
        /// duplicates, but AddHeroExtResByName, AddResByName, AddLifeBarResource and the game-mode
        /// arrays add paths without checking.
        /// </summary>
        private List<string> mLoadingQueue = new List<string>(0x100);
        /// <summary>
        /// Audio ids from X_Audio, kept as strings. LoadResLogic expands each one into the entries
        /// of mLoadActionVoiceQueueWithAudioResId.
        /// </summary>
        private List<string> mLoadActionVoiceQueueWithAudioId = new List<string>(0x100);
        /// <summary>
        /// Distinct X_Audio Path entries; the voice phase looks each one up in X_AudioResConfig by
        /// its integer value.
        /// </summary>
        private List<string> mLoadActionVoiceQueueWithAudioResId = new List<string>(0x100);
        /// <summary>
        /// Maps a summon model path to the total number of instances to pre-create; repeated
        /// summons add up, for example 2 + 1 gives 3.
        /// </summary>
        private Dictionary<string, int> mLoadSummonList = new Dictionary<string, int>();
        private ResManager mResManager = SimpleSingleton<ResManager>.Instance;
        private List<GameObject> mPreRenderEffectList = new List<GameObject>();
        /// <summary>
        /// Number of parked effects switched on for each pre-render pass.
        /// </summary>
        private int mMinRenderCount = 5;
        private List<string> mPreLoadingUI = new List<string>(5);
        private List<int> mPreloadHeroId = new List<int>();
        /// <summary>
        /// Scratch list shared by InitSomeRes and LoadResLogic. It holds instances taken from a
        /// pool until they are all put back, and is cleared afterwards.
        /// </summary>
        private List<GameObject> mListTmp = new List<GameObject>(20);
        /// <summary>
        /// Maps a path, or a fixed key such as Empty_Skill_Res, to the pool of inactive instances
        /// built from it. LoadResLogic fills it, and LoadFinishedHandler hands it to VMCache.
        /// </summary>
        private XDictionary<string, XPool<GameObject>> mPath2GameObject = new XDictionary<string, XPool<GameObject>>();
        /// <summary>
        /// Items passed to AutoDispose. ClearCache disposes each one once and then empties the
        /// list.
        /// </summary>
        private List<IDisposable> mAutoDisposeItems = new List<IDisposable>();
        /// <summary>
        /// Public, so other code can add items directly. ClearCache calls Release on each item and
        /// then clears the list.
        /// </summary>
        public List<IReleaseable> mManualReleaseItem = new List<IReleaseable>();
        private Dictionary<string, string> mResname2Respath = new Dictionary<string, string>();
        /// <summary>
        /// Request count per skill resource path, voice id or right-side UI path, filled by
        /// AddSkillResPath. LoadResLogic multiplies a path's configured reserve by this count.
        /// </summary>
        private Dictionary<string, int> mCached = new Dictionary<string, int>();
        /// <summary>
        /// Scratch buffers that AddSkillResPath clears and refills on every call, so their contents
        /// are valid only during that call.
        /// </summary>
        private List<string> mCachedResList = new List<string>();
        private List<string> mCachedVoiceList = new List<string>();

        /// <summary>
        /// Queues the buff's atr_effect resource, resolved for skin 1 and team 1. Nothing is queued
        /// if the buff id is unknown or the field is empty.
        /// </summary>
        private void AddBuffExtResById(int buffId)
        {
            Dictionary<int, X_Buff.Data.Values> map = X_Buff.Data.map;
            if (map.ContainsKey(buffId))
            {
                X_Buff.Data.Values values = map[buffId];
                if (StringExt.Filled(values.atr_effect))
                {
                    string resName = Scene.SkillResData.GetSkillResPath(values.atr_effect, 1, Scene.ViewQuality + 1, 1);
                    this.mLoadingQueue.Add(resName);
                }
            }
        }

        /// <summary>
        /// Queues a hero's model and skill resources with skin 1 and the given team. Unknown ids
        /// are ignored.
        /// </summary>
        private void AddCharacterResById(int id, int teamId = 1)
        {
            X_Hero.Data.Values values = null;
            if (X_Hero.Data.map.TryGetValue(id, out values))
            {
                this.AddCharacterResPath(values, 1, false, teamId);
            }
        }

        /// <summary>
        /// Queues the hero model path built from CHARACTER_FMT, then the resources of every active
        /// and passive skill in the record. Zero skill ids and ids missing from X_Skill are
        /// skipped.
        /// </summary>
        private void AddCharacterResPath(X_Hero.Data.Values record, uint skinId = 1, bool isSummon = false, int teamData = 1)
        {
            string game_model = record.game_model;
            string resPath = string.Empty;
            string name = game_model;
            resPath = string.Format(CHARACTER_FMT, new object[] { CHARACTER_PREFIX, name, game_model, GameConfig.GetHeroModelQualityStr(), skinId });
            // For a summon with a non-default skin, the path is loaded once to see whether that
            // skin exists. If the loader has no main asset, the last character is swapped for 1,
            // so _V3 becomes _V1 and the default skin is used.
            if (isSummon && (skinId != 1))
            {
                ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(resPath, false);
                if ((loader != null) && (loader.mMainAsset == null))
                {
                    resPath = resPath.Substring(0, resPath.Length - 1);
                    resPath = resPath + "1";
                }
            }
            // The model path is added only once, however many heroes share it; its skills still
            // pass through AddSkillResPath, which counts repeats.
            if (this.mLoadingQueue.IndexOf(resPath) == -1)
            {
                this.mLoadingQueue.Add(resPath);
            }
            int[] skills = record.skill;
            int[] passiveSkills = record.passivity_skill;
            int index = 0;
            int length = skills.Length;
            while (index < length)
            {
                int id = skills[index];
                if (id != 0)
                {
                    X_Skill.Data.Values values = null;
                    if (X_Skill.Data.map.TryGetValue(id, out values))
                    {
                        this.AddSkillResPath(values, skinId, teamData);
                    }
                }
                index++;
            }
            index = 0;
            length = passiveSkills.Length;
            while (index < length)
            {
                int passiveId = passiveSkills[index];
                if (passiveId != 0)
                {
                    X_Skill.Data.Values passiveValues = null;
                    if (X_Skill.Data.map.TryGetValue(passiveId, out passiveValues))
                    {
                        this.AddSkillResPath(passiveValues, skinId, teamData);
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Same path building and skill queueing as AddCharacterResPath, but the skin check always
        /// runs for a non-1 skin, and preCount is recorded in mLoadSummonList. With a preCount
        /// below 1 nothing is queued at all; both callers clamp it to at least 1.
        /// </summary>
        private void AddCharacterSummonResPath(X_Hero.Data.Values record, uint skinId, int preCount = 1, int teamData = 1)
        {
            if (preCount >= 1)
            {
                string game_model = record.game_model;
                string resPath = string.Empty;
                string name = game_model;
                resPath = string.Format(CHARACTER_FMT, new object[] { CHARACTER_PREFIX, name, game_model, GameConfig.GetHeroModelQualityStr(), skinId });
                if (skinId != 1)
                {
                    ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(resPath, false);
                    if ((loader != null) && (loader.mMainAsset == null))
                    {
                        resPath = resPath.Substring(0, resPath.Length - 1);
                        resPath = resPath + "1";
                    }
                }
                if (this.mLoadingQueue.IndexOf(resPath) == -1)
                {
                    this.mLoadingQueue.Add(resPath);
                }
                // Summons of the same model from different owners add up; a later summon of 1 on
                // top of 2 stores 3 for that path.
                if (this.mLoadSummonList.ContainsKey(resPath))
                {
                    this.mLoadSummonList[resPath] += preCount;
                }
                else
                {
                    this.mLoadSummonList.Add(resPath, preCount);
                }
                int[] skills = record.skill;
                int[] passiveSkills = record.passivity_skill;
                int index = 0;
                int length = skills.Length;
                while (index < length)
                {
                    int id = skills[index];
                    if (id != 0)
                    {
                        X_Skill.Data.Values values = null;
                        if (X_Skill.Data.map.TryGetValue(id, out values))
                        {
                            this.AddSkillResPath(values, skinId, teamData);
                        }
                    }
                    index++;
                }
                index = 0;
                length = passiveSkills.Length;
                while (index < length)
                {
                    int passiveId = passiveSkills[index];
                    if (passiveId != 0)
                    {
                        X_Skill.Data.Values passiveValues = null;
                        if (X_Skill.Data.map.TryGetValue(passiveId, out passiveValues))
                        {
                            this.AddSkillResPath(passiveValues, skinId, teamData);
                        }
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Walks the X_PreloadRes rows that have a path and sorts them by res_type. Type 0 is a
        /// resource path and type 1 is an audio id; any other type is ignored.
        /// </summary>
        private void AddCommonRes()
        {
            List<X_PreloadRes.Data.Values> list = X_PreloadRes.Data.list;
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    X_PreloadRes.Data.Values values = list[i];
                    string path = values.path;
                    if (StringExt.Filled(path))
                    {
                        switch (values.res_type)
                        {
                            case 0:
                                // Resolved for skin 1, team 1 and the current view quality, then
                                // passed through ReplaceToSteamStr before the duplicate check, so
                                // the check compares final paths.
                                string resPath = Scene.SkillResData.GetSkillResPath(path, 1, Scene.ViewQuality + 1, 1);
                                resPath = UIPanelPrefabPathConfig.ReplaceToSteamStr(resPath);
                                if (!this.mLoadingQueue.Contains(resPath))
                                {
                                    this.mLoadingQueue.Add(resPath);
                                }
                                break;

                            case 1:
                                // The path field is treated here as an audio id and expanded later
                                // by LoadResLogic.
                                if (!this.mLoadActionVoiceQueueWithAudioId.Contains(path))
                                {
                                    this.mLoadActionVoiceQueueWithAudioId.Add(path);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the resources tied to a game mode: a fixed path array from GameConfig, hero ids
        /// that go through AddHeroPreLoadExtRes, and some direct hero, buff or skill resources.
        /// Modes with no case add only the robot hero, and only when not in network mode.
        /// </summary>
        private void AddGameModelRes(int gameMode)
        {
            string[] array = null;
            List<int> list = new List<int>();
            switch (gameMode)
            {
                case 3:
                    array = GameConfig.EscortCarRes;
                    this.AddGameModeResById(11);
                    break;

                case 4:
                case 7:
                case 9:
                case 11:
                case 12:
                    array = GameConfig.OccupyCarRes;
                    this.AddGameModeResById(11);
                    break;

                case 5:
                    array = GameConfig.SingleTowerRes;
                    list.Add(300001);
                    list.Add(300002);
                    list.Add(200001);
                    break;

                case 6:
                case 8:
                    array = GameConfig.ThreeTowerRes;
                    list.Add(300003);
                    list.Add(300004);
                    list.Add(200001);
                    // Hero 300003 is also in the list above and is queued there for team 1; this
                    // call queues it again with team 2, so both team variants of its skill
                    // resources are requested.
                    this.AddCharacterResById(300003, 2);
                    this.AddHeroExtResByID(500001);
                    this.AddBuffExtResById(E_ConstantValue.GetIntValue(E_ConstantValue.DC_Bourn_StartBuffId));
                    break;

                case 10:
                    this.AddGameModeResById(500002);
                    break;

                case 14:
                    array = GameConfig.ThreeDestroyTowerRes;
                    list.Add(500003);
                    list.Add(500004);
                    list.Add(300005);
                    list.Add(300006);
                    list.Add(300007);
                    list.Add(300008);
                    list.Add(300009);
                    list.Add(300010);
                    // AddResByName queues each of these for team 1 and for team 2.
                    this.AddResByName("Skill/Turret_3_A1/Prefab/turret_3_a1_chixu");
                    this.AddResByName("Skill/Turret_3_A1/Prefab/turret_3_a1_xiaoshi");
                    break;
            }
            // Outside network mode, the robot hero for this mode is preloaded as well.
            if (!VMConfig.NetworkMode)
            {
                list.Add(GameConfig.GetRobotHeroID(gameMode));
            }
            this.AddHeroPreLoadExtRes(list);
            // The GameConfig paths are queued as they are, without skill-path resolution or a
            // duplicate check.
            if ((array != null) && (array.Length > 0))
            {
                int index = 0;
                int length = array.Length;
                while (index < length)
                {
                    string item = array[index];
                    this.mLoadingQueue.Add(item);
                    index++;
                }
            }
        }

        /// <summary>
        /// Queues a hero's model, skills and extra effects with skin 1 and team 1; unknown ids are
        /// ignored.
        /// </summary>
        private void AddGameModeResById(int id)
        {
            Dictionary<int, X_Hero.Data.Values> map = X_Hero.Data.map;
            if (map.ContainsKey(id))
            {
                this.AddCharacterResPath(map[id], 1, false, 1);
                this.AddHeroExtResByID(id);
            }
        }

        /// <summary>
        /// Returns the world y of the child named ground, or 0 when there is no such child.
        /// </summary>
        private float GetGroundHeight(GameObject collider)
        {
            float height = 0f;
            GameObject ground = ExtensionMethods.FindChildObj(collider, "ground");
            if (null != ground)
            {
                height = ground.transform.position.y;
            }
            return height;
        }

        /// <summary>
        /// Adds a flat 5000 by 0.1 by 5000 box collider at the given height under parent, centred
        /// on x = 0 and z = 0.
        /// </summary>
        private void AddGround(Transform parent, float height)
        {
            GameObject target = new GameObject("worldGround");
            target.transform.parent = parent;
            target.transform.position = new Vector3(0f, height, 0f);
            BoxCollider collider = target.AddComponent<BoxCollider>();
            collider.size = new Vector3(5000f, 0.1f, 5000f);
        }

        /// <summary>
        /// Queues the nine born, idle, dead, relive and invincible effect fields.
        /// AddHeroExtResByName drops any field that GetHeroExtResPath turns into an empty path.
        /// </summary>
        private void AddHeroExtRes(X_HeroResExt.Data.Values record, int skinID, int teamData)
        {
            this.AddHeroExtResByName(record.name, record.born_effect1, skinID, teamData);
            this.AddHeroExtResByName(record.name, record.born_effect2, skinID, teamData);
            this.AddHeroExtResByName(record.name, record.idle_effect1, skinID, teamData);
            this.AddHeroExtResByName(record.name, record.idle_effect2, skinID, teamData);
            this.AddHeroExtResByName(record.name, record.dead_effect1, skinID, teamData);
            this.AddHeroExtResByName(record.name, record.dead_effect2, skinID, teamData);
            this.AddHeroExtResByName(record.name, record.relive_effect1, skinID, teamData);
            this.AddHeroExtResByName(record.name, record.relive_effect2, skinID, teamData);
            this.AddHeroExtResByName(record.name, record.Invincible_effect1, skinID, teamData);
        }

        /// <summary>
        /// The hero's game_model is the key into X_HeroResExt. Ids without a hero row or an ext row
        /// are skipped, and skin 1 and team 1 are used.
        /// </summary>
        private void AddHeroExtResByID(int id)
        {
            Dictionary<int, X_Hero.Data.Values> map = X_Hero.Data.map;
            if (map.ContainsKey(id))
            {
                Dictionary<string, X_HeroResExt.Data.Values> extMap = X_HeroResExt.Data.map;
                string key = map[id].game_model;
                if (extMap.ContainsKey(key))
                {
                    this.AddHeroExtRes(extMap[key], 1, 1);
                }
            }
        }

        /// <summary>
        /// Nothing is queued when GetHeroExtResPath gives an empty path; otherwise the path is
        /// resolved for skin, quality and team and added without a duplicate check.
        /// </summary>
        private void AddHeroExtResByName(string name, string resName, int skinID, int teamData)
        {
            string heroExtResPath = GameConfig.GetHeroExtResPath(name, resName);
            if (StringExt.Filled(heroExtResPath))
            {
                heroExtResPath = Scene.SkillResData.GetSkillResPath(heroExtResPath, skinID, Scene.ViewQuality + 1, teamData);
                this.mLoadingQueue.Add(heroExtResPath);
            }
        }

        /// <summary>
        /// Variant of AddHeroPreLoadRes for mode-specific heroes: skin 1 and team 1 for everything,
        /// no player audio, and ids missing from X_Hero skipped without logging.
        /// </summary>
        private void AddHeroPreLoadExtRes(IList<int> heroList)
        {
            FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            Dictionary<int, X_Hero.Data.Values> map = X_Hero.Data.map;
            Dictionary<string, X_HeroResExt.Data.Values> extMap = X_HeroResExt.Data.map;
            int index = 0;
            int count = heroList.Count;
            while (index < count)
            {
                int id = heroList[index];
                int uid = index;
                if (map.ContainsKey(id))
                {
                    X_Hero.Data.Values record = map[id];
                    this.mPreloadHeroId.Add(id);
                    uint skinId = 1;
                    this.AddCharacterResPath(record, skinId, false, 1);
                    List<int> summonList = this.GetSummonList(record);
                    if (summonList.Count > 0)
                    {
                        int summonIndex = 0;
                        int i = 0;
                        int summonCount = summonList.Count;
                        while (i < summonCount)
                        {
                            int summonId = summonList[i];
                            this.mPreloadHeroId.Add(summonId);
                            int preCount = 1;
                            X_Hero.Data.Values owner = record;
                            // summonPreCount is read in step with the filtered summon list.
                            // Entries below 1 become 1, and summons past the end of the array get
                            // 1; for example, counts {3, 0} give 3 and 1.
                            if (owner.summonPreCount != null)
                            {
                                int[] summonPreCount = owner.summonPreCount;
                                if (summonPreCount.Length > summonIndex)
                                {
                                    preCount = summonPreCount[summonIndex];
                                    if (preCount < 1)
                                    {
                                        preCount = 1;
                                    }
                                }
                            }
                            // A summon id missing from X_Hero.Data.map makes this indexer throw
                            // KeyNotFoundException.
                            X_Hero.Data.Values summonRecord = map[summonId];
                            this.AddCharacterSummonResPath(summonRecord, skinId, preCount, 1);
                            summonIndex++;
                            i++;
                        }
                    }
                    if (extMap.ContainsKey(record.game_model))
                    {
                        this.AddHeroExtRes(extMap[record.game_model], 1, 1);
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Queues resources for each roster hero: model, skills, summons with their instance
        /// counts, extra effects and, for players, skin audio. heroList and teamData are read at
        /// the same index, so teamData must be at least as long as heroList.
        /// </summary>
        private void AddHeroPreLoadRes(IList<int> heroList, IList<int> teamData)
        {
            FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            Dictionary<int, X_Hero.Data.Values> map = X_Hero.Data.map;
            Dictionary<string, X_HeroResExt.Data.Values> extMap = X_HeroResExt.Data.map;
            int index = 0;
            int count = heroList.Count;
            while (index < count)
            {
                int id = heroList[index];
                int team = teamData[index];
                int uid = index;
                // An unknown hero id, such as the 0 that FindHeroID returns for an unmatched sid,
                // is logged and skipped; the next heroes are still processed.
                if (!map.ContainsKey(id))
                {
                    string logicErrorInfo = string.Format("hero {0} does not exist.NetworkMode = {1}", id, VMConfig.NetworkMode);
                    if (GameMarker.Instance != null)
                    {
                        GameMarker.Instance.AddLogicErrorInfo(logicErrorInfo);
                    }
                    Logger.LogServerError(logicErrorInfo);
                }
                else
                {
                    X_Hero.Data.Values record = map[id];
                    this.mPreloadHeroId.Add(id);
                    // The hero's position in heroList is passed to VMCache as its uid, so the skin
                    // and match info depend on that order.
                    uint heroSkinIdByUid = SimpleSingleton<VMCache>.Instance.GetHeroSkinIdByUid(uid);
                    MatchHeroInfo.Record matchHeroInfoByUid = SimpleSingleton<VMCache>.Instance.GetMatchHeroInfoByUid(uid);
                    if ((matchHeroInfoByUid != null) && matchHeroInfoByUid.IsPlayer)
                    {
                        // Only entries marked IsPlayer add the skin's dead, relive, idle, reload
                        // and ability audio ids to the voice queue.
                        this.AddPlayerAudioId(matchHeroInfoByUid.BattleInfo.skin_id);
                    }
                    // The skin id from VMCache picks the model variant, and team picks the team
                    // variant of the skill resources. Summons and extra effects below use the same
                    // skin and team.
                    this.AddCharacterResPath(record, heroSkinIdByUid, false, team);
                    List<int> summonList = this.GetSummonList(record);
                    if (summonList.Count > 0)
                    {
                        int summonIndex = 0;
                        int i = 0;
                        int summonCount = summonList.Count;
                        while (i < summonCount)
                        {
                            int summonId = summonList[i];
                            this.mPreloadHeroId.Add(summonId);
                            int preCount = 1;
                            X_Hero.Data.Values owner = record;
                            if (owner.summonPreCount != null)
                            {
                                int[] summonPreCount = owner.summonPreCount;
                                if (summonPreCount.Length > summonIndex)
                                {
                                    preCount = summonPreCount[summonIndex];
                                    if (preCount < 1)
                                    {
                                        preCount = 1;
                                    }
                                }
                            }
                            X_Hero.Data.Values summonRecord = map[summonId];
                            this.AddCharacterSummonResPath(summonRecord, heroSkinIdByUid, preCount, team);
                            summonIndex++;
                            i++;
                        }
                    }
                    if (extMap.ContainsKey(record.game_model))
                    {
                        this.AddHeroExtRes(extMap[record.game_model], (int) heroSkinIdByUid, team);
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Queues the res path of every effect id listed in each role's current_effect_ids. Nothing
        /// happens when the fight info or its role list is null, and unknown ids and empty paths
        /// are skipped.
        /// </summary>
        private void AddHeroUsedBattleEffect()
        {
            if ((SimpleSingleton<DataManager>.Instance.mFightListInfo != null) && (SimpleSingleton<DataManager>.Instance.mFightListInfo.mRoleInfo != null))
            {
                X_Effect.Data.Values values;
                List<PbFullGameRole> mRoleInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo.mRoleInfo;
                int index = 0;
                int count = mRoleInfo.Count;
                while (index < count)
                {
                    List<int> current_effect_ids = mRoleInfo[index].game_role.current_effect_ids;
                    int effectIndex = 0;
                    int effectCount = current_effect_ids.Count;
                    while (effectIndex < effectCount)
                    {
                        if (X_Effect.Data.map.TryGetValue(current_effect_ids[effectIndex], out values))
                        {
                            string res = values.res;
                            // Effect paths go into the queue unresolved, unlike skill paths, and
                            // are skipped if the queue already has them.
                            if (StringExt.Filled(res) && !this.mLoadingQueue.Contains(res))
                            {
                                this.mLoadingQueue.Add(res);
                            }
                        }
                        effectIndex++;
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Queues the five life-bar item prefabs; PreLoadRes clears the queue first, so they appear
        /// once per call.
        /// </summary>
        private void AddLifeBarResource()
        {
            this.mLoadingQueue.Add(UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_SELFBAR);
            this.mLoadingQueue.Add(UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_TEAMATEBAR);
            this.mLoadingQueue.Add(UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_ENEMYBAR);
            this.mLoadingQueue.Add(UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_BOMBNOTE);
            this.mLoadingQueue.Add(UIPanelPrefabPathConfig.UI_LIFEBAT_ITEM_CHATNOTE);
        }

        /// <summary>
        /// Public entry for extra panel prefabs. The loading loop reads the queue count on every
        /// pass, so paths added before it finishes are still loaded.
        /// </summary>
        public void AddPreLoadPanelRes(string path)
        {
            if (!this.mLoadingQueue.Contains(path))
            {
                this.mLoadingQueue.Add(path);
            }
        }

        /// <summary>
        /// Fills mPreLoadingUI with the common battle panels plus one panel for the current game
        /// mode. Modes with no case add nothing extra, and modes 5, 6 and 8 share the three-tower
        /// view.
        /// </summary>
        private void AddPreLoadUIPrefabs()
        {
            this.mPreLoadingUI.Add(UIPanelPrefabPathConfig.UI_PANEL_BATTLE_SCENE_TOP);
            this.mPreLoadingUI.Add(UIPanelPrefabPathConfig.UI_TALENT_ICON);
            this.mPreLoadingUI.Add(UIPanelPrefabPathConfig.BUFF_ICON_PATH);
            this.mPreLoadingUI.Add(UIPanelPrefabPathConfig.PANEL_REBORN_VIEW);
            this.mPreLoadingUI.Add(UIPanelPrefabPathConfig.UI_BATTLE_ICON);
            this.mPreLoadingUI.Add(UIPanelPrefabPathConfig.UI_PANEL_SKILL_BTNS);
            this.mPreLoadingUI.Add(UIPanelPrefabPathConfig.MINI_MAP_PANEl_PATH);
            this.mPreLoadingUI.Add(UIPanelPrefabPathConfig.PANEL_GAME_BATTLE);
            string panelName = string.Empty;
            switch (Scene.mCurGameMode)
            {
                case 2:
                    panelName = UIPanelPrefabPathConfig.FIGHT_MODE_VIEW;
                    break;

                case 3:
                    panelName = UIPanelPrefabPathConfig.CAR_MODE_VIEW;
                    break;

                case 4:
                case 7:
                case 9:
                case 11:
                case 12:
                    panelName = UIPanelPrefabPathConfig.OCCUPY_MODE_VIEW;
                    break;

                case 6:
                case 8:
                    panelName = UIPanelPrefabPathConfig.THREE_TOWER_MODE_VIEW;
                    break;

                case 5:
                    panelName = UIPanelPrefabPathConfig.THREE_TOWER_MODE_VIEW;
                    break;

                case 10:
                    panelName = UIPanelPrefabPathConfig.GEM_STONE_MODE_VIEW;
                    break;

                case 13:
                    panelName = UIPanelPrefabPathConfig.KING_MODE_VIEW;
                    break;

                case 14:
                    panelName = UIPanelPrefabPathConfig.DESTROY_TOWER_MODE_VIEW;
                    break;

                default:
                    break;
            }
            if (panelName != string.Empty)
            {
                this.mPreLoadingUI.Add(panelName);
            }
        }

        /// <summary>
        /// Queues each non-zero audio id of the skin's dead, relive, idle, reload and ability
        /// fields. Unknown skin ids add nothing.
        /// </summary>
        public void AddPlayerAudioId(uint skinid)
        {
            X_Skin.Data.Values values;
            if (X_Skin.Data.map.TryGetValue((int)skinid, out values))
            {
                if (values.dead_audio != 0)
                {
                    this.AddPreAudioQueue(values.dead_audio);
                }
                if (values.relive_audio != 0)
                {
                    this.AddPreAudioQueue(values.relive_audio);
                }
                if (values.idle_audio != 0)
                {
                    this.AddPreAudioQueue(values.idle_audio);
                }
                if (values.reload_audio != 0)
                {
                    this.AddPreAudioQueue(values.reload_audio);
                }
                if (values.ability_audio != 0)
                {
                    this.AddPreAudioQueue(values.ability_audio);
                }
            }
        }

        /// <summary>
        /// The id is stored as its decimal string and added only once.
        /// </summary>
        public void AddPreAudioQueue(int audioId)
        {
            string item = audioId.ToString();
            if (!this.mLoadActionVoiceQueueWithAudioId.Contains(item))
            {
                this.mLoadActionVoiceQueueWithAudioId.Add(item);
            }
        }

        /// <summary>
        /// Queues the resolved path for team 1 and for team 2, both with skin 1, without a
        /// duplicate check.
        /// </summary>
        private void AddResByName(string res)
        {
            string skillResPath = Scene.SkillResData.GetSkillResPath(res, 1, Scene.ViewQuality + 1, 1);
            this.mLoadingQueue.Add(skillResPath);
            skillResPath = Scene.SkillResData.GetSkillResPath(res, 1, Scene.ViewQuality + 1, 2);
            this.mLoadingQueue.Add(skillResPath);
        }

        /// <summary>
        /// Asks the battle config for the skill's resource and voice lists, after loading the skill
        /// sequence, then queues each new entry and counts repeats in mCached. For example, a path
        /// requested by three skills is queued once and has a count of 3. The skill's
        /// right_side_ui_path goes through the same counting after ReplaceToSteamStr.
        /// </summary>
        private void AddSkillResPath(X_Skill.Data.Values record, uint skinID, int teamData)
        {
            VBattleConfigManager battleConfig = this.BattleConfig;
            // The scratch lists must be emptied before GetSkillRespath, which receives them as the
            // lists to fill.
            this.mCachedResList.Clear();
            this.mCachedVoiceList.Clear();
            battleConfig.LoadSkillSequence(record.id);
            battleConfig.GetSkillRespath(record.id, this.mCachedResList, this.mCachedVoiceList);
            int index = 0;
            int count = this.mCachedResList.Count;
            while (index < count)
            {
                string resPath = this.mCachedResList[index];
                if (StringExt.Filled(resPath))
                {
                    string skillResPath = Scene.SkillResData.GetSkillResPath(resPath, (int) skinID, Scene.ViewQuality + 1, teamData);
                    // The resolved path, including skin, quality and team, is the key. The same
                    // asset for two teams therefore counts and loads separately.
                    if (!this.mCached.ContainsKey(skillResPath))
                    {
                        this.mCached.Add(skillResPath, 1);
                        this.mLoadingQueue.Add(skillResPath);
                    }
                    else
                    {
                        this.mCached[skillResPath] = this.mCached[skillResPath] + 1;
                    }
                }
                index++;
            }
            index = 0;
            count = this.mCachedVoiceList.Count;
            while (index < count)
            {
                string voice = this.mCachedVoiceList[index];
                if (StringExt.Filled(voice))
                {
                    // Voices share mCached with resource paths; a new voice is added to the
                    // audio-id queue, and a repeat only raises its count.
                    if (!this.mCached.ContainsKey(voice))
                    {
                        this.mCached.Add(voice, 1);
                        this.mLoadActionVoiceQueueWithAudioId.Add(voice);
                    }
                    else
                    {
                        this.mCached[voice] = this.mCached[voice] + 1;
                    }
                }
                index++;
            }
            string right_side_ui_path = record.right_side_ui_path;
            if (StringExt.Filled(right_side_ui_path))
            {
                right_side_ui_path = UIPanelPrefabPathConfig.ReplaceToSteamStr(right_side_ui_path);
                if (!this.mCached.ContainsKey(right_side_ui_path))
                {
                    this.mCached.Add(right_side_ui_path, 1);
                    this.mLoadingQueue.Add(right_side_ui_path);
                }
                else
                {
                    this.mCached[right_side_ui_path]++;
                }
            }
        }

        /// <summary>
        /// Registers an item to be disposed at the next ClearCache.
        /// </summary>
        public void AutoDispose(IDisposable item)
        {
            this.mAutoDisposeItems.Add(item);
        }

        /// <summary>
        /// Fills L with hero ids and teamData with team codes, in roster order. The local player's
        /// sid gets 3, another sid on the local player's team gets 1, and every other sid gets 2. L
        /// is cleared first, but teamData is only appended to.
        /// </summary>
        private void CalculateHeroIDList(List<int> L, List<int> teamData, FightListInfo fi)
        {
            L.Clear();
            List<PbFullGameRole> roleInfo = fi.mRoleInfo;
            int index = 0;
            int count = roleInfo.Count;
            while (index < count)
            {
                PbFullGameRole role = roleInfo[index];
                uint sid = role.match_role.sid;
                // A sid found in neither team list gives hero id 0.
                L.Add((int) this.FindHeroID(role.match_role.sid, fi));
                int team;
                if (fi.IsMySelf((int) sid))
                {
                    team = 3;
                }
                else if (fi.IsMyTeamBySid((int) sid))
                {
                    team = 1;
                }
                else
                {
                    team = 2;
                }
                teamData.Add(team);
                index++;
            }
        }

        /// <summary>
        /// Tears down in this order: pool contents, request counts, PoolManager's cache,
        /// auto-dispose items, manual-release items, then the loading coroutine. The CLEANUP_RES
        /// listeners are notified last and removed.
        /// </summary>
        public void ClearCache()
        {
            XList<KeyValuePair<string, XPool<GameObject>>> list = this.mPath2GameObject.GetList();
            int index = 0;
            int count = list.Count;
            while (index < count)
            {
                KeyValuePair<string, XPool<GameObject>> pair = list[index];
                XPool<GameObject> value = pair.Value;
                value.Clear();
                index++;
            }
            this.mCached.Clear();
            PoolManager.sInstance.CleanCached();
            if (this.mAutoDisposeItems.Count > 0)
            {
                int disposeIndex = 0;
                int disposeCount = this.mAutoDisposeItems.Count;
                while (disposeIndex < disposeCount)
                {
                    IDisposable item = this.mAutoDisposeItems[disposeIndex];
                    item.Dispose();
                    disposeIndex++;
                }
                this.mAutoDisposeItems.Clear();
            }
            int releaseIndex = 0;
            int releaseCount = this.mManualReleaseItem.Count;
            while (releaseIndex < releaseCount)
            {
                IReleaseable releaseable = this.mManualReleaseItem[releaseIndex];
                releaseable.Release();
                releaseIndex++;
            }
            this.mManualReleaseItem.Clear();
            // The value TryDispose returns replaces the field. When the coroutine is disposed,
            // OnLoadedFinished runs through the handler set in LoadResInQueue.
            this.mCorountine = this.mCorountine.TryDispose<XCorountine>();
            if (NewGuideTopView.IsInited)
            {
                NewGuideTopView.Instance.Dispose();
            }
            E_GameEvent.sNotifier.DispatchAndRemove("CLEANUP_RES", null);
        }

        /// <summary>
        /// Destroys the camera's GameObject immediately and clears the field; InitPreRenderCamera
        /// must have run first.
        /// </summary>
        private void DestroyCamera()
        {
            UnityEngine.Object.DestroyImmediate(this.preloadingCamera.gameObject);
            this.preloadingCamera = null;
        }

        /// <summary>
        /// Sends the progress value as the SCENE_RES_PROGRESS event.
        /// </summary>
        private void DisplayProgress(float progress)
        {
            E_GameEvent.sNotifier.DispatchCmdFloat("SCENE_RES_PROGRESS", progress);
        }

        /// <summary>
        /// Renders the pre-render camera once, while the current batch of parked effects is active.
        /// Any exception is caught and the loading continues.
        /// </summary>
        private void DoPreRendering()
        {
            try
            {
                if (this.preloadingCamera != null)
                {
                    this.preloadingCamera.Render();
                }
            }
            catch (Exception exception)
            {
                string str = "DoPreRendering:" + exception.ToString();
            }
        }

        /// <summary>
        /// Searches the local team, then the other team, for the sid and returns that role's
        /// hero_id, or 0 if neither team has it.
        /// </summary>
        private uint FindHeroID(uint sid, FightListInfo fi)
        {
            List<FightListInfo.HeroInfoRecord> mMyTeamInfo = fi.mMyTeamInfo;
            int index = 0;
            int count = mMyTeamInfo.Count;
            while (index < count)
            {
                FightListInfo.HeroInfoRecord record = mMyTeamInfo[index];
                if (record.mBattleGameoRole.sid == sid)
                {
                    return record.mBattleGameoRole.hero_id;
                }
                index++;
            }
            List<FightListInfo.HeroInfoRecord> mOtherTeamInfo = fi.mOtherTeamInfo;
            int otherIndex = 0;
            int otherCount = mOtherTeamInfo.Count;
            while (otherIndex < otherCount)
            {
                FightListInfo.HeroInfoRecord otherRecord = mOtherTeamInfo[otherIndex];
                if (otherRecord.mBattleGameoRole.sid == sid)
                {
                    return otherRecord.mBattleGameoRole.hero_id;
                }
                otherIndex++;
            }
            return 0;
        }

        /// <summary>
        /// Returns the record's summon ids greater than 0, in table order. The returned list is new
        /// on each call.
        /// </summary>
        private List<int> GetSummonList(X_Hero.Data.Values val)
        {
            List<int> list = new List<int>();
            int[] summon = val.summon;
            int index = 0;
            int length = summon.Length;
            while (index < length)
            {
                int item = summon[index];
                if (item > 0)
                {
                    list.Add(item);
                }
                index++;
            }
            return list;
        }

        /// <summary>
        /// Returns an instance from the path's pool, or null when the path has no pool or the pool
        /// gives nothing.
        /// </summary>
        public GameObject GetResFromPool(string resPath, int skinID = 0)
        {
            GameObject res = null;
            XPool<GameObject> p = null;
            if (this.mPath2GameObject.TryGetValue(resPath, out p))
            {
                res = p.Get();
                if (res != null)
                {
                    // Renaming the instance to its path lets PutToPool find the right pool from
                    // go.name later.
                    res.name = resPath;
                }
            }
            return res;
        }

        /// <summary>
        /// Builds a temporary camera that renders only the Effect layer, with a transparent solid
        /// clear, forward rendering and no HDR, depth texture or occlusion culling. LoadResLogic
        /// uses it to draw parked skill effects once, and DestroyCamera removes it.
        /// </summary>
        private void InitPreRenderCamera()
        {
            this.iRenderCount = 0;
            GameObject cameraObject = new GameObject {
                name = "TestCamera"
            };
            Vector3 offset = Vector3.zero;
            offset.y = 1f;
            offset.z = -5f;
            // With default rotation the camera faces +z, so from (-1000, 1000, 980) it looks at
            // defaultPreRenderPos, 20 units ahead.
            cameraObject.transform.position = new Vector3(this.defaultPreRenderPos.x, this.defaultPreRenderPos.y, this.defaultPreRenderPos.z - 20f);
            this.preloadingCamera = cameraObject.AddComponent<Camera>();
            this.preloadingCamera.enabled = true;
            this.preloadingCamera.rect = new Rect(0f, 0f, 1f, 1f);
            this.preloadingCamera.renderingPath = RenderingPath.Forward;
            this.preloadingCamera.depthTextureMode = DepthTextureMode.None;
            this.preloadingCamera.allowHDR = false;
            this.preloadingCamera.useOcclusionCulling = false;
            this.preloadingCamera.backgroundColor = Color.clear;
            this.preloadingCamera.clearFlags = CameraClearFlags.SolidColor;
            // A depth of -20 orders this camera before cameras with a higher depth value.
            this.preloadingCamera.depth = -20f;
            this.preloadingCamera.cullingMask = 1 << LayerMask.NameToLayer("Effect");
        }

        /// <summary>
        /// Warms a pool with InitCount instances. All of them are taken before any is put back, so
        /// the first loop cannot get the same object twice, and each one is deactivated when
        /// returned.
        /// </summary>
        private void InitSomeRes(XPool<GameObject> pool, int InitCount)
        {
            this.mListTmp.Clear();
            int index = 0;
            while (index < InitCount)
            {
                GameObject item = pool.Get();
                this.mListTmp.Add(item);
                index++;
            }
            int putIndex = 0;
            int count = this.mListTmp.Count;
            while (putIndex < count)
            {
                GameObject target = this.mListTmp[putIndex];
                target.SetActive(false);
                pool.Put(target);
                putIndex++;
            }
            this.mListTmp.Clear();
        }

        /// <summary>
        /// Loads the path, retains the loader for this component, and returns a pool that
        /// instantiates inactive copies through Creator.
        /// </summary>
        private void Load(string path, out ResLoader loader, out XPool<GameObject> pool)
        {
            loader = this.mResManager.Load(path, false);
            loader.Retain(this);
            Creator target = new Creator(loader.mMainAsset);
            pool = new XPool<GameObject>(new Func<GameObject>(target.Create));
        }

        /// <summary>
        /// Loads every X_AudioResConfig clip listed under a numeric X_Audio id. Non-numeric ids,
        /// unknown ids and non-numeric Path entries are skipped.
        /// </summary>
        public void LoadSkillResAudio(string audioid)
        {
            Dictionary<int, X_Audio.Data.Values> map = X_Audio.Data.map;
            X_Audio.Data.Values values = null;
            int key = 0;
            if (int.TryParse(audioid, out key) && map.TryGetValue(key, out values))
            {
                int pathCount = values.Audio_Count;
                for (int i = 0; i < pathCount; i++)
                {
                    if (int.TryParse(values.Path[i], out key))
                    {
                        X_AudioResConfig.Data.Values audioResConfig;
                        if (X_AudioResConfig.Data.map.TryGetValue(key, out audioResConfig))
                        {
                            string path = audioResConfig.audio;
                            this.mResManager.Load(path, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads six tables synchronously, the first time any instance calls this.
        /// </summary>
        private void LoadConfig()
        {
            if (!ConfigLoadFinish)
            {
                // The flag is set before the reads, so if a read throws, later calls do not try
                // again.
                ConfigLoadFinish = true;
                X_SkillResConfig.Loader skillResLoader = new X_SkillResConfig.Loader();
                TableManager.Instance.ReadTable_Sync<X_SkillResConfig.Loader>(skillResLoader);
                X_Buff.Loader buffLoader = new X_Buff.Loader();
                TableManager.Instance.ReadTable_Sync<X_Buff.Loader>(buffLoader);
                X_EntityType.Loader entityTypeLoader = new X_EntityType.Loader();
                TableManager.Instance.ReadTable_Sync<X_EntityType.Loader>(entityTypeLoader);
                X_Power.Loader powerLoader = new X_Power.Loader();
                TableManager.Instance.ReadTable_Sync<X_Power.Loader>(powerLoader);
                X_CarmaAnimation.Loader cameraAnimationLoader = new X_CarmaAnimation.Loader();
                TableManager.Instance.ReadTable_Sync<X_CarmaAnimation.Loader>(cameraAnimationLoader);
                X_AIParameter.Loader aiParameterLoader = new X_AIParameter.Loader();
                TableManager.Instance.ReadTable_Sync<X_AIParameter.Loader>(aiParameterLoader);
            }
        }

        /// <summary>
        /// Hands the path-to-pool map to VMCache, then announces SCENE_RES_READY and sends pipe
        /// message 1.
        /// </summary>
        private void LoadFinishedHandler()
        {
            SimpleSingleton<VMCache>.Instance.SetResname2ObjPool(this.mPath2GameObject);
            E_GameEvent.sNotifier.DispatchCmd("SCENE_RES_READY", null);
            Scene.Pipe.SendMsg(1);
        }

        /// <summary>
        /// Pool whose factory clones the asset, adds FloorHight with SetRotation true and
        /// deactivates the clone. LoadHongLanRect is the same except that SetRotation is false.
        /// </summary>
        private void LoadHongLanQuan(string path, out ResLoader loader, out XPool<GameObject> pool)
        {
            loader = this.mResManager.Load(path, false);
            loader.Retain(this);
            Creator target = new Creator(loader.mMainAsset);
            GameObject OriginRes = loader.mMainAsset as GameObject;
            pool = new XPool<GameObject>(delegate {
                GameObject instance = UnityEngine.Object.Instantiate<GameObject>(OriginRes);
                FloorHight floorHeight = instance.AddComponent<FloorHight>();
                floorHeight.SetRotation = true;
                instance.SetActive(false);
                return instance;
            });
        }

        private void LoadHongLanRect(string path, out ResLoader loader, out XPool<GameObject> pool)
        {
            loader = this.mResManager.Load(path, false);
            loader.Retain(this);
            Creator target = new Creator(loader.mMainAsset);
            GameObject OriginRes = loader.mMainAsset as GameObject;
            pool = new XPool<GameObject>(delegate {
                GameObject instance = UnityEngine.Object.Instantiate<GameObject>(OriginRes);
                FloorHight floorHeight = instance.AddComponent<FloorHight>();
                floorHeight.SetRotation = false;
                instance.SetActive(false);
                return instance;
            });
        }

        /// <summary>
        /// Coroutine that drains the loading queues one step per yield. Each yielded bool reports
        /// whether the last resource step succeeded; a failed resource is still counted and the
        /// loop moves on, because CurrentResLoaded is incremented before the load. Progress
        /// runs from 0 to 1, but while pre-rendering is on, the voice phase reports its share minus
        /// preRenderReserveProgress, and the last jump to 1 happens only after pre-rendering ends.
        /// </summary>
        private IEnumerator<bool> LoadResLogic()
        {
            bool isSkillResName = false;
            // The pools and pre-render list are rebuilt from scratch each run; the queues filled
            // by PreLoadRes are kept.
            this.mPath2GameObject.Clear();
            this.mPreRenderEffectList.Clear();
            Dictionary<string, X_SkillResConfig.Data.Values> resConfigMap = X_SkillResConfig.Data.map;
            if (VMConfig.bOpenPreRender)
            {
                this.preRenderReserveProgress = 0.1f;
            }
            else
            {
                this.preRenderReserveProgress = 0f;
            }
            Dictionary<int, X_Audio.Data.Values> audioMap = X_Audio.Data.map;
            X_Audio.Data.Values audioValue = null;
            // Expands each numeric audio id in the queue into its distinct Path entries.
            // Non-numeric ids and ids missing from X_Audio add nothing.
            int voiceIndex = 0;
            int voiceCount = this.mLoadActionVoiceQueueWithAudioId.Count;
            while (voiceIndex < voiceCount)
            {
                int audioKey;
                if (int.TryParse(this.mLoadActionVoiceQueueWithAudioId[voiceIndex], out audioKey) && audioMap.TryGetValue(audioKey, out audioValue))
                {
                    int pathIndex = 0;
                    int pathCount = audioValue.Audio_Count;
                    while (pathIndex < pathCount)
                    {
                        if (!this.mLoadActionVoiceQueueWithAudioResId.Contains(audioValue.Path[pathIndex]))
                        {
                            this.mLoadActionVoiceQueueWithAudioResId.Add(audioValue.Path[pathIndex]);
                        }
                        pathIndex++;
                    }
                }
                voiceIndex++;
            }
            // Fixed once here as the total of both phases. For example, 90 paths and 10 voice
            // entries give 100, so 45 loaded paths show 0.45.
            int allCount = this.mLoadingQueue.Count + this.mLoadActionVoiceQueueWithAudioResId.Count;
            // The queue count is read again on every pass, so paths appended while the coroutine
            // runs are still loaded, though allCount does not include them.
            while (this.CurrentResLoaded < this.mLoadingQueue.Count)
            {
                bool errorOccured = false;
                string path = this.mLoadingQueue[this.CurrentResLoaded];
                // Counted before the load, so progress moves forward and the loop goes on to the
                // next path even if loading it or creating its instances below throws.
                this.CurrentResLoaded++;
                try
                {
                    int times = 1;
                    // Paths that never went through AddSkillResPath have no count and are treated
                    // as requested once.
                    if (!this.mCached.TryGetValue(path, out times))
                    {
                        times = 1;
                    }
                    // Backslashes become slashes; the pool is stored under this normalised path,
                    // so lookups must use forward slashes.
                    path = path.Replace('\\', '/');
                    string resKey = StringExt.SubStrAt(path, "/");
                    resKey = StringExt.BeforeAt(resKey, ".");
                    X_SkillResConfig.Data.Values resConfig = null;
                    int reserve = 1;
                    string resFullPath = path;
                    // For Skill/ paths, a trailing _h or _l is cut from the config key so that
                    // both variants can share one X_SkillResConfig row.
                    isSkillResName = resFullPath.StartsWith("Skill/");
                    if (isSkillResName)
                    {
                        if (resKey.EndsWith("_h"))
                        {
                            resKey = StringExt.BeforeAt(resKey, "_h");
                        }
                        else if (resKey.EndsWith("_l"))
                        {
                            resKey = StringExt.BeforeAt(resKey, "_l");
                        }
                    }
                    // The config row sets the base reserve count and can name an audio id, whose
                    // clips are loaded right away.
                    if (resConfigMap.TryGetValue(resKey, out resConfig))
                    {
                        reserve = resConfig.reserve;
                        if (StringExt.Filled(resConfig.audio))
                        {
                            this.LoadSkillResAudio(resConfig.audio);
                        }
                    }
                    ResLoader loader = this.mResManager.Load(resFullPath, false);
                    // The loader is retained for this component; ClearCache does not release these
                    // loaders.
                    loader.DisposeFalse();
                    loader.Retain(this);
                    float progress = ((float) this.CurrentResLoaded) / ((float) allCount);
                    this.DisplayProgress(progress);
                    Creator target = new Creator(loader.mMainAsset) {
                        mPath = path
                    };
                    // The pool is built and stored even when the asset failed to load. Its factory
                    // then hits Instantiate(null), which Creator.Create catches, so it returns
                    // null.
                    XPool<GameObject> pool = new XPool<GameObject>(new Func<GameObject>(target.Create));
                    if (loader.mMainAsset != null)
                    {
                        // A summon path's reserve is its accumulated count from mLoadSummonList,
                        // and that count is added to the UI manager's summon total. Other paths
                        // use config reserve times request count, for example 2 times 3 gives 6
                        // instances.
                        if (this.mLoadSummonList.ContainsKey(path))
                        {
                            reserve = this.mLoadSummonList[path];
                            Uimanager.Ins.iCountOfSummon += reserve;
                        }
                        else
                        {
                            reserve *= times;
                        }
                        int index = 0;
                        while (index < reserve)
                        {
                            GameObject item = pool.Get();
                            // Null instances from a failed Instantiate are skipped, so they are
                            // never put into the pool.
                            if (null != item)
                            {
                                // Only the first instance of each Skill/ path is parked at
                                // defaultPreRenderPos for pre-rendering, and only while
                                // pre-rendering is on.
                                if (isSkillResName && VMConfig.bOpenPreRender && (index == 0))
                                {
                                    item.SetActive(false);
                                    item.transform.position = this.defaultPreRenderPos;
                                    this.mPreRenderEffectList.Add(item);
                                }
                                else
                                {
                                    item.SetActive(false);
                                }
                                this.mListTmp.Add(item);
                            }
                            index++;
                        }
                        // The put-back count is the number of instances actually collected, which
                        // can be lower than reserve.
                        reserve = this.mListTmp.Count;
                        index = 0;
                        while (index < reserve)
                        {
                            pool.Put(this.mListTmp[index]);
                            index++;
                        }
                        this.mListTmp.Clear();
                    }
                    this.mPath2GameObject.Add(path, pool);
                }
                catch (Exception)
                {
                    errorOccured = true;
                }
                if (!errorOccured)
                {
                    yield return true;
                }
                else
                {
                    yield return false;
                }
            }
            // Voice entries load without yielding, so the whole voice phase finishes in one
            // coroutine step.
            while (this.CurrentVoiceLoaded < this.mLoadActionVoiceQueueWithAudioResId.Count)
            {
                string audioResId = this.mLoadActionVoiceQueueWithAudioResId[this.CurrentVoiceLoaded];
                this.CurrentVoiceLoaded++;
                X_AudioResConfig.Data.Values auConfig = null;
                // int.Parse sits outside any try block, so a non-numeric entry throws a
                // FormatException here.
                if (X_AudioResConfig.Data.map.TryGetValue(int.Parse(audioResId), out auConfig))
                {
                    string resName = auConfig.audio;
                    this.mResManager.Load(resName, false);
                }
                // At the last voice entry the share reaches 1, so the bar shows 1 minus the
                // reserve, for example 0.9 with pre-rendering on.
                float voiceProgress = Mathf.Clamp01((((float) this.CurrentResLoaded) + ((float) this.CurrentVoiceLoaded)) / allCount) - this.preRenderReserveProgress;
                this.DisplayProgress(voiceProgress);
            }
            // Fixed pools, each warmed with 8 instances: plain empty objects under
            // Empty_Skill_Res, and four prefab pools under short keys. Any exception here is
            // swallowed, and pools added before it stay in the map.
            try
            {
                ResLoader loader;
                XPool<GameObject> pool2;
                int initNum = 8;
                pool2 = new XPool<GameObject>(() => new GameObject("Empty_Skill_Res"));
                this.InitSomeRes(pool2, initNum);
                this.mPath2GameObject.Add("Empty_Skill_Res", pool2);
                this.LoadHongLanQuan("Skill/EVIE/bingfengbao/Prefab/hongquan_h", out loader, out pool2);
                this.InitSomeRes(pool2, initNum);
                this.mPath2GameObject.Add("hongquan", pool2);
                this.LoadHongLanQuan("Skill/EVIE/bingfengbao/Prefab/lanquan_h", out loader, out pool2);
                this.InitSomeRes(pool2, initNum);
                this.mPath2GameObject.Add("lanquan", pool2);
                this.LoadHongLanRect("UI/Common/Prefab/Tx_prefab/yujing_red_ui", out loader, out pool2);
                this.InitSomeRes(pool2, initNum);
                this.mPath2GameObject.Add("RED_RECT_RES", pool2);
                this.LoadHongLanRect("UI/Common/Prefab/Tx_prefab/yujing_blue_ui", out loader, out pool2);
                this.InitSomeRes(pool2, initNum);
                this.mPath2GameObject.Add("BLUE_RECT_RES", pool2);
            }
            catch (Exception)
            {
            }
            SimpleSingleton<MAudioManager>.Instance.MakeReserve(50);
            // When the flag is true: UI prefabs load one per step, optional pre-rendering runs,
            // and the scene is announced ready. When it is false: the battle ends and the game
            // goes to the main scene, without announcing.
            if (GameLogic.Instance.bNeedSendResLoadFinish)
            {
                int currentUILoaded = 0;
                while (currentUILoaded < this.mPreLoadingUI.Count)
                {
                    this.mResManager.Load(this.mPreLoadingUI[currentUILoaded], false);
                    currentUILoaded++;
                    yield return true;
                }
                if (VMConfig.bOpenPreRender)
                {
                    // Integer division gives the number of batches. With 10 parked effects there
                    // are 2 batches, items 0 to 4 and 5 to 9; with 3 there are 0, but the loop
                    // still runs one batch because the end check comes after it.
                    int splitCount = this.mPreRenderEffectList.Count / this.mMinRenderCount;
                    int currentIndex = 0;
                    bool preRenderOver = false;
                    this.InitPreRenderCamera();
                    this.mCorountine.mMaxTime = 0.01f;
                    yield return true;
                    int index = 0;
                    while (!preRenderOver)
                    {
                        // Switches on up to mMinRenderCount parked effects of the current batch
                        // and stops early at the end of the list.
                        for (int i = 0; i < this.mMinRenderCount; i++)
                        {
                            index = (currentIndex * this.mMinRenderCount) + i;
                            if (index >= this.mPreRenderEffectList.Count)
                            {
                                break;
                            }
                            this.mPreRenderEffectList[(currentIndex * this.mMinRenderCount) + i].SetActive(true);
                        }
                        yield return true;
                        // Rendering happens one step after activation and is followed by another
                        // yield, so each batch spans several frames.
                        this.DoPreRendering();
                        yield return true;
                        int j = 0;
                        while (j < this.mMinRenderCount)
                        {
                            index = (currentIndex * this.mMinRenderCount) + j;
                            if (index >= this.mPreRenderEffectList.Count)
                            {
                                break;
                            }
                            // Each rendered effect is moved to the origin and deactivated before
                            // its instance goes back to normal use.
                            this.mPreRenderEffectList[(currentIndex * this.mMinRenderCount) + j].transform.position = Vector3.zero;
                            this.mPreRenderEffectList[(currentIndex * this.mMinRenderCount) + j].SetActive(false);
                            j++;
                        }
                        currentIndex++;
                        if (currentIndex >= splitCount)
                        {
                            preRenderOver = true;
                        }
                        yield return true;
                    }
                    yield return true;
                    // The list is cleared before the camera is destroyed, so no parked references
                    // remain.
                    this.mPreRenderEffectList.Clear();
                    this.DestroyCamera();
                    yield return true;
                }
                // Progress reaches 1 only here, after pre-rendering, and covers the share that the
                // voice phase held back.
                this.DisplayProgress(1f);
                this.LoadFinishedHandler();
            }
            else
            {
                this.DisplayProgress(1f);
                VGameScene curScene = SimpleSingleton<VMCache>.Instance.CurScene;
                if (curScene != null)
                {
                    curScene.ExecuteBattleEnd();
                }
                SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(3, true, true);
            }
            // Set to true however the branch above went, so the next load takes the normal path
            // unless other code resets it.
            GameLogic.Instance.bNeedSendResLoadFinish = true;
        }

        /// <summary>
        /// Resets both counters, flags the heartbeat logic of each network manager that exists as
        /// loading, and starts LoadResLogic in a new XCorountine. OnLoadedFinished runs when that
        /// coroutine is disposed and clears the flags.
        /// </summary>
        private void LoadResInQueue()
        {
            this.CurrentResLoaded = 0;
            this.CurrentVoiceLoaded = 0;
            if (SimpleSingleton<NetworkManager>.HasInstance() && (SimpleSingleton<NetworkManager>.Instance.mHeartBeatLogic != null))
            {
                SimpleSingleton<NetworkManager>.Instance.mHeartBeatLogic.bInBattleResLoading = true;
            }
            if (SimpleSingleton<NetworkManagerMatch>.HasInstance() && (SimpleSingleton<NetworkManagerMatch>.Instance.mHeartBeatLogic != null))
            {
                SimpleSingleton<NetworkManagerMatch>.Instance.mHeartBeatLogic.bInBattleResLoading = true;
            }
            this.mCorountine = new XCorountine(this.LoadResLogic());
            this.mCorountine.Start();
            this.mCorountine.mOnBeforeDisposeHandler = new Action(this.OnLoadedFinished);
        }

        /// <summary>
        /// Disposing the coroutine stops the loading steps and, through the dispose handler, clears
        /// the heartbeat loading flags.
        /// </summary>
        private void OnDiscconnected(ref EventArguments e)
        {
            this.mCorountine = this.mCorountine.TryDispose<XCorountine>();
        }

        /// <summary>
        /// Clears the loading flag on each network manager's heartbeat logic that exists and is not
        /// null.
        /// </summary>
        private void OnLoadedFinished()
        {
            if (SimpleSingleton<NetworkManager>.HasInstance() && (SimpleSingleton<NetworkManager>.Instance.mHeartBeatLogic != null))
            {
                SimpleSingleton<NetworkManager>.Instance.mHeartBeatLogic.bInBattleResLoading = false;
            }
            if (SimpleSingleton<NetworkManagerMatch>.HasInstance())
            {
                HeartBeatLogicMatch mHeartBeatLogic = SimpleSingleton<NetworkManagerMatch>.Instance.mHeartBeatLogic;
                if (mHeartBeatLogic != null)
                {
                    mHeartBeatLogic.bInBattleResLoading = false;
                }
            }
        }

        /// <summary>
        /// Resets the summon counts, the UI manager's summon total, the main queue and the UI list,
        /// then queues resources in a fixed order and starts the coroutine. The voice queues,
        /// mCached and mPreloadHeroId are not cleared here, so their contents carry over from
        /// earlier calls.
        /// </summary>
        public void PreLoadRes(IList<int> heroList, IList<int> teamData, int gameMode)
        {
            this.mLoadSummonList.Clear();
            Uimanager.Ins.iCountOfSummon = 0;
            this.mLoadingQueue.Clear();
            this.mPreLoadingUI.Clear();
            this.AddHeroPreLoadRes(heroList, teamData);
            this.AddCommonRes();
            this.AddHeroUsedBattleEffect();
            this.AddLifeBarResource();
            this.AddGameModelRes(gameMode);
            this.AddPreLoadUIPrefabs();
            this.LoadResInQueue();
        }

        /// <summary>
        /// Logs the queue size and every queued path with its index, in a single Debug.Log message.
        /// </summary>
        private void PrintLoadResMsg()
        {
            string message = "所有加载的资源:\r\n";
            message = message + "Count:" + this.mLoadingQueue.Count + "\r\n";
            int index = 0;
            while (index < this.mLoadingQueue.Count)
            {
                string resPath = this.mLoadingQueue[index];
                message = message + "Index:" + index + "   " + resPath + "\r\n";
                index++;
            }
            Debug.Log(message);
        }

        /// <summary>
        /// Returns an object to the pool whose key equals its name. An object whose name matches no
        /// key is left as it is.
        /// </summary>
        public void PutToPool(GameObject go)
        {
            string name = go.name;
            XPool<GameObject> p = null;
            if (this.mPath2GameObject.TryGetValue(name, out p))
            {
                p.Put(go);
            }
        }

        public override void Dispose()
        {
            if (!this.mDisposed)
            {
                this.mDisposed = true;
                this.ClearCache();
            }
        }

        /// <summary>
        /// Removes the scene's Map/collider object if present, builds the roster lists and starts
        /// preloading for the current game mode. LoadConfig runs after PreLoadRes has queued
        /// everything and started the coroutine.
        /// </summary>
        public override void Start()
        {
            GameObject collider = GameObject.Find("Map/collider");
            if (null != collider)
            {
                UnityEngine.Object.Destroy(collider);
            }
            FightListInfo mFightListInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            List<int> heroList = new List<int>();
            List<int> teamData = new List<int>();
            this.CalculateHeroIDList(heroList, teamData, mFightListInfo);
            this.PreLoadRes(heroList, teamData, Scene.mCurGameMode);
            this.LoadConfig();
        }

        /// <summary>
        /// Created on first use and then reused for every AddSkillResPath call.
        /// </summary>
        VBattleConfigManager BattleConfig
        {
            get
            {
                if (this._BattleConfig == null)
                {
                    this._BattleConfig = new VBattleConfigManager();
                }
                return this._BattleConfig;
            }
        }

        public override bool NeedUpdate
        {
            get
            {
                return false;
            }
        }

        public override E_VGameSceneComponent Type
        {
            get
            {
                return E_VGameSceneComponent.VLoadResources;
            }
        }

        public override bool HandlePipeMsg
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the map's own entry list, the same data that ClearCache empties.
        /// </summary>
        public XList<KeyValuePair<string, XPool<GameObject>>> GetResList()
        {
            return this.mPath2GameObject.GetList();
        }

        /// <summary>
        /// Index of the next mLoadingQueue path. It is reset in LoadResInQueue and incremented
        /// before each load.
        /// </summary>
        private int CurrentResLoaded { get; set; }

        /// <summary>
        /// Index of the next mLoadActionVoiceQueueWithAudioResId entry, reset together with
        /// CurrentResLoaded.
        /// </summary>
        private int CurrentVoiceLoaded { get; set; }

        /// <summary>
        /// Returns the path's pool, or null when no pool was built for it. Unlike GetResFromPool,
        /// this does not rename instances.
        /// </summary>
        public XPool<GameObject> this[string resPath]
        {
            get
            {
                XPool<GameObject> p = null;
                this.mPath2GameObject.TryGetValue(resPath, out p);
                return p;
            }
        }

        /// <summary>
        /// Factory used by the pools: it clones one source prefab into an inactive instance.
        /// </summary>
        public class Creator
        {
            public GameObject mOriginRes;
            public string mPath;

            public Creator(UnityEngine.Object originRes)
            {
                // A source that is not a GameObject becomes null here, so Create then returns
                // null.
                this.mOriginRes = originRes as GameObject;
            }

            public GameObject Create()
            {
                GameObject instance = null;
                try
                {
                    // While FPS sampling is on, each instantiation attempt is counted, including
                    // ones that fail.
                    if (PerformanceStatistic.sampleFps)
                    {
                        PerformanceStatistic.AddInstanceCount();
                    }
                    instance = UnityEngine.Object.Instantiate<GameObject>(this.mOriginRes);
                }
                catch
                {
                }
                // Any exception from Instantiate, such as a null source, leaves instance null, and
                // null is returned instead of throwing.
                if (null == instance)
                {
                    return null;
                }
                instance.SetActive(false);
                return instance;
            }
        }
    }
}
