/*
 * Drives one game-mode entry slot in a menu. It reads the slot's current rotation state and that
 * mode's table row, fills in the name, description, player-count and estimated-time texts, and
 * forwards clicks to a caller-supplied callback with the mode id and player count.
 * UpdateEntranceState must run before clicks are accepted, and it passes the same flow state to a
 * nested countdown and a nested lock overlay. When the countdown runs out, it calls back into
 * UpdateEntranceState, so the slot refreshes itself as modes rotate. PlayAnimation slides and
 * fades the slot in, and Dispose detaches the click handler, the tweens and the timer.
 */
namespace DRALEBEX
{
    using DG.Tweening;
    using System;
    using TBL;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using X_GameMode = TBL.X_GameMode;

    public class GameModeEntranceButton : IDisposable
    {
        private Transform rootTrans;
        private RectTransform rootRect;
        private int slotIndex;
        private Text versusNumText;
        private Text modeDescriptionText;
        private Text modeNameText;
        private Text estimateTimeText;
        private ModeTimeInfo modeTimeInfo;
        private ModeLock modeLock;
        private CanvasGroup canvasGroup;
        /// <summary>
        /// Horizontal layout position, captured once in the constructor. PlayAnimation always
        /// slides back to it, so an interrupted slide cannot leave the slot permanently offset.
        /// </summary>
        private float originX;
        /// <summary>
        /// Latest state from GameModeHelper. A gameModeId of -1 marks the slot as failed, and
        /// OnPointerClick checks this to refuse clicks.
        /// </summary>
        private ModeFlowState modeFlowState;
        private int gameModeId;
        private int mode;
        private int versusNum;
        private ClickCallback clickCallback;
        private Tweener moveTweener;
        private Tweener alphaTweener;

        /// <summary>
        /// Child objects are found by fixed names, so the prefab must contain all of them. The
        /// layout x is recorded here, before any animation has moved the slot.
        /// </summary>
        public GameModeEntranceButton(Transform rootTrans, int slotIndex, ClickCallback clickCallback)
        {
            this.rootTrans = rootTrans;
            this.rootRect = rootTrans.GetComponent<RectTransform>();
            this.slotIndex = slotIndex;
            this.originX = this.rootRect.anchoredPosition.x;
            this.canvasGroup = rootTrans.GetComponent<CanvasGroup>();

            this.versusNumText = rootTrans.Find("VersusNumText").GetComponent<Text>();
            this.modeDescriptionText = rootTrans.Find("ModeDescriptionText").GetComponent<Text>();
            this.modeNameText = rootTrans.Find("ModeNameText").GetComponent<Text>();
            this.estimateTimeText = rootTrans.Find("EstimateTimeText").GetComponent<Text>();
            // OnTimeUp is passed to the countdown so that expiry re-runs UpdateEntranceState for
            // this slot.
            this.modeTimeInfo = new ModeTimeInfo(rootTrans.Find("ModeTimeInfo"), OnTimeUp);
            this.modeLock = new ModeLock(rootTrans.Find("Lock"));

            this.clickCallback = clickCallback;
           UGUIClickHandler.Get(this.rootTrans).onPointerClick += OnPointerClick;
        }

        /// <summary>
        /// Returns false and skips the callback when the slot failed to load or is locked.
        /// Otherwise it passes the id and player count cached by the last successful
        /// UpdateEntranceState.
        /// </summary>
        private bool OnPointerClick(GameObject clickObject, PointerEventData eventData)
        {
            if (this.modeFlowState.gameModeId == -1)
            {
                Debug.LogError("该模式入口没有初始化或者初始化失败");
                return false;
            }
            if (this.modeLock.IsLocked)
            {
                return false;
            }
            if (this.clickCallback != null)
            {
				this.clickCallback(this.gameModeId,this.versusNum);
            }
            return true;
        }

        private void OnTimeUp()
        {
            this.UpdateEntranceState();
        }

        /// <summary>
        /// Fills the slot from the table row keyed by the slot's current gameModeId, then hands the
        /// same state to the timer and the lock so all three agree.
        /// </summary>
        public void UpdateEntranceState()
        {
            // Failure is signalled by a gameModeId of -1. In that case both the timer and the lock
            // get a -1 state, which hides the timer and locks the button. A mode without a row in
            // the game mode table fails the same way.
            this.modeFlowState = GameModeHelper.GetSlotFlowModeState(this.slotIndex);
            X_GameMode.Data.Values gameModeConfig = GetGameModeConfigByGameModeTableId(this.modeFlowState.gameModeId);
            if (gameModeConfig == null)
            {
                this.modeFlowState = new ModeFlowState(-1, -1);
            }
            // On failure the cached gameModeId, mode and versusNum keep their previous values;
            // only the flow state, timer and lock are reset.
            if (this.modeFlowState.gameModeId == -1)
            {
                Debug.LogErrorFormat("第{0}个游戏模式入口，模式轮换更新失败", slotIndex);
                this.modeTimeInfo.UpdateTimeInfo(new ModeFlowState(-1, -1));
                this.modeLock.Updatelock(new ModeFlowState(-1, -1));
                return;
            }

            this.gameModeId = this.modeFlowState.gameModeId;
            this.mode = gameModeConfig.mode;
            this.versusNum = gameModeConfig.palyer_num;

            int modeNameId = gameModeConfig.modeName;
            this.modeNameText.SetTextByIdOverride(modeNameId);

            int modedesId = gameModeConfig.modeDescription;
            this.modeDescriptionText.SetTextByIdOverride(modedesId);

            // Mode 1 hides both the estimated-time text and the player-count text; every other
            // mode shows them.
            if (this.mode == 1)
            {
                this.estimateTimeText.enabled = false;
            }
            else
            {
                this.estimateTimeText.enabled = true;
                // The lambda captures gameModeConfig from this call, so whenever the helper runs
                // it, it formats that row's EstimatedTime.
                this.estimateTimeText.AddLansChangeListenerAndInvoke(text => 
                {
                    string str = "{0}{1} {2}";
                    str = string.Format(str, ExtensionMethods.GetStringById(137), ExtensionMethods.GetStringById(64), TimeUtil.GetMinutesNote(gameModeConfig.EstimatedTime));
                    text.SetText(str);
                });
            }

            if (mode == 1)
            {
                this.versusNumText.enabled = false;
            }
            else
            {
                this.versusNumText.enabled = true;
                this.versusNumText.SetTextByIdOverride(138, this.versusNum.ToString());
            }

            this.modeTimeInfo.UpdateTimeInfo(this.modeFlowState);
            this.modeLock.Updatelock(this.modeFlowState);
        }

        /// <summary>
        /// Restarts the entrance animation. Running tweens are killed without completing, then the
        /// slot moves 278 units from the right back to originX while fading from alpha 0 to 1, both
        /// over 0.3 s, linear, after the given delay. For example, with originX = 100 and delay
        /// 0.2, it goes from x = 378 to x = 100 and is fully opaque at 0.5 s.
        /// </summary>
        public void PlayAnimation(float delay)
        {
            if (this.moveTweener != null)
            {
                this.moveTweener.Kill(false);
            }

            if (this.alphaTweener != null)
            {
                this.alphaTweener.Kill(false);
            }

            Vector2 from = new Vector2(originX + 278, rootRect.anchoredPosition.y);
            Vector2 to = new Vector2(originX, rootRect.anchoredPosition.y);

            this.moveTweener = this.rootRect.DoMoveAnchoridPos(from, to, 0.3f).SetEase(Ease.Linear).SetDelay(delay);
            this.alphaTweener = this.canvasGroup.DOFade(0, 1, 0.3f).SetEase(Ease.Linear).SetDelay(delay);
        }

        /// <summary>
        /// Returns null rather than throwing when the id has no row; UpdateEntranceState treats
        /// that as a failed slot.
        /// </summary>
        private X_GameMode.Data.Values GetGameModeConfigByGameModeTableId(int gameModeTableId)
        {
            X_GameMode.Data.Values value;
            if (!X_GameMode.Data.map.TryGetValue(gameModeTableId, out value))
            {
                return null;
            }
            return value;
        }

        #region Dispose
        /// <summary>
        /// Unsubscribes from the shared click handler and drops the callback so the UI object no
        /// longer reaches this instance. Disposing ModeTimeInfo also removes its registration on
        /// the global second timer.
        /// </summary>
        public void Dispose()
        {
            UGUIClickHandler.Get(this.rootTrans).onPointerClick -= OnPointerClick;
            this.clickCallback = null;
            if (this.moveTweener != null)
            {
                this.moveTweener.Kill(false);
            }
            if (this.alphaTweener != null)
            {
                this.alphaTweener.Kill(false);
            }
            if (this.modeLock != null)
            {
                this.modeLock.Dispose();
            }
            if (this.modeTimeInfo != null)
            {
                this.modeTimeInfo.Dispose();
            }
        }
        #endregion

        #region ModeTimeInfo
        /// <summary>
        /// Shows the time left until the slot's current mode ends and counts it down once per
        /// second on GlobalLogic.GlobalSecondTimer, calling timeUpCallback when it runs out.
        /// </summary>
        private class ModeTimeInfo
        {
            private Transform rootTrans;
            private Text modeTimeStateText;
            private Text modeTimerText;
            private Action timeUpCallback;
            private int countDownSeconds;
            /// <summary>
            /// Tracks whether TickSeconds is registered, so StopTimeCountDown only removes a
            /// registration that exists.
            /// </summary>
            private bool isTimeCoutingDown;
            private const string COUNT_DOWN_FORMAT = "{0:D2}:{1:D2}:{2:D2}";
            /// <summary>
            /// Seconds in a 365-day year. A state ending this far off or later is treated as
            /// open-ended and shows no timer.
            /// </summary>
            private const int YEAR_SECONDS = 31536000;

            public ModeTimeInfo(Transform rootTrans, Action timeUpCallback)
            {
                this.rootTrans = rootTrans;
                this.timeUpCallback = timeUpCallback;
                this.modeTimeStateText = rootTrans.Find("ModeTimeStateText").GetComponent<Text>();
                this.modeTimerText = rootTrans.Find("ModeTimerText").GetComponent<Text>();
            }

            /// <summary>
            /// A failed (-1) state hides the UI and stops counting. A normal state shows string 300
            /// and the formatted remaining time, then restarts the countdown from secondsToEnd.
            /// </summary>
            public void UpdateTimeInfo(ModeFlowState flowState)
            {
                if (flowState.gameModeId == -1)
                {
                    this.EnableTimeInfoUI(false);
                    this.StopTimeCountDown();
                    return;
                }

                this.EnableTimeInfoUI(true);

                if (flowState.secondsToEnd >= YEAR_SECONDS)
                {
                    this.EnableTimeInfoUI(false);
                    return;
                }

                this.modeTimeStateText.SetTextById(300);
                countDownSeconds = flowState.secondsToEnd;
                TimeSpan timeSpan = TimeSpan.FromSeconds(countDownSeconds);
                // Hours are total hours and do not wrap at a day: 90061 s (1 day, 1 h, 1 min, 1 s)
                // shows as 25:01:01.
                this.modeTimerText.text = string.Format(COUNT_DOWN_FORMAT, timeSpan.Days * 24 + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

                this.StartTimeCountDown();
            }

            public void Dispose()
            {
                this.StopTimeCountDown();
                this.timeUpCallback = null;
            }

            private void EnableTimeInfoUI(bool isEnable)
            {
                this.modeTimeStateText.enabled = isEnable;
                this.modeTimerText.enabled = isEnable;
                this.rootTrans.gameObject.SetActive2(isEnable);
            }

            private void StartTimeCountDown()
            {
                // Stopping first keeps TickSeconds registered at most once, even when
                // UpdateTimeInfo is called repeatedly.
                this.StopTimeCountDown();
                GlobalLogic.GlobalSecondTimer.SetTimer(this.TickSeconds);
                this.isTimeCoutingDown = true;
            }

            private void StopTimeCountDown()
            {
                if (this.isTimeCoutingDown)
                {
                    GlobalLogic.GlobalSecondTimer.RemoveTimer(this.TickSeconds);
                    this.isTimeCoutingDown = false;
                }
            }

            /// <summary>
            /// Runs once per timer tick. The callback fires on the tick after the display reaches
            /// 00:00:00. Starting from 2, the ticks go 2→1 and 1→0, then the third tick stops the
            /// timer and calls back.
            /// </summary>
            private void TickSeconds()
            {
                if (countDownSeconds <= 0)
                {
                    // Stopping must come before the callback, because the callback re-runs
                    // UpdateEntranceState, which may start a new countdown that a later stop would
                    // remove.
                    StopTimeCountDown();
                    if (this.timeUpCallback != null)
                    {
                        this.timeUpCallback();
                    }
                    return;
                }
                else
                {
                    countDownSeconds--;
                    TimeSpan timeSpan = TimeSpan.FromSeconds(countDownSeconds);
                    if (this.modeTimerText.text != null)
                    {
                        this.modeTimerText.text = string.Format(COUNT_DOWN_FORMAT, timeSpan.Days * 24 + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                    }
                }
            }
        }
        #endregion

        #region ModeLock

        /// <summary>
        /// The -1 (failed) state shows the mask. Any valid state clears IsLocked and hides the
        /// mask again.
        /// </summary>
        private class ModeLock
        {
            private Transform rootTrans;
            private GameObject reasonFrameObject;
            private Text reasonText;
            private Image lockImg;
            private Image maskImg;

            /// <summary>
            /// All lock visuals start hidden; only Updatelock can show the mask.
            /// </summary>
            public ModeLock(Transform rootTrans)
            {
                this.rootTrans = rootTrans;
                this.maskImg = rootTrans.Find("MaskImg").GetComponent<Image>();
                this.lockImg = rootTrans.Find("LockImg").GetComponent<Image>();
                this.reasonFrameObject = rootTrans.Find("ReasonFrame").gameObject;
                this.reasonText = rootTrans.Find("ReasonText").GetComponent<Text>();

                this.maskImg.enabled = false;
                this.lockImg.enabled = false;
                this.reasonFrameObject.SetActive(false);
            }

            /// <summary>
            /// Read by OnPointerClick; it stays false until Updatelock receives a -1 state.
            /// </summary>
            public bool IsLocked { get; private set; }

            /// <summary>
            /// The valid branch only hides the mask; the lock image and reason frame are left as
            /// they were.
            /// </summary>
            public void Updatelock(ModeFlowState flowState)
            {
                if (flowState.gameModeId == -1)
                {
                    this.maskImg.enabled = true;
                    this.lockImg.enabled = false;
                    this.reasonFrameObject.SetActive(false);
                    this.IsLocked = true;
                    return;
                }
                this.maskImg.enabled = false;
                this.IsLocked = false;
            }

            public void Dispose()
            {

            }
        }

        #endregion

        /// <summary>
        /// Receives the mode's table id and the player count from its config row.
        /// </summary>
        public delegate void ClickCallback(int gameModeId,int versusNum);
    }
}
