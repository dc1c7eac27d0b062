/*
 * Handles a skill that chooses both a range and a rotation, using GameInput's true-flagged slot.
 * Down picks a target through the UI in quick-skill click mode, or from the mouse otherwise. It
 * then shows the mark and sends Down with the press angle and ratio. Move follows the mouse, skips
 * unchanged angles, subtracts the offset share from the ratio, and sends Move at most every 0.05
 * seconds. Up sends the result only if the button can still be used, otherwise it cancels, and
 * ResetParam then clears state and hides the mark.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 范围选择+旋转选择
    /// </summary>
    public class PCSkillSelectRangeComp : InputSkillComp
    {
        private short tempDragBeforAngle;
        private short tempDragAfterAngle;
        private byte tempCircleRatio;

        private bool isDraging = false;
        private VTargetResult findRet;

        private VLockTargetLogic mLockTargetLogic;
        private float mLastDragTime = 0;
        private short mLastDragAngle = -1;

        public override void Cancel(byte idx)
        {
            mInputCollection.SkillHandler.Cancel(idx);
            // ResetParam here also hides the target mark.
            ResetParam();
        }

        public override void Down(int skillId, SkillBtnLogic curBtnLogic)
        {
            isDraging = false;
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;

            TBL.X_Skill.Data.Values record = curBtnLogic.Record;

            float curRatio = GameInput.GetTouchBtnRatio(true);
            curBtnLogic.ResetSendLowPowerMsgTag();

            findRet = new VTargetResult();
            if (Player != null)
            {
                // A UI click in quick-skill mode uses FindForUI with false as the last argument;
                // any other press uses FIndForMouse with true.
                if (InputHelper.IsQuickSkill && curBtnLogic.CtrlBase != null && curBtnLogic.CtrlBase.ClickUI)
                {
                    findRet = mLockTargetLogic.FindForUI(Player, vSkill.FireRadius, record, ref curRatio, false);
                }
                else
                {
                    findRet = mLockTargetLogic.FIndForMouse(Player, vSkill.FireRadius, record, ref curRatio, true);
                }
            }

            var angle = findRet.angle;
            tempDragBeforAngle = angle;
            var dir = findRet.direction;

            GameInput.SetTouchBtnRatio(true, curRatio);
            GameInput.SetTargetDir(true, dir);

            // For example, a stored ratio of 0.5 is sent as 50.
            tempCircleRatio = (byte)(curRatio * 100);
            // Seeds the last angle with the press angle, so Move does nothing until the aimed
            // direction changes.
            mLastDragAngle = tempDragBeforAngle;

            NewTargetSign.Current.ShowMark(skillId, InputHelper.GetSkillRecordById(skillId), findRet.targetPos, dir, tempDragBeforAngle, curRatio, true);
            mInputCollection.SkillHandler.Down(vSkill.SkillIndex, tempDragBeforAngle, tempCircleRatio);
        }

        public override void Move(int skillId, SkillBtnLogic curBtnLogic)
        {
            // Set before the null check, so Up treats the gesture as a drag after any Move call.
            isDraging = true;
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;

            float curRatio = GameInput.GetTouchBtnRatio(true);
            if (Player != null)
            {
                // The fire radius is passed as is here, without the 0.1 floor that the direction
                // component uses.
                findRet = mLockTargetLogic.FIndForMouse(Player, vSkill.FireRadius, curBtnLogic.Record, ref curRatio, true);
                GameInput.SetTouchBtnRatio(true, curRatio);
                GameInput.SetTargetDir(true, findRet.direction);
            }

            var dir = GameInput.GetTargetDir(true);
            // Direction is read back from GameInput after the search stored it, then turned into a
            // short angle through Tr.Angle.
            tempDragAfterAngle = (short)Tr.Angle(Fix.ToFix(dir.x), Fix.ToFix(dir.z));
            if (mLastDragAngle == tempDragAfterAngle)
            {
                return;
            }

            if (vSkill != null)
            {
                byte allRatio = (byte)(GameInput.GetTouchBtnRatio(true) * 100);
                if (vSkill.FireRadius > 0)
                {
                     // With OffsetRadius / FireRadius at 0.3, an allRatio of 100 yields 70. Values
                     // at or below 30 yield 0, so the byte never wraps below zero.
                     byte tempRatio = (byte)(vSkill.FireRadius > 0 ? vSkill.OffsetRadius / vSkill.FireRadius * 100 : 0);
                    tempCircleRatio = (byte)(allRatio > tempRatio ? allRatio - tempRatio : 0);
                }
            }
            else
            {
                tempCircleRatio = (byte)(curRatio * 100);
            }

            
            // Updated before throttling, so Up sends the newest angle even when this Move is
            // skipped.
            mLastDragAngle = tempDragAfterAngle;

            // Keeps calls to the handler to at most one per 0.05 seconds.
            if (Time.time - mLastDragTime > 0.05f)
            {
                mLastDragTime = Time.time;
                mInputCollection.SkillHandler.Move(vSkill.SkillIndex, tempDragAfterAngle, tempCircleRatio);
            }
        }

        public override void Up(int skillId, SkillBtnLogic curBtnLogic)
        {
            // 获取引导技能信息
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId);
            if (null == vSkill)
                return;

            // Usability is checked at release: a usable button sends Up, otherwise Cancel tells
            // the handler to drop the skill.
            if (curBtnLogic.CheckCanUse())
            {
                byte forceUpdate = (byte)(isDraging ? 1 : 0);
                // The drag angle is used only if Move ran; otherwise the press angle is sent.
                var angle = isDraging ? tempDragAfterAngle : tempDragBeforAngle;
                float curRatio = GameInput.GetTouchBtnRatio(true);
                if (isDraging)
                {
                    tempCircleRatio = (byte)(GameInput.GetTouchBtnRatio(true) * 100);
                    if (vSkill.FireRadius > 0)
                    {
                        byte tempRatio = (byte)(vSkill.FireRadius > 0 ? vSkill.OffsetRadius / vSkill.FireRadius * 100 : 0);
                        tempCircleRatio = (byte)(tempCircleRatio > tempRatio ? tempCircleRatio - tempRatio : 0);
                    }
                }
                mInputCollection.SkillHandler.Up(vSkill.SkillIndex, angle, tempCircleRatio, forceUpdate);
            }
            else
            {
                Cancel(vSkill.SkillIndex);
            }

            // Runs even after Cancel, which has already reset, so the mark and GameInput slot are
            // cleared on every path.
            ResetParam();
        }

        public override void OnEnd()
        {
            mPlayer = null;
            // Clears the last angle on teardown, so a later start does not skip its first drag as
            // a repeat.
            mLastDragAngle = -1;
            mLockTargetLogic = mLockTargetLogic.TryDispose();
        }

        public override void OnStart()
        {
            mLockTargetLogic = new VLockTargetLogic();
        }

        public override bool OnUpdate()
        {
            return true;
        }

        public override void ResetParam()
        {
            isDraging = false;
            tempDragAfterAngle = 0;
            tempDragBeforAngle = 0;
            mLastDragAngle = -1;
            tempCircleRatio = 0;
            GameInput.SetTargetDir(true, Vector3.zero);
            GameInput.SetTouchBtnRatio(true, 0);

            // Hides the mark last, after the GameInput slot has been zeroed.
            if (NewTargetSign.Current != null && NewTargetSign.Current.IsShow)
            {
                NewTargetSign.Current.HideMark();
            }
        }

        public override void ResetByView()
        {
            ResetParam();
        }
    }
}
