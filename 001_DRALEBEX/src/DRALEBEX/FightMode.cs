/*
 * Drives the battle HUD for a team-score fight mode. Init caches the shared view data, binds the
 * widgets through Start, re-arms the ready state with Reset and only then hooks OnUpdate into the
 * battle late timer. On each tick OnUpdate reads the current frame's scene data. Before the battle
 * starts it tracks the start countdown, and on the first tick that reports the start it opens the
 * gate and plays the begin note. After that it shows remaining time and both team scores from the
 * local player's side. OnHide and Dispose unregister the tick handler, and Dispose clears
 * references once.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace DRALEBEX
{
    public class FightMode : BaseGameSceneTop, IntefaceGameMode
    {
        private GameObject mReadyCdView;

        private Text mCdReady;
        private Text mCdReadyNote;
        private Text mBattleCDText;

        private Text mPlayerScoreText;
        private Text mEnemyScoreText;

        private Text mPlayerMaxScore;
        private Text mEnemyMaxScore;

        private GameObject mNote;

        private GameObject mNoteSuccess;
        private GameObject mNoteFail;

        private Text mNoteText;

        private CanvasGroup mCanvasGroup;

        private GameObject mTop;
        private GameObject mScoreZone;
        private GameObject mFightMode;

        private Image mCDImage;

        private PanelBattleSceneTopView view;

        /// <summary>
        /// Latch for the start phase: while false, OnUpdate watches IsBattleBegin and the
        /// countdown; once true, it only updates time and scores until Reset clears it.
        /// </summary>
        private bool mBattleBegin;
        /// <summary>
        /// Last countdown value drawn, so the countdown UI is redrawn only when the value changes;
        /// starts at 0.
        /// </summary>
        private int mBattleBeginCD;

        /// <summary>
        /// Read once in Init and shown as the target on both sides.
        /// </summary>
        private int mMaxScore;
        private GameViewData mViewData = null;

        /// <summary>
        /// Guards Dispose so base cleanup and OnDestroy run only once.
        /// </summary>
        private bool mDispose = false;

        public FightMode(PanelBattleSceneTopView gameSceneView)
        {
            this.view = gameSceneView;
        }

        /// <summary>
        /// Binds every widget field; it must run before Reset and before the first tick, since both
        /// dereference these fields without null checks.
        /// </summary>
        public void Start()
        {
            this.mNote = this.view.FindChildObj("Note");
            this.mNoteSuccess = this.mNote.FindChildObj("Success");
            this.mNoteFail = this.mNote.FindChildObj("Fail");

            this.mNoteText = this.mNote.GetChildUIScript<Text>("Text");
            this.mNoteText.SetTextById((int)ECommonStringIDType.ECST_TAKING_PART_GAME);

            this.mCanvasGroup = this.mNote.GetComponent<CanvasGroup>();

            this.mCDImage = this.view.GetChildUIScript<Image>("Cd");

            // The note and the Cd image are found under the panel itself, while the score zone and
            // ready countdown are found under the mode UI created here.
            this.mTop = this.CreateModeUI(UIPanelPrefabPathConfig.FIGHT_MODE_VIEW, this.view.transform);
            this.mScoreZone = this.mTop.FindChildObj("Top");
            this.mScoreZone.SetActive2(true);

            this.mBattleCDText = this.mScoreZone.GetChildUIScript<Text>("GameCd");
            this.mPlayerScoreText = this.mScoreZone.GetChildUIScript<Text>("PlayScore");
            this.mEnemyScoreText = this.mScoreZone.GetChildUIScript<Text>("EnemyScore");

            this.mPlayerMaxScore = this.mScoreZone.GetChildUIScript<Text>("PlayScoreCount");
            this.mEnemyMaxScore = this.mScoreZone.GetChildUIScript<Text>("EnemyScoreCount");

            this.mReadyCdView = this.mTop.FindChildObj("ReadyCd");
            this.mCdReady = this.mReadyCdView.GetChildUIScript<Text>("Cd");
            this.mCdReadyNote = this.mReadyCdView.GetChildUIScript<Text>("Note");
            this.mCdReadyNote.SetTextById((int)ECommonStringIDType.ECST_UI_HALL_TIMEOUT);
        }

        public void Init()
        {
            // The order matters: Reset needs mReadyCdView from Start, and the handler is
            // registered last so no tick can reach unbound fields.
            this.mViewData = VMCache.Instance.ViewData;
            this.Start();
            this.Reset();
            this.InitEvents();

            this.mMaxScore = E_ConstantValue.GetIntValue(E_ConstantValue.GAME_SCORE_MAX);

            this.mPlayerMaxScore.SetText(mMaxScore);
            this.mEnemyMaxScore.SetText(mMaxScore);

            this.mPlayerScoreText.SetText("0");
            this.mEnemyScoreText.SetText("0");

            // Remaining time reads as zero until the first tick after the battle starts.
            this.mBattleCDText.SetText(TimeUtil.FormatTime(0, 1u));
        }

        private void InitEvents()
        {
            BattleTimer.Instance.LateTimer.AddUpdateHandler(this.OnUpdate);
        }

        private void RemoveEvents()
        {
            BattleTimer.TryRemoveLateTimerHandler(this.OnUpdate);
        }

        private bool OnUpdate(float t)
        {
            if (this.mViewData == null || mViewData.CurFrameBuffer == null )
            {
                return false;
            }

            // An as-cast yields null for other scene data types, and the tick then does nothing.
            VMFightSceneData ebilllyData = mViewData.CurFrameBuffer.mSceneData as VMFightSceneData;
            if (ebilllyData != null)
            {
                if (this.mBattleBegin)
                {
                    int totalTime = ebilllyData.GameTotalTime;
                    // A total of zero skips the timer text but still updates scores. Example:
                    // total 300 and GameTime 45 give 255 remaining, while 45 is stored as elapsed
                    // battle time.
                    if (totalTime != 0)
                    {
                        int nowTime = totalTime - ebilllyData.GameTime;
                        DataManager.Instance.GlobalData.BattleCostTime = ebilllyData.GameTime;
                        if (null != this.mBattleCDText)
                        {
                            this.mBattleCDText.SetText(TimeUtil.FormatTime(nowTime, 1u));
                        }
                    }

                    this.UpdateScore(ebilllyData);

                }
                else
                {
                    // This branch runs only while the latch is false, so inequality means the
                    // scene now reports the start; ExecuteBattleBegin therefore fires once per
                    // transition, on the same tick as the latch update.
                    if (this.mBattleBegin != ebilllyData.IsBattleBegin)
                    {
                        this.ExecuteBattleBegin();
                    }

                    this.mBattleBegin = ebilllyData.IsBattleBegin;
                    this.UpdateBattleBeginCD(ebilllyData.BattleBeginCD);
                }
            }
            return false;
        }

        private void ExecuteBattleBegin()
        {
            // Opens the gate, then shows the begin note; the ready countdown is hidden here and
            // again inside MoveBeginLab.
            OpenGateLogic.Instance.OpenGate();

            this.MoveBeginLab();
            this.mReadyCdView.SetActive2(false);
        }

        private void UpdateBattleBeginCD(int time)
        {
            // Skips repeated values. When the value reaches 5 or less, for example 6 then 5, the
            // countdown text is hidden before the shared helper updates the text and the Cd image.
            if (this.mBattleBeginCD != time)
            {
                this.mBattleBeginCD = time;

                if (time <= 5)
                {
                    this.mCdReady.gameObject.SetActive2(false);
                }

                UIGlobalFunction.Instance.UpdateBattleBeginCD(this.mCdReady, this.mCDImage, this.mBattleBeginCD);
            }
        }

        private void UpdateScore(VMFightSceneData data)
        {
            ViewEntity player = VMCache.Instance.GetPlayer();

            // Team id 0 means the player's own score is team A; any other id makes team B the
            // player's own.
            if (player.Model.TeamId == 0 )
            {
                this.mPlayerScoreText.text = string.Format("{0}", data.TeamAScore);
                this.mEnemyScoreText.text = string.Format("{0}", data.TeamBScore);

            }
            else
            {
                this.mPlayerScoreText.text = string.Format("{0}", data.TeamBScore);
                this.mEnemyScoreText.text = string.Format("{0}", data.TeamAScore);

            }
        }

        private void ExecuteBattleEnd(VMFightSceneData data)
        {
            this.UpdateScore(data);
        }

        /// <summary>
        /// Shows the success note, then pops the text: scale jumps to 0.8, tweens to 1.2 over 0.2
        /// s, then back to 1 over 0.1 s after a 0.2 s delay so the tweens run in sequence. HideNote
        /// is scheduled for 2 s later.
        /// </summary>
        public void MoveBeginLab()
        {
            this.mNote.SetActive2(true);

            this.mNoteFail.SetActive2(false);

            this.mNoteSuccess.SetActive(true);

            this.mNoteText.gameObject.SetActive2(true);
            this.mReadyCdView.SetActive2(false);

            Transform textTransform = mNoteText.transform;
            textTransform.localScale = Vector3.one * 0.8f;

            textTransform.DOScale(Vector3.one * 1.2f, 0.2f);
            textTransform.DOScale(Vector3.one, 0.1f).SetDelay(0.2f);

            BattleTimer.Instance.LateTimer.SetTimeout(HideNote, 2);
        }

        /// <summary>
        /// Starts a tween on the note's canvas group, then schedules ResetNote 0.5 s later.
        /// </summary>
        private void HideNote(TimeoutInfo f)
        {
            if (null != this.mCanvasGroup)
            {
                this.mCanvasGroup.DOFade(1, 0.5f, 0.5f);
            }

            BattleTimer.Instance.LateTimer.SetTimeout(ResetNote, 0.5f);
        }

        private void ResetNote(TimeoutInfo t)
        {
            // Restores full alpha before hiding so the next showing starts opaque; both steps are
            // skipped if the canvas group was not found.
            if (null != this.mCanvasGroup)
            {
                this.mCanvasGroup.alpha = 1;
                this.mNote.SetActive2(false);
            }
        }

        public void StartShow()
        {
        }

        public void OnHide()
        {
            // After this, the tick handler is only re-added by Init.
            this.mTop.SetActive2(false);
            this.RemoveEvents();
        }

        public void Reset()
        {
            // Clearing the latch lets the next start transition fire ExecuteBattleBegin again;
            // mBattleBeginCD keeps its value.
            this.mReadyCdView.SetActive2(true);
            this.mBattleBegin = false;
        }


        public void OnDestroy()
        {
            // The handler is removed before fields are cleared, so no later tick reads the nulled
            // references.
            this.RemoveEvents();

            this.mReadyCdView = null;

            this.mCdReady = null;
            this.mCdReadyNote = null;
            this.mBattleCDText = null;

            this.mPlayerScoreText = null;
            this.mEnemyScoreText = null;

            this.mNote = null;
            this.mNoteSuccess = null;
            this.mNoteFail = null;
            this.mNoteText = null;

            this.mCanvasGroup = null;


            this.mTop = null;
            this.mScoreZone = null;
            this.mFightMode = null;
            this.mCDImage = null;
            this.mViewData = null;

            this.view = null;
        }

        public override void Dispose()
        {
            if (this.mDispose)
            {
                return;
            }
            this.mDispose = true;
            // Base cleanup runs before this class's own OnDestroy.
            base.Dispose();
            this.OnDestroy();
        }

    }
}
