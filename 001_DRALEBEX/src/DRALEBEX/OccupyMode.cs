/*
 * Drives the battle HUD overlay for a two-team mode whose stage, read from the scene data, is
 * either point occupation or car escort. Init looks up every widget, builds the OccupyCarMode
 * helper and hooks OnUpdates onto the battle late timer, so all later work happens inside that
 * tick. Each tick reads the current VMCarSceneData and shows the start countdown until the battle
 * begins, then refreshes scores, the clock and the active stage's progress. The player's team is
 * drawn on the left and blue: team 0 reads the A fields as left, any other team the B fields.
 * leftRatio and rightRatio are shared between the occupy-progress and result paths, and OnHide,
 * OnDestroy or Dispose unhook the handlers.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public partial class OccupyMode : BaseGameSceneTop, IntefaceGameMode
    {
        #region 变量
        private PanelBattleResultRankLogic logic;
        #region -- UI部分 --
		private GameObject mModeView;
        private GameObject mScoreView;
        private GameObject mProcessView;
        private GameObject mReadyCdView;
        private GameObject mNumParticle;
        private Image mGrayPanel;

        private Image mTeamTag;
        private Sprite mNoTeamTag;
        private Sprite mMyTeamTag;
        private Sprite mOtherTeamTag;

        private GameObject mMyteamProcessBg;
        private GameObject mOtherTeamProcessBg;
        private Text mLeftTeamProcess;
        private Text mRightTeamProcess;
        private Text mPlayerCount;
        private Image mMyTeamProcessTag;
        private Image mOtherTeamProcessTag;
        private GameObject mMyTeamProcessHandle;
        private GameObject mOtherTeamProcessHandle;
        private GameObject mMyTeamProcessStreamer;
        private GameObject mOtherTeamProcessStreamer;
        private GameObject mMyTeamEffect;
        private GameObject mOtherTeamEffect;
        private GameObject mMyTeamProcessImg;
        private GameObject mOtherTeamProcessImg;
        private GameObject mLeftTeamProcessTag;
        private GameObject mRightTeamProcessTag;
        private GameObject mMyTeamScoreEffect;
        private GameObject mOtherTeamScoreEffect;
        private GameObject mMyTeamGuideEffect;
        private Text mLeftScore;
        private Text mRightScore;
        private Text mPlayerScoreCountText;
        private Text mEnemyScoreCountText;
        private Text mCd;
        /// <summary>
        /// Score values shown on the last tick; UpdateScore compares against them so the pop
        /// animation and score effect run only when a score changes.
        /// </summary>
        private int mLastLeftScore;
        private int mLastRightScore;
        private bool mLeftScale = true;
        private bool mRightScale = true;
        private Text mCdReady;
        private Text mNote;
        private Text mArrivePoint;
        private GameObject mNoteView;
        private Image mCDImage;
        #endregion

        /// <summary>
        /// Companion view for the escort-car stage; it is built in Init over the same mode view and
        /// receives every Reset, Update, hide and destroy call made here.
        /// </summary>
        private OccupyCarMode mCarMode;
        private CanvasGroup mCvansGrounpProcess;
        private PanelBattleSceneTopView view;
        /// <summary>
        /// Countdown seconds shown in the ready view; it is read from the scene data in
        /// ExecuteReadInited and refreshed in Reset when scene data exists.
        /// </summary>
        private int mBeginBattleCD;
        private LFixed mTimeCd = LFixed.zero;
        private bool mIsInOccupy = true;
        /// <summary>
        /// One-shot flags for the 75% progress bubbles, one per side; they are cleared in Reset so
        /// each round can show each bubble once.
        /// </summary>
        private bool isCanShowMineTips = true;
        private bool isCanShowOtherTips = true;
        /// <summary>
        /// Player counts last animated on the point; a count of 0 means nothing was shown, so the
        /// next non-zero count on that side animates again.
        /// </summary>
        private int mLastPlayerNum;
        private int mLastOtherNum;
        /// <summary>
        /// Floored and capped progress percentages from the previous tick, used to skip redundant
        /// text updates and to detect a rise for the pop animation.
        /// </summary>
        private int mLastLeftPro;
        private int mLastRightPro;
        /// <summary>
        /// Width of a progress mask at 100%: a ratio of 50 gives 0.5 × 196 = 98.
        /// </summary>
        private int MaxLenth = 196;
        /// <summary>
        /// Total shown next to both score texts in Init.
        /// </summary>
        private int MaxScore = 2;
        #endregion

        #region 占点玩法UI
        private bool mHavaShowOccupyResultNote = false;
        private bool mPlayRoundResult = false;
        #region 成员
        /// <summary>
        /// Set on the first tick with valid scene data so ExecuteReadInited runs exactly once per
        /// instance.
        /// </summary>
        private bool mIsInited = false;
        /// <summary>
        /// Local copy of the scene's battle-begun state; OnUpdates uses it to pick between the
        /// countdown branch and the in-battle branch, and Reset clears it so a new round returns to
        /// the countdown.
        /// </summary>
        private bool mBattleBegin = false;
        /// <summary>
        /// Last countdown value passed to UpdateBattleBeginCD, so the countdown UI is touched only
        /// when the second changes.
        /// </summary>
        private int mBattleBeginCD = 0;
        private int mGameTotalTime = 0;
        private int mMaxScore = 0;
        private GameViewData mViewData;
        [SerializeField]
        private GameObject mTargetSignView;
        [SerializeField]
        private GameObject mTargetSign;
        [SerializeField]
        private Image BlueProgressImg;
        [SerializeField]
        private GameObject BluePoint;
        [SerializeField]
        private GameObject BlueSign;
        [SerializeField]
        private GameObject RedPoint;
        [SerializeField]
        private Image RedProgress;
        [SerializeField]
        private GameObject RedSign;
        [SerializeField]
        private GameObject GrayPoint;
        [SerializeField]
        private GameObject GraySign;
        [SerializeField]
        private Text mTargetText;
        #endregion

        #region 追加时间
        private GameObject mAddTimeTag;
        private GameObject mAddTimeSliderEffect;
        private Image mAddTimeTagImag;
        private Text mAddtionNote;
        #endregion
        #region 扩展
        private RectTransform mRedMask;
        private RectTransform mBlueMask;
        /// <summary>
        /// Half the target-sign view's size, captured in Init; GetPositonByAngle uses them to place
        /// the sign on the view's edge.
        /// </summary>
        private float InitHalfWidth;
        private float InitHalfHeight;

        #endregion
        #endregion

        /// <summary>
        /// Distance from the target beyond which OnTargetUpdate shows the direction sign; at 24 or
        /// less it is hidden.
        /// </summary>
        private const int MaxDis = 24;

        /// <summary>
        /// Stage last seen in the scene data; UpdateCurMode reacts only when it changes, and the
        /// progress and target code branch on it.
        /// </summary>
        private E_OCCUPY_LINK_TYPE CurMode;

        public OccupyMode(PanelBattleSceneTopView gameSceneView)
        {
            view = gameSceneView;
        }

        #region 颜色
        /// <summary>
        /// Team colours for the target text: blue for the player's side, red otherwise.
        /// </summary>
        private Color RedColor = new Color(239f / 255, 65f / 255, 73f / 255);
        private Color BlueColor = new Color(12f / 255, 166f / 255, 254f / 255);
        #endregion

        #region UI元素
        /// <summary>
        /// Looks up every child widget of the instantiated mode prefab and the parent view, caches
        /// the three team-tag sprites from their images, sets default texts, then runs Reset,
        /// registers events and reads the occupy point position.
        /// </summary>
        public void Init()
        {
            mViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            mGrayPanel = view.GetChildUIScript<Image>("Gray");
            mModeView = this.CreateModeUI(UIPanelPrefabPathConfig.OCCUPY_MODE_VIEW, view.transform);
            mProcessView = mModeView.FindChildObj("Process");
            mCvansGrounpProcess = mProcessView.GetComponent<CanvasGroup>();
            mScoreView = mModeView.FindChildObj("Score");
            mLeftTeamProcess = mProcessView.GetChildUIScript<Text>("MyTeamProcess");
            mRightTeamProcess = mProcessView.GetChildUIScript<Text>("OtherTeamProcess");
            mPlayerCount = mProcessView.GetChildUIScript<Text>("PlayerCount");
            mTeamTag = mProcessView.GetChildUIScript<Image>("MyTeam");
            mMyTeamTag = mTeamTag.sprite;
            mOtherTeamTag = mProcessView.GetChildUIScript<Image>("OhterTeam").sprite;
            mNoTeamTag = mProcessView.GetChildUIScript<Image>("NoTeam").sprite;

            mMyTeamProcessTag = mProcessView.GetChildUIScript<Image>("Bulepanel/MyTeamProcess");
            mBlueMask = mProcessView.GetChildUIScript<RectTransform>("Bulepanel");
            mRedMask = mProcessView.GetChildUIScript<RectTransform>("RedPanel");
            mOtherTeamProcessTag = mProcessView.GetChildUIScript<Image>("RedPanel/OtherTeamProcess");
            mMyteamProcessBg = mProcessView.FindChildObj("Bulepanel/BlueBg");
            mOtherTeamProcessBg = mProcessView.FindChildObj("RedPanel/RedBg");
            mMyTeamProcessTag.gameObject.SetActive2(false);
            mOtherTeamProcessTag.gameObject.SetActive2(false);
            mMyTeamProcessTag.gameObject.SetActive2(true);
            mOtherTeamProcessTag.gameObject.SetActive2(true);
            mMyTeamGuideEffect = mProcessView.FindChildObj("Bulepanel/MyTeamProcess/ui_zd_remind");
            mMyTeamGuideEffect.SetActive(false);

            mNumParticle = mProcessView.FindChildObj("NumParticle");
            var fatherScore = mModeView.FindChildObj("Score");
            mMyTeamScoreEffect = fatherScore.FindChildObj("score_increase/score_blue");
            mOtherTeamScoreEffect = fatherScore.FindChildObj("score_increase/score_red");
            mLeftScore = fatherScore.GetChildUIScript<Text>("PlayScore");
            mRightScore = fatherScore.GetChildUIScript<Text>("EnemyScore");
            mCd = fatherScore.GetChildUIScript<Text>("GameCd");
            mPlayerScoreCountText = fatherScore.GetChildUIScript<Text>("PlayScore/PlayScoreCount");
            mEnemyScoreCountText = fatherScore.GetChildUIScript<Text>("EnemyScore/EnemyScoreCount");

            mReadyCdView = mModeView.FindChildObj("ReadyCd");
            mCdReady = mReadyCdView.GetChildUIScript<Text>("Cd");
            mNote = mReadyCdView.GetChildUIScript<Text>("Note");
            mNoteView = view.FindChildObj("Note");
            mArrivePoint = mNoteView.GetChildUIScript<Text>("Text");
            mCDImage = view.GetChildUIScript<Image>("Cd");

            mTargetSignView = mModeView.FindChildObj("TargetSign");
            mTargetSign = mTargetSignView.FindChildObj("Target");
            mTargetText = mTargetSign.GetChildUIScript<Text>("TargetText");
            BluePoint = mTargetSign.FindChildObj("BluePoint");
            BlueProgressImg = BluePoint.GetChildUIScript<Image>("Progress");
            BlueSign = mTargetSign.FindChildObj("BlueSign");
            RedPoint = mTargetSign.FindChildObj("RedPoint");
            RedProgress = RedPoint.GetChildUIScript<Image>("Progress");
            RedSign = mTargetSign.FindChildObj("RedSign");
            GrayPoint = mTargetSign.FindChildObj("GrayPoint");
            GraySign = mTargetSign.FindChildObj("GraySign");
            mTargetSignView.SetActive2(false);
            var rect = mTargetSignView.GetComponent<RectTransform>();
            InitHalfHeight = rect.sizeDelta.y / 2;
            InitHalfWidth = rect.sizeDelta.x / 2;

            // Cached from GameLogic; it is only cleared again in OnDestroy.
            logic = GameLogic.Instance.mUILogic.mBattleResultRank;

            // The point starts with the neutral tag until UpdateBattlePlayerCount sees players on
            // it.
            mTeamTag.sprite = mNoTeamTag;
            mCarMode = new OccupyCarMode(view, mModeView);
            mCarMode.Init();
            mNote.SetTextById(8);
            mLeftScore.SetText("0");
            mRightScore.SetText("0");
            //总分
            mPlayerScoreCountText.SetText(MaxScore.ToString());
            mEnemyScoreCountText.SetText(MaxScore.ToString());
            mCd.SetText("00:00");
            mPlayerCount.SetText(string.Empty);
            mLeftTeamProcess.SetText("0");
            mRightTeamProcess.SetText("0");
            #region 追加时间
            mAddTimeTag = mModeView.FindChildObj("AddTime");
            mAddtionNote = mAddTimeTag.GetChildUIScript<Text>("Text");
            mAddTimeSliderEffect = mAddTimeTag.FindChildObj("glow_yellow");
            mAddTimeTagImag = mAddTimeTag.GetChildUIScript<Image>("Image");
            #endregion
            // Reset has to run after every lookup above, because it touches the score, process,
            // ready and add-time views, both masks and mCarMode.
            Reset();
            InitEvent();
            InitOccupyPointsPos();
        }


        /// <summary>
        /// Called once from OnUpdates, which has already checked that the scene data cast
        /// succeeded, so the cast here is not null-checked.
        /// </summary>
        private void ExecuteReadInited()
        {
            var sceneData = mViewData.CurFrameBuffer.mSceneData as VMCarSceneData;
            mGameTotalTime = sceneData.GameTotalTime;
            mBeginBattleCD = sceneData.BattleBeginCD;
            mTimeCd = LFixed.zero;
            mCdReady.text = mBeginBattleCD.ToString();
        }

        /// <summary>
        /// OnUpdates then runs on every late-timer tick; RemoveEvents undoes both registrations.
        /// </summary>
        private void InitEvent()
        {
            BattleTimer.Instance.LateTimer.AddUpdateHandler(OnUpdates);
            PanelEvents.notifier.Regist("ON_MINIMAP_MOVE", OnMiniMapMove);
        }

        /// <summary>
        /// True while the minimap reports movement; the target code then measures from the camera's
        /// look-at point instead of the player.
        /// </summary>
        private bool isOnMiniMapMove = false;

        /// <summary>
        /// The event parameter is converted through IntValue to an int; 1 means moving and any
        /// other value means stopped.
        /// </summary>
        private void OnMiniMapMove(ref EventArguments e)
        {
            var state = (int)(e.param as IntValue);
            isOnMiniMapMove = (state == 1);
        }

        /// <summary>
        /// Hides the mode view and the car view and unhooks the tick, so no further updates run
        /// until the handlers are registered again.
        /// </summary>
        public void OnHide()
        {
            mTimeCd = LFixed.zero;
            mModeView.SetActive2(false);
            if (mCarMode != null)
            {
                mCarMode.OnHide();
            }
            RemoveEvents();
        }

        private void RemoveEvents()
        {
            BattleTimer.TryRemoveLateTimerHandler(OnUpdates);
            PanelEvents.notifier.Remove("ON_MINIMAP_MOVE", OnMiniMapMove);
        }


        /// <summary>
        /// Returns the HUD to its pre-battle state, used by Init and when a new round starts:
        /// countdown visible, progress hidden, masks almost empty and per-round flags cleared.
        /// </summary>
        public void Reset()
        {
            bool rightViewState = true;
            // Under the Steam UI the score view stays hidden until the battle begins; BeginAttack
            // shows it.
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                rightViewState = false;
            }
            mScoreView.SetActive2(rightViewState);
            mProcessView.SetActive2(false);
            mReadyCdView.SetActive2(true);
            mCdReady.gameObject.SetActive2(true);
            mCDImage.gameObject.SetActive2(false);
            mAddTimeTag.gameObject.SetActive2(false);
            if (mViewData != null && mViewData.CurFrameBuffer != null)
            {
                var sceneData = mViewData.CurFrameBuffer.mSceneData as VMCarSceneData;
                if (sceneData != null)
                {
                    mBeginBattleCD = sceneData.BattleBeginCD;
                }
            }
            mTimeCd = LFixed.zero;
            mCdReady.text = mBeginBattleCD.ToString();
            // Masks are shrunk to 0.1 rather than 0, keeping both bars nearly empty but non-zero
            // in width.
            mRedMask.sizeDelta = new Vector2(0.1f, mRedMask.sizeDelta.y);
            mBlueMask.sizeDelta = new Vector2(0.1f, mBlueMask.sizeDelta.y);
            isCanShowMineTips = true;
            isCanShowOtherTips = true;
            // Clearing these flags lets the escort-stage start and the result note run again next
            // round.
            isCarModeInited = false;
            mBattleBegin = false;
            mHavaShowOccupyResultNote = false;
            mPlayRoundResult = false;
            if (mCarMode != null)
                mCarMode.Reset();
        }

        /// <summary>
        /// Runs at most once per round because of mHavaShowOccupyResultNote; it treats the scene's
        /// CarTeamId as the winning team of the occupy stage.
        /// </summary>
        private void CheckOccupyResult()
        {
            if (mHavaShowOccupyResultNote)
                return;
            var clientViewData = mViewData.CurFrameBuffer.mSceneData as VMCarSceneData;
            var winerTeamId = clientViewData.CarTeamId;
            var player = mViewData.Player;
            int myTeam = player.Model.TeamId;
            bool isWin = winerTeamId == myTeam;
            mHavaShowOccupyResultNote = true;
            // The winner's side is forced to 100; the other ratio keeps its last value from
            // CheckOccupyStage.
            if (isWin)
            {
                SimpleSingleton<MAudioManager>.Instance.Play(300015, GameLogic.Instance.transform);
                leftRatio = 100;
            }
            else
            {
                SimpleSingleton<MAudioManager>.Instance.Play(300016, GameLogic.Instance.transform);
                rightRatio = 100;
            }

            mCarMode.ShowOccupyResutNote(isWin);
            // Same sizing as CheckOccupyStage: the length from leftRatio (player side) sets the
            // blue mask's width and the one from rightRatio sets the red mask; a zero ratio
            // becomes a 0.5 sliver.
            float redLenth = (leftRatio / 100) * MaxLenth;
            float blueLenth = (rightRatio / 100) * MaxLenth;
            redLenth = redLenth > 0 ? redLenth : 0.5f;
            blueLenth = blueLenth > 0 ? blueLenth : 0.5f;
            mRedMask.sizeDelta = new Vector2(blueLenth, mRedMask.sizeDelta.y);
            mBlueMask.sizeDelta = new Vector2(redLenth, mBlueMask.sizeDelta.y);
            // Ratios are floored and capped at 100 for display, so 100.7 shows as 100.
            int realRatio = Mathf.FloorToInt(leftRatio) > 100 ? 100 : Mathf.FloorToInt(leftRatio);
            mLeftTeamProcess.SetTextById(7010, new string[] { realRatio.ToString() });
            int realRightRatio = Mathf.FloorToInt(rightRatio) > 100 ? 100 : Mathf.FloorToInt(rightRatio);
            mRightTeamProcess.SetTextById(7010, new string[] { realRightRatio.ToString() });
        }

        /// <summary>
        /// Unhooks events, destroys the car view, then passes each cached reference through
        /// TryDispose and stores its return value back into the field.
        /// </summary>
        public void OnDestroy()
        {
            RemoveEvents();
            if (mCarMode != null)
            {
                mCarMode.OnDestroy();
            }
            logic = null;
            mModeView = mModeView.TryDispose();
            mScoreView = mScoreView.TryDispose();
            mProcessView = mProcessView.TryDispose();
            mReadyCdView = mReadyCdView.TryDispose();
            mNumParticle = mNumParticle.TryDispose();
            mGrayPanel = mGrayPanel.TryDispose();
            mTeamTag = mTeamTag.TryDispose();
            mNoTeamTag = mNoTeamTag.TryDispose();
            mMyTeamTag = mMyTeamTag.TryDispose();
            mOtherTeamTag = mOtherTeamTag.TryDispose();
            mLeftTeamProcess = mLeftTeamProcess.TryDispose();
            mRightTeamProcess = mRightTeamProcess.TryDispose();
            mPlayerCount = mPlayerCount.TryDispose();
            mMyTeamProcessTag = mMyTeamProcessTag.TryDispose();
            mOtherTeamProcessTag = mOtherTeamProcessTag.TryDispose();
            mMyTeamProcessHandle = mMyTeamProcessHandle.TryDispose();
            mOtherTeamProcessHandle = mOtherTeamProcessHandle.TryDispose();
            mMyTeamProcessStreamer = mMyTeamProcessStreamer.TryDispose();
            mOtherTeamProcessStreamer = mOtherTeamProcessStreamer.TryDispose();
            mMyTeamEffect = mMyTeamEffect.TryDispose();
            mOtherTeamEffect = mOtherTeamEffect.TryDispose();
            mMyTeamProcessImg = mMyTeamProcessImg.TryDispose();
            mOtherTeamProcessImg = mOtherTeamProcessImg.TryDispose();
            mLeftTeamProcessTag = mLeftTeamProcessTag.TryDispose();
            mRightTeamProcessTag = mRightTeamProcessTag.TryDispose();
            mMyteamProcessBg = mMyteamProcessBg.TryDispose();
            mOtherTeamProcessBg = mOtherTeamProcessBg.TryDispose();
            mMyTeamScoreEffect = mMyTeamScoreEffect.TryDispose();
            mOtherTeamScoreEffect = mOtherTeamScoreEffect.TryDispose();
            mLeftScore = mLeftScore.TryDispose();
            mRightScore = mRightScore.TryDispose();
            mPlayerScoreCountText = mPlayerScoreCountText.TryDispose();
            mEnemyScoreCountText = mEnemyScoreCountText.TryDispose();
            mCd = mCd.TryDispose();
            mCdReady = mCdReady.TryDispose();
            mNote = mNote.TryDispose();
            mArrivePoint = mArrivePoint.TryDispose();
            mNoteView = mNoteView.TryDispose();
            mCDImage = mCDImage.TryDispose();
            mCarMode = mCarMode.TryDispose();
            CurPoint = null;
            Sign = Sign.TryDispose();
            mTargetSignView = mTargetSignView.TryDispose();
            mTargetSign = mTargetSign.TryDispose();
            BlueProgressImg = BlueProgressImg.TryDispose();
            BluePoint = BluePoint.TryDispose();
            BlueSign = BlueSign.TryDispose();
            RedPoint = RedPoint.TryDispose();
            RedProgress = RedProgress.TryDispose();
            RedSign = RedSign.TryDispose();
            GrayPoint = GrayPoint.TryDispose();
            GraySign = GraySign.TryDispose();
            mTargetText = mTargetText.TryDispose();
            mRedMask = mRedMask.TryDispose();
            mBlueMask = mBlueMask.TryDispose();
            mCvansGrounpProcess = null;
            view = null;
        }

        /// <summary>
        /// Called once per round when the escort stage first updates: clears the occupy bar and
        /// player tag, hides the progress panel, and hides the score view under the Steam UI before
        /// starting the car view.
        /// </summary>
        private void SetStartCardModeDelay()
        {
            this.ResetProcessView();

            mProcessView.SetActive2(false);
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                mScoreView.SetActive2(false);
            }
            mCarMode.StartShow();
        }

        /// <summary>
        /// Stores the point's effect type from the last SetTargetPos call in the occupy stage.
        /// </summary>
        private int LastEffectType;
        #region 灰色遮罩
        /// <summary>
        /// Fixed-point duration that ShowGrayEffect converts to float for the timeout before the
        /// gray panel hides.
        /// </summary>
        private LFixed mShowNewGameNoteInterval = Fix.ToFix(3);

        /// <summary>
        /// Dims the screen with a 60% black panel and hides the skill buttons panel for the current
        /// UI mode; HideGrayPanel undoes both after the interval.
        /// </summary>
        private void ShowGrayEffect()
        {
            if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
            {
                UIPanelManager.HidePanelByNameFromStack("PanelSkillBtnsSteam", true);
            }
            else
            {
                UIPanelManager.HidePanelByNameFromStack("PanelSkillBtns", true);
            }
            mGrayPanel.gameObject.SetActive2(true);
            mGrayPanel.color = new Color(0, 0, 0, 0.6f);
            // The timeout is scheduled on the battle late timer, the same timer that drives
            // OnUpdates.
            BattleTimer.Instance.LateTimer.SetTimeout(HideGrayPanel, (float)mShowNewGameNoteInterval);
        }

        /// <summary>
        /// Does nothing if the view is gone or closed by then; otherwise it hides the panel and
        /// asks for the skill buttons to reopen.
        /// </summary>
        private void HideGrayPanel(TimeoutInfo t)
        {
            if (view != null && view.IsOpen())
            {
                mGrayPanel.gameObject.SetActive2(false);
                PanelEvents.notifier.DispatchCmd("PANEL_OPEN_SKILL_BTNS", null);
            }
        }

        #endregion
        #region 开始

        /// <summary>
        /// Only activates the mode view; Init and the tick must already have run for anything to
        /// show inside it.
        /// </summary>
        public void StartShow()
        {
            mModeView.SetActive2(true);
        }

        /// <summary>
        /// Runs when the scene first reports the battle begun: it notifies listeners and the gate
        /// logic, moves the car label and swaps the countdown for the progress and score views.
        /// </summary>
        private void BeginAttack()
        {
            E_BattleEvent.sNotifier.DispatchCmd("BATTLE_BEGIN", null);
            //客户端空气墙逻辑只能在这里触发
            SimpleSingleton<OpenGateLogic>.Instance.OpenGate();
            PanelEvents.notifier.DispatchCmdInt("SHOW_OCCUY_CAR_ICON", 1);
            if (mCarMode != null)
            {
                mCarMode.MoveBeginLab();
            }
            mReadyCdView.SetActive2(false);
            mProcessView.SetActive2(true);
            mScoreView.SetActive2(true);
            // Pop-in: the panel starts at 1.2, shrinks to 0.95 over 0.3, then settles at 1 over
            // 0.1 after a 0.3 delay, ending at 0.4.
            mProcessView.transform.localScale = Vector3.one * 1.2f;
            mProcessView.transform.DOScale(0.95f, 0.3f);
            mProcessView.transform.DOScale(1, 0.1f).SetDelay(0.3f);
            if (null != mCvansGrounpProcess)
            {
                mCvansGrounpProcess.DOFade(0.5f, 1.0f, 0.3f);
            }

            // Schedules PlayOccupyAudio on the late timer with a delay of 2.
            BattleTimer.Instance.LateTimer.SetTimeout(PlayOccupyAudio, (float)Fix.ToFix(2));
        }

        private void PlayOccupyAudio(TimeoutInfo t)
        {
        }
        #endregion
        #region Update
        /// <summary>
        /// Tick handler for the late timer: does nothing without a frame buffer holding
        /// VMCarSceneData, returns true once the scene reports the battle over and false on every
        /// other path.
        /// </summary>
        private bool OnUpdates(float t)
        {
            if (mViewData != null && mViewData.CurFrameBuffer != null)
            {
                var sceneData = mViewData.CurFrameBuffer.mSceneData as VMCarSceneData;
                if (sceneData != null)
                {
                    // The first valid frame reads the total time and countdown before anything
                    // else uses them.
                    if (mIsInited == false)
                    {
                        mIsInited = true;
                        ExecuteReadInited();
                    }

                    // The end check comes before any refresh, so the HUD keeps its last state once
                    // the battle is over.
                    if (sceneData.IsBattleEnd == true)
                    {
                        return true;
                    }
                    UpdateCurMode(sceneData);
                    if (mBattleBegin == true)
                    {
                        UpdateScore(sceneData);
                        UpdateProcess(sceneData);
                        string time = TimeUtil.FormatTime(sceneData.GameTime, 1);
                        if (null != mCd)
                        {
                            mCd.SetText(time);
                        }
                        SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime = sceneData.GameTime;

                        // The scene leaving the begun state with a countdown above zero marks a
                        // new round: gates are reset and Reset sets mBattleBegin to false, so the
                        // next tick takes the countdown branch.
                        bool isNewRoundBegin = (sceneData.IsBattleBegin == false) && (sceneData.BattleBeginCD > 0);

                        if (isNewRoundBegin)
                        {
                            SimpleSingleton<OpenGateLogic>.Instance.ResetAllGate();
                            Reset();

                            PanelEvents.notifier.DispatchCmdInt("SHOW_OCCUY_CAR_ICON", 1);
                        }
                    }
                    else
                    {
                        // ExecuteBattleBegin runs only on a tick where the scene state differs
                        // from the local flag; in this branch the flag is false, so that means the
                        // scene just turned true.
                        if (mBattleBegin != sceneData.IsBattleBegin)
                        {
                            ExecuteBattleBegin();
                        }
                        mBattleBegin = sceneData.IsBattleBegin;
                        UpdateBattleBeginCD(sceneData.BattleBeginCD);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reacts only when the stage changes: escort plays scene movie 0 and occupy resets it,
        /// while a missing movie controller or any other stage does nothing.
        /// </summary>
        private void UpdateCurMode(VMCarSceneData sceneData)
        {
            if (CurMode != sceneData.CurMode)
            {
                CurMode = sceneData.CurMode;

                var controler = SceneMovieControler.Current;
                switch (CurMode)
                {
                    case E_OCCUPY_LINK_TYPE.ESCORT_CAR:
                        if (controler != null)
                        {
                            controler.PlayMovie(0);
                        }
                        break;
                    case E_OCCUPY_LINK_TYPE.OCCUPY_POINT:
                        if (controler != null)
                        {
                            controler.ResetMovie(0);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// BeginAttack already hides the ready view; hiding it again here changes nothing.
        /// </summary>
        private void ExecuteBattleBegin()
        {
            BeginAttack();
            mReadyCdView.SetActive2(false);
        }

        /// <summary>
        /// Updates the countdown UI only when the second changes; for example 6 → 5 hides the
        /// numeric text and 0 hides the whole ready view, then UIGlobalFunction draws the value.
        /// </summary>
        private void UpdateBattleBeginCD(int time)
        {
            if (mBattleBeginCD != time)
            {
                mBattleBeginCD = time;
                if (time <= 5)
                {
                    mCdReady.gameObject.SetActive2(false);
                }
                if (time == 0)
                {
                    mReadyCdView.SetActive2(false);
                }
                UIGlobalFunction.Instance.UpdateBattleBeginCD(mCdReady, mCDImage, mBattleBeginCD);
            }
        }

        /// <summary>
        /// Maps team scores to sides (team 0: A left, B right; otherwise swapped) and animates a
        /// side only when its score changed to a non-zero value.
        /// </summary>
        private void UpdateScore(VMCarSceneData sceneData)
        {
            int leftScore;
            int rightScore;
            var player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if (player.Model.TeamId == 0)
            {
                leftScore = sceneData.Point_TeamA_Score;
                rightScore = sceneData.Point_TeamB_Score;
            }
            else
            {
                leftScore = sceneData.Point_TeamB_Score;
                rightScore = sceneData.Point_TeamA_Score;
            }
            // A change to 0, as after a round reset, just updates the text without the pop or the
            // effect.
            if (mLastLeftScore != leftScore)
            {
                if (leftScore != 0)
                {
                    // Pop: the text jumps to 0.8, grows to 1.2 over 0.2, and a completion callback
                    // returns it to 1 over 0.2.
                    mLeftScore.transform.localScale = Vector3.one * 0.8f;
                    mLeftScore.transform.DOScale((Vector3.one * 1.2f), 0.2f).OnComplete(() =>
                    {
                        mLeftScore.transform.DOScale((Vector3.one * 1f), 0.2f);
                    });
                    // The effect is switched off and back on, so it is enabled anew on every score
                    // change even while it is still active.
                    mMyTeamScoreEffect.SetActive2(false);
                    mMyTeamScoreEffect.SetActive2(true);
                }
                mLeftScore.SetText(leftScore);
            }
            if (mLastRightScore != rightScore)
            {
                if (rightScore != 0)
                {
                    mRightScore.transform.localScale = Vector3.one * 0.8f;
                    mRightScore.transform.DOScale((Vector3.one * 1.2f), 0.2f).OnComplete(() =>
                    {
                        mRightScore.transform.DOScale((Vector3.one * 1f), 0.2f);
                    });
                    mOtherTeamScoreEffect.SetActive2(false);
                    mOtherTeamScoreEffect.SetActive2(true);
                }
                mRightScore.SetText(rightScore);
            }
            mLastRightScore = rightScore;
            mLastLeftScore = leftScore;
        }

        /// <summary>
        /// Occupy progress percentages for the player side and the other side; GetOccupyRatio
        /// writes them and CheckOccupyResult may force one to 100.
        /// </summary>
        private float leftRatio = 0;
        private float rightRatio = 0;
        /// <summary>
        /// Sends the tick to the handler for the current stage; any other stage leaves the progress
        /// display as it is.
        /// </summary>
        private void UpdateProcess(VMCarSceneData sceneData)
        {
            if (sceneData == null)
            {
                return;
            }

            switch (CurMode)
            {
                case E_OCCUPY_LINK_TYPE.ESCORT_CAR:
                    CheckCardModeStage(sceneData);
                    break;
                case E_OCCUPY_LINK_TYPE.OCCUPY_POINT:
                    CheckOccupyStage(sceneData);
                    break;
            }
        }

        /// <summary>
        /// Every escort-stage tick first settles the occupy result, which is guarded to run once,
        /// then either shows the round result once or updates the car view.
        /// </summary>
        private void CheckCardModeStage(VMCarSceneData sceneData)
        {
            CheckOccupyResult();
            if (sceneData.IsCarModeEnd)
            {
                //回合结束
                if (mPlayRoundResult == false)
                {
                    CarModeEnd(sceneData);
                    mPlayRoundResult = true;
                }
            }
            else
            {
                if (mCarMode != null)
                {
                    mCarMode.Update();
                    // The first car-view update of a round shows the car icon with mode 2 and
                    // switches the panel layout via SetStartCardModeDelay.
                    if (isCarModeInited == false)
                    {
                        PanelEvents.notifier.DispatchCmdInt("SHOW_OCCUY_CAR_ICON", 2);
                        isCarModeInited = true;
                        SetStartCardModeDelay();
                    }
                }
            }
        }


        /// <summary>
        /// Spawns the status-change effect on the blue mask when the player's team won and on the
        /// red mask otherwise.
        /// </summary>
        private void ShowEffectOnOccupyEnd(bool isMyTeamWin)
        {
            Transform mask = isMyTeamWin ? mBlueMask.transform : mRedMask.transform;
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.CarModeStatusChangeEffect,
                mask,
                Vector3.zero,
                Vector3.zero,
                Vector3.zero,
                string.Empty,
                true,
                false);
        }

        /// <summary>
        /// Picks one of four result states from two tests, whether the player's team won and
        /// whether it holds the car team id; the chain covers all four combinations, so the state
        /// passed on is always 1–4.
        /// </summary>
        private void CarModeEnd(VMCarSceneData sceneData)
        {
            int state = 0;

            int deliverWinTeamId = sceneData.WinTeamId;
            int myId = mViewData.Player.Model.TeamId;


            int carPersentTeamId = sceneData.CarTeamId;

            if (deliverWinTeamId == myId && myId == carPersentTeamId)
            {
                //中途攻防转换，玩家夺下。此时客户端显示攻防转换和胜利
                state = 1;
            }
            else if (deliverWinTeamId != myId && myId == carPersentTeamId)
            {
                //中途攻防转换，一队夺下。此时客户端显示攻防转换和失败
                state = 2;
            }
            else if (deliverWinTeamId == myId && myId != carPersentTeamId)
            {
                //因为其它队伍获得积分获胜，此时客户端显示胜利
                state = 3;
            }
            else if (deliverWinTeamId != myId && myId != carPersentTeamId)
            {
                //因为其它队伍获得积分获胜，此时客户端显示失败
                state = 4;
            }

            mCarMode.ShowCarmodeResult(state);
            ShowGrayEffect();
        }

        /// <summary>
        /// Per tick of the occupy stage: reads the ratios, resizes the two masks, updates the
        /// percentage texts, plays pops and bubbles, then refreshes the player count and add-time
        /// bar.
        /// </summary>
        private void CheckOccupyStage(VMCarSceneData sceneData)
        {
            GetOccupyRatio(sceneData);

            // With MaxLenth 196, left 25 and right 0 give lengths 49 and 0.5, so the blue mask
            // becomes 49 wide and the red mask 0.5.
            float redLenth = (leftRatio / 100) * MaxLenth;
            float blueLenth = (rightRatio / 100) * MaxLenth;
            redLenth = redLenth > 0 ? redLenth : 0.5f;
            blueLenth = blueLenth > 0 ? blueLenth : 0.5f;
            mRedMask.sizeDelta = new Vector2(blueLenth, mRedMask.sizeDelta.y);
            mBlueMask.sizeDelta = new Vector2(redLenth, mBlueMask.sizeDelta.y);

            // In guide mode the guide effect is turned on once the player side passes 10%;
            // GuideEffectIsPlayed is not cleared by Reset, so it happens once per instance.
            int realRatio = Mathf.FloorToInt(leftRatio) > 100 ? 100 : Mathf.FloorToInt(leftRatio);
            //引导模式
            if (realRatio > 10 && VMConfig.GuideMode && !GuideEffectIsPlayed)
            {
                GuideEffectIsPlayed = true;
                mMyTeamGuideEffect.SetActive(leftRatio > 0);
            }
            if (mLastLeftPro != realRatio)
                mLeftTeamProcess.SetTextById(7010, new string[] { realRatio.ToString() });
            int realRightRatio = Mathf.FloorToInt(rightRatio) > 100 ? 100 : Mathf.FloorToInt(rightRatio);
            if (mLastRightPro != realRightRatio)
            {
                mRightTeamProcess.SetTextById(7010, new string[] { realRightRatio.ToString() });
            }
            // The values are integers, so the 0.8 test means a rise of at least 1; the else-if
            // lets only one side pop per tick, the left side first.
            if (realRatio != mLastLeftPro && realRatio - mLastLeftPro > 0.8f)
            {
                Sequence sequence = DOTween.Sequence();
                sequence.Append(mLeftTeamProcess.transform.DOScale(Vector3.one * 1.2f, 0.2f));
                sequence.Append(mLeftTeamProcess.transform.DOScale(Vector3.one * 1, 0.05f));
            }
            else if (realRightRatio != mLastRightPro && realRightRatio - mLastRightPro > 0.8f)
            {
                Sequence sequence = DOTween.Sequence();
                sequence.Append(mRightTeamProcess.transform.DOScale(Vector3.one * 1.2f, 0.2f));
                sequence.Append(mRightTeamProcess.transform.DOScale(Vector3.one * 1, 0.05f));
            }

            //弹气泡
            if (leftRatio >= 75f && isCanShowMineTips)
            {
                // The first tick each round where the player side reaches 75% shows bubble 278;
                // otherwise the other side reaching 75% shows bubble 279 once and also raises the
                // point tip event.
                isCanShowMineTips = false;

                if (mCarMode != null)
                {
                    mCarMode.ShowNote(278, true);
                }
            }
            else if (rightRatio >= 75f && isCanShowOtherTips)
            {
                if (mCarMode != null)
                {
                    mCarMode.ShowNote(279, false);
                }
                isCanShowOtherTips = false;
                E_BattleEvent.sNotifier.DispatchCmdInt("BATTLE_TIPS_POINT", 1);
            }
            // Saved after all comparisons so the next tick can detect changes.
            mLastLeftPro = realRatio;
            mLastRightPro = realRightRatio;
            UpdateBattlePlayerCount(sceneData);
            UpdateAddTimeState(sceneData);
        }
        /// <summary>
        /// Shows the add-time bar while the point's extra time is above zero and hides it at zero
        /// or below.
        /// </summary>
        public void UpdateAddTimeState(VMCarSceneData sceneData)
        {
            if (sceneData != null)
            {
                float addTimeValue = sceneData.GetOccupyPointsData().OccupyAdditionalTime;
                // The remaining extra time as a fraction of the configured maximum, used for the
                // bar's fill.
                float fillAmout = addTimeValue / (float)GameConfig.GAME_OCCUPY_ADDITIONAL_TIME;
                if (addTimeValue > 0)
                {
                    mAddTimeTagImag.fillAmount = fillAmout;
                    // Moves the glow to the fill edge: fill 0 puts it at -156, 0.5 at 0 and 1 at
                    // 156.
                    mAddTimeSliderEffect.transform.SetLocalPositionX(2 * (mAddTimeTagImag.fillAmount - 0.5f) * 156);
                    // The sound plays only on the tick where the bar goes from hidden to shown.
                    if (mAddTimeTag.activeSelf == false)
                    {
                        SimpleSingleton<MAudioManager>.Instance.Play(300017, GameLogic.Instance.transform);
                    }
                    mAddTimeTag.gameObject.SetActive2(true);
                    mAddtionNote.SetTextById(52);
                }
                else
                {
                    mAddTimeTag.gameObject.SetActive2(false);
                }
            }
        }

        /// <summary>
        /// Same side mapping as the scores: team 0 reads A as left, any other team reads B as left.
        /// </summary>
        private void GetOccupyRatio(VMCarSceneData sceneData)
        {
            var player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if (player.Model.TeamId == 0)
            {
                leftRatio = sceneData.OccupyPointsData.Point_TeamA_P;
                rightRatio = sceneData.OccupyPointsData.Point_TeamB_P;
            }
            else
            {
                leftRatio = sceneData.OccupyPointsData.Point_TeamB_P;
                rightRatio = sceneData.OccupyPointsData.Point_TeamA_P;
            }
        }

        /// <summary>
        /// Empties both masks, zeroes both percentage texts and clears the point tag and count;
        /// SetStartCardModeDelay calls it when the escort stage begins.
        /// </summary>
        private void ResetProcessView()
        {
            mRedMask.sizeDelta = new Vector2(0.1f, mRedMask.sizeDelta.y);
            mBlueMask.sizeDelta = new Vector2(0.1f, mBlueMask.sizeDelta.y);
            mLeftTeamProcess.SetTextById(7010, new string[] { "0" });
            mRightTeamProcess.SetTextById(7010, new string[] { "0" });
            mLeftScale = true;
            mRightScale = true;
            mTeamTag.sprite = mNoTeamTag;
            mPlayerCount.SetText(string.Empty);
        }

        /// <summary>
        /// Shows which side alone stands on the point: only own players gives the own-team tag and
        /// count, only enemies gives the enemy tag and count, and none or both gives the neutral
        /// tag and empty text.
        /// </summary>
        private void UpdateBattlePlayerCount(VMCarSceneData sceneData)
        {
            if (sceneData == null)
            {
                return;
            }
            int playerCount = 0;
            int otherCount = 0;
            var player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if (player.Model.TeamId == 0)
            {
                playerCount = sceneData.OccupyPointsData.Point_TeamA_Count;
                otherCount = sceneData.OccupyPointsData.Point_TeamB_Count;
            }
            else
            {
                playerCount = sceneData.OccupyPointsData.Point_TeamB_Count;
                otherCount = sceneData.OccupyPointsData.Point_TeamA_Count;
            }
            // The opposite side's last count is zeroed so that its next appearance animates even
            // if it has the same count as before.
            if (playerCount > 0 && otherCount == 0)
            {
                mTeamTag.sprite = mMyTeamTag;
                mPlayerCount.SetText(playerCount.ToString());
                mLastOtherNum = 0;
                if (playerCount != mLastPlayerNum)
                {
                    mLastPlayerNum = playerCount;
                    mPlayerCount.transform.localScale = Vector3.one * 0.8f;
                    mPlayerCount.transform.DOScale((Vector3.one * 1.2f), 0.2f).OnComplete(() =>
                    {
                        mPlayerCount.transform.DOScale((Vector3.one * 1f), 0.2f);
                    });
                    ShowNumberEffect();
                }
            }
            else if (playerCount == 0 && otherCount > 0)
            {
                mTeamTag.sprite = mOtherTeamTag;
                mPlayerCount.SetText(otherCount.ToString());
                mLastPlayerNum = 0;
                if (otherCount != mLastOtherNum)
                {
                    mLastOtherNum = otherCount;
                    mPlayerCount.transform.localScale = Vector3.one * 0.8f;
                    mPlayerCount.transform.DOScale((Vector3.one * 1.2f), 0.2f).OnComplete(() =>
                    {
                        mPlayerCount.transform.DOScale((Vector3.one * 1f), 0.2f);
                    });
                    ShowNumberEffect();
                }
            }
            else
            {
                mLastPlayerNum = 0;
                mLastOtherNum = 0;
                mTeamTag.sprite = mNoTeamTag;
                mPlayerCount.SetText(string.Empty);
            }
        }

        /// <summary>
        /// The number particle is switched off and on to enable it anew for each count change.
        /// </summary>
        private void ShowNumberEffect()
        {
            mNumParticle.SetActive2(false);
            mNumParticle.SetActive2(true);
        }
        #endregion
        #endregion

        #region Target相关
        /// <summary>
        /// World position of the occupy point and its logic object, set by InitOccupyPointsPos and
        /// used by the target sign code.
        /// </summary>
        private Vector3 PointPos = Vector3.zero;
        private OccupyPointLogic CurPoint = null;
        private int times = 0;

        /// <summary>
        /// Does nothing without a current OccupyPoints; otherwise the loop leaves CurPoint and
        /// PointPos set to the last entry in the list.
        /// </summary>
        private void InitOccupyPointsPos()
        {
            if (OccupyPoints.Current == null)
            {
                return;
            }
            List<OccupyPointLogic> points = OccupyPoints.Current.PointsList;
            for (int i = 0, len = points.Count; i < len; i++)
            {
                OccupyPointLogic point = points[i];
                CurPoint = point;
                PointPos = point.gameObject.transform.position;
            }
        }

        /// <summary>
        /// Decides whether to show the target sign: it measures from the player, or from the camera
        /// look-at point while the minimap moves, to the point or the car, and shows the sign only
        /// when that distance exceeds MaxDis, a stage is set, the battle has begun and
        /// IsFightStatus is false.
        /// </summary>
        private void OnTargetUpdate(VMCarSceneData sceneData)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData == null || viewData.Player == null || viewData.Player.Model == null || viewData.Player.mTransform == null)
            {
                return;
            }
            ViewEntity player = viewData.Player;
            Vector3 playerPos;
            // The look-at point is used while the minimap moves, so the sign follows the view
            // rather than the player.
            if (isOnMiniMapMove)
            {
                var playerCameraController = player.mVCameraCtrl;
                playerPos = playerCameraController.GetLookAtPos();
            }
            else
            {
                playerPos = player.mTransform.position;
            }
            playerPos.y = 0;
            var isBattleEnd = player.Model.IsFightStatus;

            // In the occupy stage the target is the cached point; in any other stage it is the
            // car's transform.
            Vector3 curPointPos = CurMode == E_OCCUPY_LINK_TYPE.OCCUPY_POINT ? PointPos : viewData.Car.mTransform.position;
            float distance = Vector3.Distance(playerPos, curPointPos);
            if (distance > MaxDis && CurMode != E_OCCUPY_LINK_TYPE.NONE && mBattleBegin == true && !isBattleEnd)
            {
                SetTargetPos(sceneData);
                SetTargetProgress(sceneData);
                mTargetSignView.SetActive2(true);
            }
            else
            {
                mTargetSignView.SetActive2(false);
            }
        }


        /// <summary>
        /// In the occupy stage it shows the blue or red progress ring for the side holding or
        /// claiming the point; in the escort stage both rings are hidden.
        /// </summary>
        private void SetTargetProgress(VMCarSceneData sceneData)
        {

            if (CurMode == E_OCCUPY_LINK_TYPE.OCCUPY_POINT)
            {
                var curShowEffectType = CurPoint.CurShowEffectType;
                float progerss = 0f;
                int lastTeam = -1;

                int teamCount;
                int enemyCount;
                int comparePlayerTeam = -1;
                int compareEnemyTeam = -1;
                var points = OccupyPoints.Current.PointsList;
                var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
                // The loop keeps only the last point's progress and last team, matching the last
                // point cached in CurPoint.
                for (int i = 0, len = points.Count; i < len; i++)
                {
                    progerss = sceneData.OccupyPointsData.PointProgressList[i];
                    lastTeam = sceneData.OccupyPointsData.PointLastTeamList[i];
                }
                var player = viewData.Player;
                if (player.Model.TeamId == 0)
                {
                    comparePlayerTeam = 0;
                    compareEnemyTeam = 1;
                    teamCount = sceneData.OccupyPointsData.Point_TeamA_Count;
                    enemyCount = sceneData.OccupyPointsData.Point_TeamB_Count;
                }
                else
                {
                    compareEnemyTeam = 0;
                    comparePlayerTeam = 1;
                    teamCount = sceneData.OccupyPointsData.Point_TeamB_Count;
                    enemyCount = sceneData.OccupyPointsData.Point_TeamA_Count;
                }
                // The blue ring shows when the player's team held the point last, or when nobody
                // held it (-1) and only own players are on it; the red ring shows when the enemy
                // held it last or enemies are on an unheld point.
                bool playerProgress = comparePlayerTeam == lastTeam || ((lastTeam == -1) && enemyCount <= 0 && teamCount > 0);
                bool enemyProgress = compareEnemyTeam == lastTeam || (enemyCount > 0 && lastTeam == -1);

                RedProgress.gameObject.SetActive2(enemyProgress);
                BlueProgressImg.gameObject.SetActive2(playerProgress);
                // The two fills are complementary: progress 30 gives blue 0.3 and red 0.7.
                BlueProgressImg.fillAmount = progerss / 100;
                RedProgress.fillAmount = 1 - progerss / 100;
            }
            else
            {
                RedProgress.gameObject.SetActive2(false);
                BlueProgressImg.gameObject.SetActive2(false);
            }


        }

        /// <summary>
        /// The sign object currently pointing at the target; SetTargetPos chooses it and rotates
        /// and places it.
        /// </summary>
        private GameObject Sign;
        /// <summary>
        /// Set after the first escort-stage call, so the colours and text for the car are chosen
        /// once and later calls only reposition the sign.
        /// </summary>
        private bool isCarStateBeenInit;

        /// <summary>
        /// Colours the target marker for the current stage, then points the chosen sign from the
        /// target towards the player and moves the marker to the edge of the sign view.
        /// </summary>
        private void SetTargetPos(VMCarSceneData sceneData)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            ViewEntity player = viewData.Player;
            if (CurMode == E_OCCUPY_LINK_TYPE.OCCUPY_POINT)
            {
                float progerss = 0f;
                int lastTeam = -1;
                int teamCount;
                int enemyCount;
                int comparePlayerTeam = -1;
                int compareEnemyTeam = -1;
                var points = OccupyPoints.Current.PointsList;
                // As in SetTargetProgress, only the last point's progress and team are kept.
                for (int i = 0, len = points.Count; i < len; i++)
                {
                    progerss = sceneData.OccupyPointsData.PointProgressList[i];
                    lastTeam = sceneData.OccupyPointsData.PointLastTeamList[i];
                }
                if (player.Model.TeamId == 0)
                {
                    comparePlayerTeam = 0;
                    compareEnemyTeam = 1;
                    teamCount = sceneData.OccupyPointsData.Point_TeamA_Count;
                    enemyCount = sceneData.OccupyPointsData.Point_TeamB_Count;
                }
                else
                {
                    compareEnemyTeam = 0;
                    comparePlayerTeam = 1;
                    teamCount = sceneData.OccupyPointsData.Point_TeamB_Count;
                    enemyCount = sceneData.OccupyPointsData.Point_TeamA_Count;

                }


                var curShowEffectType = CurPoint.CurShowEffectType;
                // The blue, red and gray cases use the same rules as the rings; gray means neither
                // side holds or is claiming the point, and then the text uses the red branch's id
                // and colour.
                bool isBlue = comparePlayerTeam == lastTeam || (lastTeam == -1) && enemyCount <= 0 && teamCount > 0;
                bool isRed = compareEnemyTeam == lastTeam || (enemyCount > 0 && lastTeam == -1);
                bool isGray = isBlue == false && isRed == false;
                GrayPoint.SetActive2(isGray);
                BluePoint.SetActive2(isBlue);
                RedPoint.SetActive2(isRed);
                GraySign.SetActive2(isGray);
                RedSign.SetActive2(isRed);
                BlueSign.SetActive2(isBlue);
                LastEffectType = (int)curShowEffectType;
                int textId = isBlue ? 224 : 221;
                mTargetText.SetTextById(textId);
                mTargetText.color = isBlue ? BlueColor : RedColor;
                Sign = isBlue ? BlueSign : isRed ? RedSign : GraySign;
            }
            else if (CurMode == E_OCCUPY_LINK_TYPE.ESCORT_CAR)
            {
                // The player is blue when their team id equals the scene's car team id, red
                // otherwise; gray is never used in this stage.
                if (isCarStateBeenInit == false)
                {
                    isCarStateBeenInit = true;

                    int playerTeam = mViewData.Player.Model.TeamId;
                    int carTeam = sceneData.CarTeamId;

                    GrayPoint.SetActive2(false);
                    bool Isblue = playerTeam == carTeam;
                    BluePoint.SetActive2(Isblue);
                    RedPoint.SetActive2(!Isblue);
                    GraySign.SetActive2(false);
                    RedSign.SetActive2(!Isblue);
                    BlueSign.SetActive2(Isblue);
                    int textId = Isblue ? 222 : 223;
                    mTargetText.SetTextById(textId);
                    mTargetText.gameObject.SetActive2(true);
                    mTargetText.color = Isblue ? BlueColor : RedColor;
                    Sign = Isblue ? BlueSign : RedSign;
                }
            }
            // Returns before positioning if no sign has been chosen yet.
            if (Sign == null)
            {
                return;
            }
            Vector3 playerPos;
            if (isOnMiniMapMove)
            {
                var playerCameraController = player.mVCameraCtrl;
                playerPos = playerCameraController.GetLookAtPos();
            }
            else
            {
                playerPos = player.mTransform.position;
            }

            playerPos.y = 0;
            Vector3 curPointPos = CurMode == E_OCCUPY_LINK_TYPE.OCCUPY_POINT ? PointPos : viewData.Car.mTransform.position;
            // The direction runs from the target to the player and is converted to fixed point for
            // Tr.Angle, which returns an integer angle.
            Vector3 direction = playerPos - curPointPos;
            int angle = Tr.Angle(Fix.ToFix(direction.x), Fix.ToFix(direction.z));
            // With a mirrored camera the angle is turned by 180 so the sign still points the right
            // way on screen.
            angle = GameConfig.MirroredCamera ? angle + 180 : angle;
            // 270 minus the angle gives the sign's Z rotation; for example an angle of 90 gives
            // 180.
            float realAngle = 270 - angle;
            Sign.transform.localRotation = Quaternion.Euler(0, 0, realAngle);
            // Degrees to radians, then the sign sits on a circle of radius 55 at that angle around
            // its parent.
            realAngle*= 0.017453292f;
            Sign.transform.localPosition = new Vector3(55*Mathf.Cos(realAngle),55*Mathf.Sin(realAngle), 0f);
            // Unity reports the world Z rotation in 0–360, which is the range GetPositonByAngle
            // expects; the result places the whole marker inside the sign view.
            Vector2 position = GetPositonByAngle((int)Sign.transform.rotation.eulerAngles.z);
            mTargetSign.transform.localPosition = position;
        }

        /// <summary>
        /// Cleared by Reset so the escort-stage start in CheckCardModeStage runs once per round.
        /// </summary>
        private bool isCarModeInited = false;
        private bool GuideEffectIsPlayed = false;


        /// <summary>
        /// Maps an angle in 0–360 to a point on the edge of a box of the view's half width and half
        /// height, by splitting it into a quadrant and then into the 45-degree halves of that
        /// quadrant.
        /// </summary>
        private Vector2 GetPositonByAngle(int angle)
        {
            Vector2 pos = new Vector2();
            // 0–90 is quadrant 1, 91–180 is 2, 181–270 is 3 and anything above is 4; the angle is
            // then reduced to 0–90 within its quadrant.
            int quadrant = angle <= 90 ? 1 : angle > 90 && angle <= 180 ? 2 : angle > 180 && angle <= 270 ? 3 : 4;
            angle = angle - 90 * (quadrant - 1);
            bool IsBetween = angle > 45;
            angle = IsBetween ? angle - 45 : angle;
            // The half above 45 in quadrants 1 and 3 uses the half height, every other case the
            // half width.
            float combindHalf = IsBetween && (quadrant == 1 || quadrant == 3) ? InitHalfHeight : InitHalfWidth;
            int disAngle = 90 - angle;
            // length is half × a / (90 − a); angle 30 gives W × 30 / 60 = W/2, so pos = (W, W/2);
            // angle 60 becomes 15 with H, giving H × 15 / 75 = H/5, so pos = (0.8H, H).
            float length = combindHalf * angle / disAngle;
            // The quadrant only decides which axis gets the full half size and which signs are
            // applied; angle 0 lands at (W, 0) and angle 90 at (0, H).
            if (quadrant == 1)
            {
                pos.x = IsBetween ? combindHalf - length : combindHalf;
                pos.y = IsBetween ? combindHalf : length;
            }
            else if (quadrant == 2)
            {
                pos.x = IsBetween ? combindHalf : length;
                pos.x = pos.x * -1;
                pos.y = IsBetween ? combindHalf - length : combindHalf;

            }
            else if (quadrant == 3)
            {
                pos.x = IsBetween ? combindHalf - length : combindHalf;
                pos.x = pos.x * -1f;
                pos.y = IsBetween ? combindHalf : length;
                pos.y = pos.y * -1;
            }
            else
            {
                pos.x = IsBetween ? combindHalf : length;
                pos.y = IsBetween ? combindHalf - length : combindHalf;
                pos.y = pos.y * -1;
            }
            return pos;
        }
        #endregion

        /// <summary>
        /// A second call returns early; the first marks the instance disposed, runs the base
        /// disposal, then OnDestroy.
        /// </summary>
        public override void Dispose()
        {
            if (!mDispose)
            {
                mDispose = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            OnDestroy();
        }
        /// <summary>
        /// Guard flag that keeps Dispose from running twice.
        /// </summary>
        private bool mDispose = false;

        public void Start()
        {
        }
    }
}
