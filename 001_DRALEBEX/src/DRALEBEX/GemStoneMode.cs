/*
 * Drives the battle HUD for the gem stone mode. Init only creates and binds the widgets; StartShow
 * then caches the shared view data, zeroes scores and time, and registers OnLateUpdate with the
 * battle late timer. The tick works in two phases. Before the battle it tracks the start countdown
 * and fires the begin sequence once when the scene reports the start. After that it shows
 * remaining time, stone counts and a win countdown bar. The note animation chains through HideNote
 * and ResetNote timeouts. OnDestroy routes to Dispose, which runs once, unregisters the handler
 * and releases each widget.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace DRALEBEX
{
    public class GemStoneMode:BaseGameSceneTop,IntefaceGameMode
    {
        private PanelBattleSceneTopView view;

        //提示
        private GameObject mNote;
        private GameObject mNoteSuccess;
        private GameObject mNoteFail;
        private Text mNoteText;
        private CanvasGroup mCanvasGroup;
        //倒计时界面
        private GameObject mReadyCd;
        //获胜所需倒计时界面
        private GameObject mWinRemain;
        //战斗倒计时
        private Image mCDImage;
        //获胜所需倒计时进度条
        private Image mWinCountDown;

        // 剩余游戏时间
        private Text mGameRemainTxt;

        //倒计时的文本
        private Text mCdReady;
        //倒计时下方的提示
        private Text mCdReadyNote;

        private Text mMyTeamScoreTxt;
        private Text mEnemyScoreTxt;

        //战场数据
        private GameViewData mViewData = null;

        //倒计时
        private bool mBattleBegin;
        /// <summary>
        /// Last countdown value drawn; an unchanged value skips the redraw.
        /// </summary>
        private int mBattleBeginCD;

        //是否已销毁
        private bool mIsDisposed = false;

        public GemStoneMode(PanelBattleSceneTopView parentView)
        {
            this.view = parentView;
        }

        public void Init()
        {
            // The Top, ReadyCd and WinCountDown objects are found under this mode UI, while the Cd
            // image and the Note are found under the panel.
            GameObject gemStoneMode = CreateModeUI(UIPanelPrefabPathConfig.GEM_STONE_MODE_VIEW, this.view.transform);
            
            GameObject top = gemStoneMode.FindChildObj("Top");

            mGameRemainTxt = top.GetChildUIScript<Text>("GameCd");

            mMyTeamScoreTxt = top.GetChildUIScript<Text>("PlayScore");
            mEnemyScoreTxt = top.GetChildUIScript<Text>("EnemyScore");

            mCDImage = view.GetChildUIScript<Image>("Cd");

            mNote = view.FindChildObj("Note");
            mNoteSuccess = mNote.FindChildObj("Success");
            mNoteFail = mNote.FindChildObj("Fail");
            mNoteText = mNote.GetChildUIScript<Text>("Text");
            mNoteText.SetTextById((int)ECommonStringIDType.ECST_TAKING_PART_GAME);
            mCanvasGroup = mNote.GetComponent<CanvasGroup>();

            mReadyCd = gemStoneMode.FindChildObj("ReadyCd");
            // The ready countdown stays visible from Init until ExecuteBattleBegin hides it.
            mReadyCd.SetActive2(true);
            mCdReady = mReadyCd.GetChildUIScript<Text>("Cd");
            mCdReadyNote = mReadyCd.GetChildUIScript<Text>("Note");
            mCdReadyNote.SetTextById((int)ECommonStringIDType.ECST_UI_HALL_TIMEOUT);

            mWinRemain = gemStoneMode.FindChildObj("WinCountDown");
            mWinCountDown = mWinRemain.GetChildUIScript<Image>("Image");
        }

        /// <summary>
        /// Only forwards to Dispose, so its once-only guard applies here too.
        /// </summary>
        public void OnDestroy()
        {
            Dispose();
        }

        public void OnHide()
        {
        }

        public void Reset()
        {
        }

        public void Start()
        {
        }

        /// <summary>
        /// Must follow Init, because it writes into texts that Init binds; the tick handler is
        /// registered only here.
        /// </summary>
        public void StartShow()
        {
            mViewData = VMCache.Instance.ViewData;

            mMyTeamScoreTxt.SetText("0");
            mEnemyScoreTxt.SetText("0");

            mGameRemainTxt.SetText(TimeUtil.FormatTime(0, 1u));

            InitEvents();
        }

        private void InitEvents()
        {
            BattleTimer.Instance.LateTimer.AddUpdateHandler(OnLateUpdate);
        }
        private void RemoveEvents()
        {
            BattleTimer.TryRemoveLateTimerHandler(OnLateUpdate);
        }

        private bool OnLateUpdate(float t)
        {
            if (mViewData != null)
            {
                // An as-cast gives null for any other scene data type, and that tick is skipped.
                VMGemStoneFightSceneData VMData = mViewData.CurFrameBuffer.mSceneData as VMGemStoneFightSceneData;
                if (VMData != null)
                {
                    if (mBattleBegin)
                    {
                        int totalTime = VMData.GameTotalTime;
                        if (totalTime != 0)
                        {
                            // Example: total 180 and GameTime 30 give 150 shown as remaining; 30
                            // is stored as elapsed battle time. A total of zero leaves the timer
                            // text unchanged.
                            int nowTime = totalTime - VMData.GameTime;
                            DataManager.Instance.GlobalData.BattleCostTime = VMData.GameTime;
                            this.mGameRemainTxt.SetText(TimeUtil.FormatTime(nowTime, 1u));
                        }

                        this.UpdateScore(VMData);
                    }
                    else
                    {
                        // Reached only while the latch is false, so this fires once on the tick
                        // the scene first reports the start.
                        if (mBattleBegin != VMData.IsBattleBegin)
                        {
                            this.ExecuteBattleBegin();
                        }

                        mBattleBegin = VMData.IsBattleBegin;
                        UpdateBattleBeginCD(VMData.BattleBeginCD);
                    }
                }
            }

            return false;
        }

        private void UpdateScore(VMGemStoneFightSceneData sceneData)
        {
            // Team A's stone count fills the first score text and team B's the second.
            mMyTeamScoreTxt.SetText(sceneData.TeamAStoneCount);
            mEnemyScoreTxt.SetText(sceneData.TeamBStoneCount);

            //显示获胜时间条
            if (sceneData.TeamACountDown > 0f)
            {
                mWinRemain.SetActive2(true);
                mWinCountDown.fillAmount = sceneData.TeamACountDown / sceneData.CountDownMax;
            }
            else if (sceneData.TeamBCountDown > 0f)
            {
                mWinRemain.SetActive2(true);
                mWinCountDown.fillAmount = sceneData.TeamBCountDown / sceneData.CountDownMax;
            }
            else
            {
                mWinRemain.SetActive2(false);
            }
        }

        private void ExecuteBattleBegin()
        {
            OpenGateLogic.Instance.OpenGate();
            this.MoveBeginLab();

            // Plays a sound by its id at the game logic transform alongside the gate and note.
            MAudioManager.Instance.Play(300012, GameLogic.Instance.transform);
            this.mReadyCd.SetActive2(false);
        }

        private void MoveBeginLab()
        {
            // Same sequence as the fight mode: the success note shows, the text pops from 0.8 to
            // 1.2 and settles at 1, and HideNote follows after 2 s.
            mNote.SetActive2(true);

            mNoteFail.SetActive2(false);

            mNoteSuccess.SetActive(true);

            mNoteText.gameObject.SetActive2(true);
            mReadyCd.SetActive2(false);

            Transform textTransform = mNoteText.transform;
            textTransform.localScale = Vector3.one * 0.8f;

            textTransform.DOScale(Vector3.one * 1.2f, 0.2f);
            textTransform.DOScale(Vector3.one, 0.1f).SetDelay(0.2f);

            BattleTimer.Instance.LateTimer.SetTimeout(HideNote, 2);
        }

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
            // Alpha is restored before hiding so the next note starts opaque.
            if (null != this.mCanvasGroup)
            {
                this.mCanvasGroup.alpha = 1;
                this.mNote.SetActive2(false);
            }
        }

        private void UpdateBattleBeginCD(int time)
        {
            if (this.mBattleBeginCD != time)
            {
                this.mBattleBeginCD = time;

                // At 5 or below, the countdown text object is hidden; the shared helper still
                // receives the value.
                if (time <= 5)
                {
                    this.mCdReady.gameObject.SetActive2(false);
                }

                UIGlobalFunction.Instance.UpdateBattleBeginCD(this.mCdReady, this.mCDImage, this.mBattleBeginCD);
            }
        }

        public override void Dispose()
        {
            if (mIsDisposed) return;
            mIsDisposed = true;

            base.Dispose();
            // The handler is removed before fields are released, so no tick runs against released
            // widgets.
            this.RemoveEvents();

            // Each field is reassigned from the result of TryDispose.
            mNote = mNote.TryDispose();
            mNoteSuccess = mNoteSuccess.TryDispose();
            mNoteFail = mNoteFail.TryDispose();
            mNoteText = mNoteText.TryDispose();
            mReadyCd = mReadyCd.TryDispose();
            mWinRemain = mWinRemain.TryDispose();
            mCDImage = mCDImage.TryDispose();
            mWinCountDown = mWinCountDown.TryDispose();

            mGameRemainTxt = mGameRemainTxt.TryDispose();

            mCdReady = mCdReady.TryDispose();
            mCdReadyNote = mCdReadyNote.TryDispose();

            mMyTeamScoreTxt = mMyTeamScoreTxt.TryDispose();
            mEnemyScoreTxt = mEnemyScoreTxt.TryDispose();

            mViewData = mViewData.TryDispose();
        }

    }
}
