/*
 * Drives the battle skill buttons. LateUpdate waits until the player's view model and its
 * skill-sender control are ready, then runs ExecuteInit once to set up the joysticks, hit
 * rectangles, skill bindings and events. Each battle-timer tick resets the UI if the player is
 * dead, rebinds skills that changed, and recolours the aim indicator. A press validates the skill,
 * stores it in mCurHandleBtn, shows the cancel button and a joystick or hero button, and sends
 * Down to MobileSkillComp. Drag tracks the dead zone, and release either cancels or sends Up and
 * clears the press. The last CtrlBtns entry is the cancel button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DRALEBEX;
using TBL;
namespace DRALEBEX
{
    public class SkillSender : SkillSenderBase, IDisposable
    {
        /// <summary>
        /// Holds one rectangle per CtrlBtns entry, in the same order, so the index returned by
        /// CheckDownBtn is a CtrlBtns index.
        /// </summary>
        private List<Rect> mBtnRectList = new List<Rect>();
        /// <summary>
        /// InitSkills gives these keys to skill records by position, so slots 0–3 use
        /// Alpha1–Alpha4. The bullet button takes the last key, Alpha5.
        /// </summary>
        public static readonly List<KeyCode> BTN_KEY_CODE = new List<KeyCode>() { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5 };
        public JoyStick SkillJoyStick;
        public JoyStick AttackJoyStick;
        public SkillBullet mBtnSkillBullet;
        RectTransform mSenderRectTrans;
        RectTransform mPanelRectTrans;

        public GameObject mUltimateSkillActiveEffect;
        public UltistageSkillUI mUltistageObj;

        public HeroBtnLogic mHeroBtnLogic;
        PointerEventData mCurPointerEventData;

        #region 状态控制, 主要是为了能连续点击发射技能
        /// <summary>
        /// Touch position in the sender's local space, set by OnPointDown and used to place the
        /// joystick. It is zeroed when a press ends.
        /// </summary>
        Vector2 mPointDownPosition = Vector2.zero;
        Vector2 mUpPos = Vector2.zero;
        /// <summary>
        /// World position of the joystick touch button, captured when a joystick is shown.
        /// OnPointUp zeroes it.
        /// </summary>
        Vector2 mDragRecord = Vector2.zero;
        /// <summary>
        /// Becomes true once a drag passes base_circle_ratio and false when it comes back inside.
        /// Each press starts at false.
        /// </summary>
        bool isOutsideOfDeadzone = false;
        /// <summary>
        /// Set when the drag returns to the dead zone on a skill with
        /// cancel_fire_when_back_to_deadzone. It makes OnPointUp cancel the skill instead of firing
        /// it.
        /// </summary>
        bool cancelFireWhenPointUp = false;
        /// <summary>
        /// Guards ExecuteInit so it runs only once.
        /// </summary>
        bool isInited = false;
        #endregion
        /// <summary>
        /// Written by IsPointerOverCancelZone. When true, UpdateIndicatorColor shows the red mark.
        /// </summary>
        bool mInCancel = false;
        ViewEntity mPlayer;
        /// <summary>
        /// Fetched lazily from VMCache. A null result is not cached, so later accesses try again
        /// until the player exists.
        /// </summary>
        ViewEntity Player
        {
            get
            {
                if (mPlayer == null)
                {
                    mPlayer = SimpleSingleton<VMCache>.Instance.GetPlayer();
                }
                return mPlayer;
            }
        }

        /// <summary>
        /// Built by InitSkills from the player's SkillsInfo in order. Skill ids that have no table
        /// row are skipped.
        /// </summary>
        List<TBL.X_Skill.Data.Values> SkillRecords = null;

        MobileSkillComp skillComp;
        /// <summary>
        /// Caps how many SkillRecords entries InitSkills and UpdateSkill bind to buttons.
        /// </summary>
        public const int MAX_CTRL_SKILL_COUNT = 4;
        void Awake()
        {
            // Registers this instance as the shared Current as soon as it is created, before the
            // deferred init.
            SkillSenderBase.Current = this;
        }

        void Start()
        {
           
            // skillComp stays null when the scene has no input module.
            var inputMoudle = SimpleSingleton<VMCache>.Instance.CurScene.inputUIMoudle.GetInputMoudle();
            if (null != inputMoudle)
            {
                skillComp = inputMoudle.Get<MobileSkillComp>() as MobileSkillComp;
            }
        }
        void LateUpdate()
        {
            // Polls every frame until the player, its model and mVSkillSenderCtrl are ready, then
            // runs initialization exactly once.
            if (false == isInited)
            {
                var p = Player;
                if (null != p && null != p.Model)
                {
                    var mVSkillSenderCtrl = p.mVSkillSenderCtrl;
                    if (null != mVSkillSenderCtrl && mVSkillSenderCtrl.IsInited)
                    {
                        isInited = true;
                        ExecuteInit();
                    }

                }
            }
        }
        /// <summary>
        /// Joysticks start hidden and appear only on press. The rect transforms must be cached
        /// before any hit test. The cancel button, which is the last CtrlBtns entry, and the hero
        /// button stay hidden until a press needs them.
        /// </summary>
        void ExecuteInit()
        {
            SkillJoyStick.Init(JoyStickType.SKILL_JOYSTICK, true);
            SkillJoyStick.gameObject.SetActive(false);
            AttackJoyStick.Init(JoyStickType.ATTACK_JOYSTICK, true);
            AttackJoyStick.gameObject.SetActive(false);
            mSenderRectTrans = gameObject.GetComponent<RectTransform>();
            mPanelRectTrans = mSenderRectTrans.parent.GetComponent<RectTransform>();

            if (null != mBtnSkillBullet)
            {
                mBtnSkillBullet.Init();
                mBtnSkillBullet.SetParam(false, BTN_KEY_CODE[BTN_KEY_CODE.Count - 1]);
            }
            InitBtnRectList();
            InitSkills();
            InitEvent();
            InitText();
            SkillBtnLogic btn = CtrlBtns[CtrlBtns.Count - 1];
            btn.gameObject.SetActive2(false);
            if (mHeroBtnLogic != null)
            {
                mHeroBtnLogic.gameObject.SetActive2(false);
            }
        }
        void InitText()
        {
            // Labels the cancel button's child "Text" with text id 74.
            if (null != CtrlBtns[CtrlBtns.Count - 1].gameObject)
            {
                var text = CtrlBtns[CtrlBtns.Count - 1].gameObject.GetChildUIScript<Text>("Text");
                text.SetTextById(74);
            }
        }

        void InitEvent()
        {
            // Losing focus releases the current press. TimerUpdate is hooked to the battle late
            // timer, and OnDestroy and Dispose remove both.
            E_GameEvent.sNotifier.Regist("APPLICATION_LOST_FOCUS", OnApplicationLostFocus);
            E_GameEvent.sNotifier.Regist("APPLICATION_GET_FOCUS", OnApplicationGetFocus);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(TimerUpdate);
        }

        /// <summary>
        /// Treats CtrlBtns[3] as the ultimate slot. For example, with PowerCurrent 100 and
        /// PowerCost 100 the effect moves to that button's local position and is shown. It is only
        /// repositioned when switching on, and it is hidden whenever power is below cost or the
        /// info is null.
        /// </summary>
        void CheckUltimatSKillState(VSkillInfo skillsInfo)
        {
            if (mUltimateSkillActiveEffect != null)
            {
                if (skillsInfo != null
                    && CtrlBtns.Count > 3
                    && skillsInfo.PowerCurrent >= skillsInfo.PowerCost)
                {
                    var mUltimateBtn = CtrlBtns[3];
                    if (mUltimateBtn.gameObject.activeInHierarchy
                        && mUltimateSkillActiveEffect.activeSelf == false)
                    {
                        Vector3 pos = mUltimateBtn.transform.localPosition;
                        mUltimateSkillActiveEffect.transform.localPosition = pos;
                        mUltimateSkillActiveEffect.SetActive2(true);
                    }
                }
                else
                {
                    mUltimateSkillActiveEffect.SetActive2(false);
                }
            }
        }

        public void AddMultistageUI(int skillId)
        {
            if (mUltistageObj != null)
            {
                mUltistageObj.AddItem(skillId);
            }
        }

        /// <summary>
        /// Ends any active press the same way a normal release would, then forgets the button.
        /// </summary>
        public override void ClearSkillCtrl()
        {
            if (mCurHandleBtn != null)
            {
                ExecuteUseSkillEnd();
                mCurHandleBtn = null;
            }
        }

        /// <summary>
        /// Replays the last press's pointer event as a release so no skill stays held while the app
        /// is unfocused. If no press was ever recorded, the event is null and OnPointUp returns at
        /// once.
        /// </summary>
        void OnApplicationLostFocus(ref EventArguments e)
        {
            if (!UIPanelManager.IsOpen("PanelSkillBtns"))
            {
                return;
            }
            OnPointUp(mCurPointerEventData, mCurHandleBtn);
        }

        void OnApplicationGetFocus(ref EventArguments e)
        {

        }

        /// <summary>
        /// The Rect fields store min/max pairs rather than position and size: x is the left edge, y
        /// the right edge, width the bottom edge and height the top edge. For example, a button at
        /// (100,50) sized 80x60 gives x=60, y=140, width=20, height=80. CheckDownBtn reads the
        /// fields the same way.
        /// </summary>
        void InitBtnRectList()
        {
            if (CtrlBtns.Count > 0)
            {
                foreach (SkillBtnLogic ctrlBtn in CtrlBtns)
                {
                    Vector3 pos = ctrlBtn.transform.localPosition;
                    float halfW = (float)ctrlBtn.RectTrans.rect.width / 2f;
                    float halfH = (float)ctrlBtn.RectTrans.rect.height / 2f;

                    Rect checkRect = new Rect(pos.x - halfW, pos.x + halfW, pos.y - halfH, pos.y + halfH);

                    mBtnRectList.Add(checkRect);
                }
            }
        }

        /// <summary>
        /// The alive check runs first because ResetUIState clears mCurHandleBtn, which makes
        /// UpdateIndicatorColor return early on the same tick.
        /// </summary>
        bool TimerUpdate(float t)
        {
            CheckPlayerActive();
            UpdateTargetSign();
            UpdateSkill();
            UpdateIndicatorColor();
            return false;
        }

        void UpdateIndicatorColor()
        {
            if (mCurHandleBtn == null)
            {
                return;
            }

            // The blue mark and no attack outline need all four conditions: the skill can be used,
            // the touch is not over the cancel button, the skill is active, and no dead-zone
            // cancel is pending. Anything else shows red with the outline.
            if (mCurHandleBtn.CheckCanUse()
               && !mInCancel
               && mCurHandleBtn.isSkillActive
               && !cancelFireWhenPointUp)
            {
                AttackJoyStick.HideOutLine();
                if (NewTargetSign.Current != null)
                {
                    NewTargetSign.Current.ShowBlueMark();
                }
            }
            else
            {
                AttackJoyStick.ShowOutLine();
                if (NewTargetSign.Current != null)
                {
                    NewTargetSign.Current.ShowRedMark();
                }
            }
        }

        void CheckPlayerActive()
        {
            // Runs every tick, so a dead player keeps the joysticks, mark and cancel button
            // hidden.
            if (!SkillUtil.CheackPlayerIsAlive())
            {
                ResetUIState();
            }
        }


        void UpdateTargetSign()
        {
            if (mCurHandleBtn != null && NewTargetSign.Current != null)
            {
                NewTargetSign.Current.SetMarkStartPos();
            }
        }

        /// <summary>
        /// Does nothing while the cancel button is hidden. IsPointerOverCancelZone also updates
        /// mInCancel, which the indicator colour uses.
        /// </summary>
        void CheckTouchPosOverCancelBtn(PointerEventData eventData)
        {
            if (!CtrlBtns[CtrlBtns.Count - 1].gameObject.activeSelf)
            {
                return;
            }
            Vector2 localPos = Vector2.zero;
            localPos = eventData.position;
            if (IsPointerOverCancelZone(localPos))
            {
                SkillJoyStick.ShowOutLine();
                NewTargetSign.Current.ShowRedMark();
                CtrlBtns[CtrlBtns.Count - 1].PlayPointDownAnimation();
            }
            else
            {
                SkillJoyStick.HideOutLine();
                NewTargetSign.Current.ShowBlueMark();
                CtrlBtns[CtrlBtns.Count - 1].PlayPointUpAnimation();
            }
        }


        /// <summary>
        /// Two passes. The first collects table rows for the player's skills. The second binds each
        /// of the first four rows to the button at input_key − 1, because input_key is 1-based. For
        /// example, the row at position 0 with input_key 2 binds CtrlBtns[1] with key Alpha1. Rows
        /// whose input_key is 0 or greater than the button count are skipped.
        /// </summary>
        public void InitSkills()
        {
            var vm = Player;
            var uiInfo = vm.Model.UiInfo;
            SkillRecords = new List<TBL.X_Skill.Data.Values>();

            var maps = TBL.X_Skill.Data.map;
            var skillsInfo = uiInfo.SkillsInfo;
            for (int i = 0, max = skillsInfo.Count; i < max; i++)
            {
                VSkillInfo info = skillsInfo[i];
                if (!maps.ContainsKey(info.SkillID))
                {
                    continue;
                }
                SkillRecords.Add(maps[info.SkillID]);
            }

            int index = 0;
            for (int idx = 0; idx < MAX_CTRL_SKILL_COUNT; idx++)
            {
                SkillBtnLogic skillBtn;
                if (SkillRecords.Count > idx)
                {
                    var data = SkillRecords[idx];
                    if (data.input_key > CtrlBtns.Count)
                    {
                        continue;
                    }
                    index = data.input_key - 1;
                    if (index < 0 || index >= CtrlBtns.Count)
                    {
                        continue;
                    }

                    skillBtn = CtrlBtns[index];
                    skillBtn.InitBtn(data, BTN_KEY_CODE[idx], this);
                }
            }
        }


        /// <summary>
        /// Rebinds a button when the player's skill in slot i no longer matches the button's
        /// SkillId, for example after a skill swap. It resets the button and loads the new id's
        /// table row, which is null if that id is not in the table. Every bound button then gets
        /// DriverUpdate, and rows with skill_style 2 drive the ultimate effect.
        /// </summary>
        void UpdateSkill()
        {

            var vm = Player;
            var uiInfo = vm.Model.UiInfo;
            List<VSkillInfo> skillsInfo = uiInfo.SkillsInfo;
            if (CtrlBtns.Count > 0)
            {
                for (int i = 0; i < MAX_CTRL_SKILL_COUNT; i++)
                {
                    if (SkillRecords.Count > i)
                    {
                        var data = SkillRecords[i];
                        int btnIndex = data.input_key - 1;
                        if (btnIndex < 0 || btnIndex >= CtrlBtns.Count)
                        {
                            continue;
                        }
                        SkillBtnLogic btn = CtrlBtns[btnIndex];
                        int currentSkillId = btn.SkillId;
                        int newSkillId = skillsInfo[i].SkillID;

                        if (currentSkillId != newSkillId)
                        {
                            btn.Reset();
                            btn.ChangeBtnSkill(GetSkillRecordById(newSkillId), newSkillId);
                        }
                        btn.DriverUpdate();
                        if (data.skill_style == 2)
                        {
                            CheckUltimatSKillState(skillsInfo[i]);
                        }
                    }

                }
            }

            if (null != mBtnSkillBullet)
            {
                // The bullet button receives the full skill lists every tick, whether or not
                // CtrlBtns is empty.
                mBtnSkillBullet.UpdateState(skillsInfo, SkillRecords);
            }

        }

        /// <summary>
        /// Returns null when the id is not in the skill table.
        /// </summary>
        public TBL.X_Skill.Data.Values GetSkillRecordById(int aSkillId)
        {
            TBL.X_Skill.Data.Values tmpInfo = null;
            TBL.X_Skill.Data.map.TryGetValue(aSkillId, out tmpInfo);
            return tmpInfo;
        }

        /// <summary>
        /// need_joystick 1 shows the skill joystick at the touch point. need_joystick 2 shows the
        /// hero button over the pressed button, if one is assigned. Any other value shows nothing.
        /// </summary>
        public void ShowSkillJoyStick(Vector3 pos, PointerEventData eventData)
        {
            if (mCurHandleBtn.Record.need_joystick == 1)
            {
                //技能摇杆
                SkillJoyStick.gameObject.SetActive(true);
                SkillJoyStick.gameObject.transform.localPosition = pos;
                if (mCurHandleBtn.Record.need_aways_find_target == 1)
                {
                    SkillJoyStick.ShowCommonSkillJoyEffect();
                }
                SkillJoyStick.ShowTouchBtn();
                SkillJoyStick.OnPointerDown(eventData, mCurHandleBtn.Record.base_circle_ratio);
                var _newPos = SkillJoyStick.sTouchBtn.transform.position;
                mDragRecord.x = _newPos.x;
                mDragRecord.y = _newPos.y;

            }
            else if (UseHeroBtn())
            {
                mHeroBtnLogic.InitBtn(mCurHandleBtn.Record, this);
                mHeroBtnLogic.gameObject.SetActive(true);
                HeroBtnLogic heroLogic = mHeroBtnLogic as HeroBtnLogic;
                heroLogic.gameObject.transform.position = mCurHandleBtn.transform.position;
                mHeroBtnLogic.ShowSmallIcon();
                mHeroBtnLogic.PlayPointDownAnimation();
            }
        }

        /// <summary>
        /// Unlike the skill path, only need_joystick 1 shows anything here. There is no hero-button
        /// branch.
        /// </summary>
        public void ShowAttackJoyStick(Vector3 pos, PointerEventData eventData)
        {
            if (mCurHandleBtn.Record.need_joystick == 1)
            {
                AttackJoyStick.gameObject.SetActive(true);
                AttackJoyStick.gameObject.transform.localPosition = pos;
                if (mCurHandleBtn.Record.need_aways_find_target == 1)
                {
                    AttackJoyStick.ShowCommonSkillJoyEffect();
                }
                AttackJoyStick.ShowTouchBtn();
                AttackJoyStick.OnPointerDown(eventData, mCurHandleBtn.Record.base_circle_ratio);
                var _newPos = AttackJoyStick.sTouchBtn.transform.position;
                mDragRecord.x = _newPos.x;
                mDragRecord.y = _newPos.y;
            }
        }

        public void HideTargetSight()
        {
            if (NewTargetSign.Current != null)
            {
                NewTargetSign.Current.HideMark();
            }
        }

        public void HideJoyStick()
        {
            if (SkillJoyStick != null)
            {
                SkillJoyStick.HideJoystick();
            }
            if (AttackJoyStick != null)
            {
                AttackJoyStick.HideJoystick();
            }
        }
        /// <summary>
        /// Converts the screen point into the parent panel's local space and hit-tests the button
        /// rectangles. Hitting the last index means the touch is over the cancel button. Without a
        /// canvas camera it returns false and leaves mInCancel unchanged.
        /// </summary>
        bool IsPointerOverCancelZone(Vector2 pos)
        {
            Vector2 localPos;
            var cam = UICanvasManager.Instance.CameraCanvas;
            if (null == cam)
            {
                return false;
            }
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mPanelRectTrans, pos, cam, out localPos))
            {
                byte skillIndex = CheckDownBtn(localPos);
                if (skillIndex == CtrlBtns.Count - 1)
                {
                    mInCancel = true;
                    return true;
                }
            }
            mInCancel = false;
            return false;
        }

        /// <summary>
        /// UsedSkillEnd must run before ResetUIState, because ResetUIState sets mCurHandleBtn to
        /// null.
        /// </summary>
        void ExecuteUseSkillEnd()
        {
            if (mCurHandleBtn != null)
            {
                mCurHandleBtn.UsedSkillEnd();
            }
            ResetUIState();
            mPointDownPosition = Vector2.zero;
            mCurHandleBtn = null;
            if (skillComp != null)
            {
                skillComp.ResetByView();
            }
        }

        /// <summary>
        /// Hides the press visuals and forgets the button. Unlike ExecuteUseSkillEnd, it does not
        /// notify the button or skillComp.
        /// </summary>
        public override void ResetUIState()
        {
            HideCurSkillTags();
            mCurHandleBtn = null;
        }

        void HideCurSkillTags()
        {
            HideJoyStick();
            HideTargetSight();
            SkillJoyStick.HideOutLine();
            HideCancelBtn();
        }

        void HideCancelBtn()
        {
            SkillBtnLogic btn = CtrlBtns[CtrlBtns.Count - 1];
            if (btn != null && btn.gameObject.activeSelf)
            {
                btn.gameObject.SetActive2(false);
            }
            // Dispatched on every call, even when the cancel button was already hidden.
            PanelEvents.notifier.DispatchCmd("BTN_CANCEL_SKILL_HIDE", null);
        }

        /// <summary>
        /// Returns the index of the first rectangle that contains the point, or 10 when none does.
        /// </summary>
        byte CheckDownBtn(Vector2 downPoint)
        {
            byte res = 0;
            foreach (Rect rect in mBtnRectList)
            {
                if (downPoint.x >= rect.x && downPoint.x <= rect.y && downPoint.y >= rect.width && downPoint.y <= rect.height)
                {
                    return res;
                }
                ++res;
            }

            return 10;
        }

        /// <summary>
        /// Handles one press at a time, so a second touch is refused while mCurHandleBtn is set.
        /// skill_style 1 takes the attack path and every other value takes the skill path. Each
        /// check that fails returns false before any UI changes.
        /// </summary>
        public override bool OnPointDown(PointerEventData eventData, SkillBtnLogic btn)
        {
            if (mCurHandleBtn != null)
            {
                return false;
            }
            if (!SkillUtil.CheackPlayerIsAlive())
            {
                return false;
            }
            if (Uimanager.Ins == null)
            {
                return false;
            }
            // Per-press state is cleared before the remaining checks, so a refused press still
            // starts from clean state.
            isOutsideOfDeadzone = false;
            cancelFireWhenPointUp = false;
            mCurPointerEventData = eventData;

            var cam = UICanvasManager.Instance.CameraCanvas;
            if (null == cam )
            {
                return false;
            }

            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mSenderRectTrans, eventData.position, cam, out mPointDownPosition))
            {
                bool isSkill = btn.Record.skill_style != 1;
                VSkillInfo info = Player.Model.UiInfo.GetVSKillInfo(btn.SkillId);
                if (info == null)
                {
                    return false;
                }
                if (isSkill)
                {
                    if (!btn.isSkillActive)
                    {
                        return false;
                    }
                    // DownCD.CheckAndReset gates how often a skill press is accepted.
                    if (!btn.DownCD.CheckAndReset())
                        return false;

                    // When using_can_stop is 0 the skill must be usable right now. Otherwise an
                    // unusable skill is still allowed while info.ShowBorder is set. Refusals show
                    // battle note 941.
                    if (btn.Record.using_can_stop == 0)
                    {
                        if (!btn.CheckCanUse())
                        {
                            PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 941);
                            mCurHandleBtn = null;
                            HideJoyStick();
                            return false;
                        }
                    }
                    else
                    {
                        if (!btn.CheckCanUse() && !info.ShowBorder)
                        {
                            PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 941);
                            mCurHandleBtn = null;
                            HideJoyStick();
                            return false;
                        }
                    }

                }
                else
                {
                    // The attack path accepts an inactive button only when
                    // can_show_attack_sign_on_fire is nonzero.
                    if (!btn.isSkillActive && btn.Record.can_show_attack_sign_on_fire == 0)
                        return false;
                }

                // Must be set before the cancel-button and joystick code below, which read
                // mCurHandleBtn.Record and UseHeroBtn.
                mCurHandleBtn = btn;

                TBL.X_Skill.Data.Values tmpInfo = mCurHandleBtn.Record;
                if (tmpInfo.need_cancel_btn == 1)
                {
                    SkillBtnLogic cancelBtn = CtrlBtns[CtrlBtns.Count - 1];
                    cancelBtn.gameObject.SetActive2(true);
                    CheckTouchPosOverCancelBtn(eventData);
                    PanelEvents.notifier.DispatchCmd("BTN_CANCEL_SKILL_SHOW", null);
                }
                if (isSkill)
                {
                    ShowSkillJoyStick(mPointDownPosition, eventData);
                }
                else
                {
                    ShowAttackJoyStick(mPointDownPosition, eventData);
                }
                
                skillComp.Down(btn.SkillId, mCurHandleBtn);
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Returns false when no press is active, so drag handling then goes to the attack
        /// joystick.
        /// </summary>
        bool IsSkill()
        {
            if (mCurHandleBtn != null)
            {
                return (mCurHandleBtn.Record.skill_style != 1);
            }
            return false;
        }

        public override void OnPointUp(PointerEventData eventData, SkillBtnLogic btn)
        {
            if (null == eventData)
            {
                return;
            }
            if (!SkillUtil.CheackPlayerIsAlive())
            {
                return;
            }
            // Read before ExecuteUseSkillEnd clears mCurHandleBtn, so the hero button still gets
            // OnPointerUp at the end of a normal release.
            bool useHeroBtn = UseHeroBtn();
            if (mCurHandleBtn != null)
            {
                VSkillInfo info = Player.Model.UiInfo.GetVSKillInfo(mCurHandleBtn.SkillId);
                if (info == null)
                {
                    return;
                }
                TBL.X_Skill.Data.Values tmpInfo = mCurHandleBtn.Record;
                // Cancelling applies only to use_type 1–3. For other use types a release over the
                // cancel button still sends Up and fires.
                if (mCurHandleBtn.Record.need_cancel_btn == 1 || cancelFireWhenPointUp)
                {
                    switch (mCurHandleBtn.Record.use_type)
                    {
                        case 1:
                        case 2:
                        case 3:
                            {
                                if (IsPointerOverCancelZone(eventData.position) || cancelFireWhenPointUp)
                                {
                                    if (UseHeroBtn())
                                    {
                                        mHeroBtnLogic.OnPointerUp();
                                    }
                                    // This early return skips the joystick OnPointerUp calls
                                    // below. CancelUseSkillHandle hides the joysticks through
                                    // ResetUIState instead.
                                    CancelUseSkillHandle(info.SkillIndex);
                                    return;
                                }
                                else
                                {
                                    break;
                                }
                            }

                    }



                }

                skillComp.Up(mCurHandleBtn.SkillId, mCurHandleBtn);

                ExecuteUseSkillEnd();
            }

            //关闭摇杆
            SkillJoyStick.OnPointerUp(eventData);
            AttackJoyStick.OnPointerUp(eventData);
            if (useHeroBtn)
            {
                mHeroBtnLogic.OnPointerUp();
            }
            mDragRecord = Vector2.zero;
        }


        bool UseHeroBtn()
        {
            return (mCurHandleBtn != null
                && mCurHandleBtn.Record.need_joystick == 2
                && mHeroBtnLogic != null);
        }

        public override void OnCancel(PointerEventData eventData, SkillBtnLogic btn)
        {

        }

        /// <summary>
        /// Cancels by the skill's slot index rather than its id. Unlike ExecuteUseSkillEnd, it does
        /// not call the button's UsedSkillEnd.
        /// </summary>
        void CancelUseSkillHandle(byte skillIndex)
        {
            skillComp.Cancel(skillIndex);
            ResetUIState();
        }

        /// <summary>
        /// The joystick is moved first, then the touch-button ratio is read and compared with
        /// base_circle_ratio. For example, with base_circle_ratio 0.3, a ratio of 0.5 leaves the
        /// dead zone, clears any pending cancel and calls DragBtnHandle. Dropping back to 0.2 after
        /// being outside may arm cancelFireWhenPointUp and hide the mark, and no Move is sent while
        /// inside.
        /// </summary>
        public override void OnDrag(PointerEventData eventData, SkillBtnLogic btn)
        {
            if (mCurHandleBtn == null
                || mCurHandleBtn.Record == null
                || SimpleSingleton<GuideManager>.Instance.IsCanDragPuGong == false)
            {
                return;
            }
            bool isSkill = IsSkill();
            TBL.X_Skill.Data.Values skillRecord = mCurHandleBtn.Record;

            DragJoyStick(eventData);
            float tBtnInBigCircleRatio = GameInput.GetTouchBtnRatio(isSkill);
            if (tBtnInBigCircleRatio <= skillRecord.base_circle_ratio)
            {
                // Staying inside without ever having left does nothing, which keeps small jitters
                // near the touch point from acting.
                if (!isOutsideOfDeadzone)
                {
                    return;
                }
                if (skillRecord.cancel_fire_when_back_to_deadzone == 1)
                {
                    cancelFireWhenPointUp = true;
                }
                if (skillRecord.hide_indicator_when_inside_deadzone == 1)
                {
                    HideTargetSight();
                }

                isOutsideOfDeadzone = false;
                return;
            }

            if (!isOutsideOfDeadzone)
            {

                //press the joystick from dead zone to outer zone
                if (skillRecord.hide_indicator_when_inside_deadzone == 1)
                {
                    VSkillInfo info = Player.Model.UiInfo.GetVSKillInfo(btn.SkillId);
                    if (info != null)
                    {
                        NewTargetSign.Current.ShowMark(info.SkillID,
                                                    GetSkillRecordById(info.SkillID),
                                                    Vector3.zero,
                                                    Vector3.forward,
                                                    0,
                                                    1,
                                                    true);
                    }
                }
                cancelFireWhenPointUp = false;
                isOutsideOfDeadzone = true;
            }


            DragBtnHandle();
        }

        /// <summary>
        /// Sends Move to skillComp on every drag event outside the dead zone, then shows the
        /// big-circle effect on whichever joystick the press uses.
        /// </summary>
        void DragBtnHandle()
        {
            bool isSkill = IsSkill();

            skillComp.Move(mCurHandleBtn.SkillId, mCurHandleBtn);

            if (isSkill)
            {
                SkillJoyStick.ShowBigCircleEffect();
            }
            else
            {
                AttackJoyStick.ShowBigCircleEffect();
            }

            if (NewTargetSign.Current.IsShow)
            {
                NewTargetSign.Current.ResetTargetMsg();
            }

        }


        public void DragJoyStick(PointerEventData eventData)
        {
            if (IsSkill())
            {
                SkillJoyStick.OnDrag(eventData);
            }
            else
            {
                AttackJoyStick.OnDrag(eventData);
            }
            // Runs on every drag event so the cancel highlight and mInCancel follow the finger.
            CheckTouchPosOverCancelBtn(eventData);
        }

        void OnDisable()
        {
            if (null != mUltimateSkillActiveEffect)
            {
                mUltimateSkillActiveEffect.SetActive2(false);
            }
        }

        /// <summary>
        /// Removes the focus and timer registrations before Dispose repeats them. Dispose guards
        /// those calls with null and instance checks.
        /// </summary>
        void OnDestroy()
        {
            SkillSenderBase.Current = null;
            E_GameEvent.sNotifier.Remove("APPLICATION_LOST_FOCUS", OnApplicationLostFocus);
            E_GameEvent.sNotifier.Remove("APPLICATION_GET_FOCUS", OnApplicationGetFocus);

            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                BattleTimer.TryRemoveLateTimerHandler(TimerUpdate);
            }
            Dispose();
        }

        bool mDisposed = false;
        /// <summary>
        /// Runs once. Each reference is passed through TryDispose and the returned value is stored
        /// back in the field.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            if (E_GameEvent.sNotifier != null)
            {
                E_GameEvent.sNotifier.Remove("APPLICATION_LOST_FOCUS", OnApplicationLostFocus);
                E_GameEvent.sNotifier.Remove("APPLICATION_GET_FOCUS", OnApplicationGetFocus);
            }
            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                BattleTimer.TryRemoveLateTimerHandler(TimerUpdate);
            }
            
            SkillJoyStick = SkillJoyStick.TryDispose<JoyStick>();
            AttackJoyStick = AttackJoyStick.TryDispose<JoyStick>();
            CtrlBtns = CtrlBtns.TryDispose<SkillBtnLogic>();
            mBtnRectList = null;
            mCurHandleBtn = mCurHandleBtn.TryDispose<SkillBtnLogic>();
            mSenderRectTrans = mSenderRectTrans.TryDispose<RectTransform>();
            mPanelRectTrans = mPanelRectTrans.TryDispose<RectTransform>();
            mUltimateSkillActiveEffect = mUltimateSkillActiveEffect.TryDispose<GameObject>();
            mUltistageObj = mUltistageObj.TryDispose<UltistageSkillUI>();
            mCurPointerEventData = mCurPointerEventData.TryDispose<PointerEventData>();
            SkillSenderBase.Current = SkillSenderBase.Current.TryDispose<SkillSenderBase>();
            skillComp = skillComp.TryDispose<MobileSkillComp>();
            if (mHeroBtnLogic != null)
            {
                mHeroBtnLogic = mHeroBtnLogic.TryDispose<HeroBtnLogic>();
            }

        }

    }
}
