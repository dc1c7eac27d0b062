/*
 * Builds and drives a battle HUD overlay: it instantiates a prefab under the parent view, shows a
 * pre-battle countdown, and once the scene data reports the battle has begun it opens the gate,
 * broadcasts BATTLE_BEGIN, and then each late-timer tick updates the game clock and two main-tower
 * HP bars. All per-tick reads come from the current frame buffer's scene data, which is cached in
 * a field and shared with the nested power-point helpers. Sub-tower destruction events show a
 * team-colored note and replay a death animation. The expected order is Init (Reset, Start, then
 * event registration), OnUpdate every tick, and OnHide or OnDestroy to unregister the handlers.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class ThreeRoadDestroyTowerMode : BaseGameSceneTop, IntefaceGameMode
    {
        private PanelBattleSceneTopView ParentView;
        private GameObject mReadyCdView;
        private Text mCdReady;
        private Text mCdReadyNote;
        private GameObject mModeView;

        private GameObject topViewObject;
        private Image mCDImage;
        private GameViewData mViewData;
        private GameObject mNote;
        private GameObject mNoteSuccess;
        private GameObject mNoteFail;
        private Text mNoteText;
        private CanvasGroup mCanvasGroup;

        private Text gameTimeText;

        private Image blueTowerHpImg;
        private Image redTowerHpImg;
        private Text blueTowerHpText;
        private Text redTowerHpText;

        /// <summary>
        /// Full-width sizes of the HP bar images, captured in Start before any resizing; bar widths
        /// are always computed as these times the current ratio, so they must be read while the
        /// bars are still at full size.
        /// </summary>
        private float originBlueTowerHpImgWidth = 0;
        private float originRedTowerHpImgWidth = 0;

        /// <summary>
        /// Last ratios written to the HP percentage texts, compared so a text is only rebuilt when
        /// its ratio really changes; both start at 0, so a ratio of exactly 0 on the first update
        /// leaves the text as authored.
        /// </summary>
        private float currentBlueTowerHpRatio;
        private float currentRedTowerHpRatio;
        /// <summary>
        /// Latches to true once the scene data reports the battle started, switching OnUpdate from
        /// countdown handling to clock and HP bar handling.
        /// </summary>
        private bool mBattleBegin;
        /// <summary>
        /// Last countdown value shown; starts at 0, so a countdown of 0 on the first tick triggers
        /// no redraw.
        /// </summary>
        private int mBattleBeginCD;

        private Text mTowerNote;
        /// <summary>
        /// Red for enemy and blue for own team, applied to the tower note's outline and shadow
        /// rather than its text color.
        /// </summary>
        private Color mEnemyColor = new Color(215f / 255f, 14f / 255f, 27f / 255f);
        private Color mMyTeamColor = new Color(0f / 255f, 45f / 255f, 137f / 255f);
        private Outline mTowerNoteOutLine;
        private Shadow mTowerNoteShadow;
        /// <summary>
        /// Event registry used to bind and unbind the sub-tower handler on the panel notifier;
        /// InitEvents and RemoveEvents must use the same method reference for removal to match.
        /// </summary>
        private PanelEventSystem panelEventSystem = new PanelEventSystem();

        private GameObject mBlueTowerDeath;
        private GameObject mRedTowerDeath;

        public ThreeRoadDestroyTowerMode(PanelBattleSceneTopView parentView) 
        {
            this.ParentView = parentView;
        }
        /// <summary>
        /// Registers OnUpdate on the battle late timer and the sub-tower destroyed handler; called
        /// from Init after Start so no handler can fire before the UI references exist.
        /// </summary>
        private void InitEvents() {
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnUpdate); //注册主循环更新
            var notifier = PanelEvents.notifier;
            var record = panelEventSystem.GetNotifier(notifier);
            record.Add("TRDT_SUBTOWER_DESTROYED", OnSubTowerDestroy);
        }
        /// <summary>
        /// Counterpart of InitEvents; both OnHide and OnDestroy call it, so it may run twice for
        /// one Init.
        /// </summary>
        private void RemoveEvents() {
            BattleTimer.TryRemoveLateTimerHandler(OnUpdate);
            var notifier = PanelEvents.notifier;
            var record = panelEventSystem.GetNotifier(notifier);
            record.Remove("TRDT_SUBTOWER_DESTROYED", OnSubTowerDestroy);
        }

        /// <summary>
        /// Reset runs before Start, so on the first Init the power-point helpers are still null and
        /// Reset does nothing; Start then creates them, and the clock text is preset to a formatted
        /// zero.
        /// </summary>
        public void Init()
        {
            mViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            Reset();
            Start();
            this.InitEvents();
            this.gameTimeText.SetText(TimeUtil.FormatTime(0, 1u));
        }

        /// <summary>
        /// Unregisters handlers first so no tick or event touches the references being released
        /// below; the HP bar images and texts are not cleared here.
        /// </summary>
        public void OnDestroy()
        {
            this.RemoveEvents();
            this.mReadyCdView = this.mReadyCdView.TryDispose();
            this.mCdReady = this.mCdReady.TryDispose();
            this.mCdReadyNote = this.mCdReadyNote.TryDispose();
            this.mModeView = this.mModeView.TryDispose();
            this.mNote = this.mNote.TryDispose();
            this.mNoteSuccess = this.mNoteSuccess.TryDispose();
            this.mNoteFail = this.mNoteFail.TryDispose();
            this.mNoteText = this.mNoteText.TryDispose();
            this.mCanvasGroup = this.mCanvasGroup.TryDispose();

            this.gameTimeText = null;
            this.topViewObject = null;

            this.mViewData = null;
            this.mCDImage = null;

            this.mTowerNote = this.mTowerNote.TryDispose();
            this.mTowerNoteOutLine = this.mTowerNoteOutLine.TryDispose();
            this.mTowerNoteShadow = this.mTowerNoteShadow.TryDispose();

            this.mBlueTowerDeath = this.mBlueTowerDeath.TryDispose();
            this.mRedTowerDeath = this.mRedTowerDeath.TryDispose();
        }

        /// <summary>
        /// Hides the mode view but keeps all references, unlike OnDestroy.
        /// </summary>
        public void OnHide() {
            if (mModeView != null) {
                this.mModeView.SetActive2(false);
            }
            RemoveEvents();
        }


        /// <summary>
        /// Resetting the power-point tips also clears its countdown callback, so the buff panel
        /// stays unlinked until Start subscribes it again.
        /// </summary>
        public void Reset() {
            if (this.powerPointTips != null) {
                this.powerPointTips.Reset();
            }
            if (this.buffPanel != null) {
                this.buffPanel.Reset();
            }
        }

        /// <summary>
        /// Cached scene data from the latest frame; it keeps its old value when the frame buffer is
        /// missing, so the power-point updates below then reuse the previous frame's data.
        /// </summary>
        VMThreeRoadDestroyTowerData sceneData;
        bool OnUpdate(float t)
        {
            if (mViewData != null && mViewData.CurFrameBuffer!=null)
            {
                sceneData = mViewData.CurFrameBuffer.mSceneData as VMThreeRoadDestroyTowerData;
                if (sceneData != null) {
                    // Before the battle begins: on the first tick where IsBattleBegin turns true,
                    // ExecuteBattleBegin runs once, the latch is set, and the countdown is still
                    // updated on that same tick.
                    if (!mBattleBegin) {
                        if (mBattleBegin != sceneData.IsBattleBegin) {
                            ExecuteBattleBegin();
                        }
                        mBattleBegin = sceneData.IsBattleBegin;
                        UpdateBattleBeginCD(sceneData.gameBeginCountDown);
                    }
                    else
                    {
                        int gameTotalTime = sceneData.GameTotalTime;
                        // A total time of 0 skips the clock and the stored battle cost time, while
                        // the HP bars are still refreshed.
                        if (gameTotalTime != 0)
                        {
                            SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime = sceneData.GameTime;
                            if (null != gameTimeText)
                            {
                                gameTimeText.SetText(TimeUtil.FormatTime(sceneData.GameTime, 1u));
                            }
                        }
                        UpdateMainTowerHpBar(sceneData);
                    }
                }
            }
            // Runs every tick, even when no scene data arrived this frame, using whatever
            // sceneData last held.
            PowerPointTipsUpdate();
            return false;
        }

        public void Start()
        {
            this.mNote = ParentView.FindChildObj("Note");
            this.mNoteSuccess = this.mNote.FindChildObj("Success");
            this.mNoteFail = this.mNote.FindChildObj("Fail");
            this.mNoteText = this.mNote.GetChildUIScript<Text>("Text");
            mNoteText.SetTextById(42);
            this.mCanvasGroup = this.mNote.GetComponent<CanvasGroup>();
            this.mCDImage = ParentView.GetChildUIScript<Image>("Cd");

            // The mode prefab is created under the parent view's transform; every lookup after
            // this point searches inside that new instance by child name.
            this.mModeView = CreateModeUI(UIPanelPrefabPathConfig.DESTROY_TOWER_MODE_VIEW, ParentView.transform);
            this.mReadyCdView = this.mModeView.FindChildObj("ReadyCd");
            this.mCdReady = this.mReadyCdView.GetChildUIScript<Text>("Cd");
            this.mCdReadyNote = this.mReadyCdView.GetChildUIScript<Text>("Note");
            this.mCdReadyNote.SetTextById(8);

            this.topViewObject = this.mModeView.FindChildObj("Top");
            this.topViewObject.SetActive2(true);

            this.gameTimeText = topViewObject.GetChildUIScript<Text>("GameTimeText");

            this.blueTowerHpImg = topViewObject.GetChildUIScript<Image>("BlueTowerHpImg");
            this.redTowerHpImg = topViewObject.GetChildUIScript<Image>("RedTowerHpImg");
            this.blueTowerHpText = topViewObject.GetChildUIScript<Text>("BlueTowerHpText");
            this.redTowerHpText = topViewObject.GetChildUIScript<Text>("RedTowerHpText");
            // Widths are read here, before UpdateMainTowerHpBar ever shrinks the bars.
            originBlueTowerHpImgWidth = blueTowerHpImg.rectTransform.rect.width;
            originRedTowerHpImgWidth = redTowerHpImg.rectTransform.rect.width;

            this.mTowerNote = this.mModeView.GetChildUIScript<Text>("TowerNote");
            this.mTowerNoteOutLine = mTowerNote.GetComponent<Outline>();
            this.mTowerNoteShadow = mTowerNote.GetComponent<Shadow>();

            //防御塔死亡
            var towerDeadNode = mModeView.FindChildObj("DestoyTowerTip");
            this.mBlueTowerDeath = towerDeadNode.FindChildObj("tower_death_blue");
            this.mRedTowerDeath = towerDeadNode.FindChildObj("tower_death_red");

            // Both helpers are built from children of the mode view; the PowerPointTips
            // constructor clears its callback, so the subscription must come after construction.
            powerPointTips = new PowerPointTips(mModeView.transform.Find("PowerPointTip").gameObject);
            buffPanel = new PowerPointBuffPanel(mModeView.transform.Find("BuffInfoPanel").gameObject);
            // The buff panel is filled each time the power-point countdown first becomes visible.
            powerPointTips.onShowCountdownUiCallback += BuffPanelUpdate;
        }

        public void StartShow()
        {
        }

        /// <summary>
        /// Runs once at the battle start transition: opens the gate, plays the start note, removes
        /// the global battle countdown, notifies battle listeners and hides the ready countdown.
        /// </summary>
        private void ExecuteBattleBegin() {
            SimpleSingleton<OpenGateLogic>.Instance.OpenGate();
            MoveBeginLab();
            UIGlobalFunction.Instance.RemoveBattleCd();
            E_BattleEvent.sNotifier.DispatchCmd("BATTLE_BEGIN", null);
            this.mReadyCdView.SetActive2(false);
        }

        /// <summary>
        /// Only redraws when the value changes, so repeated ticks with the same second cost
        /// nothing.
        /// </summary>
        private void UpdateBattleBeginCD(int time) {
            if (this.mBattleBeginCD != time) {
                this.mBattleBeginCD = time;
                // From 5 seconds down the ready-view countdown text is hidden, leaving the display
                // to the shared global countdown handler.
                if (time <= 5)
                {
                    this.mCdReady.gameObject.SetActive2(false);
                }
                UIGlobalFunction.Instance.UpdateBattleBeginCD(this.mCdReady, this.mCDImage, this.mBattleBeginCD);
            }
        }

        /// <summary>
        /// The event parameter carries the team id whose sub-tower fell; when it matches the local
        /// player's team the note uses the blue color, the own-team message and the blue death
        /// animation, otherwise red and the enemy versions.
        /// </summary>
        public void OnSubTowerDestroy(ref EventArguments e)
        {
            var destroyedTeamId = (int)(e.param as IntValue);
            var myTeamId = mViewData.Player.Model.TeamId;
            var isTheTeam = destroyedTeamId == myTeamId;
            this.SetTowerNoteColor(isTheTeam);
            this.ShowTowerDeadNote(isTheTeam);

            this.PlayTowerDeadAnimator(isTheTeam);
        }

        /// <summary>
        /// Shows the success note, hides the fail note and the ready view, then pops the text scale
        /// 0.8 to 1.2 over 0.2 s and settles back to 1 after a 0.2 s delay; HideNote is scheduled 2
        /// seconds later.
        /// </summary>
        public void MoveBeginLab()
        {
            this.mNote.SetActive2(true);
            this.mNoteFail.SetActive2(false);
            mNoteSuccess.SetActive(true);
            mNoteText.gameObject.SetActive2(true);
            mReadyCdView.SetActive2(false);

            Transform noteTransform = mNoteText.transform;
            noteTransform.localScale = Vector3.one * 0.8f;
            noteTransform.DOScale(Vector3.one * 1.2f, 0.2f);
            noteTransform.DOScale(Vector3.one, 0.1f).SetDelay(0.2f);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(HideNote, 2);
        }

        /// <summary>
        /// 隐藏展示Note
        /// </summary>
        private void HideNote(TimeoutInfo f)
        {
            if (null != mCanvasGroup)
            {
                mCanvasGroup.DOFade(1, 0.5f, 0.5f);
            }
            // ResetNote fires half a second after this, restoring alpha to 1 and deactivating the
            // note so the next MoveBeginLab starts from a visible state.
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(ResetNote, 0.5f);
        }

        /// <summary>
        /// 隐藏 展示Note的处理函数
        /// </summary>
        private void ResetNote(TimeoutInfo t)
        {
            // Deactivation only happens when the canvas group was found, so without one the note
            // stays on screen.
            if (null != mCanvasGroup)
            {
                mCanvasGroup.alpha = 1;
                mNote.SetActive2(false);
            }
        }

        /// <summary>
        /// Sets the message, shows it and schedules HideTowerNote after 2 seconds on the battle
        /// late timer.
        /// </summary>
        private void ShowTowerDeadNote(bool IsMyTeam)
        {
            string towerNoteString = string.Empty;
            if (IsMyTeam)
            {
                towerNoteString = "我方防御塔被摧毁";
            }
            else
            {
                towerNoteString = "敌方防御塔被摧毁";
            }
            mTowerNote.SetText(towerNoteString);
            mTowerNote.gameObject.SetActive(true);
            // Each call schedules its own timeout, so two destructions within 2 seconds hide the
            // note 2 seconds after the first.
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(HideTowerNote, 2);
        }

        private void HideTowerNote(TimeoutInfo f)
        {
            mTowerNote.gameObject.SetActive(false);
        }
        /// <summary>
        /// 改变boss提示文字颜色
        /// </summary>
        private void SetBossNoteTextColor(Color color)
        {
            // Only the outline and shadow effect colors change; the text's own color is left as
            // set in the prefab.
            mTowerNoteOutLine.effectColor = color;
            mTowerNoteShadow.effectColor = color;
        }

        /// <summary>
        /// 放防御塔死亡的UI动画
        /// </summary>
        private void PlayTowerDeadAnimator(bool IsMyTeam)
        {
            // Own-team losses replay the blue death animation and enemy losses the red one.
            if (IsMyTeam)
            {
                SetAnimator(mBlueTowerDeath);
            }
            else
            {
                SetAnimator(mRedTowerDeath);
            }
        }

        private void SetTowerNoteColor(bool IsMyTeam)
        {
            if (IsMyTeam)
            {
                SetBossNoteTextColor(mMyTeamColor);
            }
            else
            {
                SetBossNoteTextColor(mEnemyColor);
            }
        }

        /// <summary>
        /// Turning the object off and back on restarts whatever it plays on enable, so a second
        /// destruction replays the effect from the start.
        /// </summary>
        private void SetAnimator(GameObject obj)
        {
            obj.SetActive2(false);
            obj.SetActive2(true);
        }

        /// <summary>
        /// Maps team A and team B ratios to blue and red from the local player's view, then scales
        /// each bar's width by its ratio and rewrites the percentage text when the ratio changed.
        /// </summary>
        private void UpdateMainTowerHpBar(VMThreeRoadDestroyTowerData sceneData)
        {
            var aRatio = sceneData.teamAMainTowerHpRatio;
            var bRatio = sceneData.teamBMainTowerHpRatio;
            var player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            // A player on team 0 sees team A as blue; any other team id sees team B as blue and
            // team A as red.
            float blue = (float)(player.Model.TeamId == 0 ? aRatio : bRatio);
            float red = (float)(player.Model.TeamId == 0 ? bRatio : aRatio);
            //更新hp数据
            var rt = blueTowerHpImg.rectTransform;
            // Width is the captured full width times the ratio, for example 200 times 0.35 gives
            // 70.
            var size = rt.sizeDelta;
            size.x = originBlueTowerHpImgWidth * blue;
            rt.sizeDelta = size;
            var rtr = redTowerHpImg.rectTransform;
            var sizer = rtr.sizeDelta;
            sizer.x = originRedTowerHpImgWidth * red;
            rtr.sizeDelta = sizer;

            if (!Mathf.Approximately(currentBlueTowerHpRatio, blue)) {
                currentBlueTowerHpRatio = blue;
                // The ratio is scaled to a percentage with at least two digits: 0.35 shows 35%,
                // 0.05 shows 05% and 1 shows 100%.
                blueTowerHpText.text = (blue * 100).ToString("00") + "%";
            }
            if (!Mathf.Approximately(currentRedTowerHpRatio, red)) {
                currentRedTowerHpRatio = red;
                redTowerHpText.text = (red * 100).ToString("00") +"%";
            }
        }

        #region 万炮齐鸣
        PowerPointTips powerPointTips;
        PowerPointBuffPanel buffPanel;

        /// <summary>
        /// Refreshes the power-point countdown, the minimap hint and the destroy tip from the
        /// cached scene data; it returns early until some scene data has been seen.
        /// </summary>
        private void PowerPointTipsUpdate()
        {
            if (sceneData == null)
            {
                return;
            }
            powerPointTips.UpdateCountDown(sceneData);
            powerPointTips.UpdatePowerPointMinimapHit(sceneData);
            powerPointTips.UpdatePowerPointDestroyTip(sceneData);
        }

        /// <summary>
        /// Callback for the countdown becoming visible; fills and shows the buff panel from the
        /// current scene data.
        /// </summary>
        private void BuffPanelUpdate() {
            buffPanel.UpdateBuffPanel(sceneData);
        }
        /// <summary>
        /// Controls the power-point tips; each update method tracks the last value it saw and acts
        /// only on changes, so it can be called every tick.
        /// </summary>
        public class PowerPointTips : IResetable
        {
            GameObject rootObject;
            Transform rootTrans;
            Transform refreshTipTrans;
            Text tipText;
            Text timeCountDownText;

            GameObject friendlyDestroyTipObject;
            GameObject enemyDestroyTipObject;
            
            /// <summary>
            /// Upper bound in seconds for showing the respawn countdown, read from the constant
            /// table when the instance is created.
            /// </summary>
            int displayCountDownUISecond = E_ConstantValue.GetIntValue(
                E_ConstantValue.PVP_WAN_PAO_QI_MING_DISPLAY_COUNTDOWN_UI_SECODNE);

            bool isPowerPointDestroyed;

            /// <summary>
            /// Tracks whether the countdown is currently visible, so the callback fires only on the
            /// hidden-to-shown edge.
            /// </summary>
            bool isCountDownDisplay;
            /// <summary>
            /// Invoked each time the countdown enters the display window; cleared by Reset.
            /// </summary>
            public Action onShowCountdownUiCallback;
            public PowerPointTips(GameObject rootObject)
            {
                this.rootObject = rootObject;
                this.rootTrans = this.rootObject.transform;
                this.refreshTipTrans = this.rootTrans.Find("RefreshTip");
                this.tipText = this.refreshTipTrans.transform.Find("TipText").GetComponent<Text>();
                this.timeCountDownText = this.refreshTipTrans.transform.Find("TimeCountDownText").GetComponent<Text>();
                this.friendlyDestroyTipObject = this.rootTrans.Find("FriendlyDestroyedTip").gameObject;
                this.enemyDestroyTipObject = this.rootTrans.Find("EnemyDestroyedTip").gameObject;

                this.rootTrans.Find("FriendlyDestroyedTip/TipText").GetComponent<Text>().SetTextById(200007);
                this.rootTrans.Find("EnemyDestroyedTip/TipText").GetComponent<Text>().SetTextById(200008);

                tipText.SetTextById(200006); //弹药充足,攻击前方炮台，提升防御塔与舰艇伤害
                // Reset hides the countdown and both destroy tips and clears the callback.
                this.Reset(); //Note: tips默认是不显示
            }


            /// <summary>
            /// Visible only while 0 &lt; seconds &lt;= limit: with a limit of 10, 12.4 keeps it
            /// hidden, 7.6 shows "8s", and 0 or less hides it again, so the next entry fires the
            /// callback once more.
            /// </summary>
            public void UpdateCountDown(VMThreeRoadDestroyTowerData sceneData)
            {
                float second = sceneData.createPowerPointCountDown.ToRoundFloat();
                if (second <= 0 || second > displayCountDownUISecond)
                {
                    isCountDownDisplay = false;
                    // Scale zero hides the tip while keeping the object active.
                    this.refreshTipTrans.localScale = UnityEngine.Vector3.zero;
                    return;
                }
                else 
                {
                    if (!isCountDownDisplay && onShowCountdownUiCallback != null) {
                        onShowCountdownUiCallback();
                    }
                    isCountDownDisplay = true;
                }
                this.refreshTipTrans.localScale = UnityEngine.Vector3.one;
                this.timeCountDownText.text = second.ToString("0") + "s"; //Note: title用国际化配置的文本
            }


            /// <summary>
            /// 小地图闪烁特效
            /// </summary>
            bool isPowerPointExist;
            /// <summary>
            /// Acts only when the existence flag changes; on the change to existing it sends
            /// POWER_POINT_REBORN with view entity 30, and on the change to gone it only records
            /// the new state.
            /// </summary>
            public void UpdatePowerPointMinimapHit(VMThreeRoadDestroyTowerData data)
            {
                if (isPowerPointExist == data.isPowerPointExist)
                {
                    return;
                }

                isPowerPointExist = data.isPowerPointExist;

                if (isPowerPointExist)
                {
                    var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
                    var powerPointViewEntity = viewData.GetViewEntity(30);
                    E_BattleEvent.sNotifier.DispatchCmd("POWER_POINT_REBORN", powerPointViewEntity);
                }
            }

            /// <summary>
            /// Reacts only to the change from not destroyed to destroyed, choosing the friendly tip
            /// when the destroying team is the player's own and the enemy tip otherwise.
            /// </summary>
            public void UpdatePowerPointDestroyTip(VMThreeRoadDestroyTowerData data)
            {
                //Note:打破了时间线上提示的规范，降低了复杂度
                if (isPowerPointDestroyed == data.isPowerPointDestroyed)
                {
                    return;
                }

                // Storing the flag before the check means the change back to not destroyed is
                // recorded silently, so the next destruction is detected again.
                this.isPowerPointDestroyed = data.isPowerPointDestroyed;
                if (!this.isPowerPointDestroyed)
                {
                    return;
                }

                //被摧毁
                //Note: 客户端可能处理慢于服务器，这样，玩家会以为场上没有万炮了，同时有两颗万炮，一个被摧毁，另外一个又出现
                var myTeamId = SimpleSingleton<VMCache>.Instance.ViewData.Player.Model.TeamId;
                // Team id equality decides friendly versus enemy wording.
                if (myTeamId == data.destroyPowerPointTeamId)
                {
                    //己方
                    this.ShowFriendlyDestroyPowerPoint();
                }
                else
                {
                    //敌方
                    this.ShowEnemyDestroyPowerPoint();
                }
            }

            /// <summary>
            /// Shows only the friendly tip and hides the enemy one; HideDestroyTips runs 5 seconds
            /// later on the global timer rather than the battle late timer.
            /// </summary>
            void ShowFriendlyDestroyPowerPoint()
            {
                this.friendlyDestroyTipObject.SetActive2(true);
                this.enemyDestroyTipObject.SetActive2(false);
                GlobalLogic.gTimer.SetTimeout(HideDestroyTips, 5);
            }

            void ShowEnemyDestroyPowerPoint()
            {
                this.friendlyDestroyTipObject.SetActive2(false);
                this.enemyDestroyTipObject.SetActive2(true);
                GlobalLogic.gTimer.SetTimeout(HideDestroyTips, 5);
            }

            /// <summary>
            /// Hides both tips whichever was shown, so an earlier timeout can end a newer tip
            /// early.
            /// </summary>
            void HideDestroyTips(TimeoutInfo timeoutInfo)
            {
                this.friendlyDestroyTipObject.SetActive2(false);
                this.enemyDestroyTipObject.SetActive2(false);
            }
            
            /// <summary>
            /// Hides the countdown by scale and both destroy tips; also drops the callback, so any
            /// owner must subscribe again after calling this.
            /// </summary>
            public void Reset()
            {
                this.refreshTipTrans.localScale = UnityEngine.Vector3.zero;
                this.friendlyDestroyTipObject.SetActive2(false);
                this.enemyDestroyTipObject.SetActive2(false);
                this.onShowCountdownUiCallback = null;
            }
        }

        /// <summary>
        /// Buff summary panel that stays hidden until UpdateBuffPanel is called and is hidden again
        /// by Reset.
        /// </summary>
        public class PowerPointBuffPanel : IResetable
        {
            Transform rootTrans;
            GameObject rootObject;
            Text hpIncreaseText;
            Text damageIncreaseText;
            Text damageToTowerIncreaseText;
            
            public PowerPointBuffPanel(GameObject rootObject)
            {
                this.rootObject = rootObject;
                this.rootTrans = this.rootObject.transform;
                this.hpIncreaseText = this.rootTrans.Find("HpIncreaseText").GetComponent<Text>();
                this.damageIncreaseText = this.rootTrans.Find("DamageIncreaseText").GetComponent<Text>();
                this.damageToTowerIncreaseText = this.rootTrans.Find("DamageToTowerIncreaseText").GetComponent<Text>();
                this.Reset();
            }

            /// <summary>
            /// Activates the panel and writes each buff value with a plus sign and percent, for
            /// example a value of 15 shows "+15%".
            /// </summary>
            public void UpdateBuffPanel(VMThreeRoadDestroyTowerData sceneData)
            {
                this.rootObject.SetActive2(true);
                this.hpIncreaseText.text = "+"+sceneData.powerPointBuffIncreasedHpValue.ToString()+"%";
                this.damageIncreaseText.text = "+" + sceneData.powerPointBuffIncreasedDamageValue.ToString()+"%";
                this.damageToTowerIncreaseText.text = "+" + sceneData.powerPointBuffIncreasedDamageToTowerValue.ToString()+"%";
            }

            public void Reset()
            {
                this.rootObject.SetActive2(false);
            }
        }
         #endregion 万炮齐鸣
    }

    /// <summary>
    /// Flashes a tower-attacked icon and shakes a progress text when the given HP drops, with
    /// separate cooldowns so repeated hits do not restart the effects every frame; it does nothing
    /// until Init gets a root object.
    /// </summary>
    public class ThreeTowerBeAttackedNoter : IDisposable
    {
        private GameObject mRoot;
        private Image mMyTeamTowerAttackedNoteIcon;
        private Text mMyTeamProcess;
        private Color mProcessTextColor;
        /// <summary>
        /// HP from the previous Update call; starts at 0, so the first call cannot count as a drop.
        /// </summary>
        private float mOldHp;
        private float mTimeHelperForText;
        private float mTimeHelperForImg;
        public ThreeTowerBeAttackedNoter()
        { }

        public void Init(GameObject obj)
        {
            if (null != obj)
            {
                this.mRoot = obj;
                mMyTeamTowerAttackedNoteIcon = mRoot.GetChildUIScript<Image>("MyTeamTowerAttackedNoteIcon");
                mMyTeamProcess = mRoot.GetChildUIScript<Text>("MyTeamProcess");
                mProcessTextColor = mMyTeamProcess.color;
            }
        }

        /// <summary>
        /// Both cooldowns count down by frame time on every call; a drop in HP starts the text
        /// shake when its 1 second cooldown has run out and the icon flash when its 6 second
        /// cooldown has.
        /// </summary>
        public void Update(float curHp)
        {
            this.mTimeHelperForText -= Time.deltaTime;
            this.mTimeHelperForImg -= Time.deltaTime;
            // Example: HP 100 then 90 with both timers expired triggers both effects; a further
            // drop 0.5 s later only lowers the timers, since the text needs 1 s and the icon 6 s.
            if (curHp < mOldHp && mTimeHelperForText <= 0)
            {
                mTimeHelperForText = 1;
                ShowProcessTextAnimation();
            }
            if (curHp < mOldHp && mTimeHelperForImg <= 0)
            {
                mTimeHelperForImg = 6;
                ShowTowerImgAnimation();
            }

            // HP increases are also stored, so a later drop is measured from the new higher value.
            if (mOldHp != curHp)
            {
                mOldHp = curHp;
            }
        }

        /// <summary>
        /// Turns the text yellow and shakes it for 0.5 s with strength 10 on x and y; completion
        /// restores the color saved in Init.
        /// </summary>
        private void ShowProcessTextAnimation()
        {
            mMyTeamProcess.color = Color.yellow;
            // Completing, not just stopping, any running transform tween means a previous shake
            // ends before the new one starts.
            mMyTeamProcess.transform.DOKill(true);

            mMyTeamProcess.transform.DOShakePosition(0.5f, strength: new Vector3(10, 10, 0), vibrato: 50, randomness: 90, snapping: false, fadeOut: false).OnComplete(ResetProcessNoteColor);
        }

        /// <summary>
        /// Shows the icon, snaps its alpha to 0.2, then yo-yos toward full alpha 10 times at 0.5 s
        /// each, about 5 seconds, before hiding it.
        /// </summary>
        private void ShowTowerImgAnimation()
        {
            mMyTeamTowerAttackedNoteIcon.transform.DOKill(true);
            mMyTeamTowerAttackedNoteIcon.gameObject.SetActive2(true);
            mMyTeamTowerAttackedNoteIcon.DOFade(value: 0.2f, duration: 0);
            mMyTeamTowerAttackedNoteIcon.DOFade(value: 1f, duration: 0.5f).SetLoops(loops: 10, loopType: LoopType.Yoyo).OnComplete(FadeImgOver);
        }

        private void FadeImgOver()
        {
            mMyTeamTowerAttackedNoteIcon.gameObject.SetActive2(false);
        }

        private void ResetProcessNoteColor()
        {
            mMyTeamProcess.color = mProcessTextColor;
        }

        private bool mDispose;
        /// <summary>
        /// The flag makes repeated Dispose calls do nothing after the first.
        /// </summary>
        public void Dispose()
        {
            if (mDispose)
            {
                return;
            }
            mDispose = true;
            this.mRoot = this.mRoot.TryDispose();
            this.mMyTeamTowerAttackedNoteIcon = this.mMyTeamTowerAttackedNoteIcon.TryDispose();
            this.mMyTeamProcess = this.mMyTeamProcess.TryDispose();
        }
    }
}
