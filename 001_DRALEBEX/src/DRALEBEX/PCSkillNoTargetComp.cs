/*
 * Handles a skill button that fires at a locked-on target without aiming. On press,
 * VLockTargetLogic.FindForUI searches within the skill's fire radius. The resulting ratio and
 * direction go into GameInput's true-flagged slot, and a Down goes to
 * mInputCollection.SkillHandler with the found angle and a ratio of 100. Move does nothing, so
 * release sends Up with the angle captured at press, and ResetParam then clears the fields and
 * zeroes that GameInput slot. OnStart must run before Down, because it creates the lock-target
 * helper that OnEnd disposes.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class PCSkillNoTargetComp : InputSkillComp
    {
        private VLockTargetLogic mLockTargetLogic;
        private VTargetResult findRet;

        private short tempDragBeforAngle;
        private short tempDragAfterAngle;
        private byte tempCircleRatio;

        private bool isDraging = false;
        private float mLastDragTime = 0;
        private short mLastDragAngle = -1;

        public override void Cancel(byte idx)
        {
        }

        public override void Down(int skillId, SkillBtnLogic curBtnLogic)
        {
            isDraging = false;
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;
            float curRatio = GameInput.GetTouchBtnRatio(true);
            findRet = new VTargetResult();
            if (Player != null)
            {
                // FindForUI may adjust curRatio through the ref argument, and the adjusted value
                // is what gets written back to GameInput just below.
                findRet = mLockTargetLogic.FindForUI(Player, vSkill.FireRadius, curBtnLogic.Record, ref curRatio, false);
            }

            GameInput.SetTouchBtnRatio(true, curRatio);
            GameInput.SetTargetDir(true, findRet.direction);
            bool haveTarget = findRet.targetID != -1;


            // Kept so Up can resend the press angle, because nothing in Move updates it for this
            // kind of skill.
            mLastDragAngle = findRet.angle;
            // No drag distance is read for this kind of skill, so the handler always gets the full
            // ratio of 100 on a successful press.
            tempCircleRatio = 100;
            if (curBtnLogic.CheckCanUse())
            {
                // A targetID of -1 means nothing was found. Firing still goes ahead when the
                // record's no_target_fire is nonzero; otherwise note 945 is dispatched, and only
                // for an enabled skill.
                if (haveTarget || curBtnLogic.Record.no_target_fire != 0)
                {
                    mInputCollection.SkillHandler.Down(vSkill.SkillIndex, findRet.angle, tempCircleRatio);
                }
                else
                {
                    Cancel(vSkill.SkillIndex);
                    if (vSkill.SkillEnabled)
                        PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 945);
                }
            }
            else if (curBtnLogic.Record.using_can_stop == 1)
            {
                // An unusable button whose record has using_can_stop equal to 1 still sends Down,
                // but with ratio 0 instead of 100.
                mInputCollection.SkillHandler.Down(vSkill.SkillIndex, findRet.angle, 0);
            }
            else
            {
                // Every other unusable case only shows note 941 and sends nothing to the
                // SkillHandler.
                PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 941);
            }
        }

        public override void Move(int skillId, SkillBtnLogic curBtnLogic)
        {
            return;
        }

        public override void Up(int skillId, SkillBtnLogic curBtnLogic)
        {
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;
            byte forceUpdate = (byte)(isDraging ? 1 : 0);

            mInputCollection.SkillHandler.Up(vSkill.SkillIndex, mLastDragAngle, tempCircleRatio, forceUpdate);
            ResetParam();
        }

        public override void OnStart()
        {
            mLockTargetLogic = new VLockTargetLogic();
        }

        public override bool OnUpdate()
        {
            return true;
        }

        public override void OnEnd()
        {
            mPlayer = null;
            mLockTargetLogic = mLockTargetLogic.TryDispose();
            mLastDragAngle = -1;
            isDraging = false;
        }

        public override void ResetParam()
        {
            isDraging = false;
            tempDragAfterAngle = 0;
            tempDragBeforAngle = 0;
            // -1 marks that no angle has been captured since the last reset.
            mLastDragAngle = -1;
            tempCircleRatio = 0;
            GameInput.SetTargetDir(true, Vector3.zero);
            GameInput.SetTouchBtnRatio(true, 0);
        }

        public override void ResetByView()
        {
            ResetParam();
        }

    }
}
