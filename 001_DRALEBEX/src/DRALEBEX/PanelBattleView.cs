/*
 * Runs the in-battle HUD panel: the kill and death counters, the quick-message and chat buttons
 * with their shared cooldown mask, the chat bubble, the skill-in-cooldown note, the personal
 * result overlay, the battle clock and the AI takeover countdown. Init resolves widgets by
 * hierarchy path, InitEvent hooks click handlers and notifier events, and OnShow starts the
 * timer-driven work: a late-timer data refresh, global-timer hotkey and clock polling, ping
 * display and one-shot timeouts. Handlers sit in delegate fields so the Set...(bool add) helpers
 * can remove the same delegate later. OnHide, OnDestroy and Dispose unregister handlers and
 * release references, and Dispose runs its body once.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelBattleView : BasePanel
    {
        /// <summary>
        /// Global data captured when the panel object is constructed; read for the current scene
        /// mode and the battle-scene check, and set to null in Dispose.
        /// </summary>
        private DataGlobal dg = SimpleSingleton<DataManager>.Instance.GlobalData;
        /// <summary>
        /// Fight list captured at construction; it may be null, so every use (own sid in Init, hero
        /// id in ExecuteRellayInited) is guarded.
        /// </summary>
        private FightListInfo fl = SimpleSingleton<DataManager>.Instance.mFightListInfo;
        /// <summary>
        /// Casualty helper created in Init with this panel; PlayerDead forwards death messages to
        /// it, and it follows this panel's OnShow, OnHide and OnDestroy.
        /// </summary>
        private PanelBattleViewCasualties mCaualties;

        private Text mKilledCountText;
        private Text mDeadCountText;

        /// <summary>
        /// 玩家聊天部分 
        /// </summary>
        private GameObject mMid_PlayerTalk;

        private Image imgTalkHeroHead;
        private Text mTextPlayerTalk;
        /// <summary>
        /// Seconds the chat bubble has left; OnTimerHandler takes off one whole second at a time
        /// and hides the bubble when it reaches zero.
        /// </summary>
        private float mTalkShowTime;

        /// <summary>
        /// Time accumulated since the last whole second; each time it reaches 1, one is subtracted
        /// and mTalkShowTime drops by one.
        /// </summary>
        private float mTalkCD;

        /// <summary>
        /// 右侧的按钮
        /// </summary>
        private GameObject mRightBtnsContainer;
        private GameObject mSettingBtn;
        private GameObject mCarIconBtn;
        private GameObject mOcupyIconBtn;
        private GameObject mAddHpBtn;
        private GameObject mChatBtn;
        private Image mChatBtnCdImg;
        private Image mCarIconBtnCdImg;
        private Image mOcupyIconBtnCdImg;
        private Image mAddHpCdImg;
        /// <summary>
        /// Cooldown masks in a fixed order set in Init: chat, car, occupy, add-hp. The loops walk
        /// this list by count and index mRightBtnGrounpImgList with the same index, so both lists
        /// must keep the same length and order.
        /// </summary>
        private List<Image> mRightBtnGrounpMaskList;
        /// <summary>
        /// Button images matching mRightBtnGrounpMaskList index for index; their raycastTarget is
        /// turned off during the cooldown so the buttons cannot be clicked.
        /// </summary>
        private List<Image> mRightBtnGrounpImgList;
        /// <summary>
        /// Cooldown time still left; counts down in ShowBtnGrounpCdMask and ends the cooldown at
        /// zero or below.
        /// </summary>
        private float mRightBtnGrounpCdTime;
        /// <summary>
        /// Full cooldown length, the divisor that turns the remaining time into a mask fill between
        /// 1 and 0.
        /// </summary>
        private float mRightBtnGrounpTotalCostTime;
        private GameObject mLeftUIContainer;

        private GameObject mSoundBtn;
        private GameObject mMicrophoneBtn;
        private GameObject mBtnCard;
        private Text mBtnCardText;
        private Text mNoteInScreen;
        private GameObject mSwitPane;
        private GameObject mSkillInCdNote;
        private CanvasGroup mSkillInCdNoteCanvasGroup;
        /// <summary>
        /// Y position read once in Init, so each note animation restarts from the same spot even
        /// after an earlier one moved it up.
        /// </summary>
        private float mSkillInCdNoteOriginalPosY;
        private GameObject mBtnSkillShow;

        private PanelTalentOperatView mTalentView;
        private Image mGrayMaskForSkill;

        private Image mNetImage;
        private Image mBatteryImg;
        private Text mNetDelay;
        private Image mNetBadHint;

        /// <summary>
        /// Quick-message IDs sent through ReqSendMsgInFight by the car and occupy buttons; AddHp
        /// passes 13 inline in the same way.
        /// </summary>
        private const int CAR_ICON_MSG_ID = 14;
        private const int OCCUPY_ICON_MSG_ID = 15;

        /// <summary>
        /// Last counts shown on screen; UpdateFightingInfo rewrites the text and plays the pulse
        /// only when the model's value differs from these.
        /// </summary>
        private int mLastTotalKilledCount = 0;
        private int mLastTotalDeadCount = 0;
        /// <summary>
        /// Text colour saved before a pulse starts and put back by CompleteKilledCountEffect.
        /// </summary>
        private Color mOriginColor;
        /// <summary>
        /// The pulse sequence that is running; non-null from ShowKilledCountEffect until
        /// CompleteKilledCountEffect clears it.
        /// </summary>
        private Sequence mCurKilledCountEffect;

        /// <summary>
        /// 音频
        /// </summary>
        private MAudio mXinTiaoAudioInfo;                    //语音（心跳）

        //个人信息
        public GameObject mPersonalBattle;

        private GameObject mOpenResult;
        private GameObject mCloseResult;

        private MultplyItem mPersonalBattleItem;                                //个人信息中的战斗信息
        private MultplyItem mMyTeamMult;                                        //我的队伍战绩界面
        private MultplyItem mOtherTeamMult;                                     //其他队伍战绩界面
        private List<PanelBattleResultRankLogic.TeamMateCurState> mMyteamInfo;     //我的队伍
        private List<PanelBattleResultRankLogic.TeamMateCurState> mOtherteamInfo;//其他队伍
        private PanelBattleResultRankLogic.CurBattleData mMyBattle;                //我的战绩

        private PanelBattleResultRankLogic mBattleLogic;
        private List<GameObject> mMyBattleList;
        private List<GameObject> mMyTeamObj;                                    //我的队伍英雄列表
        private List<GameObject> mOtherTeamObj;                                 //其他队伍英雄列表

        private int mMyTeamKillNum;
        private int mOtherTeamKillNum;

        private Text mHeroName;                                                 //英雄名字
        private Text mMyTeamKill;                                               //我的队伍的击杀总数
        private Text mOtherTeamKill;                                            //其他队伍的击杀总数
        private GameObject mGMBtn;

        private XDictionary<int, GameObject> DicEnemyGameObjs;
        private List<GameObject> mHeroIconObj;

        private Transform mMiniMapObj;

        private int playerSid;
        private LFixed mTimer = LFixed.zero;
        private LFixed mTimer2 = LFixed.zero;
        private bool mIsPlayLittleHpAudio;

        //技能牌弹窗
        private GameObject mCardTipsPanel;

        private Text mCardName;
        private Text mCardDesc;
        private int mContinuousKillCount;

        //Ai托管逻辑
        private GameObject mAITrusteeship;

        private GameObject mAITrusteeship_CountDownText;
        private GameObject mAITrusteeship_CountNumber;
        private Text mAITrusteeship_CountNumber_Text;
        private GameObject mAITrusteeship_TrusteeshipTips;

        /// <summary>
        /// Seconds left on the AI takeover countdown; -1 means none is running, and
        /// AI_CountDownUpdate does nothing unless it is above zero.
        /// </summary>
        private float AI_CountDown = -1;
        /// <summary>
        /// Delay, converted to float, before the ChangeBackMusicVolume timeout that OnShow
        /// schedules fires.
        /// </summary>
        private readonly LFixed CHANGE_BACK_MOUSIC_VOLUME = Fix.ToFix(60);
        /// <summary>
        /// Delay, converted to float, before the PlayTargetAppearAudio timeout fires.
        /// </summary>
        private readonly LFixed APPEAR_AUDIO_TIME = Fix.ToFix(5);

        /// <summary>
        /// Starts at the full interval, so the first UpdateMatchServerPing tick with t above zero
        /// pushes it past the interval and the ping shows at once instead of after a full wait.
        /// </summary>
        private float mUpdateMatchServerPingTimer = GameConfig.UPDATE_NET_PING_DELTA_TIME_IN_BATTLE;
        /// <summary>
        /// Delegate stored so SetTimeOutCBMV can tell whether a timeout is pending and remove that
        /// same delegate later.
        /// </summary>
        private Action<TimeoutInfo> mChangeBackMusicVolume;
        private TimeoutInfo mChangeBackMusicVolumeTimeout;
        private TimeoutInfo mPlayTargetAppearAudioTimeout;
        private Action<TimeoutInfo> mPlayTargetAppearAudio;
        /// <summary>
        /// Stored delegate for UpdateData; non-null means it is registered on the late timer.
        /// </summary>
        private Func<float, bool> mOnUpdateDate;
        /// <summary>
        /// Stored delegate for ShowBtnGrounpCdMask; non-null means the cooldown tick is registered.
        /// </summary>
        private Func<float, bool> mShowBtnGrounpCDMask;
        /// <summary>
        /// Stored delegate for OnTimerHandler, which drives the chat bubble's lifetime.
        /// </summary>
        private Func<float, bool> mOnTimerHandler;
        private Tweener mBadNetHintTween;
        /// <summary>
        /// Read in UpdateMatchServerPing only as a null check; Dispose sets it to null, so a ping
        /// handler still registered ends itself on its next tick.
        /// </summary>
        private StringBuilder mPingStr = new StringBuilder();
        private string richText = "<size=48><color=#64D0E4>{0} </color></size><size=58><color=#ffffff>{1}</color></size>";
        private Func<float, bool> mUpdateMatchServerPing;
        private GameObject BattleTimerObj;
        private Text BattleTimeText;
        /// <summary>
        /// Set on the first Dispose call so later calls return at once.
        /// </summary>
        private bool mDispose;

        public PanelBattleView()
        {
            // The prefab path is set in the constructor so the panel manager knows what to load
            // before Init runs.
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_GAME_BATTLE);
        }

        public override int GetPanelID()
        {
            return (int)(EPanelType.PANEL_GAME_BATTLE);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Init resolves every widget by a path relative to the panel root. A renamed or moved
            // child in the prefab breaks the matching lookup, and the later unguarded uses then
            // fail.
            mCaualties = new PanelBattleViewCasualties(this);
            mBattleLogic = GameLogic.Instance.mUILogic.mBattleResultRank;
            mMyBattleList = new List<GameObject>();
            mMyTeamObj = new List<GameObject>();
            mOtherTeamObj = new List<GameObject>();
            DicEnemyGameObjs = new XDictionary<int, GameObject>();
            mHeroIconObj = new List<GameObject>();

            #region 右侧初始化

            mKilledCountText = this.GetChildUIScript<Text>("Right/OpenResult/KilledCount");
            mDeadCountText = this.GetChildUIScript<Text>("Right/OpenResult/DeadCount");
            mSettingBtn = FindChildObj("Right/OpenResult/SettingBtn");
            mCarIconBtn = FindChildObj("Right/OpenResult/CarBtn");
            mOcupyIconBtn = FindChildObj("Right/OpenResult/OcupyBtn");
            mAddHpBtn = FindChildObj("Right/OpenResult/AddHpBtn");
            mChatBtn = FindChildObj("Right/OpenResult/ChatBtn");
            mBtnSkillShow = FindChildObj("Right/OpenResult/BtnSkill");
            mChatBtnCdImg = this.GetChildUIScript<Image>("Right/OpenResult/ChatBtn/CD");
            mCarIconBtnCdImg = this.GetChildUIScript<Image>("Right/OpenResult/CarBtn/CD");
            mOcupyIconBtnCdImg = this.GetChildUIScript<Image>("Right/OpenResult/OcupyBtn/CD");
            mAddHpCdImg = this.GetChildUIScript<Image>("Right/OpenResult/AddHpBtn/CD");
            // The order of these Add calls fixes the index pairing between the mask list and the
            // image list.
            mRightBtnGrounpMaskList = new List<Image>();
            mRightBtnGrounpImgList = new List<Image>();
            mRightBtnGrounpMaskList.Add(mChatBtnCdImg);
            mRightBtnGrounpMaskList.Add(mCarIconBtnCdImg);
            mRightBtnGrounpMaskList.Add(mOcupyIconBtnCdImg);
            mRightBtnGrounpMaskList.Add(mAddHpCdImg);
            mRightBtnGrounpImgList.Add(mChatBtn.GetComponent<Image>());
            mRightBtnGrounpImgList.Add(mCarIconBtn.GetComponent<Image>());
            mRightBtnGrounpImgList.Add(mOcupyIconBtn.GetComponent<Image>());
            mRightBtnGrounpImgList.Add(mAddHpBtn.GetComponent<Image>());

            mGrayMaskForSkill = this.GetChildUIScript<Image>("GrayMask2");
            mSwitPane = FindChildObj("PanelSwit");
            mLeftUIContainer = FindChildObj("Left");

            mNetImage = this.GetChildUIScript<Image>("Right/Net");
            mNetDelay = this.GetChildUIScript<Text>("Right/OpenResult/NetNum");
            mNetBadHint = this.GetChildUIScript<Image>("BadNetHint");
            // The bad-network hint and the chat bubble start hidden; ShowPlayerTalk turns the
            // bubble on when a message arrives.
            mNetBadHint.gameObject.SetActive2(false);
            mMid_PlayerTalk = FindChildObj("Mid_PlayerTalk");
            mMid_PlayerTalk.SetActive2(false);
            mTextPlayerTalk = FindChildObj("Mid_PlayerTalk/ImageBg/Text").GetComponent<Text>();
            imgTalkHeroHead = FindChildObj("Mid_PlayerTalk/ImgHead").GetComponent<Image>();

            mSkillInCdNote = FindChildObj("SkillInCdNote");
            mSkillInCdNoteCanvasGroup = this.GetChildUIScript<CanvasGroup>("SkillInCdNote");
            // Read before any animation moves the note, so the saved Y is the prefab's layout
            // position.
            mSkillInCdNoteOriginalPosY = mSkillInCdNote.transform.localPosition.y;
            mNoteInScreen = mSkillInCdNote.GetComponent<Text>();

            #endregion 右侧初始化

            #region Result详情的控件

            mPersonalBattle = FindChildObj("ResultOnBattle");
            mOpenResult = FindChildObj("Right/OpenResult");
            mCloseResult = FindChildObj("ResultOnBattle/BtnBack");
            mMyTeamKill = this.GetChildUIScript<Text>("ResultOnBattle/MyteammateInfo/TotalKill");
            mOtherTeamKill = this.GetChildUIScript<Text>("ResultOnBattle/OtherTeamMateInfo/TotalKill");
            mHeroName = this.GetChildUIScript<Text>("ResultOnBattle/PersonalInfoPanel/HeroName/HeroName");

            #endregion Result详情的控件

            #region 技能牌的界面

            mCardTipsPanel = FindChildObj("ResultOnBattle/CardTips");
            mCardName = this.GetChildUIScript<Text>("ResultOnBattle/CardTips/CardName");
            mCardDesc = this.GetChildUIScript<Text>("ResultOnBattle/CardTips/CardDesc");

            #endregion 技能牌的界面

            mGMBtn = FindChildObj("Right/GMBtn");
            mGMBtn.SetActive2(false);
            mBatteryImg = this.GetChildUIScript<Image>("Right/Battery/Image");

            // Collects the five enemy slots Enemy_0 to Enemy_4; InitEvent and RemoveBtnEvent walk
            // this list only to clear their click handlers.
            mHeroIconObj.Clear();
            for (int i = 0; i < 5; i++)
            {
                mHeroIconObj.Add(FindChildObj("EnemyList/Enemy_" + i));
            }

            // playerSid stays 0 when the fight list is missing; SetTeamMateInfo compares each
            // row's sid with it to mark the local player.
            if (fl != null)
                playerSid = (int)fl.GetMySelfSid();

            // The talent view gets the panel root and this panel; later calls run it through
            // OnShow, Update in UpdateData, OnHide and OnDestroy.
            mTalentView = new PanelTalentOperatView(m_go, this);

            mAITrusteeship = FindChildObj("AITrusteeship");
            mAITrusteeship_CountDownText = FindChildObj("AITrusteeship/CountDown");
            // The countdown label and the takeover tip get their text once here from the string
            // table.
            Text mCountDownText = mAITrusteeship_CountDownText.FindChildObj("Image/CountDownText").GetComponent<Text>();
            mCountDownText.text = ExtensionMethods.GetStringById(288);

            mAITrusteeship_CountNumber = FindChildObj("AITrusteeship/CountNumber");
            mAITrusteeship_CountNumber_Text = mAITrusteeship_CountNumber.GetComponent<Text>();

            mAITrusteeship_TrusteeshipTips = FindChildObj("AITrusteeship/TrusteeshipTips");
            Text mTipsText = mAITrusteeship_TrusteeshipTips.FindChildObj("Image/TrusteeshipTips").GetComponent<Text>();
            mTipsText.text = ExtensionMethods.GetStringById(289);

            // On iPhone X layouts the whole Right container is shifted left by
            // GameConfig.IphonexOffsetX.
            if (GameConfig.IsIphonex)
            {
                RectTransform mBottomRect = ExtensionMethods.GetRectTransform(FindChildObj("Right"));
                mBottomRect.SetAnchoredPosX(mBottomRect.anchoredPosition.x - GameConfig.IphonexOffsetX);
            }

            #region 游戏时间显示

            BattleTimerObj = FindChildObj("Right/OpenResult/BattleTime");
            BattleTimeText = this.GetChildUIScript<Text>("Right/OpenResult/BattleTime/BattileTimeText");
            // The clock shows formatted zero until the battle begins. mViewData and mSceneData are
            // cached here only; if the view data is not ready yet, they stay null and OnUpdateCtrl
            // never updates the clock.
            if (BattleTimerObj != null && BattleTimeText != null)
            {
                BattleTimerObj.SetActive2(true);
                BattleTimeText.SetText(TimeUtil.FormatTime(0));
                mViewData = SimpleSingleton<VMCache>.Instance.ViewData;
                if (mViewData != null)
                {
                    mSceneData = mViewData.CurFrameBuffer.mSceneData;
                }
            }

            #endregion 游戏时间显示

            // Calls the cursor handler once directly with empty arguments so the cursor is
            // confined at start; the same method also answers the CHECK_CURSOR_LOCKSTATE event.
            EventArguments args = new EventArguments();
            SetCursorLockConfine(ref args);
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        public override void InitEvent()
        {
            #region 右侧按钮的事件

            // Handlers are added with +=, so each InitEvent call adds one more subscription per
            // button; RemoveBtnEvent clears them with RemoveAllHandler.
            UGUIClickHandler.Get(mSettingBtn).onPointerClick += OpenSettingPanel;
            UGUIClickHandler.Get(mAddHpBtn).onPointerClick += AddHp;
            UGUIClickHandler.Get(mChatBtn).onPointerClick += OpenChatPanel;

            UGUIClickHandler.Get(mCarIconBtn).onPointerClick += CarIconBtn;
            UGUIClickHandler.Get(mOcupyIconBtn).onPointerClick += OccupyIconBtn;

            // Each notifier registration uses the same method group that RemoveEvent passes to
            // Remove, so the pair matches.
            PanelEvents.notifier.Regist("PANEL_BIG_MAP_OPEN", OnOpenBigMap);
            PanelEvents.notifier.Regist("PANEL_OPEN_MINIMAP", OpOpenMiniMap);
            E_GameEvent.sNotifier.Regist("CHECK_CURSOR_LOCKSTATE", SetCursorLockConfine);

            #endregion 右侧按钮的事件

            // The enemy icons get no click handler, only a clear of any that are attached.
            for (int i = 0; i < mHeroIconObj.Count; i++)
            {
                GameObject heroObj = mHeroIconObj[i];
                UGUIClickHandler.Get(heroObj).RemoveAllHandler();
            }

            // Clicking the OpenResult container, which holds the right-side buttons and counters,
            // opens the personal result overlay.
            UGUIClickHandler.Get(mOpenResult).onPointerClick += OnOpenPersonalResult;
            UGUIClickHandler.Get(mCloseResult).onPointerClick += ClosePersonalResult;
            UGUIClickHandler.Get(mBtnSkillShow).onPointerClick += ShowSkillDescPanel;
            UGUIClickHandler.Get(mGMBtn).onPointerClick += OnGMClick;
        }

        /// <summary>
        /// Undoes the three notifier registrations made in InitEvent; called from both OnDestroy
        /// and Dispose.
        /// </summary>
        private void RemoveEvent()
        {
            PanelEvents.notifier.Remove("PANEL_BIG_MAP_OPEN", OnOpenBigMap);
            PanelEvents.notifier.Remove("PANEL_OPEN_MINIMAP", OpOpenMiniMap);
            E_GameEvent.sNotifier.Remove("CHECK_CURSOR_LOCKSTATE", SetCursorLockConfine);
        }

        /// <summary>
        /// Clears both click and up/down handlers on the five right-side buttons, and click
        /// handlers only on the enemy icons and the result, skill and GM buttons.
        /// </summary>
        private void RemoveBtnEvent()
        {
            UGUIClickHandler.Get(mSettingBtn).RemoveAllHandler();
            UGUIUpDownHandler.Get(mSettingBtn).RemoveAllHandler();

            UGUIClickHandler.Get(mAddHpBtn).RemoveAllHandler();
            UGUIUpDownHandler.Get(mAddHpBtn).RemoveAllHandler();

            UGUIClickHandler.Get(mChatBtn).RemoveAllHandler();
            UGUIUpDownHandler.Get(mChatBtn).RemoveAllHandler();

            UGUIClickHandler.Get(mCarIconBtn).RemoveAllHandler();
            UGUIUpDownHandler.Get(mCarIconBtn).RemoveAllHandler();

            UGUIClickHandler.Get(mOcupyIconBtn).RemoveAllHandler();
            UGUIUpDownHandler.Get(mOcupyIconBtn).RemoveAllHandler();

            for (int i = 0; i < mHeroIconObj.Count; i++)
            {
                GameObject heroObj = mHeroIconObj[i];
                UGUIClickHandler.Get(heroObj).RemoveAllHandler();
            }
            UGUIClickHandler.Get(mOpenResult).RemoveAllHandler();
            UGUIClickHandler.Get(mCloseResult).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnSkillShow).RemoveAllHandler();
            UGUIClickHandler.Get(mGMBtn).RemoveAllHandler();
        }

        /// <summary>
        /// Ignores its arguments, so the direct call from Init and the event path behave the same.
        /// </summary>
        private void SetCursorLockConfine(ref EventArguments e)
        {
            InputHelper.SetCursorLockConfine();
        }

        /// <summary>
        /// Opening the big map hides the left UI; OpOpenMiniMap shows it again.
        /// </summary>
        private void OnOpenBigMap(ref EventArguments e)
        {
            mLeftUIContainer.SetActive2(false);
        }

        /// <summary>
        /// Sends quick message 13 on the fast in-game chat channel with empty text; returning true
        /// reports the click as handled.
        /// </summary>
        private bool AddHp(GameObject obj, PointerEventData data)
        {
            SimpleSingleton<ChatModel>.Instance.ReqSendMsgInFight((uint)proto.EChatType.E_CHAT_TYPE_GAME_FAST, (uint)13, string.Empty, false, 0f, 0f);
            return true;
        }

        /// <summary>
        /// Called with null arguments from OpenOrCloseChatPanel as well as from the button, so it
        /// must not use obj or data.
        /// </summary>
        private bool OpenChatPanel(GameObject obj, PointerEventData data)
        {
            PanelEvents.notifier.DispatchCmd("PANEL_SHOW_IN_FIGHT_CHAT");
            return true;
        }

        /// <summary>
        /// Enter toggles the in-fight chat. If the chat panel is open, the news panel is hidden
        /// first when shown; otherwise the chat is shown again only when more than 0.01 s of real
        /// time has passed since it hid. If the chat panel is not open, it is opened.
        /// </summary>
        private void OpenOrCloseChatPanel()
        {
            // Hotkeys do nothing unless the panel root exists, is active in the hierarchy and the
            // panel is open; the same guard starts each of the toggle methods.
            if (m_go == null || (m_go != null && (!m_go.activeInHierarchy || !IsOpen())))
            {
                return;
            }

            // InitRightTopIcons hides the chat button outside network mode, so Enter does nothing
            // there.
            if (mChatBtn == null || !mChatBtn.activeInHierarchy)
            {
                return;
            }
            BasePanel panel = UIPanelManager.GetPanel("PanelChatInFight");

            if (panel != null && panel.IsOpen())
            {
                var chatInFight = (panel as PanelChatInFight);
                if (chatInFight.IsShowNewsPanel())
                {
                    chatInFight.HideNewsPanel();
                }
                else if (Time.realtimeSinceStartup - chatInFight.HideTime > 0.01f)
                {
                    chatInFight.OnShow();
                }
            }
            else
            {
                OpenChatPanel(null, null);
            }
        }

        /// <summary>
        /// Sends the car quick message; the button is visible only in the modes chosen by
        /// InitRightTopIcons or SetOccuyCarIcon.
        /// </summary>
        private bool CarIconBtn(GameObject obj, PointerEventData data)
        {                                                                                        //小车的按钮
            SimpleSingleton<ChatModel>.Instance.ReqSendMsgInFight((uint)proto.EChatType.E_CHAT_TYPE_GAME_FAST, (uint)CAR_ICON_MSG_ID, string.Empty, false, 0f, 0f);
            return true;
        }

        /// <summary>
        /// Sends the occupy quick message on the same fast chat channel.
        /// </summary>
        private bool OccupyIconBtn(GameObject obj, PointerEventData data)
        {                                                                                     //占领的按钮
            SimpleSingleton<ChatModel>.Instance.ReqSendMsgInFight((uint)proto.EChatType.E_CHAT_TYPE_GAME_FAST, (uint)OCCUPY_ICON_MSG_ID, string.Empty, false, 0f, 0f);
            return true;
        }

        private bool ShowCardView(GameObject obj, PointerEventData data)
        {
            PanelEvents.notifier.DispatchCmd("PANEL_CARD_USE_OPEN");
            return true;
        }

        #region 遮罩

        public void ShowGrayMask()
        {
        }

        #endregion 遮罩

        #region 全局动作

        /// <summary>
        /// Shows the left UI again when the minimap opens; the null check covers events arriving
        /// after OnDestroy cleared the field.
        /// </summary>
        private void OpOpenMiniMap(ref EventArguments e)
        {
            if (null != mLeftUIContainer)
            {
                mLeftUIContainer.SetActive2(true);
            }
        }

        #endregion 全局动作

        #region 设置（系统和语音）

        /// <summary>
        /// Refuses while the battle guide runs and returns false so the click counts as not
        /// handled.
        /// </summary>
        private bool OpenSettingPanel(GameObject obj, PointerEventData data)
        {
            if (SimpleSingleton<GuideManager>.Instance.IsInBattleGuide)
                return false;

            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_SYSTEM_SETTING");
            return true;
        }

        /// <summary>
        /// Escape's default action: if the system settings panel is open it is hidden through the
        /// panel stack, otherwise it is opened.
        /// </summary>
        private void OpenOrCloseSettingPanel()
        {
            if (m_go == null || (m_go != null && (!m_go.activeInHierarchy || !IsOpen())))
            {
                return;
            }

            BasePanel panel = UIPanelManager.GetPanel("PanelSystemSetting");
            if (panel != null && panel.IsOpen())
            {
                UIPanelManager.HidePanelByTypeFromStack(panel, true);
            }
            else
            {
                OpenSettingPanel(null, null);
            }
        }

        #endregion 设置（系统和语音）

        #region 战斗死亡显示

        /// <summary>
        /// Closes whichever overlay Escape should close first: the top-of-stack skill description
        /// or settings panel, else the personal result overlay. It returns whether Escape was used,
        /// so OnUpdateCtrl opens settings only when nothing was closed. For example, with the
        /// result overlay showing and neither panel on top, Escape closes the overlay.
        /// </summary>
        private bool CloseOtherPanel()
        {
            bool handled = false;
            int firstPanelId = UIPanelManager.GetFirstPanelId();
            // SkillDescInBattlePanel (67) is compared directly to the top panel ID; a match is
            // handled as the skill description panel.
            if ((int)EPanelType.SkillDescInBattlePanel == firstPanelId)
            {
                OpenOrCloseDescPanel();
                handled = true;
            }
            else if ((int)(EPanelType.PANEL_SYSTEM_SETTING) == firstPanelId)
            {
                OpenOrCloseSettingPanel();
                handled = true;
            }
            else if (mPersonalBattle != null && mPersonalBattle.activeSelf)
            {
                OpenOrCloseResultPanel();
                handled = true;
            }
            return handled;
        }

        #endregion 战斗死亡显示

        /// <summary>
        /// Shows the casualty note for the death message and hides the switch mask if it is up.
        /// </summary>
        public void PlayerDead(DeadMsg deadMsg)
        {
            if (mCaualties != null)
            {
                mCaualties.ShowCasualtiesNote(deadMsg);
            }

            if (null != mSwitPane && mSwitPane.activeSelf)
            {
                mSwitPane.SetActive2(false);
            }
        }

        #region 自身

        public override void OnShow()
        {
            // Sets up the casualty helper, the right-side buttons and the talent view, and hides
            // the skill button in guide mode.
            mCaualties.OnShow();
            InitRightTopIcons();
            mTalentView.OnShow();
            mBtnSkillShow.SetActive2(!VMConfig.GuideMode);

            //语音（心跳）
            SimpleSingleton<MAudioManager>.Instance.Play(300011, GameLogic.Instance.transform, null);

            // The target-appear timeout is scheduled only in the CountDown, MultiPlayer and
            // OccupyMultSingle modes; the music-volume timeout and ping display start in every
            // mode.
            switch (dg.CurSceneModeType)
            {
                case (int)DataCenter.ModeType.CountDown:
                case (int)DataCenter.ModeType.MultiPlayer:
                case (int)DataCenter.ModeType.OccupyMultSingle:
                    SetTimeOutPTAA(true, APPEAR_AUDIO_TIME);
                    break;
            }
            SetTimeOutCBMV(true, CHANGE_BACK_MOUSIC_VOLUME);
            SetUpdateCurMatchServerPingHandler(true);

            // OnInitUpdate polls on the late timer until the player model exists. The handlers
            // here return true once their work is done and false to keep running.
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnInitUpdate);
            // Hotkeys and the battle clock poll on the global timer; OnHide removes this handler.
            GlobalLogic.gGlobalTimer.AddUpdateHandler(OnUpdateCtrl);

        }

        /// <summary>
        /// Returns false while the view data, player or model is missing, and runs the deferred
        /// setup once all three exist.
        /// </summary>
        private bool OnInitUpdate(float t)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null && viewData.Player != null && viewData.Player.Model != null)
            {
                ExecuteRellayInited (); 
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Work that needs the player model: starts the per-tick data refresh, network state,
        /// battle music and the hero name. With no fight list the hero id is 0, and if the hero
        /// table has no row for it the name is left as it is.
        /// </summary>
        private void ExecuteRellayInited()
        {
            SetUpdateData(true);
            UIGlobalFunction.Instance.UpdateNetState(mNetImage);
            UIGlobalFunction.Instance.PlayBattleSceneBackMusic();

            int heroId = 0;
            if (fl != null)
                heroId = fl.GetHeroIdBySid(playerSid);

            SetCurHeroName(heroId);
        }

        /// <summary>
        /// Shows add-hp and chat, and the GM button only when its function is open and no battle
        /// guide runs. Offline, all four quick buttons are hidden. Online, CountDown moves the car
        /// button to the occupy button's X and hides occupy; the occupy, MultiPlayer and KingofSpy
        /// modes show occupy and hide car; any other mode hides both.
        /// </summary>
        private void InitRightTopIcons()
        {
            mAddHpBtn.SetActive2(true);
            mChatBtn.SetActive2(true);
            if (FuncOpenUtils.IsOpen(E_BlockFuncion.GM_ENTRANCE) && !SimpleSingleton<GuideManager>.Instance.IsInBattleGuide)
                mGMBtn.SetActive2(true);

            if (!VMConfig.NetworkMode)
            {
                mCarIconBtn.SetActive2(false);
                mOcupyIconBtn.SetActive2(false);
                mAddHpBtn.SetActive2(false);
                mChatBtn.SetActive2(false);
            }
            else
            {
                switch (dg.CurSceneModeType)
                {
                    case (int)DataCenter.ModeType.CountDown:
                        {
                            mCarIconBtn.transform.SetAnchoridPositionX(ExtensionMethods.GetRectTransform(mOcupyIconBtn).anchoredPosition.x);
                            mOcupyIconBtn.gameObject.SetActive2(false);
                        }
                        break;
                    case (int)DataCenter.ModeType.OccupyMultSingle:
                    case (int)DataCenter.ModeType.OccupyMultMulti:
                        {
                            mOcupyIconBtn.gameObject.SetActive2(true);
                            mCarIconBtn.SetActive2(false);
                        }
                        break;
                    case (int)DataCenter.ModeType.MultiPlayer:
                    case (int)DataCenter.ModeType.KingofSpy:
                        {
                            mOcupyIconBtn.gameObject.SetActive2(true);
                            mCarIconBtn.SetActive2(false);
                        }
                        break;
                    default:
                        {
                            mOcupyIconBtn.gameObject.SetActive2(false);
                            mCarIconBtn.SetActive2(false);
                        }
                        break;
                }
            }
        }

        private void ShowKilledCountEffect()
        {
            // A running pulse is killed without completing, so the saved colour is kept from
            // before the first pulse and not overwritten with the gold colour.
            if (mCurKilledCountEffect != null)
                mCurKilledCountEffect.Kill(false);
            else
                mOriginColor = mKilledCountText.color;
            mKilledCountText.color = new Color32(255, 187, 0, 255);
            mKilledCountText.transform.localScale = Vector3.one;
            // Scales to 2x over 0.2 s, waits 0.2 s, scales back over 0.2 s, then restores the
            // colour, about 0.6 s in all.
            Sequence seq = DOTween.Sequence();
            seq.Append(mKilledCountText.transform.DOScale(Vector3.one * 2, 0.2f));
            seq.Append(mKilledCountText.transform.DOScale(Vector3.one, 0.2f).SetDelay(0.2f));
            seq.AppendCallback(CompleteKilledCountEffect);
            mCurKilledCountEffect = seq;
        }

        /// <summary>
        /// Restores the saved colour and clears the field, so the next pulse saves the colour
        /// again.
        /// </summary>
        private void CompleteKilledCountEffect()
        {
            mKilledCountText.color = mOriginColor;
            mCurKilledCountEffect = null;
        }

        /// <summary>
        /// Walks view data, player, model and UI info, and stops quietly at the first null.
        /// </summary>
        private void UpdateFightingInfo()
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null)
            {
                ViewEntity vEntity = viewData.Player;
                if (vEntity != null)
                {
                    ViewEntityModel model = vEntity.Model;
                    if (model != null)
                    {
                        HeroUiInfo uiInfo = model.UiInfo;
                        if (uiInfo != null)
                        {
                            // For example, with a last count of 3 and a model count of 4, the text
                            // becomes 4, the pulse plays and 4 is stored; equal values cost
                            // nothing.
                            int curTotalKilledCount = uiInfo.TotalKilledCount;
                            if (mLastTotalKilledCount != curTotalKilledCount)
                            {
                                if (mKilledCountText != null)
                                {
                                    mKilledCountText.SetText(curTotalKilledCount);
                                    ShowKilledCountEffect();
                                }
                                mLastTotalKilledCount = curTotalKilledCount;
                            }

                            int curTotalDeadCount = uiInfo.TotalDeadCount;
                            if (mLastTotalDeadCount != curTotalDeadCount)
                            {
                                if (mDeadCountText != null) { mDeadCountText.SetText(curTotalDeadCount); }
                                mLastTotalDeadCount = curTotalDeadCount;
                            }
                        }
                    }
                }
            }
        }

        #endregion 自身

        public void UpdateCardBtnNote(ref EventArguments e)
        {
            IntValue cardNum = e.param as IntValue;
            string cardName = ExtensionMethods.GetStringById(92) + cardNum.value;
        }

        /// <summary>
        /// Starts the shared cooldown for all four quick buttons: clicks are blocked and the masks
        /// shown. The tick handler is removed and added again, so a cooldown started during another
        /// one keeps exactly one handler, with the time reset to the new cost.
        /// </summary>
        public void ShowBtnGrounpCd(float costTime)
        {
            mRightBtnGrounpCdTime = costTime;
            mRightBtnGrounpTotalCostTime = costTime;

            for (int i = 0; i < mRightBtnGrounpMaskList.Count; i++)
            {
                if (null != mRightBtnGrounpImgList[i])
                {
                    mRightBtnGrounpImgList[i].raycastTarget = false;
                }
                if (null != mRightBtnGrounpMaskList[i])
                {
                    mRightBtnGrounpMaskList[i].gameObject.SetActive2(true);
                }
            }

            SetShowBtnGrounpCDMask(false);
            SetShowBtnGrounpCDMask(true);
        }

        public override void OnBack()
        {
        }

        /// <summary>
        /// Adding schedules the timeout only when none is pending. Removing works only while the
        /// BattleTimer singleton exists, but the fields are cleared either way so a later add can
        /// schedule again.
        /// </summary>
        public void SetTimeOutCBMV(bool add, LFixed time)
        {
            if (add)
            {
                if (mChangeBackMusicVolume == null)
                {
                    mChangeBackMusicVolume = ChangeBackMusicVolume;
                    mChangeBackMusicVolumeTimeout = SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(mChangeBackMusicVolume, (float)time);
                }
            }
            else
            {
                if (SimpleSingleton<BattleTimer>.HasInstance() && mChangeBackMusicVolume != null)
                {
                    BattleTimer.TryRemoveTimerTimeOut(mChangeBackMusicVolume);
                }
                mChangeBackMusicVolume = null;
                mChangeBackMusicVolumeTimeout = null;
            }
        }

        /// <summary>
        /// Clears the pending markers so SetTimeOutCBMV can schedule this timeout again.
        /// </summary>
        private void ChangeBackMusicVolume(TimeoutInfo t)
        {
            mChangeBackMusicVolume = null;
            mChangeBackMusicVolumeTimeout = null;
        }

        /// <summary>
        /// Adding schedules the target-appear timeout once while none is pending; removing cancels
        /// it only when one is pending.
        /// </summary>
        public void SetTimeOutPTAA(bool add, LFixed time)
        {
            if (add)
            {
                if (mPlayTargetAppearAudio == null)
                {
                    mPlayTargetAppearAudio = PlayTargetAppearAudio;
                    mPlayTargetAppearAudioTimeout = SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(mPlayTargetAppearAudio, (float)APPEAR_AUDIO_TIME);
                }
            }
            else
            {
                if (mPlayTargetAppearAudio != null)
                {
                    BattleTimer.TryRemoveTimerTimeOut(mPlayTargetAppearAudio);
                    mPlayTargetAppearAudioTimeout = null;
                    mPlayTargetAppearAudio = null;
                }
            }
        }

        /// <summary>
        /// Clears the pending markers once the timeout fires.
        /// </summary>
        private void PlayTargetAppearAudio(TimeoutInfo t)
        {
            mPlayTargetAppearAudio = null;
            mPlayTargetAppearAudioTimeout = null;
        }

        /// <summary>
        /// Registers UpdateData on the late timer at most once; removal goes through BattleTimer
        /// only while its singleton exists, and the field is cleared either way.
        /// </summary>
        private void SetUpdateData(bool add)
        {
            if (add)
            {
                if (mOnUpdateDate == null)
                {
                    mOnUpdateDate = UpdateData;
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(mOnUpdateDate);
                }
            }
            else
            {
                if (SimpleSingleton<BattleTimer>.HasInstance() && mOnUpdateDate != null)
                {
                    BattleTimer.TryRemoveLateTimerHandler(mOnUpdateDate);
                }
                mOnUpdateDate = null;
            }
        }

        /// <summary>
        /// Per late tick it refreshes the talent view, the kill and death counters, the battery
        /// icon and the AI countdown. It returns false, so it runs until SetUpdateData(false)
        /// removes it.
        /// </summary>
        private bool UpdateData(float t)
        {
            if (mTalentView != null)
            {
                mTalentView.Update();
            }

            UpdateFightingInfo();

            if (mBatteryImg != null)
                UIGlobalFunction.Instance.UpdateBattery(mBatteryImg);

            AI_CountDownUpdate();
            return false;
        }

        /// <summary>
        /// Registers the cooldown tick on BattleTimer's main timer at most once; the remove path
        /// matches SetUpdateData.
        /// </summary>
        private void SetShowBtnGrounpCDMask(bool add)
        {
            if (add)
            {
                if (mShowBtnGrounpCDMask == null)
                {
                    mShowBtnGrounpCDMask = ShowBtnGrounpCdMask;
                    SimpleSingleton<BattleTimer>.Instance.Timer.AddUpdateHandler(mShowBtnGrounpCDMask);
                }
            }
            else
            {
                if (SimpleSingleton<BattleTimer>.HasInstance() && mShowBtnGrounpCDMask != null)
                {
                    BattleTimer.TryRemoveTimerHandler(mShowBtnGrounpCDMask);
                }
                mShowBtnGrounpCDMask = null;
            }
        }

        private bool ShowBtnGrounpCdMask(float t)
        {
            // Subtracts GameConfig.FTime per tick. For example, with a cost of 3 and a step of
            // 0.1, the remaining time is 2 after ten ticks and every visible mask is two-thirds
            // filled.
            mRightBtnGrounpCdTime -= (float)GameConfig.FTime;
            for (int i = 0, iMax = mRightBtnGrounpMaskList.Count; i < iMax; i++)
            {
                Image maskImg = mRightBtnGrounpMaskList[i];
                if (null != maskImg && maskImg.gameObject.activeSelf)
                {
                    maskImg.fillAmount = mRightBtnGrounpCdTime / mRightBtnGrounpTotalCostTime;
                }
            }

            // At zero or below, clicks are enabled again and the masks hidden; returning true ends
            // the tick.
            if (mRightBtnGrounpCdTime <= 0)
            {
                for (int i = 0; i < mRightBtnGrounpMaskList.Count; i++)
                {
                    if (null != mRightBtnGrounpImgList[i])
                    {
                        mRightBtnGrounpImgList[i].raycastTarget = true;
                    }
                    if (null != mRightBtnGrounpMaskList[i])
                    {
                        mRightBtnGrounpMaskList[i].gameObject.SetActive2(false);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Adding assigns and registers a new delegate without checking for an existing one, so
        /// ShowPlayerTalk removes the old one first through RemoveShowPlayerTalkCD.
        /// </summary>
        private void SetTimerUpdate(bool add)
        {
            if (add)
            {
                mOnTimerHandler = OnTimerHandler;
                GlobalLogic.gTimer.AddUpdateHandler(mOnTimerHandler);
            }
            else
            {
                if (mOnTimerHandler != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mOnTimerHandler);
                }
                mOnTimerHandler = null;
            }
        }

        /// <summary>
        /// Counts whole seconds from the frame time t. For example, ticks of 0.4, 0.4 and 0.4 bring
        /// mTalkCD to 1.2; it drops to 0.2 and the show time goes from 6 to 5. After six such
        /// seconds the bubble is hidden and the handler ends.
        /// </summary>
        private bool OnTimerHandler(float t)
        {
            mTalkCD += t;
            if (mTalkCD >= 1)
            {
                mTalkCD -= 1;

                mTalkShowTime--;
                if (mTalkShowTime <= 0)
                {
                    RemoveShowPlayerTalkCD();
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Stops all five timer hooks (the two timeouts, the data refresh, the cooldown tick and
        /// the chat timer); shared by OnDestroy and Dispose.
        /// </summary>
        private void RemoveTimeOut()
        {
            SetTimeOutPTAA(false, LFixed.zero);
            SetTimeOutCBMV(false, LFixed.zero);
            SetUpdateData(false);
            SetShowBtnGrounpCDMask(false);
            SetTimerUpdate(false);
        }

        public override void OnDestroy()
        {
            // OnHide runs first to stop ping updates, audio, the data refresh, pending timeouts
            // and the hotkey handler before events and references are released.
            OnHide();
            RemoveEvent();
            RemoveTimeOut();

            UIGlobalFunction.Instance.StopBattleSceneBackMusic();
            UIGlobalFunction.Instance.RemoveUpdateNetState();
            RemoveBtnEvent();
            // ResetData calls into the casualty helper and the talent view, so it must run before
            // both are destroyed and set to null below.
            ResetData();
            
            if (mCaualties != null)
            {
                mCaualties.OnDestroy();
                mCaualties = null;
            }

            if (mTalentView != null)
            {
                mTalentView.OnDestroy();
                mTalentView = null;
            }

            #region 引用释放

            mKilledCountText = null;
            mDeadCountText = null;

            mMid_PlayerTalk = null;
            imgTalkHeroHead = null;
            mTextPlayerTalk = null;

            mRightBtnsContainer = null;
            mSettingBtn = null;
            mCarIconBtn = null;
            mOcupyIconBtn = null;
            mAddHpBtn = null;
            mChatBtn = null;
            mChatBtnCdImg = null;
            mCarIconBtnCdImg = null;
            mOcupyIconBtnCdImg = null;
            mAddHpCdImg = null;
            mRightBtnGrounpMaskList = null;
            mRightBtnGrounpImgList = null;
            mLeftUIContainer = null;

            mSoundBtn = null;
            mMicrophoneBtn = null;
            mBtnCard = null;
            mBtnCardText = null;
            mSwitPane = null;
            mSkillInCdNote = null;
            mSkillInCdNoteCanvasGroup = null;
            mBtnSkillShow = null;

            mGrayMaskForSkill = null;
            mNetImage = null;
            mBatteryImg = null;
            mNetDelay = null;
            mNetBadHint = null;

            //音频
            mXinTiaoAudioInfo = null;

            //个人信息
            mPersonalBattle = null;
            mOpenResult = null;
            mCloseResult = null;
            mPersonalBattleItem = null;
            mMyTeamMult = null;
            mOtherTeamMult = null;
            mMyteamInfo = null;
            mOtherteamInfo = null;
            mMyBattle = null;

            mBattleLogic = null;
            mMyBattleList = null;
            mMyTeamObj = null;
            mOtherTeamObj = null;
            mHeroName = null;
            mMyTeamKill = null;
            mOtherTeamKill = null;
            mGMBtn = null;
            DicEnemyGameObjs = null;
            mHeroIconObj = null;
            mMiniMapObj = null;

            //技能牌的界面

            mCardTipsPanel = null;
            mCardName = null;
            mCardDesc = null;

            //AI托管逻辑
            mAITrusteeship = null;
            mAITrusteeship_CountDownText = null;
            mAITrusteeship_CountNumber = null;
            mAITrusteeship_CountNumber_Text = null;
            mAITrusteeship_TrusteeshipTips = null;
            #endregion 引用释放
        }

        private void ResetData()
        {
            // Resets the counters, then removes the update handlers of the talent view and the
            // casualty helper; both must still be set when this runs.
            mTimer = LFixed.zero;
            mContinuousKillCount = 0;
            mTimer2 = LFixed.zero;
            if (mCaualties != null)
            {
                mCaualties.ResetData();
            }

            mTalentView.RemoveUpdateHandleOnDestroy();
            mCaualties.RemoveHandleOnDeatroy();
        }

        /// <summary>
        /// 显示玩家的聊天
        /// </summary>
        /// <param name="headId"></param>
        /// <param name="msg"></param>
        public void ShowPlayerTalk(int headId, string msg)
        {
            // The previous bubble and its timer are cleared first, so a new message restarts the
            // 6-second display.
            imgTalkHeroHead.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint)headId);
            RemoveShowPlayerTalkCD();
            int nLength = msg.Length;
            int nCount = nLength * 2;

            mTextPlayerTalk.text = msg;

            mTalkShowTime = 6f;
            mTalkCD = 0f;
            // The bubble width follows the text: a preferred width of 300 gives a size of 420 by
            // 84.
            mMid_PlayerTalk.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(mTextPlayerTalk.preferredWidth + 120f, 84);

            mMid_PlayerTalk.SetActive(true);
            SetTimerUpdate(true);
        }

        /// <summary>
        /// Mode 1 shows the occupy button (hidden in guide mode) and hides car. Any other value
        /// shows car (hidden in guide mode) at the occupy button's X position and hides occupy.
        /// </summary>
        public void SetOccuyCarIcon(int mode)
        {
            if (mode == 1)
            {
                if (VMConfig.GuideMode)
                    mOcupyIconBtn.SetActive2(false);
                else
                    mOcupyIconBtn.SetActive2(true);

                mCarIconBtn.SetActive2(false);
            }
            else
            {
                if (VMConfig.GuideMode)
                    mCarIconBtn.SetActive2(false);
                else
                    mCarIconBtn.SetActive2(true);

                mCarIconBtn.transform.SetAnchoridPositionX(ExtensionMethods.GetRectTransform(mOcupyIconBtn).anchoredPosition.x);
                mOcupyIconBtn.SetActive2(false);
            }
        }

        /// <summary>
        /// Stops the chat timer, resets both counters and hides the bubble; used when a new message
        /// replaces the old one and when the show time runs out.
        /// </summary>
        private void RemoveShowPlayerTalkCD()
        {
            SetTimerUpdate(false);
            mTalkCD = 0f;
            mTalkShowTime = 0f;
            mMid_PlayerTalk.SetActive2(false);
        }

        public override void OnHide()
        {
            // Stops the helpers, ping updates, heartbeat audio, network state and the data
            // refresh. Pending timeouts are cancelled through their TimeoutInfo handles, and the
            // enemy lists are cleared.
            if (mCaualties != null)
            {
                mCaualties.OnHide();
            }

            if (mTalentView != null)
            {
                mTalentView.OnHide();
            }

            SetUpdateCurMatchServerPingHandler(false);

            mIsPlayLittleHpAudio = false;
            if (mXinTiaoAudioInfo != null)
            {
                mXinTiaoAudioInfo.Stop();
            }
            UIGlobalFunction.Instance.RemoveUpdateNetState();
            SetUpdateData(false);

            if (mChangeBackMusicVolumeTimeout != null)
            {
                mChangeBackMusicVolumeTimeout.Cancel();
                mChangeBackMusicVolumeTimeout = null;
            }

            if (mPlayTargetAppearAudioTimeout != null)
            {
                mPlayTargetAppearAudioTimeout.Cancel();
                mPlayTargetAppearAudioTimeout = null;
            }

            DicEnemyGameObjs.Clear();
            mHeroIconObj.Clear();
            // Removes the hotkey and clock handler that OnShow added to the global timer.
            GlobalLogic.gGlobalTimer.RemoveUpdateHandler(OnUpdateCtrl);
        }

        #region 切屏

        /// <summary>
        /// The null checks let these run after OnDestroy has cleared the field.
        /// </summary>
        public void ShowSwitMask()
        {
            if (null != mSwitPane)
            {
                mSwitPane.SetActive2(true);
            }
        }

        public void HideSwitMask()
        {
            if (null != mSwitPane)
            {
                mSwitPane.SetActive2(false);
            }
        }

        /// <summary>
        /// A note that is already showing makes a new request do nothing. Otherwise the text is
        /// set, tweens on the transform are killed, the Y is reset, and a fade and a 60-unit upward
        /// move run together over 2 s.
        /// </summary>
        public void ShowSkillInCdNote(int noteContentId)
        {
            if (mSkillInCdNote == null || mSkillInCdNote.activeSelf)
            {
                return;
            }

            mNoteInScreen.SetTextById(noteContentId);

            mSkillInCdNote.transform.DOKill();
            mSkillInCdNote.SetActive2(true);
            mSkillInCdNote.transform.SetLocalPositionY(mSkillInCdNoteOriginalPosY);

            mSkillInCdNoteCanvasGroup.DOFade(0.5f, 1f, 2f).OnComplete(OnSkillInCdNoteFaceComplete);
            mSkillInCdNote.transform.DOLocalMoveY(mSkillInCdNoteOriginalPosY + 60, 2f);
        }

        /// <summary>
        /// When the first fade ends, a second fade runs and then hides the note, so the next
        /// ShowSkillInCdNote call is accepted.
        /// </summary>
        private void OnSkillInCdNoteFaceComplete()
        {
            if (mSkillInCdNoteCanvasGroup != null)
            {
                mSkillInCdNoteCanvasGroup.DOFade(1f, 0.5f, 2f).OnComplete(HideSkillInCdNote);
            }
        }

        private void HideSkillInCdNote()
        {
            mSkillInCdNote.SetActive2(false);
        }

        #endregion 切屏

        /// <summary>
        /// Per-frame work for this panel runs through the timer handlers registered in OnShow.
        /// </summary>
        public override void Update()
        {
        }

        /// <summary>
        /// Cached in Init and read each tick by OnUpdateCtrl for the battle clock.
        /// </summary>
        private GameViewData mViewData;
        private VMSceneData mSceneData;
        /// <summary>
        /// Handles at most one hotkey per tick, in the order Escape, Tab, BackQuote, then Enter or
        /// keypad Enter. The clock text updates only after the scene reports the battle has begun.
        /// It returns false, so only OnHide removes it.
        /// </summary>
        private bool OnUpdateCtrl(float t)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!CloseOtherPanel())
                {
                    OpenOrCloseSettingPanel();
                }
            }
            else if (Input.GetKeyDown(KeyCode.Tab))
            {
                OpenOrCloseDescPanel();
            }
            else if (Input.GetKeyDown(KeyCode.BackQuote))
            {
                OpenOrCloseResultPanel();
            }
            else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                OpenOrCloseChatPanel();
            }


            if (BattleTimeText != null && mViewData != null && mSceneData != null)
            {
                if (mSceneData.IsBattleBegin)
                {
                    BattleTimeText.SetText(TimeUtil.FormatTime(mSceneData.GameTime));
                }
            }
            return false;
        }

        private bool OnOpenPersonalResult(GameObject obj, PointerEventData data)
        {
            // In offline mode the overlay stays closed and false is returned.
            if (!VMConfig.NetworkMode)
            {
                return false;
            }

            if (mMyteamInfo == null)
            {
                mMyteamInfo = new List<PanelBattleResultRankLogic.TeamMateCurState>();
            }

            if (mMyBattle == null)
            {
                mMyBattle = new PanelBattleResultRankLogic.CurBattleData();
            }

            if (mMyBattle.ListCurBattle == null)
            {
                mMyBattle.ListCurBattle = new List<PanelBattleResultRankLogic.CurBattle>();
            }

            if (mOtherteamInfo == null)
            {
                mOtherteamInfo = new List<PanelBattleResultRankLogic.TeamMateCurState>();
            }

            // The lists are created if missing and cleared, then replaced below by what the battle
            // result logic returns; the kill totals come back through the out parameters.
            mMyBattle.ListCurBattle.Clear();
            mMyteamInfo.Clear();
            mOtherteamInfo.Clear();

            mMyBattle = mBattleLogic.GetCurBattleData();
            mMyteamInfo = mBattleLogic.GetTeamMateInfo(true, out mMyTeamKillNum);
            mOtherteamInfo = mBattleLogic.GetTeamMateInfo(false, out mOtherTeamKillNum);

            // The personal, own-team and other-team sections are filled before the overlay becomes
            // visible.
            UpdateMyBattleInfo();
            UpdateMyTeamState();
            UpdateOtherTeamState();
            mPersonalBattle.SetActive(true);

            // Calls ExChangePanelIndex with the overlay against the minimap, top bar, skill button
            // and this panel's root, in that fixed order.
            Uimanager.Ins.ExChangePanelIndex(mPersonalBattle.transform, GameLogic.Instance.mUILogic.mMiniMap.mView.transform);
            Uimanager.Ins.ExChangePanelIndex(mPersonalBattle.transform, GameLogic.Instance.mUILogic.mBattleSceneTop.mView.transform);
            Uimanager.Ins.ExChangePanelIndex(mPersonalBattle.transform, GameLogic.Instance.mUILogic.mSkillBtn.mView.transform);
            Uimanager.Ins.ExChangePanelIndex(mPersonalBattle.transform, m_go.transform);

            return true;
        }

        private bool ShowSkillDescPanel(GameObject obj, PointerEventData data)
        {
            // Needs at least one entry in the own-team list, since element 0 is read without a
            // check.
            if (mMyteamInfo == null)
            {
                mMyteamInfo = new List<PanelBattleResultRankLogic.TeamMateCurState>();
            }

            mMyteamInfo.Clear();

            mMyteamInfo = mBattleLogic.GetTeamMateInfo(true, out mMyTeamKillNum);

            PanelBattleResultRankLogic.TeamMateCurState info = mMyteamInfo[0];
            // Pads or cuts the talent list to five slots; a list of [4, 7] becomes [4, 7, 0, 0,
            // 0].
            int[] talentTable = new int[5];
            for (int i = 0, max = talentTable.Length; i < max; i++)
            {
                talentTable[i] = (i < info.TalentList.Count) ? (int)info.TalentList[i] : 0;
            }
            StateEnum.TalentDescInfoTipPanelParam param = new StateEnum.TalentDescInfoTipPanelParam
            {
                ShowLearnedTag = true,
                HeroId = (uint)info.HeroId,
                mLearnedTalentRecord = talentTable
            };
            PanelEvents.notifier.DispatchCmd(
                "PANEL_SKILL_DESC_PANEL_IN_BATTLE",
                param
                );

            return true;
        }

        /// <summary>
        /// Tab toggles the skill description panel: it is hidden through the panel stack if open,
        /// otherwise opened through ShowSkillDescPanel.
        /// </summary>
        private void OpenOrCloseDescPanel()
        {
            if (m_go == null || (m_go != null && (!m_go.activeInHierarchy || !IsOpen())))
            {
                return;
            }

            BasePanel panel = UIPanelManager.GetPanel("PanelSKillDescInBattleView");
            if (panel != null && panel.IsOpen())
            {
                UIPanelManager.HidePanelByTypeFromStack(panel, true);
            }
            else
            {
                ShowSkillDescPanel(null, null);
            }
        }

        /// <summary>
        /// BackQuote toggles the personal result overlay by its active state.
        /// </summary>
        private void OpenOrCloseResultPanel()
        {
            if (m_go == null || (m_go != null && (!m_go.activeInHierarchy || !IsOpen())))
            {
                return;
            }

            if (mPersonalBattle != null)
            {
                if (mPersonalBattle.activeSelf)
                {
                    ClosePersonalResult(null, null);
                }
                else
                {
                    OnOpenPersonalResult(null, null);
                }
            }
        }

        /// <summary>
        /// 点击了GM按钮
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnGMClick(GameObject obj, PointerEventData data)
        {
            //只有战斗中有GM
            if (dg.IsInBattleScene())
            {
                // The GM panel toggles: it is destroyed when open and shown otherwise. Outside a
                // battle scene nothing happens, but true is still returned.
                if (UIPanelManager.IsOpen("GMPanel"))
                {
                    UIPanelManager.DestroyPanel("GMPanel");
                }
                else
                {
                    UIPanelManager.ShowPanelByCanvas2("GMPanel", null);
                }
            }
            return true;
        }

        private bool ClosePersonalResult(GameObject obj, PointerEventData data)
        {
            // Only hides the overlay; the row objects and data lists stay for the next opening.
            mPersonalBattle.SetActive(false);
            return true;
        }

        private void UpdateMyTeamState()
        {
            // On first use the rows are built once through SetAndExeOnInit with one row per entry.
            // Later calls refresh the rows in mMyTeamObj by index, so the row count stays at the
            // first build's count and must match mMyteamInfo.
            if (mMyTeamMult == null)
            {
                mMyTeamObj.Clear();
                mMyTeamMult = this.GetChildUIScript<MultplyItem>("ResultOnBattle/MyteammateInfo/TeamMateContains");
                mMyTeamMult.SetAndExeOnInit(mMyteamInfo.Count, CreateMyteamInfo);
            }
            else
            {
                for (int i = 0; i < mMyTeamObj.Count; i++)
                {
                    SetTeamMateInfo(mMyTeamObj[i].transform, i, true);
                }
            }

            // The team kill total is written through a format string from the string table.
            mMyTeamKill.SetText(string.Format(ExtensionMethods.GetStringById(30063), mMyTeamKillNum));
        }

        private void UpdateOtherTeamState()
        {
            // Same build-once-then-refresh rule as UpdateMyTeamState, for the other team's rows.
            if (mOtherTeamMult == null)
            {
                mOtherTeamObj.Clear();
                mOtherTeamMult = this.GetChildUIScript<MultplyItem>("ResultOnBattle/OtherTeamMateInfo/OtherTeamContains");
                mOtherTeamMult.SetAndExeOnInit(mOtherteamInfo.Count, CreateOtherTeamInfo);
            }
            else
            {
                for (int i = 0; i < mOtherTeamObj.Count; i++)
                {
                    SetTeamMateInfo(mOtherTeamObj[i].transform, i, false);
                }
            }

            mOtherTeamKill.SetText(string.Format(ExtensionMethods.GetStringById(30064), mOtherTeamKillNum));
        }

        /// <summary>
        /// Row factory for SetAndExeOnInit: the row is recorded for later refreshes and filled at
        /// once.
        /// </summary>
        private void CreateMyteamInfo(Transform trans, int index)
        {
            mMyTeamObj.Add(trans.gameObject);
            SetTeamMateInfo(trans, index, true);
        }

        private void CreateOtherTeamInfo(Transform trans, int index)
        {
            mOtherTeamObj.Add(trans.gameObject);
            SetTeamMateInfo(trans, index, false);
        }

        /// <summary>
        /// Fills one row from the chosen team list at the same index: name, hero skin icon, talent
        /// level, skill card, dead graying, local-player and king tags, and a talent tip handler.
        /// </summary>
        private void SetTeamMateInfo(Transform trans, int index, bool isMyTeam)
        {
            List<PanelBattleResultRankLogic.TeamMateCurState> targetTeamInfo;
            if (isMyTeam)
                targetTeamInfo = mMyteamInfo;
            else
                targetTeamInfo = mOtherteamInfo;

            PanelBattleResultRankLogic.TeamMateCurState infoData = targetTeamInfo[index];
            UIDescInfo desc = trans.gameObject.GetComponent<UIDescInfo>();

            ExtensionMethods.SetText(desc.Name, infoData.PlayerName);
            int curSkinId = UIGlobalFunction.Instance.GetHeroDefaultSkinId(infoData.HeroId);
            mIconLoader.AddLoadSkin(desc.labrl, infoData.HeroId, curSkinId, 3);

            int scoreTemp = infoData.TalentLev;
            desc.DescInfo.SetTextById(30114, new[] { (scoreTemp - 1).ToString() });  //总共有5个天赋，天赋数值以1起始，显示时要减1

            // Card icon and tip are set only when the card id is in the card table; otherwise the
            // row keeps what it showed before.
            if (TBL.X_Card.Data.map.TryGetValue(infoData.CardId, out TBL.X_Card.Data.Values value))
            {
                desc.Icon.sprite = UIGlobalFunction.Instance.GetIconByItemId(infoData.CardId);
                this.RegistShowSmallTipsHandler(desc, infoData.CardId, infoData.Sid);

            }

            if (infoData.IsDead)
                GrayUtils.SetObjAndChildsGray(desc.labrl.gameObject, true);
            else
                GrayUtils.SetObjAndChildsGray(desc.labrl.gameObject, false);

            // The tag and name colour are reset on every fill because rows are reused across
            // refreshes; the local player's row is then set gold with the tag on.
            desc.ActiveTag.SetActive(false);
            desc.Name.color = new Color(0.85882354f, 0.9647059f, 0.972549f);

            
            if (infoData.Sid == playerSid)
            {
                desc.ActiveTag.SetActive(true);
                desc.Name.color = new Color(0.83137256f, 0.75686276f, 0.13333334f);
            }

            desc.UnActiveTag.SetActive2(infoData.IsKing);

            this.RegistShowTalentDescInfoTipsHandler(
                desc.DescInfo.gameObject,
                (uint)infoData.HeroId,
                infoData.TalentList
            );

        }

        /// <summary>
        /// If the hero table has no row for heroId, the name text is left unchanged.
        /// </summary>
        private void SetCurHeroName(int heroId)
        {
            if (TBL.X_Hero.Data.map.TryGetValue(heroId, out TBL.X_Hero.Data.Values heroInfo))
            {
                mHeroName.SetTextById(heroInfo.hero_name_e);
            }
        }

        private void UpdateMyBattleInfo()
        {
            // Built once like the team sections; later openings refresh the recorded rows by
            // index.
            if (null == mPersonalBattleItem)
            {
                mMyBattleList.Clear();
                mPersonalBattleItem = this.GetChildUIScript<MultplyItem>("ResultOnBattle/PersonalInfoPanel/PersonalInfoContains");
                mPersonalBattleItem.SetAndExeOnInit(mMyBattle.ListCurBattle.Count, CreateMyBattle);
            }
            else
            {
                for (int i = 0; i < mMyBattleList.Count; i++)
                {
                    SetInfoToItem(mMyBattleList[i].transform, i);
                }
            }
        }

        /// <summary>
        /// A null row is skipped and not recorded.
        /// </summary>
        private void CreateMyBattle(Transform trans, int index)
        {
            if (trans != null)
            {
                mMyBattleList.Add(trans.gameObject);
                SetInfoToItem(trans, index);
            }
        }

        private void SetInfoToItem(Transform trans, int index)
        {
            if (dg != null)
            {
                int modeType = dg.CurSceneModeType;
                // Checks the index against the battle list, so rows beyond the list keep their old
                // content.
                if (mMyBattle != null && mMyBattle.ListCurBattle != null && mMyBattle.ListCurBattle.Count > index)
                {
                    PanelBattleResultRankLogic.CurBattle curBattle = mMyBattle.ListCurBattle[index];
                    if (curBattle != null)
                    {
                        int num = mMyBattle.ListCurBattle[index].Num;
                        int rank = mMyBattle.ListCurBattle[index].Rank;
                        int type = mMyBattle.ListCurBattle[index].Type;
                        if (trans != null)
                        {
                            UIDescInfo desc = trans.GetComponent<UIDescInfo>();
                            if (desc != null)
                            {
                                desc.Icon.sprite = UIGlobalFunction.Instance.GetBattleHonorSpriteByRank(rank, type);
                                desc.Name.SetText(GetTextByType(type));
                                desc.Count.SetText(num.ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a battle record type to its label; types 1 and 3 share a label, and any type not
        /// listed gives an empty string.
        /// </summary>
        private string GetTextByType(int type)
        {
            switch (type)
            {
                case 1:
                    return ExtensionMethods.GetStringById(981);
                case 2:
                    return ExtensionMethods.GetStringById(982);
                case 3:
                    return ExtensionMethods.GetStringById(981);
                case 6:
                    return ExtensionMethods.GetStringById(983);
                case 7:
                    return ExtensionMethods.GetStringById(909);
                case 8:
                    return ExtensionMethods.GetStringById(30013);
                case 11:
                    return ExtensionMethods.GetStringById(30026);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The mask is set to zero alpha at once, then faded up: an alpha of 0.6 with a deltaTime
        /// of 0.3 reaches 0.6 after 0.3 s.
        /// </summary>
        public void ShowGrayMaskForSkill(float alpha, float deltaTime)
        {
            if (null != mGrayMaskForSkill)
            {
                mGrayMaskForSkill.gameObject.SetActive(true);
                mGrayMaskForSkill.CrossFadeAlpha(0f, 0, false);
                mGrayMaskForSkill.CrossFadeAlpha(alpha, deltaTime, false);
            }
        }

        public void HideGrayMaskForSkill()
        {
            if (null != mGrayMaskForSkill)
            {
                mGrayMaskForSkill.gameObject.SetActive2(false);
            }
        }

        /// <summary>
        /// Pads or cuts talentList to five slots in the same way as ShowSkillDescPanel, then
        /// registers the tip on iconObj.
        /// </summary>
        private void RegistShowTalentDescInfoTipsHandler(GameObject iconObj, uint heroId, List<uint> talentList)
        {
            int[] talentTable = new int[5];
            for (int i = 0, max = talentTable.Length; i < max; i++)
            {
                talentTable[i] = (i < talentList.Count) ? (int)talentList[i] : 0;
            }
            StateEnum.TalentDescInfoTipPanelParam param = new StateEnum.TalentDescInfoTipPanelParam
            {
                Obj = iconObj,
                HeroId = heroId,
                ShowLearnedTag = true,
                mLearnedTalentRecord = talentTable
            };
            UIGlobalFunction.Instance.RegistShowTalentDescInfoTipHandler(param);
        }

        private void RegistShowSmallTipsHandler(UIDescInfo Desc, int cardId, int sid)
        {
            // The tip is attached to the icon's parent object, reuses the icon sprite, and takes
            // its text from the card description for the player's sid.
            StateEnum.SmallTipsPanelParam param = new StateEnum.SmallTipsPanelParam
            {
                obj = Desc.Icon.gameObject.transform.parent.gameObject,
                ItemId = cardId,
                IconSprite = Desc.Icon.sprite,
                ShowMask = true,
                MaskShape = 2
            };
            string contentString = UIGlobalFunction.Instance.GetCardDiscriptionContent(sid);
            param.ContentStr = contentString;
            UIGlobalFunction.Instance.RegistShowSamllTipHandler(param);
        }

        # region 技能牌界面弹出
        private void OnCloseCardTips(GameObject obj, PointerEventData data)
        {
            mCardTipsPanel.SetActive(false);
        }
        # endregion

        #region 战斗延迟数值显示点击处理

        /// <summary>
        /// Registers the ping display on the global timer at most once, and removes it only when
        /// registered.
        /// </summary>
        private void SetUpdateCurMatchServerPingHandler(bool add)
        {
            if (add)
            {
                if (mUpdateMatchServerPing == null)
                {
                    mUpdateMatchServerPing = UpdateMatchServerPing;
                    GlobalLogic.gTimer.AddUpdateHandler(mUpdateMatchServerPing);
                }
            }
            else if (mUpdateMatchServerPing != null)
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateMatchServerPing);
                mUpdateMatchServerPing = null;
            }
        }

        /// <summary>
        /// Ends itself when the panel is closed or disposed. Otherwise it accumulates time and
        /// shows the ping each time the interval is passed. Offline, or with no server status, it
        /// shows 0.
        /// </summary>
        private bool UpdateMatchServerPing(float t)
        {
            //更新的过程会有UIPanel.Destroy(),会导致mPingStr为null;
            if (!IsOpen() || mPingStr == null)
            {
                return true;
            }

            mUpdateMatchServerPingTimer += t;
            if (mUpdateMatchServerPingTimer > GameConfig.UPDATE_NET_PING_DELTA_TIME_IN_BATTLE)
            {
                mUpdateMatchServerPingTimer = 0f;
                int pingValue = 0;
                if (VMConfig.NetworkMode && VMConfig.ServerStatus != null)
                {
                    pingValue = VMConfig.ServerStatus.DelayMS;
                }
                UIGlobalFunction.Instance.ShowMatchServerPing(mNetDelay, pingValue);
            }
            return false;
        }

        private void UpdatePing(float pingValue)
        {
            if (pingValue < 0 || pingValue > UIGlobalFunction.Instance.PingBad)
            {
                ShowBadNetHint();
            }
            else
            {
                HideBadNetHint();
            }
        }

        private void ShowBadNetHint()
        {
            if (mBadNetHintTween == null)
            {
                mNetBadHint.gameObject.SetActive2(true);
                var cor = mNetBadHint.color;
                cor.a = 0.5f;
                mNetBadHint.color = cor;
                mBadNetHintTween = mNetBadHint.DOFade(1, 0.33333f).SetLoops(-1, LoopType.Yoyo);
            }
        }

        private void HideBadNetHint()
        {
            if (mBadNetHintTween != null)
            {
                mNetBadHint.gameObject.SetActive2(false);
                mBadNetHintTween.Kill();
                mBadNetHintTween = null;
            }
        }
        #endregion 战斗延迟数值显示点击处理

        // ================================================AI托管逻辑================
        public void AI_StartCountDown(float time)
        {
            // The countdown value is always set, but its widgets are shown only when both exist.
            AI_CountDown = time;

            if (mAITrusteeship_CountDownText != null && mAITrusteeship_CountNumber != null)
            {
                mAITrusteeship_CountDownText.SetActive(true);
                mAITrusteeship_CountNumber.SetActive(true);
            }
        }

        public void AI_EndCountDown()
        {
            // -1 stops AI_CountDownUpdate from acting until the next AI_StartCountDown.
            AI_CountDown = -1;

            if (mAITrusteeship_CountDownText != null)
            {
                mAITrusteeship_CountDownText.SetActive(false);
            }

            if (mAITrusteeship_CountNumber != null)
            {
                mAITrusteeship_CountNumber.SetActive(false);
            }
        }

        /// <summary>
        /// Cached digit strings "1" to "n", built on the first countdown tick.
        /// </summary>
        private List<string> AI_CountDown_TextList;

        /// <summary>
        /// Fills the list with the strings 1 to count, so entry i - 1 holds i.
        /// </summary>
        private void Init_AI_CountDown_TextList(int count)
        {
            AI_CountDown_TextList = new List<string>();

            for (int i = 1; i <= count; i++)
            {
                AI_CountDown_TextList.Add(i.ToString());
            }
        }

        /// <summary>
        /// Runs from UpdateData and counts down by Unity's Time.deltaTime, ending the countdown at
        /// zero. The shown number rounds up: 2.3 s left shows 3. The string list is sized from the
        /// first value seen, so a later countdown needing a larger number leaves the text unchanged
        /// until the value fits.
        /// </summary>
        public void AI_CountDownUpdate()
        {
            if (AI_CountDown > 0)
            {
                AI_CountDown -= Time.deltaTime;

                if (AI_CountDown <= 0)
                {
                    AI_EndCountDown();
                }
                else
                {
                    int intTime = ((int)AI_CountDown) + 1;

                    if (AI_CountDown_TextList == null)
                    {
                        Init_AI_CountDown_TextList(intTime);
                    }

                    if (AI_CountDown_TextList.Count >= intTime)
                    {
                        string cdText = AI_CountDown_TextList[intTime - 1];
                        mAITrusteeship_CountNumber_Text.SetText(cdText);
                    }
                }
            }
        }

        public void AI_Start_Trusteeship()
        {
            // Shows or hides the takeover tip, with no link to the countdown state.
            mAITrusteeship_TrusteeshipTips.SetActive2(true);
        }

        public void AI_End_Trusteeship()
        {
            mAITrusteeship_TrusteeshipTips.SetActive2(false);
        }

        public override void Dispose()
        {
            // Only the first call goes on; later calls return at once.
            if (!mDispose)
            {
                mDispose = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            #region 事件移除
            RemoveBtnEvent();
            RemoveEvent();
            #endregion
            #region update监听移除
            // Timer hooks and the ping handler are removed before the references they use are
            // released.
            RemoveTimeOut();
            SetUpdateCurMatchServerPingHandler(false);
            #endregion
            #region 数据清除
            dg = null;
            // Setting mPingStr to null makes a ping handler that is still registered end itself on
            // its next tick.
            mPingStr = null;
            #endregion

            #region 控件从属释放
            // Each reference is replaced with what TryDispose returns, including lists and logic
            // objects as well as widgets.
            mCaualties = mCaualties.TryDispose();
            mKilledCountText = mKilledCountText.TryDispose();
            mDeadCountText = mDeadCountText.TryDispose();
            mMid_PlayerTalk = mMid_PlayerTalk.TryDispose();
            imgTalkHeroHead = imgTalkHeroHead.TryDispose();
            mTextPlayerTalk = mTextPlayerTalk.TryDispose();
            mRightBtnsContainer = mRightBtnsContainer.TryDispose();
            mSettingBtn = mSettingBtn.TryDispose();
            mCarIconBtn = mCarIconBtn.TryDispose();
            mOcupyIconBtn = mOcupyIconBtn.TryDispose();
            mAddHpBtn = mAddHpBtn.TryDispose();
            mChatBtn = mChatBtn.TryDispose();
            mChatBtnCdImg = mChatBtnCdImg.TryDispose();
            mCarIconBtnCdImg = mCarIconBtnCdImg.TryDispose();
            mOcupyIconBtnCdImg = mOcupyIconBtnCdImg.TryDispose();
            mAddHpCdImg = mAddHpCdImg.TryDispose();
            mRightBtnGrounpMaskList = mRightBtnGrounpMaskList.TryDispose();
            mRightBtnGrounpImgList = mRightBtnGrounpImgList.TryDispose();
            mLeftUIContainer = mLeftUIContainer.TryDispose();
            mSoundBtn = mSoundBtn.TryDispose();
            mMicrophoneBtn = mMicrophoneBtn.TryDispose();
            mBtnCard = mBtnCard.TryDispose();
            mBtnCardText = mBtnCardText.TryDispose();
            mSwitPane = mSwitPane.TryDispose();
            mSkillInCdNote = mSkillInCdNote.TryDispose();
            mSkillInCdNoteCanvasGroup = mSkillInCdNoteCanvasGroup.TryDispose();
            mBtnSkillShow = mBtnSkillShow.TryDispose();
            mTalentView = mTalentView.TryDispose();
            mGrayMaskForSkill = mGrayMaskForSkill.TryDispose();
            mNetImage = mNetImage.TryDispose();
            mBatteryImg = mBatteryImg.TryDispose();
            mNetDelay = mNetDelay.TryDispose();
            //音频
            mXinTiaoAudioInfo = mXinTiaoAudioInfo.TryDispose();
            mPersonalBattle = mPersonalBattle.TryDispose();
            mOpenResult = mOpenResult.TryDispose();
            mCloseResult = mCloseResult.TryDispose();
            mPersonalBattleItem = mPersonalBattleItem.TryDispose();
            mMyTeamMult = mMyTeamMult.TryDispose();
            mOtherTeamMult = mOtherTeamMult.TryDispose();
            mMyteamInfo = mMyteamInfo.TryDispose();
            mOtherteamInfo = mOtherteamInfo.TryDispose();
            mMyBattle = mMyBattle.TryDispose();
            mBattleLogic = mBattleLogic.TryDispose();
            mMyBattleList = mMyBattleList.TryDispose();
            mMyTeamObj = mMyTeamObj.TryDispose();
            mOtherTeamObj = mOtherTeamObj.TryDispose();
            mHeroName = mHeroName.TryDispose();
            mMyTeamKill = mMyTeamKill.TryDispose();
            mOtherTeamKill = mOtherTeamKill.TryDispose();
            mGMBtn = mGMBtn.TryDispose();
            DicEnemyGameObjs = DicEnemyGameObjs.TryDispose();
            mHeroIconObj = mHeroIconObj.TryDispose();
            mMiniMapObj = mMiniMapObj.TryDispose();
            mCardTipsPanel = mCardTipsPanel.TryDispose();
            mCardName = mCardName.TryDispose();
            mCardDesc = mCardDesc.TryDispose();
            mAITrusteeship = mAITrusteeship.TryDispose();
            mAITrusteeship_CountDownText = mAITrusteeship_CountDownText.TryDispose();
            mAITrusteeship_CountNumber = mAITrusteeship_CountNumber.TryDispose();
            mAITrusteeship_CountNumber_Text = mAITrusteeship_CountNumber_Text.TryDispose();
            mAITrusteeship_TrusteeshipTips = mAITrusteeship_TrusteeshipTips.TryDispose();
            BattleTimerObj = BattleTimerObj.TryDispose();
            BattleTimeText = BattleTimeText.TryDispose();

            // The cached clock data is dropped last, so OnUpdateCtrl's null checks skip the clock
            // if it still runs.
            mViewData = null;
            mSceneData = null;

            #endregion
        }
    }
}
