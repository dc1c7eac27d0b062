/*
 * Turns mouse and keyboard state into press, drag, release and cancel calls on a skill sender for
 * one skill button. The state is polled once per frame through OnUpdate. Each subclass keeps its
 * own keyDown flag, taken from the bool that the sender's OnPointDown returns, and sends drag or
 * release only while that flag holds. The Mouse0 classes drive the basic attack. The key-bound
 * classes read mLogic.KEY and add rules for instant release, aiming with the mouse, and releasing
 * when a stop icon hides. Dispose drops the references and clears the press state, so an instance
 * can start from defaults again.
 */
using UnityEngine;

namespace DRALEBEX
{
    public abstract class PCCtrlBase
    {
        private ViewEntity mPlayer;
        /// <summary>
        /// Fetched from VMCache on first read and cached. If the result is null, the next read asks
        /// VMCache again.
        /// </summary>
        protected ViewEntity Player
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
        protected SkillBtnLogic mLogic;
        protected SkillSenderBase mSender;
        /// <summary>
        /// Null when the sender passed in is not a PCSkillSender.
        /// </summary>
        protected PCSkillSender mPcSender;
        protected bool clickUI;
        /// <summary>
        /// Setting true restarts uiFrameIndex at 0, so CtrlSelectDir skips one frame of mouse
        /// handling once ClickUI is false again. Setting false leaves the counter as it is.
        /// </summary>
        public bool ClickUI
        {
            get { return clickUI; }
            set
            {
                clickUI = value;
                if (value)
                {
                    uiFrameIndex = 0;
                }
            }
        }
        /// <summary>
        /// Starts at 2, above the threshold of 1 that CtrlSelectDir checks, so no frame is skipped
        /// until ClickUI has been set true once.
        /// </summary>
        protected int uiFrameIndex = 2;

        public PCCtrlBase(SkillBtnLogic logic, SkillSenderBase sender)
        {
            mLogic = logic;
            mSender = sender;
            mPcSender = sender as PCSkillSender;
        }

        public abstract void OnUpdate();

        public virtual void Down() { }
        public virtual void Up() { }
        /// <summary>
        /// Passes straight to the sender. PCSkillSender ignores the cancel unless this button's key
        /// is the one it is handling.
        /// </summary>
        public virtual void onCancelSkill()
        {
            mSender.OnCancel(null, mLogic);
        }
        /// <summary>
        /// Resets uiFrameIndex to 2 rather than 0, so a reused instance again skips no frames.
        /// </summary>
        public virtual void Dispose()
        {
            mLogic = null;
            mSender = null;
            mPcSender = null;
            clickUI = false;
            uiFrameIndex = 2;
            mPlayer = null;
        }
    }

    //在Mouse0按技能有特殊操作,需要独立出来
    public class CtrlNormalAtk : PCCtrlBase
    {
        /// <summary>
        /// Set by a right click while the attack is held. It blocks release and drag for the rest
        /// of that press and is cleared only by the next left-button press.
        /// </summary>
        private bool isCancel = false;
        private bool keyDown = false;
        public CtrlNormalAtk(SkillBtnLogic logic, SkillSenderBase sender) : base(logic, sender)
        {
        }

        /// <summary>
        /// Press, cancel, release and drag are checked in that order each frame, so an accepted
        /// press also sends its first OnDrag in the same frame.
        /// </summary>
        public override void OnUpdate()
        {
            if (Input.GetMouseButtonDown(0))
            {
                isCancel = false;
                keyDown = mSender.OnPointDown(null, mLogic);
                // In quick-attack mode, the origin skill releases at once when its record has
                // pc_quick_release 1, so no drag or later up follows.
                if (InputHelper.IsAtkQuick && keyDown && mLogic.IsOriginSkill && mLogic.Record.pc_quick_release == 1)
                {
                    keyDown = false;
                    mSender.OnPointUp(null, mLogic);
                }
            }

            // A right click cancels the held attack but leaves keyDown true, which is why isCancel
            // is needed to stop the left-button release and drag.
            if (Input.GetMouseButtonDown(1) && keyDown)
            {
                isCancel = true;
                mSender.OnCancel(null, mLogic);
            }

            if (Input.GetMouseButtonUp(0) && !isCancel && keyDown)
            {
                keyDown = false;
                mSender.OnPointUp(null, mLogic);
            }

            if (Input.GetMouseButton(0) && !isCancel && keyDown == true)
            {
                mSender.OnDrag(null, mLogic);
            }
        }

        public override void onCancelSkill()
        {
            base.onCancelSkill();
            keyDown = false;
        }

        public override void Dispose()
        {
            base.Dispose();
            keyDown = false;
        }
    }

    /// <summary>
    /// Left-button attack without quick release or right-click cancel: press, drag while the button
    /// is held, release when it comes up.
    /// </summary>
    public class CtrlNormalDownAtk : PCCtrlBase
    {
        private bool keyDown = false;

        public CtrlNormalDownAtk(SkillBtnLogic logic, SkillSenderBase sender) : base(logic, sender)
        {
        }

        public override void OnUpdate()
        {
            if (Input.GetMouseButtonDown(0))
            {
                keyDown = mSender.OnPointDown(null, mLogic);
            }

            if (Input.GetMouseButtonUp(0) && keyDown)
            {
                mSender.OnPointUp(null, mLogic);
                keyDown = false;
            }

            if (Input.GetMouseButton(0) && keyDown == true)
            {
                mSender.OnDrag(null, mLogic);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            keyDown = false;
        }
    }

    /// <summary>
    /// Fires on key press. Press and release go to the sender in the same Down call, so keyDown is
    /// never left true afterwards.
    /// </summary>
    public class CtrlNoTarget : PCCtrlBase
    {
        private bool keyDown = false;

        public CtrlNoTarget(SkillBtnLogic logic, SkillSenderBase sender) : base(logic, sender)
        {
        }

        public override void OnUpdate()
        {
            if (Input.GetKeyDown(mLogic.KEY) && keyDown == false)
            {
                Down();
            }

            // Key release only plays the up animation, because the skill was already released in
            // Down.
            if (Input.GetKeyUp(mLogic.KEY))
            {
                mLogic.PlayPointUpAnimation();
            }
        }

        public override void Down()
        {
            // 无目标技能直接Up释放
            keyDown = mSender.OnPointDown(null, mLogic);
            mLogic.PlayPointDownAnimation();
            if (keyDown)
            {
                mSender.OnPointUp(null, mLogic);
            }
            keyDown = false;
        }

        public override void onCancelSkill()
        {
            base.onCancelSkill();
            keyDown = false;
        }

        public override void Dispose()
        {
            base.Dispose();
            keyDown = false;
        }

    }

    /// <summary>
    /// A key press starts aiming and the mouse then steers the aim through OnDrag. Releasing the
    /// left button fires the skill and releasing the right button cancels it.
    /// </summary>
    public class CtrlSelectDir : PCCtrlBase
    {
        private bool keyDown = false;

        public CtrlSelectDir(SkillBtnLogic logic, SkillSenderBase sender) : base(logic, sender)
        {
        }


        public override void OnUpdate()
        {
            if (Input.GetKeyDown(mLogic.KEY) && keyDown == false)
            {
                Down();
            }

            if (Input.GetKeyUp(mLogic.KEY))
            {
                mLogic.PlayPointUpAnimation();
            }

            // Mouse handling pauses while ClickUI is true, so clicks on the UI neither fire nor
            // cancel the aim.
            if (keyDown && ClickUI == false)
            {
                //UI事件帧数会比Unity帧事件延迟一帧
                if (uiFrameIndex < 1)
                {
                    // After ClickUI returns to false the counter is 0. One frame returns here, and
                    // the next frame, with the counter at 1, reaches the mouse checks.
                    uiFrameIndex++;
                    return;
                }

                if (Input.GetMouseButtonUp(0))
                {
                    mSender.OnPointUp(null, mLogic);
                    keyDown = false;
                }

                if (Input.GetMouseButtonUp(1))
                {
                    mSender.OnCancel(null, mLogic);
                    keyDown = false;
                }

                // Also runs after a release or cancel in the same frame. PCSkillSender then
                // returns early, because ClearSkillCtrl has already dropped its handled button.
                mSender.OnDrag(null, mLogic);
            }
        }

        public override void Down()
        {
            if (keyDown)
            {
                return;
            }

            // SelectTypeIdx picks which select_type entry is in use. The fallback of 100 applies
            // when either lookup fails and keeps the aim open. Example: select_type {0, 2} with
            // SelectTypeIdx 0 gives 0, so the skill fires at once below.
            var skillInfo = Player.Model.UiInfo.GetVSKillInfo(mLogic.SkillId);
            int selectType = 100;
            if (skillInfo!=null && mLogic.Record != null)
            {
                selectType = mLogic.Record.select_type[skillInfo.SelectTypeIdx];
            }
            keyDown = mSender.OnPointDown(null, mLogic);
            mLogic.PlayPointDownAnimation();
            
            if (keyDown && selectType < 1)
            {
                // selecttype<1直接释放
                mSender.OnPointUp(null, mLogic);
                keyDown = false;
                return;
            }

            // Each later check runs only while keyDown is still true, so a single Down sends at
            // most one release.
            if (keyDown && InputHelper.IsQuickSkill && mLogic.Record.pc_quick_release == 1)
            {
                mSender.OnPointUp(null, mLogic);
                keyDown = false;
            }

            // If the stop icon is showing, the key press releases at once instead of starting to
            // aim.
            if (keyDown &&mLogic.mStopIcon!=null && mLogic.mStopIcon.IsShow)
            {
                mSender.OnPointUp(null, mLogic);
                keyDown = false;
            }
            
        }

        public override void onCancelSkill()
        {
            base.onCancelSkill();
            keyDown = false;
        }

        public override void Dispose()
        {
            base.Dispose();
            keyDown = false;
        }
    }


    /// <summary>
    /// Same input handling as CtrlSelectDir; OnUpdate only forwards to it.
    /// </summary>
    public class CtrlSelectRange : CtrlSelectDir
    {
        public CtrlSelectRange(SkillBtnLogic logic, SkillSenderBase sender) : base(logic, sender)
        {
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
        }
    }

    public class CtrlRotateSkill : PCCtrlBase
    {
        private bool keyDown = false;
        /// <summary>
        /// Last seen activeSelf of the stop icon. OnUpdate compares it against the icon each frame
        /// to notice the icon hiding.
        /// </summary>
        private bool isShowStopIcon;
        /// <summary>
        /// Stays false until the first Down, so the icon watch does not run before the icon state
        /// has been read.
        /// </summary>
        private bool check;

        public CtrlRotateSkill(SkillBtnLogic logic, SkillSenderBase sender) : base(logic, sender)
        {
        }

        public override void OnUpdate()
        {
            // While the key is held, the icon changing from shown to hidden releases the skill.
            // The icon appearing only updates the cached value.
            if (check && keyDown && isShowStopIcon != mLogic.mStopIcon.gameObject.activeSelf)
            {
                //当停止图标显示状态变化,说明技能可以释放
                isShowStopIcon = mLogic.mStopIcon.gameObject.activeSelf;
                if (isShowStopIcon == false)
                {
                    mSender.OnPointUp(null, mLogic);
                    keyDown = false;
                }
            }

            if (Input.GetKeyDown(mLogic.KEY))
            {
                Down();
            }

            if (Input.GetKeyUp(mLogic.KEY))
            {
                mLogic.PlayPointUpAnimation();
            }
            
            if (keyDown)
            {
                mSender.OnDrag(null, mLogic);
            }
        }

        /// <summary>
        /// If the stop icon shows, OnPointUp is sent before the new press and again after it is
        /// accepted, so a press during the icon releases instead of holding. Otherwise the press
        /// starts a held drag that lasts until the icon hides.
        /// </summary>
        public override void Down()
        {
            check = true;
            isShowStopIcon = mLogic.mStopIcon.gameObject.activeSelf;
            mLogic.PlayPointDownAnimation();
            if (isShowStopIcon == true)
            {
                mSender.OnPointUp(null, mLogic);
            }
            keyDown = mSender.OnPointDown(null, mLogic);
            if (keyDown == true && isShowStopIcon == true)
            {
                mSender.OnPointUp(null, mLogic);
                isShowStopIcon = false;
                keyDown = false;
            }
        }

        /// <summary>
        /// While held, cancelling runs Down again instead of sending OnCancel, so the stop-icon
        /// rules in Down decide the outcome.
        /// </summary>
        public override void onCancelSkill()
        {
            if (keyDown)
            {
                Down();
                mLogic.PlayPointUpAnimation();
            }
            else
            {
                base.onCancelSkill();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            check = false;
            keyDown = false;
            isShowStopIcon = false;
        }
    }
}
