/*
 * Drives the King-mode overlay on top of the battle scene. Init finds the UI nodes, arms the ready
 * countdown and subscribes to the hero-death event, the late-timer update and the next-hero
 * button. On each late-timer tick that carries VMKingSceneData, OnUpdate refreshes both kings'
 * heads and HP bars. Until the battle begins, it also runs the start countdown and builds the hero
 * list, then checks whether the camera should move to a living teammate. Positions in mHeroList
 * double as hero uids for death ids, head-icon lookups and the camera follow index. On hide after
 * the battle ends, CheckLastDeadHeroTrace may dispatch KING_GAME_END.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;


namespace DRALEBEX
{
    #region Interface middleman/CenterAPI（中间人、中心接口）
    /// <summary>
    /// 王者模式(King)
    /// </summary>

    public class KingMode : BaseGameSceneTop, IntefaceGameMode
    {
        #region Fields

        /// <summary>
        /// Parent top view that owns the Note and Cd nodes; Start reads from it, so it must be set
        /// before Init.
        /// </summary>
        private PanelBattleSceneTopView mTopView;

        /// <summary>
        /// Subscription wrapper; InitEvents and RemoveEvents both get the notifier through it so
        /// removal matches addition.
        /// </summary>
        private PanelEventSystem mES = new PanelEventSystem();

        private GameViewData mViewData;

        //game state

        private bool mBattleBegin;

        /// <summary>
        /// Last countdown value drawn; UpdateBattleBeginCD redraws only when the incoming value
        /// differs from it.
        /// </summary>
        private int mBattleBeginCD;

        //view

        private bool mNotCreateHerolist;

        /// <summary>
        /// Index into mHeroList of the last hero reported dead while already in reborn state; -1
        /// means none, and CheckLastDeadHeroTrace does nothing in that case.
        /// </summary>
        public int mCurDeathId = -1;

        void SetDeadUid(int id) { mCurDeathId = id; }

        private GameObject mReadyCdView;

        private Text mCdReady;

        private Text mCdReadyNote;

        private GameObject mKingModeView;

        private Image mCDImage;

        private GameObject mNote;

        //提示的SucceccFail节点
        private GameObject mNoteSuccess;

        private GameObject mNoteFail;

        private Text mNoteText;

        private CanvasGroup mCanvasGroup;

        private Image mKingBlueHead;

        private Image mKingRedHead;

        private Image mKingBlueSlider;

        private Image mKingRedSlider;

        private Text mKingBlueValue;

        private Text mKingRedValue;

        private Image mSelfRedSlider;

        private Image mSelfBlueSlider;

        private GameObject mBtnNextHero;

        private List<ViewEntity> mHeroList = new List<ViewEntity>();

        /// <summary>
        /// Delay before the camera moves to a teammate after the local player's king dies; it is
        /// read from constant config once, when the mode is constructed, and cast to float seconds
        /// when the timeout is set.
        /// </summary>
        private LFixed dead_period = E_ConstantValue.GetFloatLFixedValue(9003);

        /// <summary>
        /// Set the first time our elected king is seen in reborn state, so the blue death effect is
        /// spawned only once.
        /// </summary>
        private bool mShowKingDeadA = false;

        /// <summary>
        /// Same one-shot guard for the enemy king's red death effect.
        /// </summary>
        private bool mShowKingDeadB = false;

        //当前摄像机跟随的Entity
        private int mFollowEntityIndex = -1;

        /// <summary>
        /// Pending automatic camera switch. CancelTimeout clears it before a new one is set, so at
        /// most one switch is queued, and a manual next-hero click or game end drops it.
        /// </summary>
        private TimeoutInfo mTimeOut;

        /// <summary>
        /// Makes CheckLastDeadHeroTrace run once between Reset calls.
        /// </summary>
        private bool mGameEnd = false;

        #endregion

        /// <summary>
        /// Only stores the parent view; Init must be called before any other member is used.
        /// </summary>
        public KingMode(PanelBattleSceneTopView parentView) { mTopView = parentView; }

        #region Methods

        #region Interface methods
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Order matters: Start finds mReadyCdView and mBtnNextHero, which Reset and InitEvents
            // then use.
            mViewData = VMCache.Instance.ViewData;
            Start();
            Reset();
            InitEvents();
        }

        /// <summary>
        /// 析构
        /// </summary>
        public void OnDestroy()
        {
            // Handlers and the pending timeout are removed before references are released, so no
            // update, click or timer callback runs against released fields.
            RemoveEvents();
            CancelTimeout();

            mReadyCdView = mReadyCdView.TryDispose();
            mCdReady = mCdReady.TryDispose();
            mCdReadyNote = mCdReadyNote.TryDispose();

            mTopView = mTopView.TryDispose();

            mNote = mNote.TryDispose();
            mNoteSuccess = mNoteSuccess.TryDispose();
            mNoteFail = mNoteFail.TryDispose();
            mNoteText = mNoteText.TryDispose();
            mCanvasGroup = mCanvasGroup.TryDispose();

            mCurDeathId = -1;
            mViewData = mViewData.TryDispose();
            mHeroList = mHeroList.TryDispose();
        }

        public void OnHide()
        {
            //退出游戏检测王者配置中 是否有人阵亡
            if (mViewData != null && mViewData.CurFrameBuffer != null)
            {
                // The cast yields null when the scene data belongs to another mode, and that skips
                // the check.
                VMKingSceneData kingModeData = mViewData.CurFrameBuffer.mSceneData as VMKingSceneData;
                if (kingModeData != null && kingModeData.IsBattleEnd)
                {
                    // When the battle has ended at hide time, this decides whether the last
                    // recorded death ends the game.
                    CheckLastDeadHeroTrace();
                }
            }

            //UI
            if (mKingModeView != null)
            {
                mKingModeView.SetActive2(false);
            }

            //Event
            RemoveEvents();
        }

        /// <summary>
        /// 状态重置
        /// </summary>
        public void Reset()
        {
            // Shows the ready countdown again and re-arms the one-time end check.
            mReadyCdView.SetActive2(true);
            mGameEnd = false;
        }
        #endregion

        #region Event处理
        void InitEvents()
        {
            var notifier = PanelEvents.notifier;
            var sub = mES.GetNotifier(notifier);

            // Death events arrive here with a DeadMsg payload.
            sub.Add("ENTITY_PLAYER_DEAD", OnPlayerDead);

            //common
            BattleTimer.Instance.LateTimer.AddUpdateHandler(OnUpdate);

            // The click handler advances the camera to the next living teammate.
            UGUIClickHandler.Get(mBtnNextHero).onPointerClick += ShowNextHeroCamera;
            
        }

        void RemoveEvents()
        {
            //common
            BattleTimer.TryRemoveLateTimerHandler(OnUpdate);

            var notifier = PanelEvents.notifier;
            var sub = mES.GetNotifier(notifier);

            // The same key and handler used in InitEvents, so only this mode's subscription is
            // removed.
            sub.Remove("ENTITY_PLAYER_DEAD", OnPlayerDead);

            //mouse
            UGUIClickHandler.Get(mBtnNextHero).RemoveAllHandler();
        }

        /// <summary>
        /// Treats DeaderID as a position in mHeroList, which relies on CreateHeroList keeping
        /// entity order. The id is stored only if that hero is already in reborn state.
        /// </summary>
        void OnPlayerDead(ref EventArguments e)
        {
            DeadMsg msg = e.param as DeadMsg;
            if (msg != null)
            {
                ViewEntity deader = mHeroList[msg.DeaderID];

                if (deader.Model.UiInfo.IsInReborn)
                {
                    SetDeadUid(msg.DeaderID);
                }
            }
        }

        #endregion
        #region View methods

        /// <summary>
        /// Looks up every node this mode touches; the Note nodes come from the parent view and the
        /// rest from the King-mode prefab created here.
        /// </summary>
        public void Start()
        {
            mNote = mTopView.FindChildObj("Note");
            mNoteSuccess = mNote.FindChildObj("Success");
            mNoteFail = mNote.FindChildObj("Fail");
            mNoteText = mNote.GetChildUIScript<UnityEngine.UI.Text>("Text");
            // Note text is set from a localized id; 42 is used only as that id.
            mNoteText.SetTextById(42);
            mCanvasGroup = mNote.GetComponent<CanvasGroup>();

            mCDImage = mTopView.GetChildUIScript<Image>("Cd");

            // Instantiates the King-mode prefab under the parent view; every other lookup below is
            // relative to it.
            mKingModeView = CreateModeUI(UIPanelPrefabPathConfig.KING_MODE_VIEW, mTopView.transform);

            mReadyCdView = mKingModeView.FindChildObj("ReadyCd");
            mCdReady = mReadyCdView.GetChildUIScript<Text>("Cd");
            mCdReadyNote = mReadyCdView.GetChildUIScript<UnityEngine.UI.Text>("Note");
            mCdReadyNote.SetTextById(8);

            mKingBlueHead = mKingModeView.GetChildUIScript<Image>("Top/king_blue_head_mask/king_blue_head");
            mKingRedHead = mKingModeView.GetChildUIScript<Image>("Top/king_red_head_mask/king_red_head");

            mKingBlueSlider = mKingModeView.GetChildUIScript<Image>("Top/king_blue_slider");
            mKingRedSlider = mKingModeView.GetChildUIScript<Image>("Top/king_red_slider");

            mSelfBlueSlider = mKingModeView.GetChildUIScript<Image>("Top/self_blue_slider");
            mSelfRedSlider = mKingModeView.GetChildUIScript<Image>("Top/self_red_slider");

            mKingBlueValue = mKingModeView.GetChildUIScript<Text>("Top/king_blue_bar_text");
            mKingRedValue = mKingModeView.GetChildUIScript<Text>("Top/king_red_bar_text");

            mBtnNextHero = mKingModeView.FindChildObj("BtnNextHero");
            // Stays hidden until the first automatic camera switch in OnTimeOutToSwitchCamera.
            mBtnNextHero.SetActive2(false);
        }

        /// <summary>
        /// Shows the success note and hides the ready countdown. The text pops from 0.8 to 1.2
        /// scale over 0.2 s, then settles back to 1 over 0.1 s starting at 0.2 s. HideNote is
        /// queued for 2 s later.
        /// </summary>
        public void MoveBeginLab()
        {
            mNote.SetActive2(true);
            mNoteFail.SetActive2(false);
            mNoteSuccess.SetActive(true);
            mNoteText.gameObject.SetActive2(true);
            mReadyCdView.SetActive2(false);
            Transform t = mNoteText.transform;
            t.localScale = Vector3.one * 0.8f;
            t.DOScale(Vector3.one * 1.2f, 0.2f);
            t.DOScale(Vector3.one, 0.1f).SetDelay(0.2f);
            BattleTimer.Instance.LateTimer.SetTimeout(HideNote, 2.0f);
        }

        /// <summary>
        /// Runs the canvas-group fade, then queues ResetNote 0.5 s later, so the note is gone about
        /// 2.5 s after MoveBeginLab.
        /// </summary>
        void HideNote(TimeoutInfo f)
        {
            if (null != mCanvasGroup)
            {
                mCanvasGroup.DOFade(1, 0.5f, 0.5f);
            }
            BattleTimer.Instance.LateTimer.SetTimeout(ResetNote, 0.5f);
        }

        /// <summary>
        /// Restores full alpha so the next showing starts visible, then hides the note. It is
        /// skipped if the canvas group has been released.
        /// </summary>
        void ResetNote(TimeoutInfo t)
        {
            if (null != mCanvasGroup)
            {
                mCanvasGroup.alpha = 1;
                mNote.SetActive2(false);
            }
        }

        /// <summary>
        /// Manual switch: it cancels any queued automatic switch and searches onward from the
        /// current follow index. It resets the camera's follow state before tracing the new target.
        /// </summary>
        bool ShowNextHeroCamera(GameObject obj, PointerEventData data)
        {
            //Next Hero
            CancelTimeout();
            GetNextAliveTeamate(mViewData.Player.Model);

            mViewData.Player.mVCameraCtrl.ResetCameraFollowStatus();

            ChangeToNextPlayerCamera();

            return true;
        }

        /// <summary>
        /// Cancels and forgets the queued camera switch, if any.
        /// </summary>
        void CancelTimeout()
        {
            //取消Timeout定时器
            if (mTimeOut != null)
            {
                mTimeOut.Cancel();
                mTimeOut = null;
            }
        }

        #endregion
        public void StartShow()
        {
        }



        /// <summary>
        /// 更新游戏进度
        /// </summary>
        private void UpdateGameProgress()
        {
            // Only elected kings are drawn. A king on our team fills the blue widgets and any
            // other king fills the red ones. The loop index i is the uid used to look up the head
            // icon.
            if (mHeroList.Count > 0)
            {
                for (int i = 0, cnt = mHeroList.Count; i < cnt; i++)
                {
                    ViewEntity hero = mHeroList[i];
                    HeroUiInfo info = hero.Model.UiInfo;
                    if (info.IsElectedKing)
                    {
                        if (hero.Model.IsMyTeamate())
                        {
                            //我方王者
                            if (info.IsInReborn)
                            {
                                if (!mShowKingDeadA)
                                {
                                    mShowKingDeadA = true;
                                    // The effect is parented to the mode view and created once per
                                    // side, guarded by the flag above.
                                    UIEffectManager.Instance.CreateEffect(eUIEffectType.KingModeDeathBlue, mKingModeView.transform);
                                }
                            }

                            int resId;
                            if (VMConfig.HeroInfo.Uid2HeroID.TryGetValue(i, out resId))
                            {
                                mKingBlueHead.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint)resId);
                            }
                            // Share of the king's extra HP left. For example, a ratio of 0.25
                            // fills a quarter of the bar, and progress * 100 rounds to 25 for the
                            // label.
                            float progress = info.KingExtraCurHp / info.KingMaxHp;
                            if (mKingBlueSlider != null)
                            {
                                mKingBlueSlider.fillAmount = progress;
                            }
                            if (mKingBlueValue != null)
                            {
                                // The percentage is rounded as a fixed-point value, then passed as
                                // the parameter of localized text 7010.
                                string v = Fix.ToFix(progress * 100).round.ToString();
                                mKingBlueValue.SetTextById(7010, v);
                            }
                            if (mSelfBlueSlider != null)
                            {
                                // HP outside the king bonus, over max HP outside the bonus. For
                                // example, CurHp 1500, KingExtraCurHp 500, MaxHp 2000 and
                                // KingMaxHp 1000 give 1000 / 1000, a full bar.
                                mSelfBlueSlider.fillAmount = (info.CurHp - info.KingExtraCurHp) / (info.MaxHp - info.KingMaxHp);
                            }
                        }
                        else
                        {
                            // Enemy king: same steps as above, using the red widgets and the red
                            // death effect.
                            if (info.IsInReborn)
                            {
                                if (!mShowKingDeadB)
                                {
                                    mShowKingDeadB = true;
                                    UIEffectManager.Instance.CreateEffect(eUIEffectType.KingModeDeathRed, mKingModeView.transform);
                                }
                            }

                            int resId;
                            if (VMConfig.HeroInfo.Uid2HeroID.TryGetValue(i, out resId))
                            {
                                mKingRedHead.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID((uint)resId);
                            }

                            float progress = info.KingExtraCurHp / info.KingMaxHp;
                            if (mKingRedSlider != null)
                            {
                                mKingRedSlider.fillAmount = progress;
                            }
                            if (mKingRedValue != null)
                            {
                                string v = Fix.ToFix(progress * 100).round.ToString();
                                mKingRedValue.SetTextById(7010, v);
                            }
                            if (mSelfRedSlider != null)
                            {
                                mSelfRedSlider.fillAmount = (info.CurHp - info.KingExtraCurHp) / (info.MaxHp - info.KingMaxHp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ticks from the late timer. The countdown, the begin detection and hero-list creation run
        /// only while mBattleBegin is false, and stop once the battle has begun.
        /// </summary>
        bool OnUpdate(float t)
        {
            if (mViewData != null && mViewData.CurFrameBuffer != null)
            {
                VMKingSceneData kingModeData = mViewData.CurFrameBuffer.mSceneData as VMKingSceneData;

                if (kingModeData != null)
                {
                    UpdateGameProgress();

                    //battleCD logic
                    if (!mBattleBegin)
                    {
                        // Fires only on the tick where the scene first reports the battle has
                        // begun, so the gate opens once.
                        if (mBattleBegin != kingModeData.IsBattleBegin)
                        {
                            ExecuteBattleBegin();
                        }

                        mBattleBegin = kingModeData.IsBattleBegin;

                        UpdateBattleBeginCD(kingModeData.BattleBeginCD);

                        // CreateHeroList sets this flag only when view entities exist, so it is
                        // retried each tick until they appear or the battle begins.
                        if (!mNotCreateHerolist)
                        {
                            CreateHeroList();
                        }
                    }

                    // Runs every tick, whether or not the battle has begun.
                    UpdateGameStatus(kingModeData);
                }
            }

            return false;
        }

        /// <summary>
        /// Does nothing after the battle ends. With no follow target, it waits for the local player
        /// to be reborning with their team's king dead, picks a living teammate and queues the
        /// camera switch after dead_period. With a target, it drops the target once that hero
        /// enters reborn, so the next tick can search again.
        /// </summary>
        void UpdateGameStatus(VMKingSceneData KingModeData)
        {
            if (KingModeData.IsBattleEnd)
            {
                return;
            }

            if(mFollowEntityIndex < 0)
            {
                //当前摄像机跟随目标时空时
                ViewEntity player = mViewData.Player;
                if (player == null) { return; }

                ViewEntityModel player_model = player.Model;
                if (player_model == null) { return; }

                if (player_model.UiInfo.IsInReborn && IsKingDead(player_model, KingModeData))
                {
                    //如果改英雄进入复活等待状态，则寻找下一个可跟随的对象

                    //1.寻找目标
                    GetNextAliveTeamate(mViewData.Player.Model);

                    // If no teammate is alive, the index stays -1 and the check repeats on the
                    // next tick.
                    if (mFollowEntityIndex >= 0)
                    {
                        //2.设置摄像机追踪目标（延迟设置）
                        //取消Timeout定时器
                        CancelTimeout();

                        //开启/重设 新定时器
                        mTimeOut = BattleTimer.Instance.LateTimer.SetTimeout(OnTimeOutToSwitchCamera
                            , (float)dead_period);
                    }
                }
            }
            else
            {
                //当前摄像机跟随目标对象存在 则判断当前跟随目标是否因为被复活等原因导致追踪目标失效
                if (mHeroList[mFollowEntityIndex].Model.UiInfo.IsInReborn)
                {
                    mFollowEntityIndex = -1;
                }
            }
        }

        /// <summary>
        /// The timer has fired, so the reference is cleared first; this keeps CancelTimeout from
        /// cancelling a finished timer.
        /// </summary>
        void OnTimeOutToSwitchCamera(TimeoutInfo ti)
        {
            mTimeOut = null;
            ChangeToNextPlayerCamera();
            mBtnNextHero.SetActive2(true);
        }

        /// <summary>
        /// No-op while no follow target is chosen.
        /// </summary>
        void ChangeToNextPlayerCamera()
        {
            if (mFollowEntityIndex >= 0)
            {
                mViewData.Player.mVCameraCtrl.SetTraceTarget(mHeroList[mFollowEntityIndex].mTransform);
            }
        }

        /// <summary>
        /// 是否下一波王者死亡
        /// </summary>
        bool IsKingDead(ViewEntityModel model, VMKingSceneData KingModeData)
        {
            // Team id 0 reads team A's flag; any other id reads team B's.
            if (model.TeamId == 0)
            {
                return KingModeData.IsTeamAKingDead;
            }
            else
            {
                return KingModeData.IsTeamBKingDead;
            }
        }

        /// <summary>
        /// Cyclic search starting after the current follow index; i runs from 1 to len, so the
        /// current hero is checked last. For example, with 4 heroes and index 1 it tests 2, 3, 0,
        /// 1, and from -1 it tests 0 to 3. It skips other teams and reborning heroes, and leaves -1
        /// when none is found or the list is empty.
        /// </summary>
        void GetNextAliveTeamate(ViewEntityModel model)
        {
            for (int i = 1, len = mHeroList.Count; i <= len; i++)
            {
                int tid = (mFollowEntityIndex + i) % len;
                ViewEntity target = mHeroList[tid];
                ViewEntityModel target_model = target.Model;
                if (target_model.TeamId != model.TeamId)
                {
                    continue;
                }

                if (target_model.UiInfo.IsInReborn)
                {
                    continue;
                }

                mFollowEntityIndex = tid;
                return;
            }
            mFollowEntityIndex = -1;
        }

        /// <summary>
        /// Keeps only HERO entities, in entity-list order. That order is what makes list positions
        /// usable as uids elsewhere.
        /// </summary>
        void CreateHeroList()
        {
            XFragmentList<ViewEntity> ents = VMCache.Instance.ViewData.mViewEntitiesList;
            if (ents.Count > 0)
            {
                mHeroList.Clear();

                mNotCreateHerolist = true;
                for (int i = 0, cnt = ents.Count; i < cnt; i++)
                {
                    ViewEntity ent = ents[i];
                    if (ent != null)
                    {
                        int type = ent.EntityType;

                        if (type == (int)E_KernalEntityType.HERO)
                        {
                            mHeroList.Add(ent);
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Once per Reset, it looks for a teammate of the last dead hero, other than that hero, who
        /// is alive or still has reborn time left. If none is found, the queued camera switch is
        /// cancelled and KING_GAME_END is sent with that hero.
        /// </summary>
        public void CheckLastDeadHeroTrace()
        {
            if (mGameEnd) { return; }

            mGameEnd = true;

            if (mCurDeathId < 0) { return; }
            ViewEntity deader = mHeroList[mCurDeathId];

            int i = 0;
            for (i = 0; i < mHeroList.Count; i++)
            {
                ViewEntity hero = mHeroList[i];
                if (deader != null && hero != null
                    && hero.Model.TeamId == deader.Model.TeamId
                    && hero != deader
                    && (!hero.Model.IsDead || hero.Model.UiInfo.WaitRebornTime > 0))
                {
                    break;
                }
            }

            // The loop finished without a break, meaning no such teammate exists.
            if (i >= mHeroList.Count)
            {
                //需要将 CD判断结束游戏 取消
                CancelTimeout();
                ViewEntity lastDeadHero = mHeroList[mCurDeathId];
                E_BattleEvent.sNotifier.DispatchCmd("KING_GAME_END", lastDeadHero);
            }
        }

        /// <summary>
        /// Opens the gate, shows the begin note, removes the global battle countdown and hides the
        /// ready panel.
        /// </summary>
        void ExecuteBattleBegin()
        {
            SimpleSingleton<OpenGateLogic>.Instance.OpenGate();
            MoveBeginLab();

            UIGlobalFunction.Instance.RemoveBattleCd();

            mReadyCdView.SetActive2(false);
        }

        /// <summary>
        /// Redraws only when the value changes. At 5 or below, the text object is hidden, while the
        /// shared helper still receives it along with the image.
        /// </summary>
        void UpdateBattleBeginCD(int time)
        {
            if (mBattleBeginCD != time)
            {
                mBattleBeginCD = time;
                if (time <= 5)
                {
                    mCdReady.gameObject.SetActive2(false);
                }
                UIGlobalFunction.Instance.UpdateBattleBeginCD(mCdReady, mCDImage, mBattleBeginCD);
            }
        }

        /// <summary>
        /// The base dispose runs first, then OnDestroy releases this mode's handlers and
        /// references.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            OnDestroy();
        }
        #endregion
    }
    #endregion
}
