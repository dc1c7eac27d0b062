/*
 * Routes PC input for the battle skill buttons. Once the player's skill sender control is ready,
 * it loads the hero's skill records and binds up to four of them to buttons and keys. On each
 * late-timer tick it checks for player death, swaps a button's skill when the live skill ID
 * changes, and tints the target mark. Button controllers call OnPointDown, OnDrag, OnPointUp and
 * OnCancel, and mCurHandleBtn holds the one button being handled. Every call except OnPointDown is
 * ignored for any other key. Each call goes to the input component that matches the button's
 * PCSkillType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PCSkillSender : SkillSenderBase, IDisposable
    {
	    /// <summary>
	    /// Only SkillsInfo entries at an index below this get a key and a button in InitSkills.
	    /// </summary>
	    public const int MAX_CTRL_SKILL_COUNT = 4;

        /// <summary>
        /// 触发奥义技能动画
        /// </summary>
        public GameObject mUltimateSkillActiveEffect;

        public SkillBullet mBtnSkillBullet;

        /// <summary>
        /// Static, so every instance shares it. Index 0 is Mouse0, the middle entries go to the
        /// skill buttons by sorted position, and the last entry goes to the bullet button.
        /// ExecuteInit and BtnKeyInit replace it with the configured keys, and Dispose empties it.
        /// </summary>
        private static List<KeyCode> BTN_KEY_CODE = new List<KeyCode>()
        {
            KeyCode.Mouse0,
            KeyCode.Q,
            KeyCode.E,
            KeyCode.R,
            KeyCode.F,
        };

        /// <summary>
        /// Set once in LateUpdate, so ExecuteInit runs only once per instance.
        /// </summary>
        private bool isInited;
        private ViewEntity mPlayer;
        private ViewEntity Player
        {
            get
            {
                if (mPlayer == null)
                {
                    mPlayer = VMCache.Instance.GetPlayer();
                }
                return mPlayer;
            }
        }

        /// <summary>
        /// Runs parallel to SkillInfoIndices: entry k is the table record of the k-th SkillsInfo
        /// entry that has one.
        /// </summary>
        private List<TBL.X_Skill.Data.Values> SkillRecords;
        /// <summary>
        /// Records from the first MAX_CTRL_SKILL_COUNT SkillsInfo entries, sorted by input_key.
        /// This order decides which key each button receives.
        /// </summary>
        private List<TBL.X_Skill.Data.Values> NormalSkillRecords;
        /// <summary>
        /// Entry k is the SkillsInfo index that SkillRecords[k] was built from. UpdateSkill uses it
        /// to read the live skill ID.
        /// </summary>
        private List<int> SkillInfoIndices;

        private PCSkillNoTargetComp skillNoTargetComp;
        private PCSkillSelectDirComp skillSelectDirComp;
        private PCSkillSelectRangeComp skillSelectRangeComp;
        private PCSkillNormalAtkComp skillNormalAtkComp;
        private PCSkillNormalDownAtkComp skillNormalDownAtkComp;
        private PCSkillDragComp skillDragComp;
        private InputSkillComp CurrentSkillComp;

        private void Awake()
        {
            // Publishes this instance as Current; OnDestroy clears it again.
            Current = this;
        }

        /// <summary>
        /// If the scene has no input module, the component fields stay null.
        /// </summary>
        private void Start()
        {
            InputMoudle inputMoudle = VMCache.Instance.CurScene.inputUIMoudle.GetInputMoudle();
            if (inputMoudle != null)
            {
                skillNoTargetComp = inputMoudle.Get<PCSkillNoTargetComp>() as PCSkillNoTargetComp;
                skillSelectDirComp = inputMoudle.Get<PCSkillSelectDirComp>() as PCSkillSelectDirComp;
                skillSelectRangeComp = inputMoudle.Get<PCSkillSelectRangeComp>() as PCSkillSelectRangeComp;
                skillNormalAtkComp = inputMoudle.Get<PCSkillNormalAtkComp>() as PCSkillNormalAtkComp;
                skillNormalDownAtkComp = inputMoudle.Get<PCSkillNormalDownAtkComp>() as PCSkillNormalDownAtkComp;
                skillDragComp = inputMoudle.Get<PCSkillDragComp>() as PCSkillDragComp;
            }
        }


        private void LateUpdate()
        {
            // Init waits until the player model exists and mVSkillSenderCtrl reports IsInited,
            // because InitSkills reads the player's SkillsInfo.
            if (isInited == false && Player != null && Player.Model != null)
            {
                var vSkillSenderCtrl = Player.mVSkillSenderCtrl;
                if (vSkillSenderCtrl != null && vSkillSenderCtrl.IsInited)
                {
                    isInited = true;
                    ExecuteInit();
                }
            }
            // Deferred hide requested by ClearSkillCtrl. frame counts LateUpdates, and the mark
            // hides on the third one, once frame passes 2.
            if (InputHelper.IsQuickSkill && isHideTarget)
            {
                frame++;
                if (frame > 2)
                {
                    ResetUIState();
                }
            }

        }

        private void OnDestroy()
        {
            Current = null;
            Dispose();
        }

        private void ExecuteInit()
        {
            // The key list is rebuilt before InitSkills hands its entries to the buttons, and
            // before the bullet button takes the last entry.
            BTN_KEY_CODE = new List<KeyCode>()
            {
                KeyCode.Mouse0,
                InputHelper.Skill1KeyCode,
                InputHelper.Skill2KeyCode,
                InputHelper.Skill3KeyCode,
                InputHelper.BulletKeyCode,
            };

            mBtnSkillBullet.Init();
            mBtnSkillBullet.SetParam(true, BTN_KEY_CODE[BTN_KEY_CODE.Count - 1]);
            InitSkills();
            InitEvent();
        }


        private void InitSkills()
        {
            // Records are kept only for SkillsInfo entries found in the table, so a missing ID
            // shifts later records down. SkillInfoIndices keeps their true positions. Example:
            // with the entry at position 1 missing from the table, SkillInfoIndices becomes {0, 2,
            // 3}.
            HeroUiInfo heroData = Player.Model.UiInfo;
            SkillRecords = new List<TBL.X_Skill.Data.Values>();
            NormalSkillRecords = new List<TBL.X_Skill.Data.Values>();
            SkillInfoIndices = new List<int>();

            var SkillConfRecord = TBL.X_Skill.Data.map;
            var skillList = heroData.SkillsInfo;

            for (int i = 0, count = skillList.Count; i < count; ++i)
            {
                var skillInfo = skillList[i];
                if (SkillConfRecord.ContainsKey(skillInfo.SkillID))
                {
                    SkillRecords.Add(SkillConfRecord[skillInfo.SkillID]);
                    SkillInfoIndices.Add(i);
                    if (i < MAX_CTRL_SKILL_COUNT)
                    {
                        NormalSkillRecords.Add(SkillConfRecord[skillInfo.SkillID]);
                    }
                }
            }

            // After sorting, keys are handed out in input_key order, while the button index comes
            // from input_key itself. Example: input_key 1 to 4 gives CtrlBtns[0] Mouse0 and
            // CtrlBtns[1..3] the three skill keys. With only input_key 2, 3 and 4, CtrlBtns[1]
            // gets Mouse0.
            NormalSkillRecords.Sort((a, b) => a.input_key < b.input_key ? -1 : 1);

            int id = 0;
            for (int i = 0; i < MAX_CTRL_SKILL_COUNT; i++)
            {
                if (NormalSkillRecords.Count > i)
                {
                    var skilldata = NormalSkillRecords[i];
                    if (skilldata.input_key > CtrlBtns.Count)
                    {
                        continue;
                    }
                    // input_key is 1-based. A value of 0, or one past the button count, leaves the
                    // record without a button.
                    id = skilldata.input_key - 1;
                    if (id < 0 || id >= CtrlBtns.Count)
                    {
                        continue;
                    }

                    var btn = CtrlBtns[id];
                    btn.PcSkillType = GetPCSkillType(skilldata);
                    btn.InitBtn(skilldata, BTN_KEY_CODE[i], this);
                }
            }
        }
        /// <summary>
        /// Reapplies keys after the key settings change, using the same sorted records and
        /// input_key-to-button mapping as InitSkills. Before InitSkills has run, NormalSkillRecords
        /// is null and only the bullet key is updated.
        /// </summary>
        public void BtnKeyInit()
        {
            BTN_KEY_CODE = new List<KeyCode>()
            {
                KeyCode.Mouse0,
                InputHelper.Skill1KeyCode,
                InputHelper.Skill2KeyCode,
                InputHelper.Skill3KeyCode,
                InputHelper.BulletKeyCode,
            };
            mBtnSkillBullet.SetParam(true, BTN_KEY_CODE[BTN_KEY_CODE.Count - 1]);
            int id = 0;
            for (int i = 0; i < MAX_CTRL_SKILL_COUNT; i++)
            {
                if (NormalSkillRecords == null || NormalSkillRecords.Count <= i)
                {
                    break;
                }
                var skilldata = NormalSkillRecords[i];
                id = skilldata.input_key - 1;
                if (id < 0 || id >= CtrlBtns.Count)
                {
                    continue;
                }
                var btn = CtrlBtns[id];
                btn.KeyChange(BTN_KEY_CODE[i]);
            }
        }

        /// <summary>
        /// Registered only after init. RemoveEvent undoes both registrations and first checks that
        /// the timer and the notifier still exist, because it also runs from OnDestroy.
        /// </summary>
        private void InitEvent()
        {
            BattleTimer.Instance.LateTimer.AddUpdateHandler(TimerUpdate);
            E_GameEvent.sNotifier.Regist("APPLICATION_LOST_FOCUS", OnApplicationLostFocus);
        }

        private void RemoveEvent()
        {
            if (BattleTimer.HasInstance())
            {
                BattleTimer.TryRemoveLateTimerHandler(TimerUpdate);
            }
            if (E_GameEvent.sNotifier != null)
            {
                E_GameEvent.sNotifier.Remove("APPLICATION_LOST_FOCUS", OnApplicationLostFocus);
            }
        }

        public void OnApplicationLostFocus(ref EventArguments e)
        {
            if (UIPanelManager.IsOpen("PanelSkillBtnsSteam") == false)
            {
                return;
            }
            // Releases the held skill when focus is lost. OnPointUp does nothing if no button is
            // being handled.
            OnPointUp(null, mCurHandleBtn);
        }

        private bool TimerUpdate(float t)
        {
            CheckPlayerActive();
            UpdateSkill();
            UpdateIndicatorColor();
            return false;
        }

        private void CheckPlayerActive()
        {
            // When the player is dead, the handled button is dropped without sending Up or Cancel
            // to any component.
            if (SkillUtil.CheackPlayerIsAlive() == false)
            {
                ClearSkillCtrl();
            }
        }

        private void UpdateIndicatorColor()
        {
            if (mCurHandleBtn == null)
            {
                return;
            }

            if (null == NewTargetSign.Current || false == NewTargetSign.Current.IsShow)
            {
                return;
            }

            // Blue when the handled skill can be used and is active, red otherwise. Nothing
            // changes while no mark is shown.
            if (mCurHandleBtn.CheckCanUse() && mCurHandleBtn.isSkillActive)
            {
                NewTargetSign.Current.ShowBlueMark();
            }
            else
            {
                NewTargetSign.Current.ShowRedMark();
            }
        }

        /// <summary>
        /// Checks each of the first four skill records against the live SkillsInfo entry it was
        /// built from. When the ID has changed, the button is reset and swapped in place. The
        /// SkillsInfo index of each record is kept in SkillInfoIndices by InitSkills.
        /// </summary>
        private void UpdateSkill()
        {
            var curSkillInfos = Player.Model.UiInfo.SkillsInfo;
            if (CtrlBtns.Count > 0)
            {
                // Walks SkillRecords in SkillsInfo order, not the sorted list, and finds each
                // button from the record's input_key. Example: record 0 with input_key 2 checks
                // CtrlBtns[1] against SkillsInfo[SkillInfoIndices[0]].
                for (int i = 0; i < 4; i++)
                {
                    if (SkillRecords.Count > i)
                    {
                        var skillConf = SkillRecords[i];
                        if (skillConf.input_key < 1 || skillConf.input_key > CtrlBtns.Count)
                        {
                            continue;
                        }
                        var btn = CtrlBtns[skillConf.input_key - 1];
                        int id1 = btn.SkillId;
                        int infoIndex = SkillInfoIndices[i];
                        int id2 = curSkillInfos[infoIndex].SkillID;
                        // skillConf stays the record loaded at init. After a swap the button keeps
                        // its input_key slot, and the skill_style check below still reads the old
                        // record.
                        if (id1 != id2)
                        {
                            btn.Reset();
                            //原地替换信息
                            btn.ChangeBtnSkill(InputHelper.GetSkillRecordById(id2), id2);
                        }
                        btn.DriverUpdate();
                        // Records with skill_style 2 drive the ultimate effect through
                        // CheckUltimatSKillState, using their live SkillsInfo entry.
                        if (skillConf.skill_style == 2)
                        {
                            CheckUltimatSKillState(curSkillInfos[infoIndex]);
                        }
                    }
                }
            }
            if (null != mBtnSkillBullet)
            {
                mBtnSkillBullet.UpdateState(curSkillInfos, SkillRecords);
            }
        }

        private void CheckUltimatSKillState(VSkillInfo skillsInfo)
        {
            if (mUltimateSkillActiveEffect != null)
            {
                // Shows the effect at the fourth button's local position once PowerCurrent reaches
                // PowerCost, and moves it only when it is not already active. Any other case hides
                // it. Example: PowerCurrent 100 and PowerCost 100 show it.
                if (skillsInfo != null && this.CtrlBtns.Count > 3 && skillsInfo.PowerCurrent >= skillsInfo.PowerCost)
                {
                    var ultimateBtn = this.CtrlBtns[3];
                    if (ultimateBtn.gameObject.activeInHierarchy && !mUltimateSkillActiveEffect.activeSelf)
                    {
                        var pos = ultimateBtn.transform.localPosition;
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

        public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData, SkillBtnLogic btn)
        {
            if (mCurHandleBtn == null || mCurHandleBtn.Record == null)
            {
                return;
            }

            // Only the handled button's key may steer. Each drag moves the aim and refreshes the
            // target data while the mark shows.
            if (btn.KEY != mCurHandleBtn.KEY)
            {
                return;
            }

            CurrentSkillComp = GetCurrentSkillComp(btn);
            CurrentSkillComp.Move(mCurHandleBtn.SkillId, mCurHandleBtn);
            if (NewTargetSign.Current.IsShow)
            {
                NewTargetSign.Current.ResetTargetMsg();
            }
        }

        /// <summary>
        /// Returns whether btn becomes the handled button. The controllers store this result as
        /// keyDown.
        /// </summary>
        public override bool OnPointDown(UnityEngine.EventSystems.PointerEventData eventData, SkillBtnLogic btn)
        {
            bool isPointerOverGameObject = EventSystem.current.IsPointerOverGameObject();
            // Mouse0 presses over UI are left to the UI, Mouse0 never takes over from another
            // handled button, and the key already being handled is not pressed twice.
            if (isPointerOverGameObject && btn.KEY == KeyCode.Mouse0)
            {
                return false;
            }
            if (btn.KEY == KeyCode.Mouse0 && mCurHandleBtn != null)
            {
                return false;
            }
            if (mCurHandleBtn != null && btn.KEY == mCurHandleBtn.KEY)
            {
                return false;
            }

            if (SkillUtil.CheackPlayerIsAlive() == false)
            {
                return false;
            }

            if (mCurHandleBtn != null && NewTargetSign.Current != null && NewTargetSign.Current.IsShow)
            {
                NewTargetSign.Current.HideMark();
            }
            // Records with skill_style 1 take the else branch. They are refused only when inactive
            // and when can_show_attack_sign_on_fire is 0.
            bool isNormalSkill = btn.Record.skill_style != 1;
            VSkillInfo vSkillInfo = Player.Model.UiInfo.GetVSKillInfo(btn.SkillId);

            if (vSkillInfo == null)
            {
                return false;
            }

            if (isNormalSkill)
            {
                if (btn.isSkillActive == false)
                {
                    return false;
                }

                // DownCD is reached only after the isSkillActive check passes.
                if (btn.DownCD.CheckAndReset() == false)
                {
                    return false;
                }

                // With using_can_stop 0, CheckCanUse must pass. Otherwise a skill that fails
                // CheckCanUse is still accepted while its VSkillInfo ShowBorder is true.
                if (btn.Record.using_can_stop == 0)
                {
                    if (btn.CheckCanUse() == false)
                    {
                        PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 941);
                        mCurHandleBtn = null;
                        return false;
                    }
                }
                else
                {
                    if (btn.CheckCanUse() == false && vSkillInfo.ShowBorder == false)
                    {
                        PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 941);
                        mCurHandleBtn = null;
                        return false;
                    }
                }
            }
            else
            {
                if (btn.isSkillActive == false && btn.Record.can_show_attack_sign_on_fire == 0.0f)
                {
                    return false;
                }
            }

            // The earlier button is cancelled through its own controller before mCurHandleBtn is
            // replaced.
            if (mCurHandleBtn != null && mCurHandleBtn.CtrlBase != null)
            {
                mCurHandleBtn.CtrlBase.onCancelSkill();
            }
            mCurHandleBtn = btn;

            CurrentSkillComp = GetCurrentSkillComp(btn);
            CurrentSkillComp.Down(mCurHandleBtn.SkillId, mCurHandleBtn);

            return true;
        }

        public override void OnPointUp(UnityEngine.EventSystems.PointerEventData eventData, SkillBtnLogic btn)
        {
            if (mCurHandleBtn == null)
            {
                return;
            }

            if (btn.KEY != mCurHandleBtn.KEY)
            {
                return;
            }

            // Sends the release to the component for btn, then drops the handled button.
            CurrentSkillComp = GetCurrentSkillComp(btn);
            CurrentSkillComp.Up(mCurHandleBtn.SkillId, mCurHandleBtn);
            ClearSkillCtrl();
        }

        public override void OnCancel(UnityEngine.EventSystems.PointerEventData eventData, SkillBtnLogic btn)
        {
            if (mCurHandleBtn == null)
            {
                return;
            }

            if (btn.KEY != this.mCurHandleBtn.KEY)
            {
                return;
            }

            // Cancel uses the handled button's component and the SkillIndex from its VSkillInfo.
            CurrentSkillComp = GetCurrentSkillComp(mCurHandleBtn);
            var skillInfo = Player.Model.UiInfo.GetVSKillInfo(mCurHandleBtn.SkillId);
            CurrentSkillComp.Cancel(skillInfo.SkillIndex);
            ClearSkillCtrl();
        }

        /// <summary>
        /// State for the deferred mark hide that LateUpdate runs.
        /// </summary>
        private int frame;
        private bool isHideTarget;
        public override void ResetUIState()
        {
            // The deferred-hide flags are cleared only when a mark exists.
            if (NewTargetSign.Current != null)
            {
                NewTargetSign.Current.HideMark();
                isHideTarget = false;
                frame = 0;
            }
        }

        public override void ClearSkillCtrl()
        {
            // Hides the mark now unless quick-skill mode is on and the mark is red or missing. In
            // that case LateUpdate hides it a few frames later.
            if (!InputHelper.IsQuickSkill || (NewTargetSign.Current != null && !NewTargetSign.Current.IsRedState))
            {
                ResetUIState();
            }
            else
            {
                isHideTarget = true;
            }
            mCurHandleBtn = null;
        }

        public void Dispose()
        {
            // Also runs from OnDestroy. Each TryDispose result is stored back into its field.
            BTN_KEY_CODE.Clear();
            mBtnSkillBullet = mBtnSkillBullet.TryDispose();
            mUltimateSkillActiveEffect = mUltimateSkillActiveEffect.TryDispose();

            mPlayer = null;
            if (SkillRecords != null)
            {
                SkillRecords.Clear();
            }
            if (NormalSkillRecords != null)
            {
                NormalSkillRecords.Clear();
            }

            CurrentSkillComp = CurrentSkillComp.TryDispose();

            skillNoTargetComp = skillNoTargetComp.TryDispose();
            skillSelectDirComp = skillSelectDirComp.TryDispose();
            skillSelectRangeComp = skillSelectRangeComp.TryDispose();
            skillNormalAtkComp = skillNormalAtkComp.TryDispose();
            skillNormalDownAtkComp = skillNormalDownAtkComp.TryDispose();
            skillDragComp = skillDragComp.TryDispose();

            RemoveEvent();
        }

        /// <summary>
        /// Order matters because a record can pass several tests. Example: select_type {0, 3} with
        /// need_joystick 1 fails IsNoTargetSkill and passes IsDirSkill, giving SelectDir; {0, 0}
        /// gives NoTarget. A null record, or one that matches no test, falls back to NormalAtk.
        /// </summary>
        public PCSkillType GetPCSkillType(TBL.X_Skill.Data.Values skillConf)
        {
            if (skillConf != null)
            {
                bool isNormalAtkSkill = skillConf.skill_style == 1;
                if (isNormalAtkSkill)
                {
                    return PCSkillType.NormalAtk;
                }
                else
                {
                    if (IsDragSkill(skillConf))
                    {
                        return PCSkillType.RotateSkill;
                    }

                    if (IsNoTargetSkill(skillConf))
                    {
                        return PCSkillType.NoTarget;
                    }

                    if (IsDirSkill(skillConf))
                    {
                        return PCSkillType.SelectDir;
                    }

                    if (IsRangeSkill(skillConf))
                    {
                        return PCSkillType.SelectRange;
                    }
                }
            }
            return PCSkillType.NormalAtk;
        }

        private InputSkillComp GetCurrentSkillComp(SkillBtnLogic btn)
        {
            // RotateSkill maps to the drag component. A null button or record maps to the normal
            // attack component.
            if (btn == null || btn.Record == null)
            {
                return skillNormalAtkComp;
            }

            switch (btn.PcSkillType)
            {
                case PCSkillType.NormalAtk:
                    return skillNormalAtkComp;
                case PCSkillType.NoTarget:
                    return skillNoTargetComp;
                case PCSkillType.SelectDir:
                    return skillSelectDirComp;
                case PCSkillType.SelectRange:
                    return skillSelectRangeComp;
                case PCSkillType.RotateSkill:
                    return skillDragComp;
                default:
                    return skillNormalAtkComp;
            }
        }

        //是否蓄力拖动释放
        private bool IsDragSkill(TBL.X_Skill.Data.Values skillConf)
        {
            if (skillConf.pc_skill_state_drag == 1)
            {
                return true;
            }
            return false;
        }

        //选中范围技能
        private bool IsRangeSkill(TBL.X_Skill.Data.Values skillConf)
        {
            // Uses select_type[0], or select_type[1] when the first is 0, so select_type needs at
            // least two entries.
            var firType = skillConf.select_type[0];
            var secType = skillConf.select_type[1];
            firType = firType == 0 ? secType : firType;
            if (firType == 5 ||
                firType == 8 ||
                firType == 9 ||
                firType == 14)
            {
                return true;
            }
            return false;
        }

        //点击释放技能 或者是 指定目标技能
        private bool IsNoTargetSkill(TBL.X_Skill.Data.Values skillConf)
        {
            var firType = skillConf.select_type[0];
            var secType = skillConf.select_type[1];
            // Both entries 0 count as no target. Code 3 counts as no target unless need_joystick
            // is 1, in which case IsDirSkill claims it.
            if (firType == 0 && secType == 0)
            {
                return true;
            }

            firType = firType == 0 ? secType : firType;
            if (firType == 3 && skillConf.need_joystick == 1)
            {
                return false;
            }

            if (firType == 0 ||
                firType == 1 ||
                firType == 3)
            {
                return true;
            }
            return false;
        }

        //方向性技能
        private bool IsDirSkill(TBL.X_Skill.Data.Values skillConf)
        {
            var firType = skillConf.select_type[0];
            var secType = skillConf.select_type[1];

            // Same first-nonzero rule as IsRangeSkill.
            firType = firType == 0 ? secType : firType;

            if (firType == 3 && skillConf.need_joystick == 1)
            {
                return true;
            }

            if (firType == 2 ||
                firType == 12 ||
                firType == 4 ||
                firType == 6 ||
                firType == 10 ||
                firType == 7 ||
                firType == 11 ||
                firType == 13 ||
                firType == 15)
            {
                return true;
            }
            return false;
        }



    }

}
