/*
 * Makes the skill's entity jump with a state machine. It rises along a constant-gravity arc for a
 * computed time, hangs for Model.Time, then descends for the same time, firing SSubProcedure2, 3
 * and 4 as the phases change, and finally snaps to the map's ground height. Start computes the
 * arc, plays the skill animation and registers for messages "1" and "26". Either message aborts
 * the jump, stops the animation and grounds the entity. Reset repeats that cleanup and unregisters
 * the listener.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class KOpJump : KBaseAction
    {
        public JumpActionInfo Model;

        LFixed mHeight;
        LFixed mVtY;
        LFixed mV0Y;
        LFixed mG;
        LFixed mElapsedTime;
        LFixed mMoveDuration;
        /// <summary>
        /// Y at the start of the current phase; each frame's height is an offset from it.
        /// </summary>
        LFixed mPosY;

        /// <summary>
        /// Holds MOVE_UP, STOP_IN_SKY or FALL_DOWN, and is zero after Reset.
        /// </summary>
        int mMoveStatus;

        /// <summary>
        /// The transform being moved. ResetPos sets it to null, and UpdateSelf treats null as
        /// finished.
        /// </summary>
        KLogicTransform mTarget;

        const int MOVE_UP = 1;
        const int STOP_IN_SKY = 2;
        const int FALL_DOWN = 3;
        bool mFinishedMove;

        Vec3 mTargetPos;

        public KOpJump() : base()
        {
            Model = new JumpActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpJump>(E_KActionType.KOpJump, "跳高原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as JumpActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam rParam = new CommonActionParam();
            switch ((E_Execute)id)
            {
                case E_Execute.Start:
                    rParam = mTarget.position;
                    break;
                // JumpOverInstantPoint returns the optional target position; the jump itself only
                // changes y.
                case E_Execute.JumpOverInstantPoint:
                    rParam = mTargetPos;
                    break;
                // GetJumpHeight returns Height plus Offset, not the height actually reached.
                case E_Execute.GetJumpHeight:
                    rParam = Model.Height + Model.Offset;
                    break;
            }
            return rParam;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            if (Model.TargetPos.Filled2())
            {
                SetParamValue_Vec3(parent, Model.TargetPos, out mTargetPos);
            }
            mFinishedMove = false;
            mTarget = SkillInfo.Entity.Transform;
            mMoveStatus = MOVE_UP;
            mElapsedTime = LFixed.zero;
            mHeight = Model.Height;
            mG = Model.Gravity;
            // With negative gravity, t = sqrt(-2h/g) is the time needed to climb h, and mV0Y =
            // -g*t. Example: h 2 and g -16 give t 0.5 and mV0Y 8.
            LFixed t = (-2 * mHeight / mG).sqrt;

            mV0Y = -mG * t;

            mMoveDuration = t;
            mPosY = mTarget.position.y;

            PlayAction();

            EventTiming((int)E_Execute.Start);

            // The listener is removed again in Reset.
            SetEventListener(true);
        }

        private void SetEventListener(bool v)
        {
            FastNotifier ntf = SkillInfo.Entity.KNotifier;
            if (v)
            {
                ntf.Regist("26", this);
                ntf.Regist("1", this);
            }
            else
            {
                ntf.Remove("26", this);
                ntf.Remove("1", this);
            }
        }

        /// <summary>
        /// Either message ends the jump: the animation stops if still airborne, the entity goes to
        /// ground height, and UpdateSelf returns FINISHED afterwards.
        /// </summary>
        public override void OnMessage(ref EventArgumentsF e)
        {
            if (e.type == "1" || e.type == "26")
            {
                if (mTarget != null)
                {
                    StopAction();
                }
                ResetPos();
                mFinishedMove = true;
            }
        }

        /// <summary>
        /// Sets the firing direction on the owner's angle info and plays AttackActionName if it is
        /// set. Both use LFixed.maxValue, so they last until StopAction.
        /// </summary>
        private void PlayAction()
        {
            KAnimComponent anim = SkillInfo.Entity.KAnim;
            LFixed rate = LFixed.zero;
            KAnimAngleInfo angle = SkillInfo.Parent.AngleInfo;
            angle.SetFiringAction(SkillInfo.mFireDir, this, LFixed.maxValue);
            string animName = Model.AttackActionName;
            if (animName.Filled())
            {
                anim.Decision.PlaySkill(animName, LFixed.maxValue);
            }
        }

        private void StopAction()
        {
            KAnimAngleInfo angle = SkillInfo.Parent.AngleInfo;
            angle.StopFiringAction(this);
            KAnimComponent anim = SkillInfo.Entity.KAnim;
            string animName = Model.AttackActionName;
            if (animName.Filled())
            {
                anim.Decision.StopSkill();
            }
        }

        /// <summary>
        /// Places the entity at the map height for its current x and z and drops mTarget, so this
        /// runs at most once per jump.
        /// </summary>
        private void ResetPos()
        {
            if (mTarget != null)
            {
                Vec3 pos = mTarget.position;
                var cache = KernalCache.Instance;
                var hyp = cache.Scene.mMapHypsogramInfo;
                pos.y = hyp.GetHeight(pos.x, pos.z);
                mTarget.position = pos;
                mTarget = null;
            }
        }

        /// <summary>
        /// ResetPos here grounds the entity when the action is reset mid-air without a message or a
        /// landing.
        /// </summary>
        protected override void Reset()
        {
            base.Reset(); //always called last
            mHeight = LFixed.zero;
            mVtY = LFixed.zero;
            mV0Y = LFixed.zero;
            mG = LFixed.zero;
            mElapsedTime = LFixed.zero;
            mMoveDuration = LFixed.zero;
            mPosY = LFixed.zero;
            mMoveStatus = 0;
            ResetPos();

            mTargetPos = Vec3.zero;
            mFinishedMove = false;
            SetEventListener(false);

        }

        protected override void OnBeforeReset()
        {

        }

        protected override KActionResult UpdateSelf()
        {
            // mTarget is null once ResetPos has run, by landing or by a message.
            if (mTarget == null)
            {
                return KActionResult.FINISHED;
            }
            switch (mMoveStatus)
            {
                case MOVE_UP:
                    {
                        OnMoveUp();
                    }
                    break;
                case STOP_IN_SKY:
                    {
                        OnMoveStay();
                    }
                    break;
                case FALL_DOWN:
                    {
                        OnMoveDown();
                    }
                    break;
            }

            if (mFinishedMove)
            {
                return KActionResult.FINISHED;
            }



            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Height is v0*t + g*t^2/2 above mPosY. With v0 8 and g -16, the entity is 1.5 up at t
        /// 0.25 and 2 up at t 0.5, when the phase switches.
        /// </summary>
        private void OnMoveUp()
        {
            LFixed deltaTime = GameConfig.FTime;
            mElapsedTime += deltaTime;
            if (mElapsedTime >= mMoveDuration)
            {
                mElapsedTime = LFixed.zero;
                // Zeroing mV0Y makes the descent start at rest, and mPosY is rebased to the apex
                // height.
                mV0Y = LFixed.zero;
                mPosY = mTarget.position.y;
                mMoveStatus = STOP_IN_SKY;
                EventTiming((int)E_Execute.SSubProcedure2);
            }
            else
            {
                mVtY = mV0Y + mG * mElapsedTime;
                LFixed height = mV0Y * mElapsedTime + LFixed.half * mG * mElapsedTime.pow_2;

                Vec3 pos = mTarget.position;
                pos.y = height + mPosY;
                mTarget.position = pos;
            }
        }

        /// <summary>
        /// Hangs at the apex until the restarted timer reaches Model.Time.
        /// </summary>
        private void OnMoveStay()
        {
            LFixed deltaTime = GameConfig.FTime;
            mElapsedTime += deltaTime;
            if (mElapsedTime >= Model.Time)
            {
                mElapsedTime = LFixed.zero;
                mMoveStatus = FALL_DOWN;
                EventTiming((int)E_Execute.SSubProcedure3);
            }
        }

        /// <summary>
        /// With mV0Y zero, height = g*t^2/2, so after mMoveDuration the entity has dropped h (with
        /// g -16, -2 at t 0.5). The final frame snaps to map height through ResetPos instead of
        /// using the formula.
        /// </summary>
        private void OnMoveDown()
        {
            LFixed deltaTime = GameConfig.FTime;
            mElapsedTime += deltaTime;
            if (mElapsedTime >= mMoveDuration)
            {
                mFinishedMove = true;
                StopAction();
                ResetPos();
                EventTiming((int)E_Execute.SSubProcedure4);
            }
            else
            {
                mVtY = mV0Y + mG * mElapsedTime;
                LFixed height = mV0Y * mElapsedTime + LFixed.half * mG * mElapsedTime.pow_2;

                Vec3 pos = mTarget.position;
                pos.y = height + mPosY;
                mTarget.position = pos;
            }
        }

    }
}
