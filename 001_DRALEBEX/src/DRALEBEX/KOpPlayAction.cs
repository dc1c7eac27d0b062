/*
 * Plays a skill animation on the caster and keeps running until it ends. Start picks a priority,
 * plays the named action on the whole or upper body, and sets a timeout of the action time. That
 * timeout's callback sets isOver. UpdateSelf finishes when isOver is set, either by the timeout or
 * by the caster moving while StopOnMove is on, and it then fires timing 1. OnBeforeReset clears
 * the firing status and any pending timeout. Reset returns the animation to default unless
 * NoCallEnd is set or the entity is dead.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 播放动作
    /// </summary>
    public class KOpPlayAction : KBaseAction
    {
        public PlayActionActionInfo Model;
        private KAnimComponent ctrl;

        /// <summary>
        /// Handle returned by SetTimeout, or -1 when none is pending. OnBeforeReset removes it so
        /// OnActionFinish cannot fire after a reset.
        /// </summary>
        private int ActionFinishTimeout = -1;
        /// <summary>
        /// Set when NoPlayOnDead applies to a dead caster. UpdateSelf then finishes without firing
        /// timing 1.
        /// </summary>
        private bool ForceOver = false;
        private bool isOver;
        private System.Action<ITimerContext> mOnActionFinish;

        public KOpPlayAction()
        {
            Model = new PlayActionActionInfo();
            SetEditorInfo(Model);

            // The delegate is created once here, so each Start passes the same instance to
            // SetTimeout instead of converting the method group again.
            mOnActionFinish = OnActionFinish;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpPlayAction>(E_KActionType.KOpPlayAction, "播放动作");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as PlayActionActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            if (Model.NeedStartTiming)
            {
                EventTiming(2);
            }

            if (Model.SetFiringStatus)
            {
                KAnimAngleInfo angleInfo = SkillInfo.Parent.AngleInfo;
                // The firing state is given an unbounded time. It is cleared only by
                // StopFiringAction in OnBeforeReset.
                angleInfo.SetFiringAction<KOpPlayAction>(SkillInfo.mFireDir, this, LFixed.maxValue);
            }

            if (Model.NoPlayOnDead && SkillInfo.Parent.ResurgenceInfo.IsDead)
            {
                ForceOver = true;
                return;
            }

            if (StringExt.Filled(Model.ActionName))
            {
                var actPrioritys = KernalCache.Instance.ActPriority;
                E_KActPriority.PriorityInfo actPriority = null;
                // Only Default and Skill_Down_1 map to a priority. Any other value leaves
                // actPriority null when it is passed to the play call.
                switch (Model.Priority)
                {
                    case E_ActionPriority.Default:
                        actPriority = actPriority = actPrioritys.P_Skill;
                        break;
                    case E_ActionPriority.Skill_Down_1:
                        actPriority = actPrioritys.P_Skill_Down1;
                        break;
                }

                ctrl = SkillInfo.Entity.KAnim;
                if (Model.PlayDown)
                {
                    ctrl.Decision.PlaySkill(Model.ActionName, LFixed.zero, actPriority);
                }
                else
                {
                    ctrl.Decision.PlaySkillUp(Model.ActionName, LFixed.zero, actPriority);
                }

                // A negative ActionTime means the clip length from GetAnimTime is used; otherwise
                // the configured time is converted to fixed point. For example, -1 uses the clip
                // length and 1.2 gives a 1.2 timeout.
                LFixed actionTime = (Model.ActionTime < 0) ? ctrl.GetAnimTime(Model.ActionName) : Fix.ToFix(Model.ActionTime);
                ActionFinishTimeout = SetTimeout(mOnActionFinish, actionTime);
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            base.Reset();
            ForceOver = false;
            isOver = false;
            if (ctrl != null)
            {
                // With NoCallEnd the animation is left running and ctrl is kept, so no default
                // animation is forced here.
                if (!Model.NoCallEnd)
                {
                    if (!ctrl.Entity.Model.HP.IsDead)
                    {
                        ctrl.Decision.PlayDefault();
                    }
                    ctrl = null;
                }
            }
        }

        protected override void OnBeforeReset()
        {
            if (Model.SetFiringStatus)
            {
                KAnimAngleInfo angleInfo = SkillInfo.Parent.AngleInfo;
                angleInfo.StopFiringAction<KOpPlayAction>(this);
            }

            if (ActionFinishTimeout >= 0)
            {
                RemoveTimeout(ActionFinishTimeout);
                ActionFinishTimeout = -1;
            }
        }

        protected override KActionResult UpdateSelf()
        {
            if (ForceOver)
                return KActionResult.FINISHED;

            // Moving ends the action early: the default animation plays and ctrl is cleared, so
            // the isOver branch below does not play it again.
            if (Model.StopOnMove && ctrl != null)
            {
                if (ctrl.Moving)
                {
                    ctrl.Decision.PlayDefault();
                    ctrl = null;
                    isOver = true;
                }
            }

            if (isOver)
            {
                if (ctrl != null)
                {
                    if (!Model.NoCallEnd)
                    {
                        if (!ctrl.Entity.Model.HP.IsDead)
                        {
                            ctrl.Decision.PlayDefault();
                        }
                        ctrl = null;
                    }
                }
                EventTiming(1);
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        void OnActionFinish(ITimerContext ti)
        {
            isOver = true;
        }
    }
}
