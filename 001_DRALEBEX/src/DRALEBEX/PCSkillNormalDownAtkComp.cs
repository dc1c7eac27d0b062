/*
 * Like the normal mouse-aimed attack, but the button's usability is checked once at press rather
 * than at release. When the check fails, Down cancels and shows note 946. isDownSuccess then makes
 * Move and Up return without reaching the SkillHandler. After a successful press, Move re-aims
 * with FIndForMouse, skips unchanged angles, removes the offset share from the ratio and throttles
 * Move calls to one per 0.05 seconds. Up sends the drag or press angle and resets, using
 * GameInput's false-flagged slot throughout.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 按下旋转，松手取消
    /// </summary>
    public class PCSkillNormalDownAtkComp : InputSkillComp
    {
        private short tempDragBeforAngle;
        private short tempDragAfterAngle;
        private byte tempCircleRatio;
        private Vector3 targetPos = Vector3.zero;
        private VLockTargetLogic mLockTargetLogic;
        private bool mHaveTarget;
        private bool isDraging = false;
        private VTargetResult findRet;
        /// <summary>
        /// Records whether the last press passed CheckCanUse; Move and Up return early while it is
        /// false.
        /// </summary>
        private bool isDownSuccess = false;

        private float mLastDragTime = 0;
        private short mLastDragAngle = -1;

        public override void Down(int skillId, SkillBtnLogic curBtnLogic)
        {
            isDraging = false;
            // Cleared before the skill lookup, so a press with no skill info also blocks the
            // following Move and Up.
            isDownSuccess = false;
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;

            isDownSuccess = curBtnLogic.CheckCanUse();
            if (isDownSuccess)
            {
                TBL.X_Skill.Data.Values record = curBtnLogic.Record;

                float curRatio = GameInput.GetTouchBtnRatio(false);
                // Resets the button's low-power message tag at the start of each accepted press.
                curBtnLogic.ResetSendLowPowerMsgTag();

                findRet = new VTargetResult();
                if (Player != null)
                {
                    findRet = mLockTargetLogic.FIndForMouse(Player, vSkill.FireRadius, record, ref curRatio, true);
                }

                var angle = findRet.angle;
                tempDragBeforAngle = angle;
                var dir = findRet.direction;


                GameInput.SetTouchBtnRatio(false, curRatio);
                GameInput.SetTargetDir(false, dir);

                targetPos = findRet.targetPos;
                ShowSign(vSkill.SkillID, findRet.targetPos, dir, curRatio);

                // Whole-percent ratio; for example, 0.6 becomes 60.
                tempCircleRatio = (byte)(curRatio * 100);
                mInputCollection.SkillHandler.Down(vSkill.SkillIndex, tempDragBeforAngle, tempCircleRatio);

            }
            else
            {
                // A failed press sends Cancel, which also runs ResetParam, and then shows note
                // 946.
                Cancel(vSkill.SkillIndex);
                PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 946);
            }
        }

        public override void Move(int skillId, SkillBtnLogic curBtnLogic)
        {
            // Set before both early returns, so the drag flag is raised even when the move is
            // ignored.
            isDraging = true;
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;

            if (!isDownSuccess)
                return;

            float curRatio = GameInput.GetTouchBtnRatio(false);
            if (Player != null)
            {
                findRet = mLockTargetLogic.FIndForMouse(Player, vSkill.FireRadius, curBtnLogic.Record, ref curRatio, true);
                GameInput.SetTouchBtnRatio(false, curRatio);
                GameInput.SetTargetDir(false, findRet.direction);
            }

            var dir = GameInput.GetTargetDir(false);
            tempDragAfterAngle = (short)Tr.Angle(Fix.ToFix(dir.x), Fix.ToFix(dir.z));
            // Repeated angles are dropped, and a reset value of -1 lets the first real angle
            // through.
            if (mLastDragAngle == tempDragAfterAngle)
            {
                return;
            }
            mLastDragAngle = tempDragAfterAngle;
            ShowSign(skillId, targetPos, dir, curRatio);


            byte allRatio = (byte)(GameInput.GetTouchBtnRatio(false) * 100);
            if (vSkill.FireRadius > 0)
            {
                // With OffsetRadius / FireRadius evaluating to 0.2, tempRatio is 20. An allRatio
                // of 90 then sends 70, while any allRatio of 20 or less sends 0.
                byte tempRatio = (byte)(vSkill.FireRadius > 0 ? vSkill.OffsetRadius / vSkill.FireRadius * 100 : 0);
                tempCircleRatio = (byte)(allRatio > tempRatio ? allRatio - tempRatio : 0);
            }
            else
            {
                tempCircleRatio = (byte)(curRatio * 100);
            }

            // Throttles Move to one call per 0.05 seconds; the newest angle still reaches the
            // handler through Up.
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

            if (!isDownSuccess)
                return;

            byte forceUpdate = (byte)(isDraging ? 1 : 0);
            // After a drag the last computed angle is used; otherwise the angle found at press is
            // used.
            var angle = isDraging ? tempDragAfterAngle : tempDragBeforAngle;
            float curRatio = GameInput.GetTouchBtnRatio(false);
            if (isDraging)
            {
                tempCircleRatio = (byte)(GameInput.GetTouchBtnRatio(false) * 100);
                if (vSkill.FireRadius > 0)
                {
                    byte tempRatio = (byte)(vSkill.FireRadius > 0 ? vSkill.OffsetRadius / vSkill.FireRadius * 100 : 0);
                    tempCircleRatio = (byte)(tempCircleRatio > tempRatio ? tempCircleRatio - tempRatio : 0);
                }
            }

            // Up is sent without rechecking usability, because that check already passed at press.
            mInputCollection.SkillHandler.Up(vSkill.SkillIndex, angle, tempCircleRatio, forceUpdate);
            ResetParam();
        }

        public override void Cancel(byte idx)
        {
            mInputCollection.SkillHandler.Cancel(idx);
            ResetParam();
        }

        public override void OnEnd()
        {
            mPlayer = null;
            mLockTargetLogic = mLockTargetLogic.TryDispose();
        }

        public override void OnStart()
        {
            mLockTargetLogic = new VLockTargetLogic();
            mLastDragAngle = -1;
        }

        public override bool OnUpdate()
        {
            return true;
        }

        public override void ResetByView()
        {
            ResetParam();
        }

        public override void ResetParam()
        {
            isDraging = false;
            tempDragAfterAngle = 0;
            mHaveTarget = false;
            tempDragBeforAngle = 0;
            mLastDragAngle = -1;
            tempCircleRatio = 0;
            GameInput.SetTargetDir(false, Vector3.zero);
            GameInput.SetTouchBtnRatio(false, 0);
            mLastDragAngle = -1;
        }

        /// <summary>
        /// The mark is drawn with the press angle and only while hidden, so later calls leave it
        /// unchanged.
        /// </summary>
        private void ShowSign(int skillID, Vector3 pos, Vector3 dir, float circleRatio)
        {
            if (NewTargetSign.Current != null && !NewTargetSign.Current.IsShow)
            {
                NewTargetSign.Current.ShowMark(skillID, InputHelper.GetSkillRecordById(skillID), pos, dir, tempDragBeforAngle, circleRatio, true);
            }
        }
    }
}
