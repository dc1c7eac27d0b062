/*
 * Loads the game's data tables into their loaders through a single Unity component reached by
 * Instance. Each table goes through ReadTable_Sync: the loader gives its file name, the matching
 * .bytes file under the persistent path is passed through Encryption.DecodeFile, every decoded
 * byte is added to sDataMD5, and the bytes are parsed by the loader via ReadTable. GameTableLoad
 * and EditorTableLoad read fixed lists of tables in order. The first runs as a coroutine started
 * by TableLoad, and the second is driven to completion in one call by TableLoadInEditor.
 * LoadStaticText reads one table from Resources instead, and TableEncryption passes the files of a
 * source folder to Encryption.EncodeFile.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TBL.X_Language ;

namespace DRALEBEX
{
    public class TableManager : MonoBehaviour
    {

        /// <summary>
        /// Static, so it is shared by every TableManager; both load routines clear its WWWCallbacks
        /// before reading any table.
        /// </summary>
        public static WWWAsyncProcess wwwAsyncProcess = new WWWAsyncProcess();

        public static Dictionary<string, byte[]> mLoadedTables = new Dictionary<string, byte[]>();

        public static string ALLCONFIGS_LOAD_COMPLETE = "ALLCONFIGS_LOAD_COMPLETE";

        public TableManager()
        {
        }

        // 동기로 읽는 코드
        void ReadTable<T>(WWW www, T loader) where T : ReaL.ILoader, new()
        {
            // Hands the response body to the byte[] overload, which resets the loader and then
            // parses the bytes.
            this.ReadTable<T>(www.bytes, loader);
        }

        void ReadTable<T>(byte[] bytes, T loader) where T : ReaL.ILoader, new()
        {
            // Init runs before parsing so rows the loader already holds are dropped first; for
            // X_AI, Init empties Data.list and Data.map. ReadTable_Sync has already called Init
            // once, so the reset is repeated just before the bytes are read.
            loader.Init();
            using (Stream stream = new MemoryStream(bytes))
            {
                // The language argument is empty on this path. X_AI's ReadFile closes the stream
                // itself when it finishes, and the using block then disposes it again.
                loader.ReadFile(stream, string.Empty);
                stream.Dispose();
            }
        }

        public void ReadTable_Sync<T>(T loader) where T : ReaL.ILoader, new()
        {
            // Init is called before the try so the loader is reset even when the file is missing
            // or cannot be decoded. In that case the empty catch drops the exception with no log,
            // the table stays as Init left it, and the next table still loads.
            loader.Init();
            string strName = loader.GetFileName();

            try
            {
                // For a loader named X_AI this gives "<PersistantPath>/X_AI.bytes", always with a
                // forward slash.
                string destPath = GetDestPath(strName);
                byte[] fileData = Encryption.DecodeFile(destPath);
                // Adds each byte's unsigned value (0 to 255) to the static sum. For example,
                // decoded bytes 0x01, 0xFF and 0x10 add 1 + 255 + 16 = 272. The total does not
                // depend on the order of the bytes, only on which tables were read and what they
                // contain.
                for (int i = 0;i<fileData.Length;i++)
                {
                    sDataMD5 += fileData[i];
                }
               
                this.ReadTable<T>(fileData, loader);
            }
            catch (Exception)
            {

            }
        }

        string GetDestPath(string str)
        {
            return string.Format("{0}/{1}.bytes", DirTool.PersistantPath, str);
        }

        public static TableManager Instance
        {
            get 
            {
                // Unity's overloaded ! on UnityEngine.Object is true both for null and for a
                // destroyed component, so a destroyed instance is also looked up again or
                // replaced.
                if (!s_instance)
                {
                    // An existing active TableManager in the loaded scenes is reused before a new
                    // one is created.
                    s_instance = (TableManager)FindObjectOfType(typeof(TableManager));
                    if (!s_instance)
                    {
                        GameObject go = new GameObject();
                        go.name = "cTableManager";
                        // AddComponent runs Awake at once, and Awake already assigns s_instance,
                        // so this assignment stores the same component.
                        s_instance = go.AddComponent(typeof(TableManager)) as TableManager;
                    }
                }

                    
                return s_instance; 
            }
        }

        private void Awake()
        {
            // Whichever TableManager awakens last becomes the singleton, even if Instance had
            // already stored another one.
            s_instance = this;
        }

        public void TableLoad()
        {
            // The coroutine is started by the string name of its method, so renaming GameTableLoad
            // breaks this call without a compile error.
            base.StartCoroutine("GameTableLoad");
        }

        public void TableLoadInEditor()
        {
            // Pumps the enumerator with MoveNext until it ends, all within this call and without
            // Unity's scheduler. Every table is read during the first MoveNext, and the yielded
            // values are ignored, so nothing depends on frames passing.
            IEnumerator task = EditorTableLoad();
            while (task.MoveNext());
        }

        /// <summary>
        /// Reads every game table synchronously, in the listed order, before its first yield, so
        /// the whole list runs inside the frame the coroutine starts in. Some entries call through
        /// TableManager.Instance instead of this. Both paths reach ReadTable_Sync, and they differ
        /// only if Instance is a different component.
        /// </summary>
        IEnumerator GameTableLoad()
        {
            // Drops callbacks left on the shared wwwAsyncProcess before this load begins.
            wwwAsyncProcess.WWWCallbacks.Clear();

            // Resets the byte sum so that it covers only the tables read by this pass.
            sDataMD5 = 0;

            { TBL.X_Hero.Loader loader = new TBL.X_Hero.Loader(); this.ReadTable_Sync<TBL.X_Hero.Loader>(loader); }
            { TBL.X_Skill.Loader loader = new TBL.X_Skill.Loader(); this.ReadTable_Sync<TBL.X_Skill.Loader>(loader); }
            { TBL.X_Mall.Loader loader = new TBL.X_Mall.Loader(); this.ReadTable_Sync<TBL.X_Mall.Loader>(loader); }
            { TBL.X_Push.Loader loader = new TBL.X_Push.Loader(); this.ReadTable_Sync<TBL.X_Push.Loader>(loader); }
            { TBL.X_Card.Loader loader = new TBL.X_Card.Loader(); this.ReadTable_Sync<TBL.X_Card.Loader>(loader); }
            { TBL.X_CardEffect.Loader loader = new TBL.X_CardEffect.Loader(); this.ReadTable_Sync<TBL.X_CardEffect.Loader>(loader); }
            { TBL.X_Scene.Loader loader = new TBL.X_Scene.Loader(); this.ReadTable_Sync<TBL.X_Scene.Loader>(loader); }
            { TBL.X_Skin.Loader loader = new TBL.X_Skin.Loader(); this.ReadTable_Sync<TBL.X_Skin.Loader>(loader); }
            { TBL.X_GameMode.Loader loader = new TBL.X_GameMode.Loader(); this.ReadTable_Sync<TBL.X_GameMode.Loader>(loader); }
            { TBL.X_SkillDescription.Loader loader = new TBL.X_SkillDescription.Loader(); this.ReadTable_Sync<TBL.X_SkillDescription.Loader>(loader); }
            { TBL.X_SkillMap.Loader loader = new TBL.X_SkillMap.Loader(); this.ReadTable_Sync<TBL.X_SkillMap.Loader>(loader); }
            { TBL.X_Buff.Loader loader = new TBL.X_Buff.Loader(); this.ReadTable_Sync<TBL.X_Buff.Loader>(loader); }
            { TBL.X_News.Loader loader = new TBL.X_News.Loader(); this.ReadTable_Sync<TBL.X_News.Loader>(loader); }
            { TBL.X_Audio.Loader loader = new TBL.X_Audio.Loader(); this.ReadTable_Sync<TBL.X_Audio.Loader>(loader); }
            { TBL.X_AudioResConfig.Loader loader = new TBL.X_AudioResConfig.Loader(); this.ReadTable_Sync<TBL.X_AudioResConfig.Loader>(loader); }
            { TBL.X_AI.Loader loader = new TBL.X_AI.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_AI.Loader>(loader); }
            { TBL.X_AIParameter.Loader loader = new TBL.X_AIParameter.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_AIParameter.Loader>(loader); }
            { TBL.X_Phizs.Loader loader = new TBL.X_Phizs.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_Phizs.Loader>(loader); }

            { TBL.X_Settings.Loader loader = new TBL.X_Settings.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_Settings.Loader>(loader); }
            { TBL.X_Settings_Resolution.Loader loader = new TBL.X_Settings_Resolution.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_Settings_Resolution.Loader>(loader); }
            { TBL.X_BattleData.Loader loader = new TBL.X_BattleData.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_BattleData.Loader>(loader); }
            { TBL.X_ConstantValue.Loader loader = new TBL.X_ConstantValue.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_ConstantValue.Loader>(loader); }
            { TBL.X_Item.Loader loader = new TBL.X_Item.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_Item.Loader>(loader); }
            { TBL.X_Level.Loader loader = new TBL.X_Level.Loader(); this.ReadTable_Sync<TBL.X_Level.Loader>(loader); }
            { TBL.X_NewGuide.Loader loader = new TBL.X_NewGuide.Loader(); this.ReadTable_Sync<TBL.X_NewGuide.Loader>(loader); }
            { TBL.X_Intruduction.Loader loader = new TBL.X_Intruduction.Loader(); this.ReadTable_Sync<TBL.X_Intruduction.Loader>(loader); }
            { TBL.X_RoleName.Loader loader = new TBL.X_RoleName.Loader(); this.ReadTable_Sync<TBL.X_RoleName.Loader>(loader); }
            { TBL.X_Exp.Loader loader = new TBL.X_Exp.Loader(); this.ReadTable_Sync<TBL.X_Exp.Loader>(loader); }
            { TBL.X_Promotion.Loader loader = new TBL.X_Promotion.Loader(); this.ReadTable_Sync<TBL.X_Promotion.Loader>(loader); }
            { TBL.X_PromotionProperty.Loader loader = new TBL.X_PromotionProperty.Loader(); this.ReadTable_Sync<TBL.X_PromotionProperty.Loader>(loader); }
            { TBL.X_Talent.Loader loader = new TBL.X_Talent.Loader(); this.ReadTable_Sync<TBL.X_Talent.Loader>(loader); }
            { TBL.X_Mission.Loader loader = new TBL.X_Mission.Loader(); this.ReadTable_Sync<TBL.X_Mission.Loader>(loader); }
            { TBL.X_Daliy.Loader loader = new TBL.X_Daliy.Loader(); this.ReadTable_Sync<TBL.X_Daliy.Loader>(loader); }
            { TBL.X_Activity.Loader loader = new TBL.X_Activity.Loader(); this.ReadTable_Sync<TBL.X_Activity.Loader>(loader); }
            { TBL.X_RankSeason.Loader loader = new TBL.X_RankSeason.Loader(); this.ReadTable_Sync<TBL.X_RankSeason.Loader>(loader); }
            { TBL.X_RankSeasonReward.Loader loader = new TBL.X_RankSeasonReward.Loader(); this.ReadTable_Sync<TBL.X_RankSeasonReward.Loader>(loader); }
            { TBL.X_Rank.Loader loader = new TBL.X_Rank.Loader(); this.ReadTable_Sync<TBL.X_Rank.Loader>(loader); }
            { TBL.X_RankV2.Loader loader = new TBL.X_RankV2.Loader(); this.ReadTable_Sync<TBL.X_RankV2.Loader>(loader); }
            { TBL.X_Battle_Param.Loader loader = new TBL.X_Battle_Param.Loader(); this.ReadTable_Sync<TBL.X_Battle_Param.Loader>(loader); }
            { TBL.X_RuneSlot.Loader loader = new TBL.X_RuneSlot.Loader(); this.ReadTable_Sync<TBL.X_RuneSlot.Loader>(loader); }
            { TBL.X_Rune.Loader loader = new TBL.X_Rune.Loader(); this.ReadTable_Sync<TBL.X_Rune.Loader>(loader); }
            { TBL.X_TreasureChest.Loader loader = new TBL.X_TreasureChest.Loader(); this.ReadTable_Sync<TBL.X_TreasureChest.Loader>(loader); }
            { TBL.X_DropItem.Loader loader = new TBL.X_DropItem.Loader(); this.ReadTable_Sync<TBL.X_DropItem.Loader>(loader); }
            { TBL.X_DropLayer.Loader loader = new TBL.X_DropLayer.Loader(); this.ReadTable_Sync<TBL.X_DropLayer.Loader>(loader); }
            { TBL.X_Recharge.Loader loader = new TBL.X_Recharge.Loader(); this.ReadTable_Sync<TBL.X_Recharge.Loader>(loader); }
            { TBL.X_Mode.Loader loader = new TBL.X_Mode.Loader(); this.ReadTable_Sync<TBL.X_Mode.Loader>(loader); }
            { TBL.X_FunctionOpen.Loader loader = new TBL.X_FunctionOpen.Loader(); this.ReadTable_Sync<TBL.X_FunctionOpen.Loader>(loader); }
            { TBL.X_PreloadRes.Loader loader = new TBL.X_PreloadRes.Loader(); this.ReadTable_Sync<TBL.X_PreloadRes.Loader>(loader); }
            { TBL.X_Package.Loader loader = new TBL.X_Package.Loader(); this.ReadTable_Sync<TBL.X_Package.Loader>(loader); }
            { TBL.X_PlayerHead.Loader loader = new TBL.X_PlayerHead.Loader(); this.ReadTable_Sync<TBL.X_PlayerHead.Loader>(loader); }
            { TBL.X_HeroResExt.Loader loader = new TBL.X_HeroResExt.Loader(); this.ReadTable_Sync<TBL.X_HeroResExt.Loader>(loader); }
            { TBL.X_MysteryBox.Loader loader = new TBL.X_MysteryBox.Loader(); this.ReadTable_Sync<TBL.X_MysteryBox.Loader>(loader); }
            { TBL.X_UIPanel.Loader loader = new TBL.X_UIPanel.Loader(); this.ReadTable_Sync<TBL.X_UIPanel.Loader>(loader); }
            { TBL.X_RuneV3LevelUp.Loader loader = new TBL.X_RuneV3LevelUp.Loader(); this.ReadTable_Sync<TBL.X_RuneV3LevelUp.Loader>(loader); }
            { TBL.X_RuneV3_Hero.Loader loader = new TBL.X_RuneV3_Hero.Loader(); this.ReadTable_Sync<TBL.X_RuneV3_Hero.Loader>(loader); }
            { TBL.X_RuneV3_Occupation.Loader loader = new TBL.X_RuneV3_Occupation.Loader(); this.ReadTable_Sync<TBL.X_RuneV3_Occupation.Loader>(loader); }
            { TBL.X_RuneV3Refresh.Loader loader = new TBL.X_RuneV3Refresh.Loader(); this.ReadTable_Sync<TBL.X_RuneV3Refresh.Loader>(loader); }
            { TBL.X_PeriodMallItem.Loader loader = new TBL.X_PeriodMallItem.Loader(); this.ReadTable_Sync<TBL.X_PeriodMallItem.Loader>(loader); }
            { TBL.X_MallQuotaReset.Loader loader = new TBL.X_MallQuotaReset.Loader(); this.ReadTable_Sync<TBL.X_MallQuotaReset.Loader>(loader); }
            { TBL.X_KillNote.Loader loader = new TBL.X_KillNote.Loader(); this.ReadTable_Sync<TBL.X_KillNote.Loader>(loader); }
            { TBL.X_Zone.Loader loader = new TBL.X_Zone.Loader(); this.ReadTable_Sync<TBL.X_Zone.Loader>(loader); }
            { TBL.X_FreeHero.Loader loader = new TBL.X_FreeHero.Loader(); this.ReadTable_Sync<TBL.X_FreeHero.Loader>(loader); }
            { TBL.X_Language.Loader loader = new TBL.X_Language.Loader(); this.ReadTable_Sync<TBL.X_Language.Loader>(loader); }
            { TBL.X_LuckyWheelItem.Loader loader = new TBL.X_LuckyWheelItem.Loader(); this.ReadTable_Sync<TBL.X_LuckyWheelItem.Loader>(loader); }
            { TBL.X_LuckyWheelPrice.Loader loader = new TBL.X_LuckyWheelPrice.Loader(); this.ReadTable_Sync<TBL.X_LuckyWheelPrice.Loader>(loader); }
            { TBL.X_RaffleItem.Loader loader = new TBL.X_RaffleItem.Loader(); this.ReadTable_Sync<TBL.X_RaffleItem.Loader>(loader); }
            { TBL.X_RaffleGroup.Loader loader = new TBL.X_RaffleGroup.Loader(); this.ReadTable_Sync<TBL.X_RaffleGroup.Loader>(loader); }
            { TBL.X_BatchUse.Loader loader = new TBL.X_BatchUse.Loader(); this.ReadTable_Sync<TBL.X_BatchUse.Loader>(loader); }
            { TBL.X_CarmaAnimation.Loader loader = new TBL.X_CarmaAnimation.Loader(); TableManager.Instance.ReadTable_Sync<TBL.X_CarmaAnimation.Loader>(loader); }

            { TBL.X_BattlePass.Loader loader = new TBL.X_BattlePass.Loader(); this.ReadTable_Sync<TBL.X_BattlePass.Loader>(loader); }
            { TBL.X_BattlePassChallenge.Loader loader = new TBL.X_BattlePassChallenge.Loader(); this.ReadTable_Sync<TBL.X_BattlePassChallenge.Loader>(loader); }
            { TBL.X_BattlePassChallengeReward.Loader loader = new TBL.X_BattlePassChallengeReward.Loader(); this.ReadTable_Sync<TBL.X_BattlePassChallengeReward.Loader>(loader); }
            { TBL.X_BattlePassLevelUpReward.Loader loader = new TBL.X_BattlePassLevelUpReward.Loader(); this.ReadTable_Sync<TBL.X_BattlePassLevelUpReward.Loader>(loader); }
            { TBL.X_Effect.Loader loader = new TBL.X_Effect.Loader(); this.ReadTable_Sync<TBL.X_Effect.Loader>(loader); }
            { TBL.X_MysteryMall.Loader loader = new TBL.X_MysteryMall.Loader(); this.ReadTable_Sync<TBL.X_MysteryMall.Loader>(loader); }
            { TBL.X_MysteryMallRefresh.Loader loader = new TBL.X_MysteryMallRefresh.Loader(); this.ReadTable_Sync<TBL.X_MysteryMallRefresh.Loader>(loader); }
            { TBL.X_NoviceReward.Loader loader = new TBL.X_NoviceReward.Loader(); this.ReadTable_Sync<TBL.X_NoviceReward.Loader>(loader); }
            { TBL.X_DailyMission.Loader loader = new TBL.X_DailyMission.Loader(); this.ReadTable_Sync<TBL.X_DailyMission.Loader>(loader); }
            { TBL.X_DailyMissionSlot.Loader loader = new TBL.X_DailyMissionSlot.Loader(); this.ReadTable_Sync<TBL.X_DailyMissionSlot.Loader>(loader); }
            { TBL.X_RuneV3_attri_des.Loader loader = new TBL.X_RuneV3_attri_des.Loader(); this.ReadTable_Sync<TBL.X_RuneV3_attri_des.Loader>(loader); }
            // Under StartCoroutine each yield return 0 waits one frame, so the coroutine ends two
            // frames after all tables are in memory. Under TableLoadInEditor these yields cost
            // nothing.
            yield return 0;
            yield return 0;

        }

        /// <summary>
        /// Reads a smaller set of tables than GameTableLoad, adding X_SkillResConfig, X_Power and
        /// X_PassivitySkill, which that routine does not read. sDataMD5 is not reset here, so bytes
        /// read now are added on top of whatever value it already holds.
        /// </summary>
        IEnumerator EditorTableLoad()
        {
            wwwAsyncProcess.WWWCallbacks.Clear();

            { TBL.X_Hero.Loader loader = new TBL.X_Hero.Loader(); this.ReadTable_Sync<TBL.X_Hero.Loader>(loader); }
            { TBL.X_Skill.Loader loader = new TBL.X_Skill.Loader(); this.ReadTable_Sync<TBL.X_Skill.Loader>(loader); }
            { TBL.X_SkillResConfig.Loader loader = new TBL.X_SkillResConfig.Loader(); this.ReadTable_Sync<TBL.X_SkillResConfig.Loader>(loader); }
            { TBL.X_Buff.Loader loader = new TBL.X_Buff.Loader(); this.ReadTable_Sync<TBL.X_Buff.Loader>(loader); }
            { TBL.X_Card.Loader loader = new TBL.X_Card.Loader(); this.ReadTable_Sync<TBL.X_Card.Loader>(loader); }
            { TBL.X_Scene.Loader loader = new TBL.X_Scene.Loader(); this.ReadTable_Sync<TBL.X_Scene.Loader>(loader); }
            { TBL.X_Skin.Loader loader = new TBL.X_Skin.Loader(); this.ReadTable_Sync<TBL.X_Skin.Loader>(loader); }
            { TBL.X_GameMode.Loader loader = new TBL.X_GameMode.Loader(); this.ReadTable_Sync<TBL.X_GameMode.Loader>(loader); }
            { TBL.X_SkillDescription.Loader loader = new TBL.X_SkillDescription.Loader(); this.ReadTable_Sync<TBL.X_SkillDescription.Loader>(loader); }
            { TBL.X_Power.Loader loader = new TBL.X_Power.Loader(); this.ReadTable_Sync<TBL.X_Power.Loader>(loader); }
            { TBL.X_CarmaAnimation.Loader loader = new TBL.X_CarmaAnimation.Loader(); this.ReadTable_Sync<TBL.X_CarmaAnimation.Loader>(loader); }

            { TBL.X_News.Loader loader = new TBL.X_News.Loader(); this.ReadTable_Sync<TBL.X_News.Loader>(loader); }
            { TBL.X_CardEffect.Loader loader = new TBL.X_CardEffect.Loader(); this.ReadTable_Sync<TBL.X_CardEffect.Loader>(loader); }
            { TBL.X_Exp.Loader loader = new TBL.X_Exp.Loader(); this.ReadTable_Sync<TBL.X_Exp.Loader>(loader); }
            { TBL.X_Promotion.Loader loader = new TBL.X_Promotion.Loader(); this.ReadTable_Sync<TBL.X_Promotion.Loader>(loader); }
            { TBL.X_PromotionProperty.Loader loader = new TBL.X_PromotionProperty.Loader(); this.ReadTable_Sync<TBL.X_PromotionProperty.Loader>(loader); }
            { TBL.X_Talent.Loader loader = new TBL.X_Talent.Loader(); this.ReadTable_Sync<TBL.X_Talent.Loader>(loader); }
            { TBL.X_PassivitySkill.Loader loader = new TBL.X_PassivitySkill.Loader(); this.ReadTable_Sync<TBL.X_PassivitySkill.Loader>(loader); }
            // Runs only after every table in the list above has been read.
            X_TextLoader.InitTextConfig();
            yield return 0;
            yield return 0;
        }

        public void LoadStaticText()
        {
            try
            {
                // Resources.Load looks for an asset named X_StaticText, without an extension,
                // under a Resources folder. Its raw bytes skip GetDestPath and
                // Encryption.DecodeFile and are not added to sDataMD5.
                TextAsset textAsset = Resources.Load<TextAsset>("X_StaticText");
                // A missing asset returns null and nothing is loaded; any exception thrown while
                // parsing is caught and dropped.
                if (textAsset != null)
                {
                    byte[] bytes = textAsset.bytes;
                    TBL.X_StaticText.Loader loader = new TBL.X_StaticText.Loader();
                    this.ReadTable<TBL.X_StaticText.Loader>(bytes, loader);
                }
            }
            catch (Exception)
            {
            }
        }

        /////////////////////////////////////////////////////////////////
        // 자원정보 테이블 관련.
        static TableManager s_instance = null;
        /// <summary>
        /// Passes each file in the source table folder to Encryption.EncodeFile, one file at a
        /// time.
        /// </summary>
        public static class TableEncryption
        {
            public static void Encode()
            {
                // In the editor, Application.dataPath is the project's Assets folder. The folder
                // must exist, or GetFiles throws DirectoryNotFoundException.
                string filePath = Application.dataPath + "/TmpRes/ScriptTable/";

                DirectoryInfo rootDir = new DirectoryInfo(filePath);
                // GetFiles with no pattern lists only top-level files, so files in subfolders are
                // not processed.
                FileInfo[] fileinfo = rootDir.GetFiles();
                int nCount = fileinfo.Length;

                for (int i = 0; i < nCount; ++i)
                {
                    FileInfo file = fileinfo[i];
                    // .meta files are Unity's per-asset metadata and are skipped; every other file
                    // is encoded, whatever its extension.
                    if (file.FullName.EndsWith(".meta"))
                        continue;
                    Encryption.EncodeFile(file.FullName);
                }
            }


        }

        /// <summary>
        /// Holds a running sum of decoded table bytes, not a hash. Since each byte adds at most
        /// 255, reaching long.MaxValue would take about 3.6e16 bytes.
        /// </summary>
        public static long sDataMD5 = 0;
    }
}
