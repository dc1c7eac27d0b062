/*
 * Drives the battle HUD for the car mode: a pre-battle countdown panel, a progress bar that
 * follows the car along its path, attacker and defender counts, stage separators, a
 * remaining-distance marker, an extra-time gauge and pop-up notes. Init looks up every UI element
 * under the mode prefab, then Reset and InitTop put them in their idle state. StartShow sizes the
 * bar for the local player's side, starts the shared begin-battle countdown and hooks Update onto
 * the battle's late timer. When the countdown ends, BeginAttack announces the battle, shows the
 * bottom bar and sets mIsBattelBegin. From then on each Update reads the current frame's
 * VMCarSceneData and refreshes the widgets, until OnHide or Reset unhooks it; Dispose drops all
 * references once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace DRALEBEX 
{
    /// <summary>
    /// Holds no game rules of its own; every number it shows comes from the frame buffer's car
    /// scene data or from the mode table passed through the view.
    /// </summary>
    public class CarMode : BaseGameSceneTop, IntefaceGameMode
    {
        private PanelBattleResultRankLogic logic;
        protected GameObject mTop;
        protected GameObject mCardMode;
        protected GameObject mBottom;
        private Text mStageCd;

        private Image mRedTag;
        private Image mBlueTag;
        private Image mCDImage;
        /// <summary>
        /// The local player's side bar, set by SetProcessBar to the blue bar for attackers and the
        /// red bar otherwise; it stays null until StartShow runs, so Update must not reach the
        /// progress code before then.
        /// </summary>
        protected Image mMyTag;
        private Text mAttackerCount;
        private Text mDefenderCount;
        private GameObject mAddTimeTag;
        private GameObject mAddTimeSliderEffect;
        private Image mAddTimeTagImag;

        private GameObject endPointerTag;
        private Text mLeftDisText;
        
        private GameObject mBluePoint;
        private GameObject mRedPoint;


        protected Image mCarPosTag;
        protected GameObject mCarPosTagEffect;
        protected GameObject mCarPosSliderBlueEffect;
        protected GameObject mCarPosSliderRedEffect;
        /// <summary>
        /// Attacker and defender slider effects are not looked up in Start; SetProcessBar points
        /// them at the blue or red side effect, so UpdatePlayerCount depends on InitBottom having
        /// run.
        /// </summary>
        protected GameObject mAttackerSliderEffect;
        protected GameObject mDefenderSliderEffect;


        protected Image mAttackerNote;
        protected Image mDefenderNote;

        protected Image mTargetNote;


        protected Text mStartLab;
        protected Text mBeginBattleCdText;

        private GameObject mLockImg;

        protected PanelBattleSceneTopView view;

        private GameObject mBattingNote;
        private Text mBattingNoteText;

        protected CanvasGroup mBottomCanvasGroup;
        protected GameObject mNoteContainer;

        protected GameObject mRedBackObj;
        protected GameObject mBlueBackObj;
        private Image mAttackerImageBlue;
        private Image mAttackerImageRed;
        private Image mDefenderImageBlue;
        private Image mDefenderImageRed;

        protected Image mBlueBackImg;
        protected Text mNoteText;
        /// <summary>
        /// The background object to show with the next note: blue for success and attacker notes,
        /// red for defender notes; ShowTopNoteBgEffect toggles it.
        /// </summary>
        protected GameObject mCurbackImg;
        protected Outline mNoteTextOutLine;
        protected Shadow mNoteTextShadow;
        protected CanvasGroup mNoteCanvasGroup;
        private Image mPointerArrow;

        /// <summary>
        /// Success colors tint note text when a stage is finished; the fail shadow color is also
        /// used to turn the stage countdown red once it drops to 21 seconds or less.
        /// </summary>
        protected Color mSucColorShadow = new Color(0, 0.165f, 0.494f);
        protected Color mSucColorOutLine = new Color(0, 0.176f, 0.537f);
        protected Color mFailColorShadow = new Color(0.863f, 0.04f, 0f);
        protected Color mFailColorOutLine = new Color(0.863f, 0.04f, 0f);

        /// <summary>
        /// Last whole second at which the stage countdown pulsed; 21 is both the start value and
        /// the marker for "no pulse yet", and Reset puts it back to 21.
        /// </summary>
        private int mLastTime = 21;

        private Image pointerNormalImage;
        private Image pointerRedImage;
        private Image pointerBlueImage;
        private Image pointerImage;

        private Image carTagRedImage;
        private Image carTagBlueImag;

        /// <summary>
        /// Set when the begin countdown finishes and cleared by Reset; Update does nothing while it
        /// is false.
        /// </summary>
        protected bool mIsBattelBegin;
        private bool isBegainNoteShow;
        /// <summary>
        /// Length of the progress bar in the bar's local units, from the side bar's left x to the
        /// end pointer arrow's x; progress fractions are multiplied by it to place the car tag and
        /// the stage separators.
        /// </summary>
        protected float mPathLengthByScreen;

        protected MAudio mAboutToArriveNoteAudioInfo;
        protected GameViewData mGameData;
        protected VMCarSceneData mCarSceneData;

        private TimeoutInfoF mSendBattleFinishTimeout;
        bool mDisposed;

        /// <summary>
        /// Stage separator arrows in path order; the last entry is always the original end arrow
        /// from the prefab.
        /// </summary>
        private List<Image> mStagePointerList = new List<Image>();

        private Dictionary<string, Sprite> mDicSkills = new Dictionary<string, Sprite>();

        /// <summary>
        /// Length of each path stage, reloaded from the current Bezier path data on every Reset;
        /// only the guide occupy-car mode sums these.
        /// </summary>
        private List<LFixed> stagePathLength = new List<LFixed>();
        protected LFixed mBeginBattleCD = LFixed.zero;
        private LFixed mTimerCd = LFixed.zero;

        /// <summary>
        /// Distance before the end at which the remaining-distance marker appears;
        /// UpdateAddTimeState also divides the extra time by it to fill the extra-time gauge.
        /// </summary>
        private float mCarModeNoteDistance = GameConfig.GAME_CARMODE_NOTE_DISTANCE;

        private Transform trans = GameLogic.Instance.transform;

        public CarMode(PanelBattleSceneTopView gameSceneView)
        {
            this.view = gameSceneView;
        }

        /// <summary>
        /// Only caches references by child path, so it has to run before anything else touches the
        /// UI; a renamed child in the prefab leaves its field null.
        /// </summary>
        public virtual void Start()
        {
            // The mode prefab is instantiated under the top view, and all bar, pointer and count
            // elements are then found under its Bottom child.
            mCardMode = CreateModeUI(UIPanelPrefabPathConfig.CAR_MODE_VIEW, view.transform);
            mBottom = mCardMode.FindChildObj("Bottom");
            mBottomCanvasGroup = mBottom.GetComponent<CanvasGroup>();

            GameObject progressBk = mBottom.FindChildObj("ProgressBk");
            mStageCd = progressBk.GetChildUIScript<Text>("LeftTime");
            mBlueTag = progressBk.GetChildUIScript<Image>("blueSlider/blue");
            mRedTag = progressBk.GetChildUIScript<Image>("redSlider/red");

            mCarPosTag = progressBk.GetChildUIScript<Image>("pointer");
            mAttackerCount = progressBk.GetChildUIScript<Text>("pointer/1/attackerCount");
            mDefenderCount = progressBk.GetChildUIScript<Text>("pointer/2/defenderCount");

            mAttackerImageBlue = progressBk.GetChildUIScript<Image>("pointer/1/attackimageblue");
            mAttackerImageRed = progressBk.GetChildUIScript<Image>("pointer/1/attackimagered");
            mDefenderImageBlue = progressBk.GetChildUIScript<Image>("pointer/2/defenderimageblue");
            mDefenderImageRed = progressBk.GetChildUIScript<Image>("pointer/2/defenderimagered");


            mBluePoint = progressBk.FindChildObj("pointer/BattleBluePoint");
            mRedPoint = progressBk.FindChildObj("pointer/BattleRedPoint");

            mCarPosTagEffect = progressBk.FindChildObj("pointer/car_progress_middle");
            mCarPosSliderBlueEffect = progressBk.FindChildObj("pointer/car_progress_side/left");
            mCarPosSliderRedEffect = progressBk.FindChildObj("pointer/car_progress_side/right");

            mPointerArrow = progressBk.GetChildUIScript<Image>("Pointer1");

            endPointerTag = progressBk.FindChildObj("LeftDistance");
            mLeftDisText = progressBk.GetChildUIScript<Text>("LeftDistance/Left");

            mBattingNote = mBottom.FindChildObj("BattingNote");
            mBattingNoteText = mBattingNote.GetChildUIScript<Text>("Text");

            // The note container and the countdown image hang off the view itself, not the mode
            // prefab.
            mNoteContainer = view.FindChildObj("Note");
            mRedBackObj = mNoteContainer.FindChildObj("Fail");
            mBlueBackObj = mNoteContainer.FindChildObj("Success");

            mNoteText = mNoteContainer.GetChildUIScript<Text>("Text");
            mNoteCanvasGroup = mNoteContainer.GetComponent<CanvasGroup>();

            mNoteTextOutLine = mNoteContainer.GetChildUIScript<Outline>("Text");
            mNoteTextShadow = mNoteContainer.GetChildUIScript<Shadow>("Text");

            logic = GameLogic.Instance.mUILogic.mBattleResultRank;

            pointerNormalImage = mBottom.GetChildUIScript<Image>("PointerNormal");
            pointerRedImage = mBottom.GetChildUIScript<Image>("PointerRed");
            pointerBlueImage = mBottom.GetChildUIScript<Image>("PointerBlue");

            carTagRedImage = mBottom.GetChildUIScript<Image>("ProPointerRed");
            carTagBlueImag = mBottom.GetChildUIScript<Image>("ProPointerBlue");

            mCDImage = view.GetChildUIScript<Image>("Cd");

            mAddTimeTag = mBottom.FindChildObj("AddTime");
            mAddTimeSliderEffect = mBottom.FindChildObj("AddTime/glow_yellow");
            mAddTimeTagImag = mBottom.GetChildUIScript<Image>("AddTime/Image");


            mTop = mCardMode.FindChildObj("Top2");
            mBeginBattleCdText = mTop.GetChildUIScript<Text>("CD");
            mStartLab = mTop.GetChildUIScript<Text>("Lab");
            mLockImg = mTop.FindChildObj("Image");
            // Shared view data whose current frame buffer supplies the car scene data that Update
            // reads.
            mGameData = SimpleSingleton<VMCache>.Instance.ViewData;
            InitEvent();
        }

        protected virtual void InitEvent()
        { }

        /// <summary>
        /// Order matters: Start fills the references that Reset clears and resets, and InitTop then
        /// writes the side-specific labels over those defaults.
        /// </summary>
        public virtual void Init()
        {
            Start();
            Reset();
            InitTop();
        }

        /// <summary>
        /// Registered on the battle's late timer by StartShow and removed by Reset. It refreshes
        /// nothing until the battle has begun, the view is open and the frame has scene data; it
        /// always returns false.
        /// </summary>
        protected bool Update(float t)
        {
            if (mIsBattelBegin && view != null && view.IsOpen() && mGameData.CurFrameBuffer.mSceneData != null)
            {
                // The cast gives null if the frame's scene data is not car data; every refresh
                // method below checks for null first, so a non-car frame changes nothing.
                mCarSceneData = mGameData.CurFrameBuffer.mSceneData as VMCarSceneData;
                UpdatePlayerCount();
                UpdateStageProgress();
                UpdateCD(t);
                UpdateAddTimeState();
            }
            return false;
        }

        /// <summary>
        /// Shows the live counts and turns each side's effect on only when that side has at least
        /// one player near the car. The "batting" note shows only when both counts are above zero,
        /// so 3 attackers and 0 defenders hide it while 3 and 1 show it.
        /// </summary>
        private void UpdatePlayerCount()
        {
            if (mCarSceneData != null)
            {
                int attackerCount = mCarSceneData.AttackerCount;
                int defenderCount = mCarSceneData.DefenderCount;
                mAttackerCount.SetText(attackerCount.ToString());
                mDefenderCount.SetText(defenderCount.ToString());

                mCarPosTagEffect.SetActive2(attackerCount > 0 || defenderCount > 0);
                mAttackerSliderEffect.SetActive2(attackerCount > 0);
                mDefenderSliderEffect.SetActive2(defenderCount > 0);

                if (attackerCount > 0 && defenderCount > 0)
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
        /// Fill is moved distance over total distance, and the car tag sits at the bar start plus
        /// that fraction of the bar length. For example 30 of 120 gives fill 0.25; with a bar
        /// length of 400 and the bar at x -200, the tag goes to -100.
        /// </summary>
        protected virtual void UpdateStageProgress()
        {
            if (mCarSceneData != null)
            {
                double movedDistance = GetCarPathProgress(mCarSceneData.CurPathIdx, mCarSceneData.CurPathRatio);
                float totalDistance = mCarSceneData.TotalDistance;
                // A total distance of zero or below the fixed-point epsilon would divide by zero,
                // so the bar is left empty.
                if ((float)totalDistance <= LFixed.kEpsilon)
                {
                    mMyTag.fillAmount = 0;
                }
                else
                {
                    mMyTag.fillAmount = (float)(movedDistance / (float)totalDistance);
                }
                mCarPosTag.transform.SetLocalPositionX(mMyTag.transform.localPosition.x + mPathLengthByScreen * mMyTag.fillAmount);
                UpdateLeftDistanceNotice(movedDistance);
            }
        }

        /// <summary>
        /// The end distance is the whole path in the guide occupy-car mode and one stage's distance
        /// otherwise. The marker appears once the car is within mCarModeNoteDistance of it. With an
        /// end of 100, a note distance of 20 and 85 moved, it shows "15.0m"; an overshoot is
        /// clamped to "0.0m".
        /// </summary>
        protected void UpdateLeftDistanceNotice(double movedDistance)
        {
            if (mCarSceneData != null)
            {
                float leftDistance = 0;
                int gamemode = mCarSceneData.GameMode;
                switch (gamemode)
                {
                    case E_GAME_MODE.GUIDE_OCCUPY_CAR:
                        leftDistance = mCarSceneData.TotalDistance;
                        break;
                    default:
                        leftDistance = mCarSceneData.SingleDistance;
                        break;
                }

                if (movedDistance > (leftDistance - mCarModeNoteDistance))
                {
                    endPointerTag.SetActive2(true);
                    double distance = leftDistance - movedDistance;
                    distance = distance < 0 ? 0 : distance;
                    mLeftDisText.SetText(distance.ToString("0.0m"));
                }
                else
                {
                    endPointerTag.SetActive2(false);
                }
                CheckCurStageLeftDistance();
            }
        }

        void CheckCurStageLeftDistance()
        {
            if (mCarSceneData != null)
            {
                // A stage ratio above 0.95 counts as nearly arrived; below it the stored arrival
                // audio reference is cleared.
                if (mCarSceneData.CurPathRatio > 0.95)
                {
                    if (null == mAboutToArriveNoteAudioInfo)
                    {
                        if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
                        {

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
        /// Also adds each tick's delta to the battle cost time, so that total grows only while the
        /// battle is running. The shown time is the integer part of the path's remaining time.
        /// </summary>
        private void UpdateCD(float t)
        {
            if (mCarSceneData != null)
            {
                SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime += t;
                float time = mCarSceneData.PathResidue;
                mStageCd.text = TimeUtil.FormatTime((int)(mCarSceneData.PathResidue), 1);
                // Pulses at most about once a second under 21 seconds: at 20.4, 21 minus 20.4 is
                // 0.6, so it pulses and stores 20; at 20.0 the gap is 0 and nothing happens; at
                // 19.4 it pulses again and stores 19.
                if (time <= 21 && mLastTime - time >= 0.5f)
                {
                    mLastTime = Mathf.RoundToInt(time);
                    // The label shrinks to 0.8 over 0.2 s and snaps back to full size over 0.08 s;
                    // the scale is reset first so an unfinished earlier pulse does not leave it
                    // small.
                    Sequence sequence = DOTween.Sequence();
                    mStageCd.transform.localScale = Vector3.one;
                    sequence.Append(mStageCd.transform.DOScale(Vector3.one * 0.8f, 0.2f));
                    sequence.Append(mStageCd.transform.DOScale(Vector3.one * 1f, 0.08f));
                    mStageCd.color = mFailColorShadow;
                }
                else if (mLastTime == 21)
                {
                    mStageCd.text = TimeUtil.FormatTime((int)time, 1);
                }
            }
        }

        /// <summary>
        /// While extra time remains, the extra-time gauge replaces the stage countdown. Fill is the
        /// extra time over mCarModeNoteDistance, and the glow moves along the gauge from -200 at
        /// empty to 200 at full, so a fill of 0.75 puts it at 100.
        /// </summary>
        private void UpdateAddTimeState()
        {
            if (mCarSceneData != null)
            {
                float time = mCarSceneData.AdditionalTime;
                if (time > 0)
                {
                    mAddTimeTagImag.fillAmount = time / mCarModeNoteDistance;
                    mAddTimeSliderEffect.transform.SetLocalPositionX(2f * (mAddTimeTagImag.fillAmount - 0.5f) * 200f);

                    // Checking the tag before activating it plays the start sound only on the tick
                    // when extra time begins, not on every tick.
                    if (!this.mAddTimeTag.activeSelf)
                    {
                        SimpleSingleton<MAudioManager>.Instance.Play(300017, GameLogic.Instance.transform);
                        PlayAdditionalStateBackMusic();
                    }
                    mAddTimeTag.gameObject.SetActive2(true);
                    mStageCd.gameObject.SetActive2(false);
                }
                else
                {
                    StopAdditionalStateBackMusic();
                    mAddTimeTag.gameObject.SetActive2(false);
                    mStageCd.gameObject.SetActive2(true);
                }
            }
        }

        void PlayAdditionalStateBackMusic()
        {

        }

        void StopAdditionalStateBackMusic()
        {

        }


        /// <summary>
        /// Converts a stage index and the ratio within that stage into distance travelled. In the
        /// guide occupy-car mode it sums the lengths of earlier stages and adds a share of the
        /// current one: lengths 10, 20 and 30 with stage 1 at 0.5 give 10 plus 10, so 20. Other
        /// modes use one stage, so it is single distance times ratio.
        /// </summary>
        protected double GetCarPathProgress(int stage, double progress)
        {
            double distance = 0;
            if (mCarSceneData != null)
            {
                int gamemode = mCarSceneData.GameMode;
                switch (gamemode)
                {
                    case E_GAME_MODE.GUIDE_OCCUPY_CAR:
                        int stageCount = stagePathLength.Count;
                        // An index past the last stage means the path is finished, so the full
                        // distance is returned rather than reading outside the list.
                        if (stage >= stageCount)
                        {
                            return mCarSceneData.TotalDistance;
                        }
                        for (int pointIndex = 0; pointIndex < stageCount; pointIndex++)
                        {
                            if (stage > pointIndex)
                            {
                                distance += (double)stagePathLength[pointIndex];
                            }

                        }
                        distance += (double)stagePathLength[stage] * progress;
                        break;
                    default:
                        distance = mCarSceneData.SingleDistance * progress;
                        break;
                }
            }
            return distance;
        }

        /// <summary>
        /// Gives each separator before the current stage the local side's pointer sprite, so at
        /// stage 2 separators 0 and 1 change; it then shows the stage note and plays the side's
        /// stage sound.
        /// </summary>
        void SetStagePointerState()
        {
            if (mCarSceneData != null)
            {
                int stageIndex = mCarSceneData.CurPathIdx;
                for (int index = 0; index < mStagePointerList.Count; index++)
                {
                    if (stageIndex > index)
                    {
                        mStagePointerList[index].sprite = pointerImage.sprite;
                    }
                }
                ShowCarFinishedCurStageNote(stageIndex);
                if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
                {
                    SimpleSingleton<MAudioManager>.Instance.Play(300024, GameLogic.Instance.transform);
                }
                else
                {
                    SimpleSingleton<MAudioManager>.Instance.Play(300022, GameLogic.Instance.transform);
                }
            }
        }

        void ShowCarFinishedCurStageNote(int stageIndex)
        {
            // String 940 is a format text that takes the stage index as its argument.
            string note = string.Format(940.GetStringById(), stageIndex);
            mNoteText.SetText(note);
            mNoteTextShadow.effectColor = mSucColorShadow;
            mNoteTextOutLine.effectColor = mSucColorOutLine;
            mCurbackImg = mBlueBackObj;
            ChangeNoteAndBackImg();
        }

        protected void PlayCarFinishedStageNoteAudio()
        {
            if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
            {

            }
        }

        /// <summary>
        /// The order is needed: SetProcessBar picks mMyTag, the bar length is measured from it, and
        /// the separators are placed using that length; the bottom bar then starts hidden until
        /// ShowPathProcess.
        /// </summary>
        protected virtual void InitBottom()
        {

            mBattingNoteText.SetTextById(53);
            SetProcessBar();
            mPathLengthByScreen = mPointerArrow.transform.localPosition.x - mMyTag.transform.localPosition.x;
            CreateStatgeSeparator();
            mBattingNote.SetActive2(false);
            mBottom.SetActive2(false);
        }

        /// <summary>
        /// Sets up the bar for the local player's side: that side's fill bar, car tag sprite,
        /// pointer sprite, count colors, which half of the icons is visible and which slider effect
        /// belongs to attacker and defender. The other side's bar goes to sibling 1 and the local
        /// one to sibling 2, so the local bar is drawn on top.
        /// </summary>
        protected void SetProcessBar()
        {
            if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
            {
                this.mMyTag = this.mBlueTag;
                this.mRedTag.transform.SetSiblingIndex(1);
                this.mCarPosTag.sprite = carTagBlueImag.sprite;
                this.pointerImage = pointerBlueImage;
                this.mAttackerCount.color = new Color(0, 0.4823529f, 0.9294118f, 1f);
                this.mDefenderCount.color = new Color(1, 0, 0, 1);

                mDefenderImageRed.gameObject.SetActive2(true);
                mDefenderImageBlue.gameObject.SetActive2(false);
                mAttackerImageBlue.gameObject.SetActive2(true);

                mBluePoint.SetActive2(true);
                mRedPoint.SetActive2(false);

                mAttackerImageRed.gameObject.SetActive2(false);
                // The two side effects get mirrored rotations, 270 and 90 degrees about Y, and
                // swap them for the defending side, so each side's effect faces its own side.
                this.mCarPosSliderBlueEffect.transform.localRotation = Quaternion.Euler(0, 270f, 0);
                this.mCarPosSliderRedEffect.transform.localRotation = Quaternion.Euler(0, 90f, 0);
                this.mAttackerSliderEffect = this.mCarPosSliderBlueEffect;
                this.mDefenderSliderEffect = this.mCarPosSliderRedEffect;
            }
            else
            {
                this.mMyTag = this.mRedTag;
                this.mBlueTag.transform.SetSiblingIndex(1);
                this.mCarPosTag.sprite = carTagRedImage.sprite;
                this.pointerImage = pointerRedImage;
                mDefenderImageRed.gameObject.SetActive2(false);
                mDefenderImageBlue.gameObject.SetActive2(true);
                mAttackerImageBlue.gameObject.SetActive2(false);
                mAttackerImageRed.gameObject.SetActive2(true);

                mBluePoint.SetActive2(false);
                mRedPoint.SetActive2(true);
                this.mAttackerCount.color = new Color(1f, 0, 0f, 1f);
                this.mDefenderCount.color = new Color(0f, 0.4823529f, 0.9294118f, 1f);

                this.mCarPosSliderBlueEffect.transform.localRotation = Quaternion.Euler(0, 90, 0);
                this.mCarPosSliderRedEffect.transform.localRotation = Quaternion.Euler(0, 270f, 0);
                this.mAttackerSliderEffect = this.mCarPosSliderRedEffect;
                this.mDefenderSliderEffect = this.mCarPosSliderBlueEffect;
            }
            // The local bar starts empty, while Reset sets both bars to full, so only the other
            // side's bar stays full behind it.
            this.mMyTag.fillAmount = 0f;
            this.mMyTag.transform.SetSiblingIndex(2);
            this.mStageCd.text = TimeUtil.FormatTime(0, 1);
        }

        void BeginMiniMapTips()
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
        /// Places one cloned arrow at the end of each stage except the last, then adds the original
        /// arrow, which already marks the end of the bar. With stage lengths 10, 20 and 30, a total
        /// of 60 and a bar length of 400, clones go 66.7 and 200 units past the bar start. Modes
        /// other than guide occupy-car have one stage, so no clones are made.
        /// </summary>
        void CreateStatgeSeparator()
        {
            if (mCarSceneData != null)
            {
                this.mStagePointerList.Clear();
                int stageCount = 0;
                float totalDistance = 0;
                int gamemode = mCarSceneData.GameMode;
                switch (gamemode)
                {
                    case E_GAME_MODE.GUIDE_OCCUPY_CAR:
                        stageCount = mCarSceneData.PathCount;
                        totalDistance = mCarSceneData.TotalDistance;
                        break;
                    default:
                        stageCount = 1;
                        totalDistance = mCarSceneData.SingleDistance;
                        break;
                }

                for (int index = 0; index < stageCount - 1; index++)
                {
                    float stagePathInfo = (float)GetCarPathProgress(index, 1d);
                    float offsetX = stagePathInfo / totalDistance;
                    offsetX *= mPathLengthByScreen;
                    float positionX = offsetX + mMyTag.transform.localPosition.x;
                    Image newArrow = GameObject.Instantiate<Image>(mPointerArrow);
                    newArrow.transform.SetParent(mPointerArrow.transform.parent);
                    newArrow.transform.localScale = Vector3.one;
                    // Clones go one sibling below the car tag so the tag is drawn over the
                    // separators.
                    newArrow.transform.SetSiblingIndex(mCarPosTag.transform.GetSiblingIndex() - 1);
                    Vector3 oldPos = mPointerArrow.transform.localPosition;
                    newArrow.transform.SetLocation(newArrow.transform.parent, positionX, oldPos.y, oldPos.z);
                    this.mStagePointerList.Add(newArrow);
                }

                this.mStagePointerList.Add(mPointerArrow);
            }
        }

        /// <summary>
        /// Gives no countdown, zero, during the battle guide or when the mode table row is missing;
        /// otherwise it converts the row's ready time to fixed point.
        /// </summary>
        public LFixed GetBeginBattleTime(TBL.X_Mode.Data.Values data)
        {
            if (!SimpleSingleton<GuideManager>.Instance.IsInBattleGuide)
            {
                if (data != null)
                {
                    return Fix.ToFix(data.ReadyTime);
                }
            }

            return LFixed.zero;
        }

        /// <summary>
        /// Resets the battle cost time and fills the top panel: the start label, countdown text and
        /// first note differ by side. Attackers get the blue note background and the lock image;
        /// defenders get the red one without it.
        /// </summary>
        protected virtual void InitTop()
        {
            TBL.X_Mode.Data.Values data = this.view.GetData();
            mBeginBattleCD = GetBeginBattleTime(data);
            SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime = 0;
            if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
            {
                mStartLab.SetTextById(49);
                mBeginBattleCdText.text = TimeUtil.FormatTime((int)mBeginBattleCD, 1);
                mNoteText.SetTextById(219);
                mCurbackImg = mBlueBackObj;
                mLockImg.SetActive2(true);
            }
            else
            {
                mStartLab.SetTextById(50);
                mBeginBattleCdText.text = TimeUtil.FormatTime((int)mBeginBattleCD, 1);
                mCurbackImg = mRedBackObj;
                mNoteText.SetTextById(220);
                mLockImg.SetActive2(false);
            }
        }

        /// <summary>
        /// Callback run by the begin countdown when it finishes; it starts the battle, hides the
        /// top panel, shows the bar and sends the minimap tip for the side.
        /// </summary>
        void BeginAttack()
        {
            ReadyCDOver();
            MoveBeginLab();
            ShowPathProcess();
            BeginMiniMapTips();
        }

        /// <summary>
        /// Sets mIsBattelBegin, which turns on the work in Update, after sending the battle begin
        /// event and opening the gate. The start audio is scheduled two seconds later on the UI
        /// timer.
        /// </summary>
        private void ReadyCDOver()
        {
            mTimerCd = LFixed.zero;
            E_BattleEvent.sNotifier.DispatchCmd("BATTLE_BEGIN", null);
            UIGlobalFunction.Instance.RemoveBattleCd();
            SimpleSingleton<OpenGateLogic>.Instance.OpenGate();
            this.mIsBattelBegin = true;
            if (!SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
            {
                E_BattleEvent.sNotifier.DispatchCmd("BATTLE_CAR_ARRIVE", null);
            }
            else
            {
                E_BattleEvent.sNotifier.DispatchCmdInt("BATTLE_TIPS_POINT", 0);
            }
            SimpleSingleton<BattleTimer>.Instance.DriverTimerUI.SetTimeout(PlayStartAttackNoteAudio, (float)Fix.ToFix(2));

        }

        private void PlayStartAttackNoteAudio(TimeoutInfoF t)
        {
            int attackId = 0;
            if (SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker())
            {
                attackId = 300025;
            }
            else
            {
                attackId = 300026;
            }
            SimpleSingleton<MAudioManager>.Instance.Play(attackId, GameLogic.Instance.transform);
        }

        /// <summary>
        /// The flag makes the top panel's shrink and the first note run once; later calls return at
        /// once.
        /// </summary>
        public virtual void MoveBeginLab()
        {
            if (isBegainNoteShow)
            {
                return;
            }
            isBegainNoteShow = true;
            this.mTop.transform.DOScale(Vector3.zero, 1f);
            ChangeNoteAndBackImg();
        }

        /// <summary>
        /// Pops the note text from 0.8 up to 1.2 over 0.2 s, then down to full size over 0.1 s
        /// after a 0.2 s delay so the two tweens do not overlap. HideNote is scheduled two seconds
        /// out, and ResetNote half a second after that.
        /// </summary>
        protected virtual void ChangeNoteAndBackImg()
        {
            this.ShowTopNoteBgEffect();
            this.mNoteContainer.SetActive2(true);
            if (null != mNoteText)
            {
                this.mNoteText.gameObject.SetActive2(true);
                this.mNoteText.transform.localScale = Vector3.one * 0.8f;
                this.mNoteText.transform.DOScale(Vector3.one * 1.2f, 0.2f);
                this.mNoteText.transform.DOScale(Vector3.one, 0.1f).SetDelay(0.2f);
                SimpleSingleton<BattleTimer>.Instance.DriverTimerUI.SetTimeout(HideNote, (float)Fix.ToFix(2));
            }
        }

        void HideNote(TimeoutInfoF f)
        {
            if (null != mNoteCanvasGroup)
            {
                mNoteCanvasGroup.DOFade(1f, 0.5f, 0.5f);
            }
            SimpleSingleton<BattleTimer>.Instance.DriverTimerUI.SetTimeout(ResetNote, (float)LFixed.half);
        }

        /// <summary>
        /// Skipped if the view has closed in the meantime. It restores full alpha and hides the
        /// container and both backgrounds, so the next note starts from a clean state.
        /// </summary>
        void ResetNote(TimeoutInfoF t)
        {
            if (view != null && view.IsOpen())
            {
                this.mNoteCanvasGroup.alpha = 1f;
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
        /// Returns if the bottom bar is missing or already shown, so its fade and pop run only once
        /// per show. The pop goes from 1.2 down to 0.8 over 0.2 s, then back to 1 after a 0.2 s
        /// delay.
        /// </summary>
        protected void ShowPathProcess()
        {
            if (null == mBottom || mBottom.activeSelf)
            {
                return;
            }
            mBottom.SetActive2(true);
            if (null != mBottomCanvasGroup)
            {
                mBottomCanvasGroup.DOFade(0.5f, 1f, 0.3f);
            }
            mBottom.transform.localScale = Vector3.one * 1.2f;
            mBottom.transform.DOScale(0.8f, 0.2f);
            mBottom.transform.DOScale(1f, 0.1f).SetDelay(0.2f);
        }

        /// <summary>
        /// Called after Init. It builds the bar, clears the timers, shows the mode UI, starts the
        /// shared countdown that ends in BeginAttack, and only then hooks Update.
        /// </summary>
        public virtual void StartShow()
        {
            InitBottom();
            mTimerCd = LFixed.zero;
            SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime = 0;
            mCardMode.SetActive2(true);
            UIGlobalFunction.Instance.ShowBattelBeginCd(mBeginBattleCD, mBeginBattleCdText, mCDImage, BeginAttack, 3);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(Update);
        }

        /// <summary>
        /// Turning the object off and on again in one call leaves it re-enabled, even when it was
        /// already showing.
        /// </summary>
        public void ShowTopNoteBgEffect()
        {
            mCurbackImg.SetActive2(false);
            mCurbackImg.SetActive2(true);
        }

        /// <summary>
        /// Cancels any pending battle-finish timeout before resetting, so it cannot fire after the
        /// HUD is hidden.
        /// </summary>
        public virtual void OnHide()
        {
            RemoveEvents();
            if (null != mSendBattleFinishTimeout)
            {
                mSendBattleFinishTimeout.Cancel();
                mSendBattleFinishTimeout = null;
            }
            Reset();
        }

        void RemoveEvents()
        { }

        /// <summary>
        /// Puts the HUD back to its state before the battle: hidden, car tag at the bar start, both
        /// bars full, counts at zero, countdown at 21 and the begin time read again from the mode
        /// table. It needs the references from Start, and it unhooks Update so no stale ticks
        /// arrive.
        /// </summary>
        public virtual void Reset()
        {
            this.mCardMode.SetActive2(false);
            this.mBottom.SetActive2(false);
            this.mTop.SetActive2(true);
            this.endPointerTag.SetActive2(false);
            this.mAddTimeTag.gameObject.SetActive2(false);

            mCarPosTag.transform.SetLocalPositionX(mRedTag.transform.localPosition.x);
            mCurbackImg = mBlueBackObj;
            this.mIsBattelBegin = false;
            this.mBlueTag.fillAmount = 1f;
            this.mRedTag.fillAmount = 1f;
            mLastTime = 21;
            mTop.transform.localScale = Vector3.one;
            mCDImage.gameObject.SetActive2(false);
            mAttackerCount.SetText("0");
            mDefenderCount.SetText("0");
            mStageCd.text = TimeUtil.FormatTime(0, 1);
            TBL.X_Mode.Data.Values data = this.view.GetData();
            mBeginBattleCD = GetBeginBattleTime(data);
            this.mBeginBattleCdText.text = TimeUtil.FormatTime((int)mBeginBattleCD, 1);
            // Stage lengths are read again here, so guide-mode progress uses the path that is
            // current when the HUD is reset.
            stagePathLength = BezierPathData.Current.GetPathDistance;
            mTimerCd = LFixed.zero;
            UIGlobalFunction.Instance.RemoveBattleCd();
            BattleTimer.TryRemoveLateTimerHandler(Update);
        }

        public virtual void OnDestroy()
        {
            RemoveEvents();
        }

        /// <summary>
        /// The flag makes repeated calls do nothing. The base dispose runs first; TryDispose
        /// results are assigned back to the timeout and the two point objects, and every other
        /// reference is set to null.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                base.Dispose();
                mSendBattleFinishTimeout = mSendBattleFinishTimeout.TryDispose();
                mBluePoint = mBluePoint.TryDispose();
                mRedPoint = mRedPoint.TryDispose();

                logic = null;
                mTop = null;
                mCardMode = null;
                mBottom = null;
                mStageCd = null;

                this.mRedTag = null;
                this.mBlueTag = null;
                this.mCDImage = null;
                this.mMyTag = null;

                mAttackerCount = null;
                mDefenderCount = null;

                this.mAddTimeTag = null;
                this.mAddTimeSliderEffect = null;

                this.endPointerTag = null;
                this.mLeftDisText = null;

                this.mAttackerImageRed = null;
                this.mAttackerImageBlue = null;
                this.mDefenderImageRed = null;
                this.mDefenderImageBlue = null;

                mCarPosTag = null;
                mCarPosTagEffect = null;
                mCarPosSliderBlueEffect = null;
                mCarPosSliderRedEffect = null;
                mAttackerSliderEffect = null;
                mDefenderSliderEffect = null;

                mAttackerNote = null;
                mDefenderNote = null;

                mTargetNote = null;

                mStartLab = null;
                mBeginBattleCdText = null;

                mLockImg = null;
                view = null;
                mBattingNote = null;
                mBattingNoteText = null;

                mBottomCanvasGroup = null;
                mNoteContainer = null;
                this.mRedBackObj = null;
                this.mBlueBackObj = null;
                mBlueBackImg = null;
                mNoteText = null;
                mCurbackImg = null;
                mNoteTextOutLine = null;
                mNoteTextShadow = null;

                mNoteCanvasGroup = null;
                mPointerArrow = null;
                mStagePointerList = null;
                mDicSkills = null;
                pointerNormalImage = null;
                pointerRedImage = null;
                pointerBlueImage = null;
                pointerImage = null;
                carTagRedImage = null;
                carTagBlueImag = null;
                stagePathLength = null;

                mAboutToArriveNoteAudioInfo = mAboutToArriveNoteAudioInfo.TryDispose();
                mSendBattleFinishTimeout = null;
                mGameData = null;
                mCarSceneData = null;
            }
        }
    }
}
