/*
 * Drives the in-battle talent picker. Each frame it polls the hero's level and learned-talent
 * level. When a level is open to learn, it shows two choice buttons filled with text and icons
 * from the hero's X_PromotionProperty rows, and it sends the chosen index to TalentComp. Update is
 * the entry point: it first waits for view data so it can load the hero's rows, then compares the
 * live counters with cached ones to start either the button refresh or the success path. Each
 * refresh also starts a countdown on the global update timer; if no pick lands in time, a bouncing
 * reminder appears. The second part labels the buttons with their configured hotkeys.
 */
using DG.Tweening;

namespace DRALEBEX
{
    public partial class PanelTalentOperatView : System.IDisposable
    {
        #region UI
        /// <summary>
        /// Event system that holds the settings-change subscription made in PCInitView;
        /// PCUninitView removes it and Dispose releases it last.
        /// </summary>
        private PanelEventSystem mES = new PanelEventSystem();
        //天赋按钮，更换天赋图片实现点换
        private UnityEngine.GameObject mBtnLearnTalent1;
        private UnityEngine.GameObject mBtnLearnTalent2;
        private UnityEngine.UI.Image mTalent1Img;
        private UnityEngine.UI.Image mTalent2Img;
        private UnityEngine.GameObject mLearningTalent;
        //描述文本    
        private UnityEngine.UI.Text mTextTalent1;
        private UnityEngine.UI.Text mTextTalent2;
        private TimeoutInfo ti;
        private UnityEngine.UI.Text mPcTextTalent1;
        private UnityEngine.UI.Text mPcTextTalent2;
        //等级提升
        private UnityEngine.UI.Text mTalentLevel;
        //升级特效
        private Ui_Talent_flo mEffectForLearnTalentSuc;

        /// <summary>
        /// Time (realtimeSinceStartup) of the last whole-second countdown step; UpdateTalentNote
        /// measures elapsed time from it.
        /// </summary>
        private float mCurCdTime;
        private UnityEngine.GameObject mRoot;
        private UnityEngine.GameObject mTalentObj;
        private UnityEngine.GameObject mBtnsContainer;
        private PanelBattleView mparent;
        #endregion
        #region 数据
        private System.Collections.Generic.List<TBL.X_PromotionProperty.Data.Values> mCurHeroTalentRecord;    //获取当前英雄的天赋数组                                 
        /// <summary>
        /// Copied from the player model in CheckInited and used to filter the talent table down to
        /// this hero's rows.
        /// </summary>
        private int mHeroId;
        private int mCurLearningLevel;
        /// <summary>
        /// Level currently offered for a pick, or 0 when none is open; the learn handlers do
        /// nothing while it is 0.
        /// </summary>
        private int mCurCanLearnTalentLevel;
        /// <summary>
        /// Seconds left before the reminder bounce appears; UpdateTalentLearnBtns resets it to 10
        /// on every refresh.
        /// </summary>
        private int mNoteTime = 5;


        /// <summary>
        /// Last hero level seen; starting at 1 makes reaching level 2 the first level-up that
        /// refreshes the buttons.
        /// </summary>
        private int mCurLevel = 1;
        /// <summary>
        /// Cleared after each sent pick and set again by ResetLearnTag, so repeated clicks or key
        /// presses within the timeout send only one Click.
        /// </summary>
        private bool mCanLearnTalent = true;
        private DG.Tweening.Sequence LearnTweener;
        /// <summary>
        /// Rest position of the reminder object, captured in Init and restored whenever its bounce
        /// tween is killed.
        /// </summary>
        private UnityEngine.Vector3 mLearningPos;
        /// <summary>
        /// Cached learned level; UpdateCurTanelLevelData treats any live value above this as a
        /// newly learned talent.
        /// </summary>
        private int mHasLearnedTalentLevel = 1;

        private VControlComponent mSendComponent;   //指令调度
        private ViewEntity mPlayer;

        private bool mRegistedTalentDscShower;
        /// <summary>
        /// Kept so CancelTimer can remove the exact delegate it registered with the BattleTimer.
        /// </summary>
        private System.Action<TimeoutInfo> mTalentUpdate;
        private TalentComp talentComp;
        private TimeoutInfo mResetLearnTagTimeout;

        /// <summary>
        /// Font size from the first text laid out, used as the upper bound when setTalentText
        /// shrinks either description; 0 means not yet captured.
        /// </summary>
        private int preFerredfont;
        /// <summary>
        /// Countdown callback on the global timer; turning it off sets this to null, and turning it
        /// on creates it again.
        /// </summary>
        private System.Func<float, bool> mUpdateTalentNote;


        #endregion

        public PanelTalentOperatView(UnityEngine.GameObject root, PanelBattleView parent)
        {
            mRoot = root;
            mparent = parent;
            // Assigned before Init so the HaveUpdateHandler checks in later calls already have a
            // delegate to look up.
            mUpdateTalentNote = UpdateTalentNote;
            // Init must run before InitEvent, because InitEvent attaches handlers to the button
            // objects that Init finds.
            Init();
            InitEvent();
        }


        private void Init()
        {
            mTalentObj = mRoot.FindChildObj("Talent");
            mBtnLearnTalent1 = mTalentObj.FindChildObj("Btns/Talent1");
            mBtnLearnTalent2 = mTalentObj.FindChildObj("Btns/Talent2");
            mBtnsContainer = mTalentObj.FindChildObj("Btns");
            mTalent1Img = mBtnLearnTalent1.GetChildUIScript<UnityEngine.UI.Image>("TalentImg1");
            mTalent2Img = mBtnLearnTalent2.GetChildUIScript<UnityEngine.UI.Image>("TalentImg2");
            mLearningTalent = mTalentObj.FindChildObj("LearningTalent");
            // Stored here, before any tween moves the object, so later kills can put it back in
            // place.
            mLearningPos = mLearningTalent.transform.localPosition;
            mLearningTalent.GetChildUIScript<UnityEngine.UI.Text>("LearningTalentLayout/LearningText").SetTextById(944);
            // The choice buttons stay hidden until UpdateTalentLearnBtns finds a record for a
            // learnable level.
            mBtnsContainer.SetActive2(false);
            mTextTalent1 = mBtnLearnTalent1.GetComponentInChildren<UnityEngine.UI.Text>();
            mTextTalent2 = mBtnLearnTalent2.GetComponentInChildren<UnityEngine.UI.Text>();
            mTalentLevel = mTalentObj.GetChildUIScript<UnityEngine.UI.Text>("Btns/TalentLevel");
            mEffectForLearnTalentSuc = mTalentObj.GetComponent<Ui_Talent_flo>();
            // TalentComp comes from the current scene's input module; if that module is null, it
            // stays null.
            if (talentComp == null)
            {
                var curScene = SimpleSingleton<VMCache>.Instance.CurScene;

                var inputUIMoudle = curScene.inputUIMoudle.GetInputMoudle();

                if (inputUIMoudle != null)
                {
                    talentComp = inputUIMoudle.Get<TalentComp>() as TalentComp;
                }
            }
            // Runs last because it looks up children of mTalentObj, which is assigned above.
            PCInitView();
        }
        /// <summary>
        /// Update和初始化的时候调用，执行至数据刷新
        /// </summary>
        private void CheckInited()
        {
            GameViewData viewCache = SimpleSingleton<VMCache>.Instance.ViewData;
            // View data may not exist yet during early frames; Update keeps calling this while
            // mPlayer is null.
            if (viewCache == null)
                return;
            if (mCurHeroTalentRecord == null && viewCache.Player != null && viewCache.Player.Model != null)
            {
                // Setting mPlayer here is what makes Update stop calling this method and switch to
                // level polling.
                mPlayer = viewCache.Player;
                mHeroId = mPlayer.Model.UiInfo.HeroId;
                ExecuteReallyInited();
            }
        }
        /// <summary>
        /// 初始化天赋数据
        /// </summary>
        private void ExecuteReallyInited()
        {
            // All table rows for this hero, one set of two choices per level; GetLevelTalentRecord
            // later picks a row by level.
            mCurHeroTalentRecord = TBL.X_PromotionProperty.Data.list.FindAll(item => item.heroID == mHeroId);
            mSendComponent = SimpleSingleton<VMCache>.Instance.CurScene.Get<VControlComponent>(E_VGameSceneComponent.VControlComponent);
        }
        /// <summary>
        /// 注册天赋按钮点击事件
        /// </summary>
        private void InitEvent()
        {
            UGUIClickHandler.Get(mBtnLearnTalent1).onPointerClick += LearnTalent1;
            UGUIClickHandler.Get(mBtnLearnTalent2).onPointerClick += LearnTalent2;
        }
        private void OnTalentLevelUp()
        {
            // Levels below 2 never open a pick, so the label and buttons are left alone.
            byte curLevel = mPlayer.Model.UiInfo.CurLevel;
            if (curLevel < 2)
            {
                return;
            }
            // Shows the learned level through text id 30114, then rebuilds the buttons for the
            // next learnable level.
            int level = mPlayer.Model.UiInfo.TalentsInfo.HasLearndLevel;
            mTalentLevel.SetTextById(30114, level.ToString());
            UpdateTalentLearnBtns();
        }
        private void UpdateHasLearnedTalentLevel()
        {
            int level = mPlayer.Model.UiInfo.TalentsInfo.HasLearndLevel;
            mTalentLevel.SetTextById(30114, level.ToString());
        }
        public void Update()
        {
            if (mPlayer == null)
            {
                CheckInited();
            }
            else if (mCurHeroTalentRecord != null)
            {
                // Only runs after CheckInited has loaded the hero's rows.
                UpdateCurTanelLevelData();
            }
            // Hotkeys work only while the buttons are visible and skills are usable; each key
            // passes null sender and event data to the same handlers as a click.
            if (mBtnsContainer != null && mBtnsContainer.activeSelf && InputHelper.CanUseSkill)
            {
                if (UnityEngine.Input.GetKeyDown(InputHelper.Talent1KeyCode))
                {
                    LearnTalent1(null, null);
                }
                if (UnityEngine.Input.GetKeyDown(InputHelper.Talent2KeyCode))
                {
                    LearnTalent2(null, null);
                }
            }
        }
        private void UpdateCurTanelLevelData()
        {
            byte curLevel = mPlayer.Model.UiInfo.CurLevel;
            int hasLearnedTalentLevel = mPlayer.Model.UiInfo.TalentsInfo.HasLearndLevel;
            // Example: mCurLevel 1 and live level 2 set mCurLevel to 2 and refresh; later frames
            // at level 2 skip this until the next level-up.
            if (curLevel > mCurLevel && curLevel >= 2)
            {
                mCurLevel = curLevel;
                OnTalentLevelUp();
            }
            // UpdateTalentLearnBtns, reached through OnLearnTalentSuc, copies the live value into
            // mHasLearnedTalentLevel, so this fires once per increase.
            if (hasLearnedTalentLevel > mHasLearnedTalentLevel)
            {
                OnLearnTalentSuc();
            }
        }

        public void OnShow()
        {
        }


        /// <summary>
        /// 获取新学到的天赋记录
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private TBL.X_PromotionProperty.Data.Values GetLevelTalentRecord(int level)
        {
            if (mCurHeroTalentRecord == null)
            {
                return null;
            }
            // Returns the first row with a matching level, or null when none matches; a level of 0
            // hides the buttons unless a row has level 0.
            var record = mCurHeroTalentRecord.Find(item => item.level == level);
            return record;
        }
        private void CancelTimer()
        {
            // Removes the pending ResetLearnTag callback so that at most one reset is scheduled at
            // a time.
            if (mResetLearnTagTimeout != null)
            {
                SimpleSingleton<BattleTimer>.Instance.Timer.RemoveTimeout(mTalentUpdate);
                mTalentUpdate = null;
                mResetLearnTagTimeout = null;
            }
        }

        /// <summary>
        /// 发送天赋1学习消息
        /// </summary>
        private bool LearnTalent1(UnityEngine.GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Exceptions are swallowed. The guard is set only once Click has returned, so a failing
            // Click leaves mCanLearnTalent true and a later pick can try again.
            try
            {
                // A pick is sent only while a level is offered and no earlier pick is still
                // waiting for its reset.
                if (mCurCanLearnTalentLevel > 0 && mCanLearnTalent)
                {
                    talentComp.Click(1, mCurCanLearnTalentLevel);
                    mCanLearnTalent = false;
                    CancelTimer();
                    mTalentUpdate = ResetLearnTag;
                    // Schedules ResetLearnTag after Fix.ToFix(0.5) cast to float; until it fires,
                    // both learn handlers ignore input.
                    mResetLearnTagTimeout = SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(mTalentUpdate, (float)Fix.ToFix(0.5));
                }
            }
            catch (System.Exception)
            {
            }
            // Returns true whether or not a pick was sent.
            return true;
        }
        /// <summary>
        /// 发送天赋2选择消息
        /// </summary>
        private bool LearnTalent2(UnityEngine.GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Same path as LearnTalent1 with choice index 2, including the swallowed exceptions
            // and the guard set only after Click returns.
            try
            {
                if (mCurCanLearnTalentLevel > 0 && mCanLearnTalent)
                {
                    talentComp.Click(2, mCurCanLearnTalentLevel);
                    mCanLearnTalent = false;
                    CancelTimer();
                    mTalentUpdate = ResetLearnTag;
                    mResetLearnTagTimeout = SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(mTalentUpdate, (float)Fix.ToFix(0.5));
                }
            }
            catch (System.Exception)
            {
            }
            return true;
        }
        private void ResetLearnTag(TimeoutInfo t)
        {
            // Called by the BattleTimer timeout set in the learn handlers; it lets the next pick
            // through.
            mCanLearnTalent = true;
        }

        private void OnLearnTalentSuc()
        {

            try
            {
                // Stops the reminder countdown, because the talent it was waiting for has now been
                // learned.
                if (GlobalLogic.gTimer.HaveUpdateHandler(mUpdateTalentNote))
                {
                    SetUpdateHandlerUpdateTalentNote(false);
                }
                //hide
                mLearningTalent.SetActive2(false);
                // A running bounce is killed and the object's rest position restored, so the next
                // reminder starts from the same spot.
                if (LearnTweener != null)
                {
                    mLearningTalent.transform.localPosition = mLearningPos;
                    LearnTweener.Kill(false);
                    LearnTweener = null;
                }
                // 更新技能按钮文本
                UpdateTalentLearnBtns();
                mEffectForLearnTalentSuc.ActiveEffect();
                // Sends RECV_TALENT_CMD with no arguments to listeners on the battle event
                // notifier.
                E_BattleEvent.sNotifier.DispatchCmd("RECV_TALENT_CMD", null);
            }
            catch (System.Exception)
            {
            }
        }
        private void UpdateTalentLearnBtns()
        {
            // Example: hero level 3 with 2 learned gives an offer of level 3; with level 3 and 3
            // learned, the offer stays 0.
            mCurCanLearnTalentLevel = 0;
            int hasLearnedTalentLevel = mPlayer.Model.UiInfo.TalentsInfo.HasLearndLevel;
            mHasLearnedTalentLevel = hasLearnedTalentLevel;
            byte curLevel = mPlayer.Model.UiInfo.CurLevel;
            if (curLevel > mHasLearnedTalentLevel)
            {
                mCurCanLearnTalentLevel = mHasLearnedTalentLevel + 1;
            }
            var talentRecord = GetLevelTalentRecord(mCurCanLearnTalentLevel);
            if (talentRecord == null)
            {
                // No row for the offered level hides the buttons and leaves the countdown
                // untouched.
                mBtnsContainer.SetActive2(false);
                return;
            }
            UpdateHasLearnedTalentLevel();
            mBtnsContainer.SetActive2(true);
            // Places a button effect on each choice: the first at (-90,-25) with unit scale and a
            // 180-degree z rotation, the second at (90,-25) with zero scale and rotation vectors.
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.UIEffectLearnTalentBtn, mBtnLearnTalent1.transform, new UnityEngine.Vector3(-90, -25, 0),
                             new UnityEngine.Vector3(1, 1, 1), new UnityEngine.Vector3(0, 0, 180), string.Empty, true);
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.UIEffectLearnTalentBtn, mBtnLearnTalent2.transform, new UnityEngine.Vector3(90, -25, 0),
                             new UnityEngine.Vector3(), new UnityEngine.Vector3(), string.Empty, true);
            var str = talentRecord.description_1.GetStringById();
            setTalentText(mTextTalent1, str);
            // Icons are replaced only when the row gives one; otherwise the button keeps its
            // previous sprite.
            if (talentRecord.talent_icon_1.Filled())
            {
                mTalent1Img.sprite = UIGlobalFunction.Instance.GetTalentIconByLevelAndIndex(talentRecord.talent_icon_1);
            }
            str = talentRecord.description_2.GetStringById();
            setTalentText(mTextTalent2, str);
            if (talentRecord.talent_icon_2.Filled())
            {
                mTalent2Img.sprite = UIGlobalFunction.Instance.GetTalentIconByLevelAndIndex(talentRecord.talent_icon_2);
            }

            //计时
            mNoteTime = 10;
            // Starts a fresh 10-second countdown from now; the handler is added only when it is
            // not already registered.
            mCurCdTime = UnityEngine.Time.realtimeSinceStartup;
            if (!GlobalLogic.gTimer.HaveUpdateHandler(mUpdateTalentNote))
            {
                SetUpdateHandlerUpdateTalentNote(true);
            }
        }
        void setTalentText(UnityEngine.UI.Text t, string str)
        {
            // Best-fit is turned off so this loop alone decides the font size.
            t.resizeTextForBestFit = false;
            if (preFerredfont == 0)
            {
                preFerredfont = t.fontSize;
            }
            t.text = str;
            float h = 0;
            // Steps down one point at a time until the text's preferred height fits the rect
            // height. Example: preferred size 24 and box height 60, with text needing 72 at 24 and
            // 58 at 20, stops at 20. If nothing fits, it ends at size 1.
            for (int i = preFerredfont; i > 0; i--)
            {
                t.fontSize = i;
                h = t.preferredHeight;
                if (h <= t.rectTransform.sizeDelta.y)
                {
                    break;
                }
            }
        }







        public void OnHide()
        {
            // Cancels the pending pick reset and drops every click handler on both buttons.
            if (mResetLearnTagTimeout != null)
            {
                mResetLearnTagTimeout.Cancel();
                mResetLearnTagTimeout = null;
            }
            UGUIClickHandler.Get(mBtnLearnTalent1).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnLearnTalent2).RemoveAllHandler(true);
        }


        private bool UpdateTalentNote(float t)
        {
            // Counts down only while the parent battle panel is open. While the panel is closed,
            // mCurCdTime does not move, so the next open tick subtracts the whole gap.
            if (mparent != null && mparent.IsOpen())
            {
                float deltaTime = UnityEngine.Time.realtimeSinceStartup - mCurCdTime;
                if (deltaTime >= 1)
                {
                    mCurCdTime = UnityEngine.Time.realtimeSinceStartup;
                    // Whole seconds only, and mCurCdTime is reset to now, so the fraction is
                    // dropped. Example: mNoteTime 10 with 1.3 s elapsed leaves 9, and the extra
                    // 0.3 s is lost.
                    mNoteTime -= (int)deltaTime;
                    if (mNoteTime <= 0)
                    {
                        OpenTalentTip();
                        // Shows the reminder once, then unregisters itself, which also clears
                        // mUpdateTalentNote.
                        SetUpdateHandlerUpdateTalentNote(false);
                        return true;
                    }
                }
            }
            return false;
        }
        private void SetUpdateHandlerUpdateTalentNote(bool add)
        {
            if (add)
            {
                // Recreates the delegate after an earlier removal set it to null.
                if (mUpdateTalentNote == null)
                {
                    mUpdateTalentNote = UpdateTalentNote;
                }
                GlobalLogic.gTimer.AddUpdateHandler(mUpdateTalentNote);
            }
            else
            {
                if (mUpdateTalentNote != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateTalentNote);
                    mUpdateTalentNote = null;
                }
            }
        }
        private void OpenTalentTip()
        {
            // The reminder bounces only while the choice buttons are visible.
            if (mBtnsContainer != null && mBtnsContainer.activeSelf && mLearningTalent != null)
            {
                // A bounce left from an earlier reminder (the hero levelled again without a pick)
                // is killed and its start position restored, as in OnLearnTalentSuc.
                if (LearnTweener != null)
                {
                    mLearningTalent.transform.localPosition = mLearningPos;
                    LearnTweener.Kill(false);
                }
                LearnTweener = DG.Tweening.DOTween.Sequence();
                // This rises 30 units and returns over 0.8 s per cycle, then yoyos indefinitely
                // until OnLearnTalentSuc or the next reminder kills it.
                LearnTweener.Append(mLearningTalent.transform.DoMoveAnchoridPosY(mLearningPos.y + 30, 0.4f));
                LearnTweener.Append(mLearningTalent.transform.DoMoveAnchoridPosY(mLearningPos.y, 0.4f));
                LearnTweener.SetEase(DG.Tweening.Ease.Linear);
                LearnTweener.SetLoops(-1, DG.Tweening.LoopType.Yoyo);
                mLearningTalent.SetActive2(true);
            }
        }

        public void RemoveUpdateHandleOnDestroy()
        {
            // Unhooks the button clicks and the reminder countdown; the fields are left as they
            // are.
            UGUIClickHandler.Get(mBtnLearnTalent1).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnLearnTalent2).RemoveAllHandler(true);
            if (GlobalLogic.gTimer.HaveUpdateHandler(mUpdateTalentNote))
            {
                SetUpdateHandlerUpdateTalentNote(false);
            }
        }

        public void OnDestroy()
        {
            // Only drops references and the pick-reset timer; disposing the objects and unhooking
            // events happen in Dispose.
            mRoot = null;
            mBtnsContainer = null;
            mBtnLearnTalent1 = null;
            mBtnLearnTalent2 = null;
            mTalent1Img = null;
            mTalent2Img = null;
            mLearningTalent = null;
            mTextTalent1 = null;
            mTextTalent2 = null;
            mTalentLevel = null;
            mTalentObj = null;
            mparent = null;
            mCurHeroTalentRecord = null;
            LearnTweener = null;
            talentComp = null;
            CancelTimer();

        }

        private void RemoveEvents()
        {
            // Unsubscribes the learn handlers, stops the countdown, and releases both timeouts
            // through TryDispose.
            UGUIClickHandler.Get(mBtnLearnTalent1).onPointerClick -= LearnTalent1;
            UGUIClickHandler.Get(mBtnLearnTalent2).onPointerClick -= LearnTalent2;
            if (GlobalLogic.gTimer.HaveUpdateHandler(mUpdateTalentNote))
            {
                SetUpdateHandlerUpdateTalentNote(false);
            }
            ti = ti.TryDispose();
            mResetLearnTagTimeout = mResetLearnTagTimeout.TryDispose();
        }
        bool mDisposed = false;
        public void Dispose()
        {
            // A second call returns here, so RemoveEvents and the releases below run once per
            // instance.
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            RemoveEvents();
            // Each field is replaced with the value TryDispose returns.
            mRoot = mRoot.TryDispose();
            mBtnsContainer = mBtnsContainer.TryDispose();
            mBtnLearnTalent1 = mBtnLearnTalent1.TryDispose();
            mBtnLearnTalent2 = mBtnLearnTalent2.TryDispose();
            mTalent1Img = mTalent1Img.TryDispose();
            mTalent2Img = mTalent2Img.TryDispose();
            mLearningTalent = mLearningTalent.TryDispose();
            mTextTalent1 = mTextTalent1.TryDispose();
            mTextTalent2 = mTextTalent2.TryDispose();
            mTalentLevel = mTalentLevel.TryDispose();
            mTalentObj = mTalentObj.TryDispose();
            mparent = mparent.TryDispose();
            mCurHeroTalentRecord = mCurHeroTalentRecord.TryDispose();
            LearnTweener = LearnTweener.TryDispose();
            mPlayer = null;
            mRegistedTalentDscShower = false;
            // Also removes the settings subscription made in PCInitView, before mES itself is
            // released.
            PCUninitView();
            mES = mES.TryDispose();
        }
    }

    #region PC项目代码
    public partial class PanelTalentOperatView : System.IDisposable
    {
        private void PCInitView()
        {
            // Key labels are refreshed on UPDATE_SYSTEM_SETTING from the panel notifier.
            Notifier n = PanelEvents.notifier;
            mPcTextTalent1 = mTalentObj.GetChildUIScript<UnityEngine.UI.Text>("Btns/Talent1/KeyBg/KeyText");
            mPcTextTalent2 = mTalentObj.GetChildUIScript<UnityEngine.UI.Text>("Btns/Talent2/KeyBg/KeyText");
            mES.GetNotifier(n).Add("UPDATE_SYSTEM_SETTING", RefreshPcTalentTxt);
            // Called once with empty arguments so the labels show the current keys before any
            // settings change.
            EventArguments data = new EventArguments(); RefreshPcTalentTxt(ref data);
        }
        public void RefreshPcTalentTxt(ref EventArguments e)
        {
            if (mPcTextTalent1 != null && mPcTextTalent2 != null)
            {
                string key = string.Empty;
                // Digit keys Alpha0 to Alpha9 get their text from GetKeyCodeStr; any other key
                // shows its KeyCode enum name.
                if (InputHelper.Talent1KeyCode >= UnityEngine.KeyCode.Alpha0 && InputHelper.Talent1KeyCode <= UnityEngine.KeyCode.Alpha9)
                {
                    key = InputHelper.GetKeyCodeStr(InputHelper.Talent1KeyCode);
                    mPcTextTalent1.SetText(key);
                }
                else
                {
                    mPcTextTalent1.SetText(InputHelper.Talent1KeyCode.ToString());
                }
                if (InputHelper.Talent2KeyCode >= UnityEngine.KeyCode.Alpha0 && InputHelper.Talent2KeyCode <= UnityEngine.KeyCode.Alpha9)
                {
                    key = InputHelper.GetKeyCodeStr(InputHelper.Talent2KeyCode);
                    mPcTextTalent2.SetText(key);
                }
                else
                {
                    mPcTextTalent2.SetText(InputHelper.Talent2KeyCode.ToString());
                }
            }
        }
        private void PCUninitView()
        {
            mPcTextTalent1 = mPcTextTalent1.TryDispose();
            mPcTextTalent2 = mPcTextTalent2.TryDispose();
            Notifier n = PanelEvents.notifier;
            // Removes the same handler from the same notifier that PCInitView registered it on.
            mES.GetNotifier(n).Remove("UPDATE_SYSTEM_SETTING", RefreshPcTalentTxt);
        }
    }
    #endregion
}
