/*
 * Handles a skill aimed by direction, using GameInput's true-flagged slot. Down either locks a
 * target through the UI or aims at the mouse, shows the target mark and sends Down with the press
 * angle. Move re-aims with the mouse, ignores unchanged angles, removes the offset share from the
 * ratio, and sends Move at most every 0.05 seconds. Up sends the final angle if the button can be
 * used or the record allows stopping. ResetParam hides the mark and clears the state in every
 * case.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 选择方向的技能
    /// </summary>
    public class PCSkillSelectDirComp : InputSkillComp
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
            // ResetParam also hides the target mark in this class, so a cancel clears the visual
            // as well.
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
                // Quick-skill mode with a UI click locks through FindForUI with false as the last
                // argument; every other press aims from the mouse.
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

            tempCircleRatio = (byte)(curRatio * 100);
            // Seeding the last angle with the press angle means the first Move is skipped until
            // the direction actually turns.
            mLastDragAngle = tempDragBeforAngle;

            // Unlike the mouse-attack components, the mark is shown directly on every press,
            // without checking IsShow first.
            NewTargetSign.Current.ShowMark(skillId, InputHelper.GetSkillRecordById(skillId), findRet.targetPos, dir, tempDragBeforAngle, curRatio, true);
            mInputCollection.SkillHandler.Down(vSkill.SkillIndex, tempDragBeforAngle, tempCircleRatio);
        }

        public override void Move(int skillId, SkillBtnLogic curBtnLogic)
        {
            isDraging = true;
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;

            float curRatio = GameInput.GetTouchBtnRatio(true);
            if (Player != null)
            {
                // A zero or negative fire radius is replaced by 0.1 for the mouse search only. The
                // ratio branch below still checks the unclamped FireRadius.
                float fireRadius = vSkill.FireRadius <= 0 ? 0.1f : vSkill.FireRadius;
                findRet = mLockTargetLogic.FIndForMouse(Player, fireRadius, curBtnLogic.Record, ref curRatio, true);
                GameInput.SetTouchBtnRatio(true, curRatio);
                GameInput.SetTargetDir(true, findRet.direction);
            }

            var dir = GameInput.GetTargetDir(true);
            tempDragAfterAngle = (short)Tr.Angle(Fix.ToFix(dir.x), Fix.ToFix(dir.z));
            if (mLastDragAngle == tempDragAfterAngle)
            {
                return;
            }

            if (vSkill != null)
            {
                // Whole-percent ratio minus the offset's share. For example, with a stored ratio
                // of 0.8 and OffsetRadius / FireRadius at 0.1, it gives 80 - 10 = 70.
                byte allRatio = (byte)(GameInput.GetTouchBtnRatio(true) * 100);
                if (vSkill.FireRadius > 0)
                {
                    byte tempRatio = (byte)(vSkill.FireRadius > 0 ? vSkill.OffsetRadius / vSkill.FireRadius * 100 : 0);
                    tempCircleRatio = (byte)(allRatio > tempRatio ? allRatio - tempRatio : 0);
                }
            }
            else
            {
                tempCircleRatio = (byte)(curRatio * 100);
            }

            
            // Updated before the throttle check, so an angle that changes within 0.05 seconds is
            // still remembered and sent by Up.
            mLastDragAngle = tempDragAfterAngle;

            // At most one Move reaches the handler every 0.05 seconds.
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

            byte forceUpdate = (byte)(isDraging ? 1 : 0);
            // Quick-skill mode always asks for a forced update, even when the pointer never moved.
            if (InputHelper.IsQuickSkill) forceUpdate = 1;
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
            // Up is sent when the button can be used, or when the record's using_can_stop is 1.
            // Otherwise nothing is sent, and only the reset below runs.
            if (curBtnLogic.CheckCanUse())
            {
                mInputCollection.SkillHandler.Up(vSkill.SkillIndex, angle, tempCircleRatio, forceUpdate);
            }
            else if (curBtnLogic.Record.using_can_stop == 1)
            {
                mInputCollection.SkillHandler.Up(vSkill.SkillIndex, angle, tempCircleRatio, forceUpdate);
            }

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
        }

        public override void ResetParam()
        {
            // The mark is hidden before the fields are cleared, so every release or cancel removes
            // the aiming visual.
            if (NewTargetSign.Current != null && NewTargetSign.Current.IsShow)
            {
                NewTargetSign.Current.HideMark();
            }

            isDraging = false;
            tempDragAfterAngle = 0;
            tempDragBeforAngle = 0;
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
