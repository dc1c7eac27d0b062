/*
 * Drives the loading screen shown before a battle. It binds five teammate and five enemy slots
 * from the prefab, fills them from the current fight list when shown, and updates each slot's
 * loading percentage as progress arrives. Progress comes in through UpdateLoadSlider, which acts
 * only in network mode and routes a player sid to its row. Robot players get simulated progress
 * instead: OnShow seeds a parallel list of percentages that a global-timer handler raises step by
 * step, until LocalResLoadOver pushes the rest to 100. During a reconnect, the local player's row
 * follows frame catch-up on the battle timer.
 */
using proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace DRALEBEX
{
    /// <summary>
    /// 二级界面
    /// </summary>
    public class PanelLoadBattleView : BasePanel
    {
        /// <summary>
        /// Per-teammate slot pieces that switch between the local player's highlighted look and the
        /// normal look, plus the season rank badge. Because this is a struct, a copy read from the
        /// array still holds the same GameObject and Text references, so setting them through the
        /// copy changes the shared UI.
        /// </summary>
        private struct MySelfIcon
        {
            public GameObject MySelfBottomBg;
            public GameObject MySelfCardBg;
            public GameObject NormalBottomBg;
            public GameObject NormalCardBg;
            public GameObject MyselfIconBg;
            public Text NameText;
            public GameObject mSeasonRank;
            public Text mSeasonRank_text;
        }

        private Text mMapName;
        /// <summary>
        /// Every slot array holds five entries, and entry i lines up with index i of the matching
        /// team list in the fight info, so a team list longer than five would index past these
        /// arrays.
        /// </summary>
        private Text[] enemyLoadSceneSliderText = new Text[5];
        private Text[] teamerLoadSceneSliderText = new Text[5];
        private Image[] teamerLoadSceneHeroIcon = new Image[5];
        private Image[] enemyLoadSceneHeroIcon = new Image[5];
        private Image[] teamerLoadSceneOwnAvatar = new Image[5];
        private Image[] enemyLoadSceneOwnAvatar = new Image[5];
        private Text[] enemyLoadScenePlayerName = new Text[5];
        private Text[] teamerLoadScenePlayerName = new Text[5];
        private Text[] teamerLoadSceneHeroName = new Text[5];
        private Text[] enemyLoadSceneHeroName = new Text[5];
        private GameObject[] teamerItem = new GameObject[5];
        private GameObject[] enemyItem = new GameObject[5];
        private GameObject[] teamateIsKing = new GameObject[5];
        private GameObject[] enemyIsKing = new GameObject[5];
        private Image[] teamerCardIcon = new Image[5];
        private Image[] enemyCardIcon = new Image[5];
        /// <summary>
        /// Only the teammate side has these; enemy rows pass null for them in SetPlayerItemData.
        /// </summary>
        private MySelfIcon[] playerSelfTag = new MySelfIcon[5];
        /// <summary>
        /// Sets the panel type and prefab path only; child lookups wait for Init.
        /// </summary>
        public PanelLoadBattleView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_LOAD_BATTLE_PATH);
        }

        public override void Init()
        {
            // Lookups go by child path and must run before OnShow fills the slots; path names such
            // as OhterTeam must match the prefab exactly as written.
            mMapName = GetChildUIScript<Text>("TopNote");
            for (int i = 0; i < 5; i++)
            {
                // Slots are numbered from 1 in the prefab, so array index i maps to MyTeam{i+1};
                // for example, i = 0 binds MyTeam1 and OhterTeam1.
                string strPath = string.Format("MyTeam{0}", i + 1);
                teamerItem[i] = FindChildObj(strPath);

                strPath = string.Format("OhterTeam{0}", i + 1);
                enemyItem[i] = FindChildObj(strPath);

                strPath = string.Format("MyTeam{0}/MySelfBottomBg", i + 1);
                playerSelfTag[i].MySelfBottomBg = FindChildObj(strPath);
                strPath = string.Format("MyTeam{0}/MySelfCardBg", i + 1);
                playerSelfTag[i].MySelfCardBg = FindChildObj(strPath);
                strPath = string.Format("MyTeam{0}/Image", i + 1);
                // The normal card background is the generic child named Image under each teammate
                // slot.
                playerSelfTag[i].NormalCardBg = FindChildObj(strPath);
                strPath = string.Format("MyTeam{0}/BottomBg", i + 1);
                playerSelfTag[i].NormalBottomBg = FindChildObj(strPath);
                strPath = string.Format("MyTeam{0}/PlayerName/OwnName", i + 1);
                playerSelfTag[i].NameText = GetChildUIScript<Text>(strPath);
                strPath = string.Format("MyTeam{0}/MySelfIconBg", i + 1);
                playerSelfTag[i].MyselfIconBg = FindChildObj(strPath);

                strPath = string.Format("MyTeam{0}/SeasonRank", i + 1);
                playerSelfTag[i].mSeasonRank = FindChildObj(strPath);
                strPath = string.Format("MyTeam{0}/SeasonRank/text", i + 1);
                playerSelfTag[i].mSeasonRank_text = GetChildUIScript<Text>(strPath);
                // The rank badge starts hidden and is shown later only for ranked teammates inside
                // the ranking threshold.
                playerSelfTag[i].mSeasonRank.SetActive(false);

                strPath = string.Format("MyTeam{0}/PlayerIcon", i + 1);
                teamerLoadSceneOwnAvatar[i] = GetChildUIScript<Image>(strPath);
                strPath = string.Format("OhterTeam{0}/PlayerIcon", i + 1);
                enemyLoadSceneOwnAvatar[i] = GetChildUIScript<Image>(strPath);

                strPath = string.Format("MyTeam{0}/Icon", i + 1);
                teamerLoadSceneHeroIcon[i] = GetChildUIScript<Image>(strPath);
                strPath = string.Format("OhterTeam{0}/Icon", i + 1);
                enemyLoadSceneHeroIcon[i] = GetChildUIScript<Image>(strPath);
                strPath = string.Format("MyTeam{0}/Text", i + 1);
                teamerLoadSceneSliderText[i] = GetChildUIScript<Text>(strPath);
                strPath = string.Format("OhterTeam{0}/Text", i + 1);
                enemyLoadSceneSliderText[i] = GetChildUIScript<Text>(strPath);
                strPath = string.Format("MyTeam{0}/PlayerName", i + 1);
                teamerLoadScenePlayerName[i] = GetChildUIScript<Text>(strPath);
                strPath = string.Format("OhterTeam{0}/PlayerName", i + 1);
                enemyLoadScenePlayerName[i] = GetChildUIScript<Text>(strPath);
                strPath = string.Format("MyTeam{0}/HeroName", i + 1);
                teamerLoadSceneHeroName[i] = GetChildUIScript<Text>(strPath);
                strPath = string.Format("OhterTeam{0}/HeroName", i + 1);
                enemyLoadSceneHeroName[i] = GetChildUIScript<Text>(strPath);
                strPath = string.Format("MyTeam{0}/IsKing", i + 1);
                teamateIsKing[i] = FindChildObj(strPath);
                strPath = string.Format("OhterTeam{0}/IsKing", i + 1);
                enemyIsKing[i] = FindChildObj(strPath);

                strPath = string.Format("MyTeam{0}/CardIcon", i + 1);
                teamerCardIcon[i] = GetChildUIScript<Image>(strPath);
                strPath = string.Format("OhterTeam{0}/CardIcon", i + 1);
                enemyCardIcon[i] = GetChildUIScript<Image>(strPath);
            }

            // Card icons on both sides follow the global card switch. SetPlayerItemData toggles
            // the self and normal card backgrounds on the same switch.
            for (int i = 0; i < teamerCardIcon.Length; i++)
            {
                GameObject go;
                bool activeSelf = ModelActiveConfig.IsCardFunctionOpen;

                go = teamerCardIcon[i].gameObject;
                go.SetActive2(activeSelf);

                go = enemyCardIcon[i].gameObject;
                go.SetActive2(activeSelf);
            }
            
        }

        /// <summary>
        /// 初始化页面事件
        /// </summary>
        public override void InitEvent()
        {
        }



        /// <summary>
        /// 响应Android返回键
        /// </summary>
        public override void OnBack()
        {
        }

        public override void Dispose()
        {
            // The mDisposed flag makes the body run at most once; a second call returns before
            // base.Dispose or any array is touched.
            if (!mDisposed)
            { mDisposed = true; }
            else { return; }
            base.Dispose();
            teamerLoadSceneHeroIcon = teamerLoadSceneHeroIcon.TryDispose();
            enemyLoadSceneHeroIcon = enemyLoadSceneHeroIcon.TryDispose();
            enemyLoadSceneOwnAvatar = enemyLoadSceneOwnAvatar.TryDispose();
            teamerLoadSceneOwnAvatar = teamerLoadSceneOwnAvatar.TryDispose();

            teamerItem = teamerItem.TryDispose();
            enemyItem = enemyItem.TryDispose();

            teamerCardIcon = teamerCardIcon.TryDispose();
            enemyCardIcon = enemyCardIcon.TryDispose();
            playerSelfTag = null;

            mListRobotSid = mListRobotSid.TryDispose();
            mListRobotLoadProcess = mListRobotLoadProcess.TryDispose();
        }

        /// <summary>
        /// Robot sids and their simulated percentages are parallel lists: index k of one belongs
        /// with index k of the other, so they are appended and removed together.
        /// </summary>
        private List<uint> mListRobotSid = new List<uint>();
        private List<uint> mListRobotLoadProcess = new List<uint>();
        /// <summary>
        /// Holds the exact delegate that was registered so the same instance can be removed later;
        /// a non-null value marks that a registration exists.
        /// </summary>
        private Func<float, bool> mUpdateRobotSlider;
        /// <summary>
        /// Adds or removes UpdateRobotSlider on the global timer. The null checks make a repeated
        /// add or remove do nothing, so at most one registration exists at a time.
        /// </summary>
        private void SetUpdate_UpdateRobotSlider(bool add)
        {
            if (add)
            {
                if (mUpdateRobotSlider == null)
                {
                    mUpdateRobotSlider = UpdateRobotSlider;
                    GlobalLogic.gGlobalTimer.AddUpdateHandler(mUpdateRobotSlider);
                }
            }
            else
            {
                if (mUpdateRobotSlider != null)
                {
                    GlobalLogic.gGlobalTimer.RemoveUpdateHandler(mUpdateRobotSlider);
                    mUpdateRobotSlider = null;
                }
            }
        }

        public void UpdateLoadSlider(uint sid, uint process)
        {
            // Outside network mode the call is ignored, so nothing on screen changes from it.
            if (VMConfig.NetworkMode)
            {
                ShowPVPLoadSceneProcess(sid, process);
            }
        }

        //强制结算时 设置其他玩家进度
        public void SetOtherProcessToFinish()
        {
            // Marks loading rows as 100. The teammate whose sid equals the current game's sid is
            // skipped, while every enemy row is set. Rows are matched by list position, not by
            // sid.
            var info = SimpleSingleton<DataManager>.Instance.mFightListInfo;

            for (int i = 0; i < info.mMyTeamInfo.Count; i++)
            {
                PbFullGameRole role = info.mMyTeamInfo[i].mGameRole;
                if (role.match_role.sid != SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.cur_game.sid)
                {
                    teamerLoadSceneSliderText[i].gameObject.SetActive2(true);
                    teamerLoadSceneSliderText[i].SetTextById(7010, "100");
                }
            }

            for (int i = 0; i < info.mOtherTeamInfo.Count; i++)
            {
                PbFullGameRole role = info.mOtherTeamInfo[i].mGameRole;
                enemyLoadSceneSliderText[i].gameObject.SetActive2(true);
                enemyLoadSceneSliderText[i].SetTextById(7010, "100");
            }
        }

        /// <summary>
        /// Searches teammates first, then enemies, and stops at the first row whose sid matches. A
        /// sid found in neither list changes nothing.
        /// </summary>
        private void ShowPVPLoadSceneProcess(uint sid, uint process)
        {
            var info = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            for (int i = 0; i < info.mMyTeamInfo.Count; i++)
            {
                Text loadSliderNote = this.teamerLoadSceneSliderText[i];
                PbFullGameRole role = info.mMyTeamInfo[i].mGameRole;
                if (role.match_role.sid == sid)
                {
                    loadSliderNote.gameObject.SetActive2(true);
                    loadSliderNote.SetTextById(7010, process.ToString());
                    // This runs only when the local player reaches 100 during a reconnect. The row
                    // is then handed to UpdateFrameSlider on the battle's late timer, so it tracks
                    // frame catch-up instead of resource loading.
                    if (process >= 100 && info.IsMySelf((int)sid) && GameLogic.Instance.mReconnector.ReconnectMode)
                    {
                        mPlayerProcessText = loadSliderNote;
                        SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(UpdateFrameSlider);
                    }
                    return;
                }
            }
            for (int i = 0; i < info.mOtherTeamInfo.Count; i++)
            {
                PbFullGameRole role = info.mOtherTeamInfo[i].mGameRole;
                if (role.match_role.sid == sid)
                {
                    Text loadSliderNote = this.enemyLoadSceneSliderText[i];
                    loadSliderNote.gameObject.SetActive2(true);
                    loadSliderNote.SetTextById(7010, process.ToString());
                    return;
                }
            }   
        }

        /// <summary>
        /// The local player's row during a reconnect; it is set only in ShowPVPLoadSceneProcess.
        /// </summary>
        private Text mPlayerProcessText;
        private float timerTemp;
        private int sidIndex;
        /// <summary>
        /// Shows frame catch-up as a percentage: current frame over server frame, times 100,
        /// truncated. It returns true once reconnect mode has ended, and false while reconnecting
        /// or when no row is set.
        /// </summary>
        private bool UpdateFrameSlider(float t)
        {
            if (null != this.mPlayerProcessText)
            {
                float f1 = FrameInfo.CurFrame;
                float f2 = FrameInfo.ServerFrame;
                // The integer cast truncates, so 450 of 600 shows 75 and 599 of 600 alone would
                // show 99; the check below raises the last frame to 100.
                string res = ((int)(f1 / f2 * 100)).ToString();
                res = 7010.GetStringById(res);    //7010　载入中%
                this.mPlayerProcessText.SetText(res);
                if (f1 >= f2 - 1)
                {
                    this.mPlayerProcessText.SetTextById(7010, "100");
                }
                //游戏已经重连不进度条更新
                if (!GameLogic.Instance.mReconnector.ReconnectMode)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Single-player form: only the first teammate row is updated, and only when the sid
        /// matches the local role's sid.
        /// </summary>
        private void ShowPVELoadSceneProcess(uint sid, uint process)
        {
            var info = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            var role = info.mMyRoleInfo;
            if (role != null && role.match_role.sid == sid)
            {
                Text loadSliderNote = this.teamerLoadSceneSliderText[0];
                loadSliderNote.gameObject.SetActive2(true);
                loadSliderNote.SetTextById(7010, process.ToString());
            }
        }

        /// <summary>
        /// 本地资源加载完成
        /// </summary>
        public void LocalResLoadOver()
        {
            //取消 机器人进度定时器
            SetUpdate_UpdateRobotSlider(false);

            //进度设置为100；
            if (mListRobotSid != null)
            {
                // The timer is stopped first, so no further random steps land after the rows are
                // forced to 100. Finished robots were already removed from the list, so only
                // unfinished ones are pushed here, and only in network mode.
                for (int i = 0; i < mListRobotSid.Count; i++)
                {
                    UpdateLoadSlider(mListRobotSid[i], 100);
                }
            }
        }

        /// <summary>
        /// Unloads images, stops the robot timer, then drops every reference. The lists are cleared
        /// and the handler removed before they are nulled, and UpdateRobotSlider also returns true
        /// if it meets null lists.
        /// </summary>
        public override void OnDestroy()
        {
            UnloadPanelImg();
            mListRobotSid.Clear();
            mListRobotLoadProcess.Clear();

            SetUpdate_UpdateRobotSlider(false);

            mMapName = null;
            enemyLoadSceneSliderText = null;
            teamerLoadSceneSliderText = null;
            teamerLoadSceneHeroIcon = null;
            enemyLoadSceneHeroIcon = null;
            teamerLoadSceneOwnAvatar = null;
            enemyLoadSceneOwnAvatar = null;
            enemyLoadScenePlayerName = null;
            teamerLoadScenePlayerName = null;
            teamerLoadSceneHeroName = null;
            enemyLoadSceneHeroName = null;
            teamerItem = null;
            enemyItem = null;
            teamerCardIcon = null;
            enemyCardIcon = null;
            playerSelfTag = null;
            mListRobotSid = null;
            mListRobotLoadProcess = null;
        }

        /// <summary>
        /// Clears robot state and stops the timer, so a later OnShow starts from empty lists and
        /// zero progress.
        /// </summary>
        public override void OnHide()
        {
            mListRobotSid.Clear();
            mListRobotLoadProcess.Clear();

            SetUpdate_UpdateRobotSlider(false);
        }

        /// <summary>
        /// Order matters here. Filling the slots collects robot sids into mListRobotSid, which
        /// StartUpdateRobotLoadSlider then reads. During a reconnect no simulated robot progress is
        /// started.
        /// </summary>
        public override void OnShow()
        {
            if(VMConfig.NetworkMode) {
                ShowPVPPlayersItem();
            } else {
                ShowPVEPlayersItem();
            }

            if (!GameLogic.Instance.mReconnector.ReconnectMode)
            {
                StartUpdateRobotLoadSlider();
            }

            ShowMapName();
        }

        /// <summary>
        /// Adds one zero percentage per collected robot sid to keep the two lists the same length,
        /// then registers the timer handler. With no robots, nothing is registered.
        /// </summary>
        private void StartUpdateRobotLoadSlider()
        {
            if (mListRobotSid != null && mListRobotSid.Count > 0)
            {

                for (int i = 0; i < mListRobotSid.Count; i++)
                {
                    mListRobotLoadProcess.Add(0);
                }
                SetUpdate_UpdateRobotSlider(true);
            }
        }

        /// <summary>
        /// Looks up the current game mode's localized name and cuts it at the first '&lt;' when
        /// that is not the first character. 'Arena&lt;tag&gt;' becomes 'Arena', while a name
        /// starting with '&lt;' or lacking one stays whole. An unknown mode leaves the label
        /// unchanged.
        /// </summary>
        private void ShowMapName()
        {
            TBL.X_GameMode.Data.Values dataValue;
            int pkid = (int)SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
            if (TBL.X_GameMode.Data.map.TryGetValue(pkid, out dataValue))
            {
                string name = dataValue.name.GetStringById();
                int index = name.IndexOf("<");
                if (index > 0)
                {
                    name = name.Substring(0, index);
                }
                mMapName.SetText(name);
            }
        }

        /// <summary>
        /// On each tick while the panel is open, one randomly picked robot gains 2 percent, capped
        /// at 100, and is reported through UpdateLoadSlider. Returns true when no robots remain or
        /// the lists are gone, and false otherwise, including while the panel is closed.
        /// </summary>
        private bool UpdateRobotSlider(float t)
        {
            if (IsOpen())
            {
                if (mListRobotSid == null || mListRobotLoadProcess == null)
                {
                    return true;
                }
                if (mListRobotSid.Count == 0)
                {
                    return true;
                }
                int index = UnityEngine.Random.Range(0, mListRobotSid.Count - 1);
                // Guards against the percentage list being shorter than the sid list.
                if (mListRobotLoadProcess.Count > index)
                {
                    mListRobotLoadProcess[index] += 2;
                    if (mListRobotLoadProcess[index] > 100)
                    {
                        mListRobotLoadProcess[index] = 100;
                    }
                    UpdateLoadSlider(mListRobotSid[index], mListRobotLoadProcess[index]);
                    // From 0, a robot needs 50 picks to reach 100. It is then removed from both
                    // lists at the same index, which keeps the lists aligned.
                    if (mListRobotLoadProcess[index] >= 100)
                    {
                        mListRobotSid.RemoveAt(index);
                        mListRobotLoadProcess.RemoveAt(index);
                    }
                    if (mListRobotSid.Count == 0)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Teammate rows get the self-tag slots and isOwn true. Enemy rows get null, so the rank
        /// badge and self highlighting apply only to teammates.
        /// </summary>
        private void ShowPVPPlayersItem()
        {
            //队友
            var info = SimpleSingleton<DataManager>.Instance.mFightListInfo;

            SetPlayerItemData(  info.mMyTeamInfo, teamerItem, teamerCardIcon, teamerLoadSceneSliderText, teamerLoadScenePlayerName,
                                teamerLoadSceneHeroName, teamerLoadSceneHeroIcon, teamerLoadSceneOwnAvatar, playerSelfTag, teamateIsKing, true);

            //敌人
            SetPlayerItemData(  info.mOtherTeamInfo, enemyItem, enemyCardIcon, enemyLoadSceneSliderText, enemyLoadScenePlayerName, 
                                 enemyLoadSceneHeroName, enemyLoadSceneHeroIcon, enemyLoadSceneOwnAvatar, null, enemyIsKing, false);
        }

        /// <summary>
        /// Fills one team's rows from its records, one row per record in list order. Along the way
        /// it collects robot sids for simulated progress and uids that lack role details, then
        /// sends one batched request for those uids at the end.
        /// </summary>
        private void SetPlayerItemData(List<FightListInfo.HeroInfoRecord> herosData, GameObject[] playerItems, Image[] CardIcons, Text[] loadSliderNotes, Text[] playerNames,
            Text[] heroNames, Image[] playerIcons, Image[] ownAvatar, MySelfIcon[] playerOwnUI, GameObject[] isKingItems,bool isOwn)
        {
            List<ulong> findUid = new List<ulong>();
            List<PbRoleIconInfo> rankList = SimpleSingleton<DataManager>.Instance.CompetitiveData.GlobalRank;

            for (int i = 0; i < herosData.Count; i++)
            {
                //更新单个角色相关信息
                var item = herosData[i];
                playerItems[i].SetActive2(true);
                loadSliderNotes[i].gameObject.SetActive2(true);
                int hero = (int) item.mBattleGameoRole.hero_id;

                string heroName = UIGlobalFunction.Instance.GetHeroName((int) item.mBattleGameoRole.hero_id);
                heroNames[i].SetText(heroName);

                var playerName = playerNames[i];
                string nickStr = UIGlobalFunction.Instance.GetEffectiveStr(playerName, item.mBattleGameoRole.name);
                playerNames[i].SetText(nickStr);

                // The king marker shows only when the role type equals the king type.
                bool kingActive = (item.mGameRole.match_role.role_type == (int) EGameRoleType.E_ROLE_TYPE_KING);
                isKingItems[i].SetActive2(kingActive);

                if (playerOwnUI != null)
                {
                    MySelfIcon playerNameNode = playerOwnUI[i];

                    // Cleared first, so a non-self row never keeps a name from an earlier show.
                    playerNameNode.NameText.SetText("");

                    if (isOwn)
                    {
                        playerNameNode.mSeasonRank.SetActive(false);

                        GlobalFunction GF = SimpleSingleton<GlobalFunction>.Instance;
                        uint cur_gameType = SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
                        bool isInRank = GF.IsInRankMode(cur_gameType);
                        // The default rank is one past the ranking threshold, so a uid missing
                        // from the global list fails the check below and keeps the badge hidden. A
                        // found uid gets its 1-based position, and a later duplicate wins.
                        // Example: with threshold 100, a uid at index 4 gives rank 5, which is
                        // shown; an absent uid gives 101, which stays hidden.
                        int rank = UIGlobalFunction.Instance.GetWorldRankingsTheFirstFew(10103) + 1;
                        ulong uid = item.mBattleGameoRole.uid;
                        // With no global rank list, the badge stays hidden as set just above.
                        if (rankList != null)
                        { 
                            for (int j = 0, len = rankList.Count; j < len; j++)
                            {
                                if (uid == rankList[j].uid)
                                {
                                    rank = j + 1;
                                }
                            }
                        
						    if(isInRank){
						        if(rank <= UIGlobalFunction.Instance.GetWorldRankingsTheFirstFew(10103)){
		                            playerNameNode.mSeasonRank_text.SetText(rank.ToString());
		                            playerNameNode.mSeasonRank.SetActive2(true);
		                            DataPlayerInfo user = SimpleSingleton<DataManager>.Instance.PlayerInfo;
		                            if(user != null){
		                            	PbRoleIconInfo heroRK = user.GetRoleDetailsByUid(uid);
		                                if (heroRK != null)
		                                {
		                                    int grandMasterRank = UIGlobalFunction.Instance.GetRankMaxRank();
		                                    int serverDan = TBL.X_Rank.Data.list[heroRK.rank_level - 1].dan;
		                                }
		                                else
		                                {
		                                    // Role details are not cached yet, so the uid is
		                                    // queued for the batched request after the loop.
		                                    findUid.Add(uid);
		                                }
		                            }
						        }
						        else{
						        	playerNameNode.mSeasonRank.SetActive(false);
						        }
						    }
						}
                    }

                    uint currentSid = item.mBattleGameoRole.sid;
                    uint selfSid = SimpleSingleton<DataManager>.Instance.mFightListInfo.GetMySelfSid();
                    // The local player's name moves into the highlighted name label, and the
                    // normal name label is emptied.
                    if (currentSid == selfSid)
                    {
                        string nickStr2 = UIGlobalFunction.Instance.GetEffectiveStr(playerName, item.mBattleGameoRole.name);
                        playerNameNode.NameText.SetText(nickStr2);
                        playerName.SetText("");
                    }

                    bool enable = (currentSid == selfSid);
                    playerNameNode.MySelfBottomBg.SetActive2(enable);
                    playerNameNode.NormalBottomBg.SetActive2(!enable);
                    bool cardEnable = ModelActiveConfig.IsCardFunctionOpen;
                    // Card backgrounds change only when the card feature is on; otherwise they
                    // keep their prefab state.
                    if (cardEnable)
                    {
                        playerNameNode.NormalCardBg.SetActive2(!enable);
                        playerNameNode.MyselfIconBg.SetActive2(enable);
                        playerNameNode.MySelfCardBg.gameObject.SetActive2(enable);
                    }
                }

                int skin = (int)item.mBattleGameoRole.skin_id;
                Image roleIcon = playerIcons[i];
                // The hero skin portrait and the card icon go through mIconLoader rather than
                // being assigned directly.
                mIconLoader.AddLoadSkin(roleIcon, hero, skin, 1);
                //设置战斗角色头像
                Image headIcon = ownAvatar[i];
                headIcon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)item.mGameRole.match_role.image_id);
                int cardid = (int)item.mBattleGameoRole.card_id;
                // A card id of 0 falls back to the hero's auto-granted card. If none exists, the
                // id stays 0 and is passed on unchanged.
                if (cardid == 0)
                {
                    TBL.X_Card.Data.Values cl = CardConfigExt.GetAutoGetCardByHeriId(hero);
                    if (cl != null)
                    {
                        cardid = cl.id;
                    }
                }
                mIconLoader.AddLoadIcon(CardIcons[i], cardid);

                // Robots join the simulated-progress list once each, guarded by Contains. Their
                // row starts at 0 percent in network mode, where the timer raises it, and at 100
                // percent otherwise.
                if (item.mGameRole.match_role.is_robot > 0)
                {
                    if (!mListRobotSid.Contains(item.mGameRole.match_role.sid))
                    {
                        mListRobotSid.Add(item.mGameRole.match_role.sid);
                    }
                    string fullText = 7010.GetStringById("100");
                    string zeroText = 7010.GetStringById("0");  //7010　载入中%
                    string finalSetStr = VMConfig.NetworkMode ? zeroText : fullText;
                    loadSliderNotes[i].SetText(finalSetStr);
                }
                else
                {
                    // Real players start at 0 and rise through UpdateLoadSlider.
                    loadSliderNotes[i].SetTextById(7010, "0");
                }

            }

            //数据不够去拉取下
            if (findUid.Count > 0)
            {
                // One request covers every uid gathered in this call, and it is sent only when at
                // least one uid was missing.
                var req = new InfoRoleIconInfoMGetReq();
                req.is_account_friend = true;
                req.uid_list.AddRange(findUid);
                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, req);
                findUid.Clear();
            }
        }
        
        /// <summary>
        /// Fills both teams the same way as the network form; the mode difference shows only in the
        /// robot row text inside SetPlayerItemData.
        /// </summary>
        private void ShowPVEPlayersItem()
        {
            //队友
            var info = SimpleSingleton<DataManager>.Instance.mFightListInfo;
            SetPlayerItemData(info.mMyTeamInfo, teamerItem, teamerCardIcon, teamerLoadSceneSliderText, teamerLoadScenePlayerName,
                              teamerLoadSceneHeroName, teamerLoadSceneHeroIcon, teamerLoadSceneOwnAvatar, playerSelfTag, teamateIsKing, true);

            //敌人
            SetPlayerItemData(info.mOtherTeamInfo, enemyItem, enemyCardIcon, enemyLoadSceneSliderText, enemyLoadScenePlayerName,
                                enemyLoadSceneHeroName, enemyLoadSceneHeroIcon, enemyLoadSceneOwnAvatar, null, enemyIsKing, false);
        }

        //更新 大师 标记
        public void UpdateGrandMasterTag()
        {
            // Refreshes only the teammate rank badges, over the smaller of five and the teammate
            // count, and skips null records.
            var info = SimpleSingleton<DataManager>.Instance.mFightListInfo;

            if (playerSelfTag == null) return;

            if (info == null || info.mMyTeamInfo == null) return;


            int len = info.mMyTeamInfo.Count;
            List<PbRoleIconInfo> rankList = SimpleSingleton<DataManager>.Instance.CompetitiveData.GlobalRank;

            for (int i = 0, len1 = playerSelfTag.Length; i < len1 && i < len; i++)
            {
                FightListInfo.HeroInfoRecord item = info.mMyTeamInfo[i];
                if (item == null) continue;

                //更新单个角色相关信息
                MySelfIcon playerNameNode = playerSelfTag[i];

                ulong uid = item.mBattleGameoRole.uid;
                var user = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetRoleDetailsByUid(uid);

                GlobalFunction GF = SimpleSingleton<GlobalFunction>.Instance;
                uint cur_gameType = SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
                bool isInRank = GF.IsInRankMode(cur_gameType);
                // Uses the same rank rule as SetPlayerItemData: one past the threshold by default,
                // otherwise the 1-based position in the global rank list.
                int rank = UIGlobalFunction.Instance.GetWorldRankingsTheFirstFew(10103) + 1;
                if (rankList != null)
                {
                    for (int j = 0, len2 = rankList.Count; j < len2; j++)
                    {
                        if (uid == rankList[j].uid)
                        {
                            rank = j + 1;
                        }
                    }
                }
				// Unlike SetPlayerItemData, this explicitly hides the badge when the game is not
				// in rank mode.
				if(isInRank){
			        if(rank <= UIGlobalFunction.Instance.GetWorldRankingsTheFirstFew(10103)){
                        playerNameNode.mSeasonRank_text.SetText(rank.ToString());
                        playerNameNode.mSeasonRank.SetActive2(true);
                        DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
                        if (playerInfo != null)
                        {
                            if(user != null){
                                int grandMasterRank = UIGlobalFunction.Instance.GetRankMaxRank();
                                int serverDan = TBL.X_Rank.Data.list[user.rank_level - 1].dan;
                            }
                        }
			        }
			        else{
			        	playerNameNode.mSeasonRank.SetActive2(false);
			        }
			    }
			    else{
			    	playerNameNode.mSeasonRank.SetActive2(false);
			    }
			}
		}

        /// <summary>
        /// Plays the clip named LoadBattle_Out if the panel's Animator has one and returns its
        /// length in seconds. It returns -2 when there is no Animator or no such clip, so a
        /// negative result means nothing was played.
        /// </summary>
        public float PlayFadeOutAnimation()
        {
            float fadeOutTime = -2.0f;
            Animator animator = m_go.GetComponent<Animator>();
            if (null != animator)
            {
                AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
                for (int i = 0; i < clips.Length; ++i)
                {
                    if (clips[i].name == "LoadBattle_Out")
                    {
                        animator.Play("LoadBattle_Out");
                        fadeOutTime = clips[i].length;
                    }
                }
            }
            return fadeOutTime;
        }

        public Image[] GetSpritesInPanel()
        {
            // GetComponentsInChildren without arguments leaves out inactive children and includes
            // the root's own Image.
            Image[] sprites = m_go.GetComponentsInChildren<Image>();
            return sprites;
        }

        public RawImage[] GetRawImagesInPanel()
        {
            RawImage[] RawImages = m_go.GetComponentsInChildren<RawImage>();
            return RawImages;
        }

        /// <summary>
        /// Per-frame work is left empty; progress moves through timer handlers instead.
        /// </summary>
        public override void Update() { }
        /// <summary>
        /// Guards Dispose against running more than once.
        /// </summary>
        private bool mDisposed = false;
    }
}
