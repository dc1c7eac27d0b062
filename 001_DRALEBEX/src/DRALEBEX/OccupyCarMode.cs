/*
 * Runs the bottom progress HUD and popup notes for a battle mode in which one team moves a car
 * along a path and the other team tries to stop it. The constructor only stores references. Init
 * looks up the UI children and ends with Reset. StartShow sets the running flag and picks which
 * slider belongs to the local side. After that, Update reads the current frame's VMCarSceneData
 * each frame and refreshes the progress bars, player counts, extra-time gauge, countdown and
 * score. Notes go through ShowNote and ChangeNoteAndBackImg and are hidden later by a chain of
 * timer callbacks (HideNote, then ResetNote).
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
namespace DRALEBEX
{
    public class OccupyCarMode
    {
        //ui
        private GameObject mBottom;
        /// <summary>
        /// Success colour pair for the note text's shadow and outline. The fail shadow colour is
        /// also used to tint the countdown text once it enters its final 21 seconds.
        /// </summary>
        protected Color mSucColorShadow = new Color(0.0f, 0.165f, 0.494f);
        protected Color mSucColorOutLine = new Color(0.0f, 0.176f, 0.537f);
        protected Color mFailColorShadow = new Color(0.863f, 0.04f, 0.0f);
        protected Color mFailColorOutLine = new Color(0.863f, 0.04f, 0.0f);
        PanelBattleResultRankLogic logic;
        private Text mStageCd;
        private Slider mRedTag;
        private Slider mBlueTag;
        /// <summary>
        /// mMyTag and mOtherTag point at either the blue or the red slider, chosen in
        /// SetProcessBar. They stay null until StartShow has run InitBottom.
        /// </summary>
        private Slider mMyTag;
        private Slider mOtherTag;
        private Image mAttackerImageBlue;
        private Image mAttackerImageRed;
        private Image mDefenderImageBlue;
        private Image mDefenderImageRed;
        private Image mCDImage;
        private Text mAttackerCount;
        private Text mDefenderCount;
        private GameObject mAddTimeTag;
        private GameObject mAddTimeSliderEffect;
        private Image mAddTimeTagImag;
        private GameObject endPointerTag;
        private Text mLeftDisText;
        private Text mAddtionNote;
        protected Image mCarPosTag;
        protected GameObject mCarPosTagEffect;
        protected GameObject mCarPosSliderBlueEffect;
        protected GameObject mCarPosSliderRedEffect;
        /// <summary>
        /// Set in SetProcessBar to the side-specific slider effect, so that UpdatePlayerCount can
        /// toggle effects by role instead of by colour.
        /// </summary>
        protected GameObject mAttackerSliderEffect;
        protected GameObject mDefenderSliderEffect;
        protected Image mAttackerNote;
        protected Image mDefenderNote;
        protected Image mTargetNote;

        private GameObject mBattingNote;
        private Text mBattingNoteText;

        //UI Bottom
        protected CanvasGroup mBottomCanvasGroup;

        //UI Note
        protected GameObject mNoteContainer;
        protected GameObject mRedBackObj;
        protected GameObject mBlueBackObj;
        protected Image mBlueBackImg;
        protected Text mNoteText;
        /// <summary>
        /// Background object of the note currently in use. Reset sets it to the blue one and
        /// ShowNote switches it; ShowTopNoteBgEffect toggles whichever is stored here.
        /// </summary>
        protected GameObject mCurbackImg;
        protected Outline mNoteTextOutLine;
        protected Shadow mNoteTextShadow;
        protected CanvasGroup mNoteCanvasGroup;

        //extends                 
        private Image mPointerArrow;
        private Image pointerNormalImage;
        private Image pointerRedImage;
        private Image pointerBlueImage;
        private Image pointerImage;
        private Image carTagRedImage;
        private Image carTagBlueImag;
        /// <summary>
        /// Countdown value, in whole seconds, at the last pulse. 21 means no pulse has happened
        /// yet; UpdateCD lowers it and Reset restores it.
        /// </summary>
        private int mLastTime = 21;
        private  List<Image> mStagePointerList = new List<Image>();
        private Dictionary<string, Sprite> mDicSkills = new Dictionary<string, Sprite>();
        private List<LFixed> stagePathLength = new List<LFixed>();
        private LFixed mTimerCd = LFixed.zero;

        /// <summary>
        /// Remaining distance below which UpdateLeftDistanceNotice shows the distance-to-end label.
        /// </summary>
        private float mCarModeNoteDistance = GameConfig.GAME_CARMODE_NOTE_DISTANCE;
        private bool isBegainNoteShow = false;
        /// <summary>
        /// This field initializer runs during construction, so GameLogic.Instance must already
        /// exist when an OccupyCarMode is created.
        /// </summary>
        private Transform trans = GameLogic.Instance.transform;

        bool isCarModeRunning = false;
        public bool IsCarModeRunning
        {
            get { return isCarModeRunning; }
            set { isCarModeRunning = value; }
        }

        /// <summary>
        /// Width of the local side's slider in UI units, read in InitBottom. The car marker's x
        /// position is this width times the path ratio; for example, width 600 and ratio 0.5 give x
        /// = 300.
        /// </summary>
        protected float mPathLengthByScreen = 0;
        private MAudio mAdditionalMusicAudioInfo;
        
        protected MAudio mAboutToArriveNoteAudioInfo;
        protected GameViewData mGameViewData;
        VMCarSceneData mCarSceneData;
        /// <summary>
        /// Path ratio from the previous frame. UpdateStageProgress compares against it to detect
        /// the car moving backwards.
        /// </summary>
        float mLastCur = 0f;
        /// <summary>
        /// Allows the 75% tip to fire once per approach. It is cleared when the tip shows and set
        /// again by Reset or by a backward move below 0.75.
        /// </summary>
        bool isCanShowTip = true;
        protected PanelBattleSceneTopView parentView;
        GameObject modeView;
        /// <summary>
        /// Stores only the two views. No child lookups happen until Init is called.
        /// </summary>
        public OccupyCarMode(PanelBattleSceneTopView parentView,GameObject modeView) {
            this.parentView = parentView;
            this.modeView = modeView;
        }

        #region mb
        /// <summary>
        /// Must run before StartShow or Update, because every other method reads the references
        /// filled here. Reset is called last because it uses many of those same references.
        /// </summary>
        public void Init()
        {
            mBottom = modeView.FindChildObj("Bottom");
            mBottomCanvasGroup = mBottom.GetComponent<CanvasGroup>();
            GameObject mPrgressBg = mBottom.FindChildObj("ProgressBk");

            mStageCd = mPrgressBg.GetChildUIScript<Text>("LeftTime");
            // The method group is bound once to a field, so the same delegate instance is handed
            // to the timer on every call.
            mPlayAudio = PlayUIAudio;
            // In guide mode the countdown text stays hidden. UpdateAddTimeState also checks this
            // flag, so it never re-shows the text.
            if (VMConfig.GuideMode) {
                mStageCd.gameObject.SetActive2(false);
            }
            mBlueTag = mPrgressBg.GetChildUIScript<Slider>("blueSlider");
            mRedTag = mPrgressBg.GetChildUIScript<Slider>("redSlider");
            GameObject mPropress = mPrgressBg.FindChildObj("pointer");
            mCarPosTag = mPropress.GetComponent<Image>();
            mAttackerCount = mPropress.GetChildUIScript<Text>("1/attackerCount");
            mDefenderCount = mPropress.GetChildUIScript<Text>("2/defenderCount");
            mAttackerImageBlue = mPropress.GetChildUIScript<Image>("1/attackimageblue");
            mAttackerImageRed = mPropress.GetChildUIScript<Image>("1/attackimagered");
            mDefenderImageBlue = mPropress.GetChildUIScript<Image>("2/defenderimageblue");
            mDefenderImageRed = mPropress.GetChildUIScript<Image>("2/defenderimagered");
            mCarPosTagEffect = mPropress.FindChildObj("car_progress_middle");
            mCarPosSliderBlueEffect = mPropress.FindChildObj("car_progress_side/left");
            mCarPosSliderRedEffect = mPropress.FindChildObj("car_progress_side/right");

            endPointerTag = mPrgressBg.FindChildObj("LeftDistance");
            mLeftDisText = endPointerTag.GetChildUIScript<Text>("Left");


            mBattingNote = mBottom.FindChildObj("BattingNote");
            mBattingNoteText = mBattingNote.GetChildUIScript<Text>("Text");

            //UI NOTE
            mNoteContainer = parentView.FindChildObj("Note");
            mRedBackObj = mNoteContainer.FindChildObj("Fail");
            mBlueBackObj = mNoteContainer.FindChildObj("Success");
            mNoteText = mNoteContainer.GetChildUIScript<Text>("Text");
            mNoteCanvasGroup = mNoteContainer.GetComponent<CanvasGroup>();

            mNoteTextOutLine = mNoteContainer.GetChildUIScript<Outline>("Text");
            mNoteTextShadow = mNoteContainer.GetChildUIScript<Shadow>("Text");
            logic = GameLogic.Instance.mUILogic.mBattleResultRank;
            mPointerArrow = parentView.GetChildUIScript<Image>("Pointer1");
            pointerNormalImage = mBottom.GetChildUIScript<Image>("PointerNormal");
            pointerRedImage = mBottom.GetChildUIScript<Image>("PointerRed");
            pointerBlueImage = mBottom.GetChildUIScript<Image>("PointerBlue");
            carTagRedImage = mBottom.GetChildUIScript<Image>("ProPointerRed");
            carTagBlueImag = mBottom.GetChildUIScript<Image>("ProPointerBlue");


            mCDImage = parentView.GetChildUIScript<Image>("Cd");
            
           
            mAddTimeTag = modeView.FindChildObj("AddTime");
            mAddtionNote = mAddTimeTag.GetChildUIScript<Text>("Text");
            mAddTimeSliderEffect = mAddTimeTag.FindChildObj("glow_yellow");
            mAddTimeTagImag = mAddTimeTag.GetChildUIScript<Image>("Image");
            mPcPlayScore = mBottom.GetChildUIScript<Text>("InfoGroup/PlayScore");
            mPcPlayScoreCount = mBottom.GetChildUIScript<Text>("InfoGroup/PlayScoreCount");

            mPcEnemyScore = mBottom.GetChildUIScript<Text>("InfoGroup/EnemyScore");
            mPcEnemyScoreCount = mBottom.GetChildUIScript<Text>("InfoGroup/EnemyScoreCount");
            mGameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            Reset();
        }
        #endregion
        #region Point
        /// <summary>
        /// SetProcessBar must come before the size read below, because it is what assigns mMyTag.
        /// </summary>
        protected void InitBottom()
        {
            mBattingNoteText.SetTextById(53);

            SetProcessBar();

            RectTransform rectTransform = mMyTag.transform as RectTransform;
            mPathLengthByScreen = rectTransform.sizeDelta.x;
            mBattingNote.SetActive2(false);
            // The two score-count labels are optional children. They are filled only when both are
            // found.
            if (mPcPlayScoreCount != null && mPcEnemyScoreCount != null) {
                mPcPlayScoreCount.SetText( 2.ToString());
                mPcEnemyScoreCount.SetText(2.ToString() );
            }
        }     
        /// <summary>
        /// The running flag is set first so that Update starts working. InitBottom then decides
        /// slider ownership before any progress is drawn.
        /// </summary>
        public void StartShow()
        {
            
            isCarModeRunning = true;
            mBottom.SetActive2(true);
            InitBottom();
            BeginMiniMapTips();
            ShowPathProcess();     
            ShowStartCarModeNote();
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.CarModeStatusChangeEffect, mBottom.transform, Vector3.zero, Vector3.zero, Vector3.zero, string.Empty, true, false, true);
        }
        /// <summary>
        /// The attacking side dispatches the begin-tip command. The defending side dispatches the
        /// same arrival command that UpdateStageProgress sends to the non-car team near the end.
        /// </summary>
        private void BeginMiniMapTips()
        {
            if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
            {
                E_BattleEvent.sNotifier.DispatchCmd("ON_CARMODE_BEGINTIP", null);
            }
            else
            {
                E_BattleEvent.sNotifier.DispatchCmd("BATTLE_CAR_ARRIVE", null);
            }
        }
        /// <summary>
        /// Plays the pop-in only when the bottom panel exists and is inactive. It fades through the
        /// project's three-argument DOFade, starts at scale 1.2, shrinks to 0.8 over 0.2 s, then
        /// returns to 1 over 0.1 s after a 0.2 s delay.
        /// </summary>
        protected void ShowPathProcess()
        {
            if (mBottom == null || mBottom.activeSelf)
            {
                return;
            }
            mBottom.SetActive2(true);
            if (null != mBottomCanvasGroup)
            {
                mBottomCanvasGroup.DOFade(0.5f, 1.0f, 0.3f);
            }
            mBottom.transform.localScale = Vector3.one * 1.2f;
            mBottom.transform.DOScale(0.8f, 0.2f);
            mBottom.transform.DOScale(1f, 0.1f).SetDelay(0.2f);
        }
        #endregion
        #region Note
        /// <summary>
        /// Compares the car's team in the current scene data with the player's team. The result
        /// picks both the note id and the sound; the sound id is stored in audioId and played 0.5 s
        /// later by PlayUIAudio. This assumes the frame's scene data is a VMCarSceneData.
        /// </summary>
        public void ShowStartCarModeNote()
        {
            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            VMCarSceneData data = gameViewData.CurFrameBuffer.mSceneData as VMCarSceneData;
            int carTeamId = data.CarTeamId;
            int myTeamId = gameViewData.Player.Model.TeamId;
            bool isCarTeam = carTeamId == myTeamId;
            int tip = 0;

            if (isCarTeam)
            {
                tip = 274;
                audioId = 300025;
            }
            else
            {
                tip = 275;
                audioId = 300026;
            }
            ShowNote(tip, isCarTeam);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(mPlayAudio, 0.5f);
           
        }
        private Action<TimeoutInfo> mPlayAudio; 
        /// <summary>
        /// A win selects the blue background with the success colours, and a loss selects the red
        /// background with the fail colours. The text id is then applied and the note is shown.
        /// </summary>
        public void ShowNote(int noteId,bool win)
        {
            if (win)
            {
                mNoteTextShadow.effectColor = mSucColorShadow;
                mNoteTextOutLine.effectColor = mSucColorOutLine;
                mCurbackImg = mBlueBackObj;
            }
            else
            {
                mNoteTextShadow.effectColor = mFailColorShadow;
                mNoteTextOutLine.effectColor = mFailColorOutLine;
                mCurbackImg = mRedBackObj;
            }
            mNoteText.SetTextById(noteId);
            ChangeNoteAndBackImg();
        }
        /// <summary>
        /// Show Note content
        /// </summary>
 
        protected void ChangeNoteAndBackImg()
        {
            BattleTimer.TryRemoveLateTimerTimeOut(HideNote);
            ShowTopNoteBgEffect();
            mNoteContainer.SetActive2(true);
            if (mNoteText != null)
            {
                mNoteText.gameObject.SetActive2(true);
                mNoteText.transform.localScale = Vector3.one * 0.8f;
                mNoteText.transform.DOScale(Vector3.one * 1.2f, 0.2f);
                mNoteText.transform.DOScale(Vector3.one * 1f, 0.1f).SetDelay(0.2f);
                mNoteCanvasGroup.alpha = 1f;
                SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(HideNote, 2f);
          
            }
        }

        /// <summary>
        /// Starts the fade-out, then schedules ResetNote 0.5 s later to deactivate the note
        /// objects.
        /// </summary>
        private void HideNote(TimeoutInfo f)
        {
            if (null != mNoteCanvasGroup)
            {
                mNoteCanvasGroup.DOFade(1f, 0.5f, (float)LFixed.half);
            }
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout( ResetNote, 0.5f);
        }

        /// <summary>
        /// Touches the UI only while the parent view is still open. Alpha goes back to 1 so the
        /// next note starts fully visible.
        /// </summary>
        private void ResetNote(TimeoutInfo t)
        {
            if (parentView != null && parentView.IsOpen())
            {
                mNoteCanvasGroup.alpha = 1f;
                if (null != mNoteContainer)
                {
                    mNoteContainer.SetActive2(false);
                }
                if (null != mRedBackObj)
                {
                    mRedBackObj.SetActive2(false);
                }
                if (null != mBlueBackObj)
                {
                    mBlueBackObj.SetActive2(false);
                }
            }

        }

        /// <summary>
        /// Turning the object off and on again makes anything that runs on activation start over.
        /// </summary>
        private void ShowSuccessEffect()
        {
            mBlueBackObj.SetActive2(false);
            mBlueBackObj.SetActive2(true);
        }

        public void  MoveBeginLab()
        {
            ShowNote(218, true);
        }
        /// <summary>
        /// Result codes 1 to 4 map to escort success, escort fail, defend success and defend fail,
        /// each with its own note and sound. Any other value only fades out the bottom panel and
        /// activates the empty note container. The bottom panel is deactivated when its fade
        /// completes.
        /// </summary>
        public void ShowCarmodeResult(int result) {
            if (null != mBottomCanvasGroup)
            {
                mBottomCanvasGroup.DOFade(1f, 0.5f, 0.1f).OnComplete(() => {
                    mBottom.SetActive2(false);
                });
            }
            mNoteContainer.SetActive2(true);
            var audioTransform = GameLogic.Instance.transform;
            switch (result)
            {
                case 1:
                    EscortSuccess();
                    SimpleSingleton<MAudioManager>.Instance.Play(300024, audioTransform);
                    break;
                case 2:
                    EscortFail();
                    SimpleSingleton<MAudioManager>.Instance.Play(300023, audioTransform);
                    break;
                case 3:
                    DefendSuccess();
                    SimpleSingleton<MAudioManager>.Instance.Play(300021, audioTransform);
                    break;
                case 4:
                    DefendFail();
                    SimpleSingleton<MAudioManager>.Instance.Play(300029, audioTransform);
                    break;
            }
        }
        private void EscortSuccess()
        {
            ShowNote(201,true);
        }
        private void EscortFail()
        {
            ShowNote(202,false);
        }
        private void DefendSuccess()
        {
            ShowNote(212,true);
        }
        private void DefendFail()
        {
            ShowNote(213,false);
        }
        /// <summary>
        /// A win shows note 203 in success style; a loss shows note 204 in fail style.
        /// </summary>
        public void ShowOccupyResutNote(bool win)
        {
            int id = 0;
            if (win)
            {
                id = 203;
            }
            else
            {
                id = 204;
            }
            ShowNote(id,win);
        }
        #endregion

        #region UpdateCartModeUi
        /// <summary>
        /// Returns early when TotalDistance is 0, so no progress is drawn. Otherwise the local bar
        /// fills left to right with the ratio and the other bar fills right to left with the
        /// complement. For example, ratio 0.3 gives 0.3 and 0.7, and the marker sits at 0.3 of the
        /// bar width.
        /// </summary>
        protected void UpdateStageProgress()
        {
            if (null != mCarSceneData)
            {
                if (mCarSceneData.TotalDistance == 0f)
                {
                    return;
                }
                mMyTag.value = mCarSceneData.CurPathRatio;
                mOtherTag.value = 1 - mCarSceneData.CurPathRatio;
                mCarPosTag.transform.SetAnchoridPositionX(mPathLengthByScreen * mMyTag.value);

                // Fires once when the ratio reaches 0.75. The car's team gets tip 276; the other
                // team gets tip 277 plus the arrival command. The container hides itself after 5 s
                // on the global timer.
                if (isCanShowTip && mCarSceneData.CurPathRatio >= 0.75) {
                    int tip = 0;
                    int carTeamId = mCarSceneData.CarTeamId;
                    int myTeamId = mGameViewData.Player.Model.TeamId;
                    if (carTeamId == myTeamId) {
                        tip = 276;
                    } else {
                        tip = 277;
                        E_BattleEvent.sNotifier.DispatchCmd("BATTLE_CAR_ARRIVE", null);
                    }
                    mNoteText.SetTextById(tip);
                    mNoteCanvasGroup.alpha = 1;
                    isCanShowTip = false;
                    mNoteContainer.SetActive2(true);
                    GlobalLogic.gTimer.SetTimeout((t) => {
                        mNoteContainer.SetActive2(false);
                    }, 5f);
                }
                // Re-arms the tip only when the car moved backwards and is below 0.75. For
                // example, 0.8 then 0.7 re-arms it, but 0.7 then 0.72 does not.
                if (mCarSceneData.CurPathRatio < mLastCur && mCarSceneData.CurPathRatio<0.75) {
                    isCanShowTip = true;
                }
                mLastCur = mCarSceneData.CurPathRatio;
                // Distance travelled is the ratio times the total distance. For example, 0.9 × 200
                // = 180.
                float pathTotalLength = mCarSceneData.CurPathRatio * mCarSceneData.TotalDistance;
                UpdateLeftDistanceNotice(pathTotalLength);
            }
        }
        /// <summary>
        /// Shows the label only within mCarModeNoteDistance of the end. The remaining distance is
        /// clamped at 0 and printed with one decimal followed by string 63. For example, total 100,
        /// threshold 10 and moved 95 give "5.0" plus that string.
        /// </summary>
        protected void UpdateLeftDistanceNotice(double movedDistance)
        {
            if (null != mCarSceneData)
            {
                float curSceneTotalDistance = mCarSceneData.TotalDistance;
                if (movedDistance > curSceneTotalDistance - mCarModeNoteDistance)
                {
                    endPointerTag.SetActive2(true);
                    double left = curSceneTotalDistance - movedDistance;
                    left = left < 0 ? 0 : left;
                    string name = ExtensionMethods.GetStringById(63);
                    mLeftDisText.SetText(left.ToString("0.0") + name);
                }
                else
                {
                    endPointerTag.SetActive2(false);
                }
            }
        }
        
        private void CheckCurStageLeftDistance()
        {
            if (null != mCarSceneData)
            {
                if (mCarSceneData.CurPathRatio > 0.95)
                {
                    if (mAboutToArriveNoteAudioInfo == null)
                    {
                        if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
                        {
                            mAboutToArriveNoteAudioInfo = null;
                        }
                        else
                        {
                            mAboutToArriveNoteAudioInfo = null;
                        }
                    }
                }
                else
                {
                    mAboutToArriveNoteAudioInfo = null;
                }
            }
        }

        /// <summary>
        /// The middle marker effect shows whenever either side has someone present. Each side's
        /// slider effect follows its own count. The contested note appears only when both counts
        /// are above 0.
        /// </summary>
        private void UpdatePlayerCount()
        {
            if (null != mCarSceneData)
            {
                int attacker = mCarSceneData.AttackerCount;
                int defender = mCarSceneData.DefenderCount;
                mAttackerCount.SetText( attacker.ToString());
                mDefenderCount.SetText( defender.ToString());
                mCarPosTagEffect.SetActive2(attacker > 0 || defender > 0);
                mAttackerSliderEffect.SetActive2(attacker > 0);
                mDefenderSliderEffect.SetActive2(defender > 0);

                if (attacker > 0 && defender > 0)
                {
                    mBattingNote.SetActive2(true);
                }
                else
                {
                    mBattingNote.SetActive2(false);
                }
            }
        }
        /// <summary>
        /// Always writes the remaining time. Within the last 21 s it pulses the text whenever the
        /// time has dropped at least 0.5 below mLastTime. For example, 20.4 pulses and sets
        /// mLastTime to 20, 19.6 does not pulse, and 19.4 pulses and sets it to 19.
        /// </summary>
        private void UpdateCD()
        {
            if (null != mCarSceneData)
            {
                float pathResidue = mCarSceneData.PathResidue;
                mStageCd.text = TimeUtil.FormatTime((int)mCarSceneData.PathResidue);
                if (pathResidue <= 21f && mLastTime - pathResidue >= 0.5f)
                {
                    mLastTime = Mathf.RoundToInt(pathResidue);
                    Sequence sq = DOTween.Sequence();
                    mStageCd.transform.localScale = Vector3.one;
                    sq.Append(mStageCd.transform.DOScale(Vector3.one * 0.8f, 0.2f));
                    sq.Append(mStageCd.transform.DOScale(Vector3.one * 1f, 0.08f));
                    mStageCd.color = mFailColorShadow;
                }
                else if (mLastTime == 21)
                {
                    mStageCd.text = TimeUtil.FormatTime((int)pathResidue);
                }
            }
        }
        /// <summary>
        /// Last values shown, so that a score label animates only when its value changes.
        /// </summary>
        private Text mPcPlayScore;
        private Text mPcPlayScoreCount;
        private Text mPcEnemyScore;
        private Text mPcEnemyScoreCount;
        private int mLastLeftScore = 0;
        private int mLastRightScore = 0;
        /// <summary>
        /// Team 0 shows team A's score on the left. Any other team sees team B's score there.
        /// </summary>
        private void UpdateScore()
        {
            if (null != mCarSceneData)
            {
                if (mPcPlayScore == null || mPcEnemyScore == null)
                {
                    return;
                }
                int left, right;
                ViewEntity player = SimpleSingleton<VMCache>.Instance.GetPlayer();
                if (player.Model.TeamId == 0)
                {
                    left = mCarSceneData.Point_TeamA_Score;
                    right = mCarSceneData.Point_TeamB_Score;
                }
                else
                {
                    left = mCarSceneData.Point_TeamB_Score;
                    right = mCarSceneData.Point_TeamA_Score;
                }
                if (mLastLeftScore != left)
                {
                    // A change to 0 updates the text without the pop animation.
                    if (left != 0)
                    {
                        mPcPlayScore.transform.localScale = Vector3.one * 0.8f;
                        mPcPlayScore.transform.DOScale(Vector3.one * 1.2f, 0.2f).OnComplete(() =>
                        {
                            mPcPlayScore.transform.DOScale(Vector3.one * 1f, 0.2f);
                        });
                    }
                    mPcPlayScore.SetText(left);
                }
                if (mLastRightScore != right)
                {
                    if (right != 0)
                    {
                        mPcEnemyScore.transform.localScale = Vector3.one * 0.8f;
                        mPcEnemyScore.transform.DOScale(Vector3.one * 1.2f, 0.2f).OnComplete(() =>
                        {
                            mPcEnemyScore.transform.DOScale(Vector3.one * 1f, 0.2f);
                        });
                        
                    }
                    mPcEnemyScore.SetText(right);
                   
                }
                mLastRightScore = right;
                mLastLeftScore = left;
            }
        }
        #endregion

        #region Reset
        /// <summary>
        /// The attacking side owns the blue slider and the defending side owns the red one. The
        /// other slider is set full and moved to sibling index 1, and the owned slider is moved to
        /// index 2. Because later siblings draw on top, the owned bar, starting at 0, covers the
        /// full opposing bar. The side effects are rotated 270 and 90 degrees to mirror each other.
        /// </summary>
        protected void SetProcessBar()
        {
            //设置护送方箭头为蓝色
            if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
            {
                mMyTag = mBlueTag;
                mOtherTag = mRedTag;
                mRedTag.transform.SetSiblingIndex(1);
                mRedTag.value = 1f;
                mCarPosTag.sprite = carTagBlueImag.sprite;
                pointerImage = pointerBlueImage;
                mAttackerCount.color = new Color(0f, 0.48235294f, 0.92941177f, 1f);
                mDefenderCount.color = new Color(1f, 0f, 0f, 1f);
                mDefenderImageRed.gameObject.SetActive2(true);
                mDefenderImageBlue.gameObject.SetActive2(false);
                mAttackerImageBlue.gameObject.SetActive2(true);
                mAttackerImageRed.gameObject.SetActive2(false);
                mCarPosSliderBlueEffect.transform.localRotation = Quaternion.Euler(0,270,0);
                mCarPosSliderRedEffect.transform.localRotation = Quaternion.Euler(0, 90, 0);
                mAttackerSliderEffect = mCarPosSliderBlueEffect;
                mDefenderSliderEffect = mCarPosSliderRedEffect;
            }
            //设置护送方箭头为红色
            else
            {
                mMyTag = mRedTag;
                mOtherTag = mBlueTag;
                mBlueTag.transform.SetSiblingIndex(1);
                mBlueTag.value = 1f;
                mCarPosTag.sprite = carTagRedImage.sprite;
                pointerImage = pointerRedImage;
                mDefenderImageRed.gameObject.SetActive2(false);
                mDefenderImageBlue.gameObject.SetActive2(true);
                mAttackerImageBlue.gameObject.SetActive2(false);
                mAttackerImageRed.gameObject.SetActive2(true);
                mAttackerCount.color = new Color(1f, 0f, 0f, 1f);
                mDefenderCount.color = new Color(0f, 0.48235294f, 0.92941177f, 1f);
                mCarPosSliderBlueEffect.transform.localRotation = Quaternion.Euler(0, 90, 0);
                mCarPosSliderRedEffect.transform.localRotation = Quaternion.Euler(0, 270, 0);
                mAttackerSliderEffect = mCarPosSliderRedEffect;
                mDefenderSliderEffect = mCarPosSliderBlueEffect;
            }
 
            mMyTag.direction = Slider.Direction.LeftToRight;
            mOtherTag.direction = Slider.Direction.RightToLeft;
            mMyTag.value = 0f;

            mMyTag.transform.SetSiblingIndex(2);
            mStageCd.text = TimeUtil.FormatTime(0);
        }
        /// <summary>
        /// Returns the HUD to its idle state: not running, tip re-armed, countdown sentinel back to
        /// 21, both sliders full, and path lengths reloaded from BezierPathData.Current. The car
        /// marker goes back to the red slider's x position.
        /// </summary>
        public void Reset()
        {
            isCarModeRunning = false;
            isCanShowTip = true;
            mBottom.SetActive2(false);
            endPointerTag.SetActive2(false);
            mAddTimeTag.gameObject.SetActive2(false);
            mNoteContainer.SetActive2(false);
            mCarPosTag.transform.SetLocalPositionX(mRedTag.transform.localPosition.x);
            mCurbackImg = mBlueBackObj;
            mBlueTag.value = 1f;
            mRedTag.value = 1f;
            mLastTime = 21;
            mCDImage.gameObject.SetActive2(false);
            mAttackerCount.SetText("0");
            mDefenderCount.SetText("0");
            mStageCd.text = TimeUtil.FormatTime(0);
            var data = parentView.GetData();
            stagePathLength = BezierPathData.Current.GetPathDistance;
            mTimerCd = LFixed.zero;
        }

        /// <summary>
        /// Always returns false. It does nothing until StartShow sets the running flag, and it
        /// re-reads the scene data every frame so that each sub-update sees the same snapshot.
        /// </summary>
        public bool Update()
        {
            if (!isCarModeRunning) {
                return false;
            }
            mCarSceneData = mGameViewData.CurFrameBuffer.mSceneData as VMCarSceneData;
            UpdateStageProgress();
            UpdatePlayerCount();
            UpdateAddTimeState();
            UpdateCD();
            UpdateScore();
            return false; 
        }
        /// <summary>
        /// Needs mCurbackImg to be set. Reset sets it to the blue object, and ShowNote replaces it.
        /// </summary>
        public void ShowTopNoteBgEffect()
        {
            mCurbackImg.SetActive2(false);
            mCurbackImg.SetActive2(true);
        }
        /// <summary>
        /// The fill is the extra time divided by the configured maximum. The glow's x is 2 × (fill
        /// − 0.5) × 156, which maps a fill of 0..1 to −156..156; for example, a fill of 0.75 gives
        /// 78. The sound plays only when the tag goes from hidden to shown. The countdown is hidden
        /// while extra time runs and is restored afterwards unless guide mode is on.
        /// </summary>
        private void UpdateAddTimeState()
        {
            if (null != mCarSceneData)
            {
                float time = mCarSceneData.AdditionalTime;
                float ratio = time / (float)GameConfig.GAME_CARMODE_ADDITIONAL_TIME;

                if (time > 0)
                {
                    mAddTimeTagImag.fillAmount = ratio;
                    mAddTimeSliderEffect.transform.SetLocalPositionX(2 * (mAddTimeTagImag.fillAmount - 0.5f) * 156);
                    if (!mAddTimeTag.activeSelf)
                    {
                        SimpleSingleton<MAudioManager>.Instance.Play(300017, GameLogic.Instance.transform);
                    }
                  
                    mAddTimeTag.gameObject.SetActive2(true);
                    mStageCd.gameObject.SetActive2(false);
                    mAddtionNote.SetTextById(52);
                }
                else
                {
                    mAddTimeTag.gameObject.SetActive2(false);
                    if (!VMConfig.GuideMode) {
                        mStageCd.gameObject.SetActive2(true);
                    }
                }
            }
        }
        /// <summary>
        /// Written by ShowStartCarModeNote and read by PlayUIAudio when the 0.5 s timer fires. A
        /// later write before the timer fires changes which sound plays.
        /// </summary>
        private int audioId=0;
        private void PlayUIAudio (TimeoutInfo ti) {
            SimpleSingleton<MAudioManager>.Instance.Play(audioId, GameLogic.Instance.transform);
        }
        private void PlayAdditionalStateBackMusic()
        {
            if (mAdditionalMusicAudioInfo == null)
            {
                UIGlobalFunction.Instance.StopBattleSceneBackMusic();
            }
        }

        private void StopAdditionalStateBackMusic()
        {
            if (mAdditionalMusicAudioInfo != null)
            {
                UIGlobalFunction.Instance.PlayBattleSceneBackMusic();
            }
        }
        public void OnHide()
        {

        }

        public void OnDestroy()
        {
        }

        private bool mDisposed = false;
        /// <summary>
        /// Clears the image references and replaces each score text with whatever TryDispose
        /// returns.
        /// </summary>
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            mAttackerImageRed = null;
            mAttackerImageBlue = null;
            mDefenderImageRed = null;
            mDefenderImageBlue = null;
            mPcPlayScore = mPcPlayScore.TryDispose();
            mPcPlayScoreCount= mPcPlayScoreCount.TryDispose();
            mPcEnemyScore= mPcEnemyScore.TryDispose();
            mPcEnemyScoreCount= mPcEnemyScoreCount.TryDispose();
        }
        #endregion
    }
}
