/*
 * Drives a mouse-aimed skill through a press, drag and release cycle. Down locks a target with
 * FIndForMouse, stores the press angle and target position, shows the target mark and sends Down.
 * Move re-aims from the mouse, skips repeated angles, and sends throttled Move calls whose ratio
 * has the skill's offset share removed. Up sends the drag angle if the pointer moved, otherwise
 * the press angle. If the button can no longer be used, Up cancels and shows note 946 instead. All
 * aim data goes through GameInput's false-flagged slot, and ResetParam clears it after every
 * release or cancel.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class PCSkillNormalAtkComp : InputSkillComp
    {
        private short tempDragBeforAngle;
        private short tempDragAfterAngle;
        private byte tempCircleRatio;
        /// <summary>
        /// Captured on Down and reused by every ShowSign call in Move, so the mark stays anchored
        /// at the press-time target.
        /// </summary>
        private Vector3 targetPos = Vector3.zero;
        private VLockTargetLogic mLockTargetLogic;
        private bool mHaveTarget;
        private bool isDraging = false;
        private VTargetResult findRet;

        private float mLastDragTime = 0;
        private short mLastDragAngle = -1;

        public override void Cancel(byte idx)
        {
            // Sends the cancel to the handler before clearing local state, so the handler sees the
            // skill index before any fields are reset.
            mInputCollection.SkillHandler.Cancel(idx);
            ResetParam();
        }

        public override void Down(int skillId, SkillBtnLogic curBtnLogic)
        {
            isDraging = false;
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;
            TBL.X_Skill.Data.Values record = curBtnLogic.Record;

            float curRatio = GameInput.GetTouchBtnRatio(false);
            // Resets the button's low-power message tag at the start of each press.
            curBtnLogic.ResetSendLowPowerMsgTag();

            findRet = new VTargetResult();
            if (Player != null)
            {
                // FIndForMouse may rewrite curRatio through the ref argument; that value is the
                // one published to GameInput and used for the sign and the byte ratio.
                findRet = mLockTargetLogic.FIndForMouse(Player, vSkill.FireRadius, record, ref curRatio, true);
            }

            var angle = findRet.angle;
            // Press angle, used by Up when there was no drag and also passed to ShowMark as the
            // mark's angle.
            tempDragBeforAngle = angle;
            var dir = findRet.direction;


            GameInput.SetTouchBtnRatio(false, curRatio);
            GameInput.SetTargetDir(false, dir);

            bool canNextStep = true;
            if (CheckCancel(record.base_circle_ratio, curRatio, vSkill.SelectTypeIdx))
            {
                canNextStep = false;
            }

            targetPos = findRet.targetPos;
            if (canNextStep)
            {
                ShowSign(vSkill.SkillID, findRet.targetPos, dir, curRatio);

                // Ratio is sent as a whole percent; for example, 0.75 becomes 75. The byte cast
                // truncates, so 0.999 becomes 99.
                tempCircleRatio = (byte)(curRatio * 100);
                mInputCollection.SkillHandler.Down(vSkill.SkillIndex, tempDragBeforAngle, tempCircleRatio);
            }
        }

        public override void Move(int skillId, SkillBtnLogic curBtnLogic)
        {
            // Set before the null check, so even a Move that returns early makes Up treat the
            // gesture as a drag.
            isDraging = true;
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId); // 得到引导技能的信息
            if (null == vSkill)
                return;

            float curRatio = GameInput.GetTouchBtnRatio(false);
            if (Player != null)
            {
                findRet = mLockTargetLogic.FIndForMouse(Player, vSkill.FireRadius, curBtnLogic.Record, ref curRatio, true);
                GameInput.SetTouchBtnRatio(false, curRatio);
                GameInput.SetTargetDir(false, findRet.direction);
            }

            bool canNextStep = true;
            if (CheckCancel(curBtnLogic.Record.base_circle_ratio, curRatio, vSkill.SelectTypeIdx))
            {
                //NOTE:如果技能有偏移量，需要考虑偏移量存在才显示或者隐藏目标标志
                //不显示的情况刚开始就被取消技能的施放
                if (NewTargetSign.Current != null && NewTargetSign.Current.IsShow)
                {
                    NewTargetSign.Current.HideMark();
                }

                canNextStep = false;
            }

            if (canNextStep)
            {
                // Direction is read back from GameInput rather than taken from findRet, so the
                // drag angle comes from the direction just stored there.
                var dir = GameInput.GetTargetDir(false);
                tempDragAfterAngle = (short)Tr.Angle(Fix.ToFix(dir.x), Fix.ToFix(dir.z));
                // An unchanged angle ends the step here, so no sign update or Move is sent for
                // pointer motion that keeps the same short angle.
                if (mLastDragAngle == tempDragAfterAngle)
                {
                    return;
                }
                // -1 after a reset keeps the first drag from being skipped, unless the computed
                // angle is itself -1.
                mLastDragAngle = tempDragAfterAngle;
                ShowSign(skillId, targetPos, dir, curRatio);


                byte allRatio = (byte)(GameInput.GetTouchBtnRatio(false) * 100);
                if (vSkill.FireRadius > 0)
                {
                    // Removes the offset's share of the fire radius, in percent. For example, if
                    // OffsetRadius / FireRadius evaluates to 0.25, tempRatio is 25 and an allRatio
                    // of 100 gives 75. The next line floors the result at 0.
                    byte tempRatio = (byte)(vSkill.FireRadius > 0 ? vSkill.OffsetRadius / vSkill.FireRadius * 100 : 0);
                    tempCircleRatio = (byte)(allRatio > tempRatio ? allRatio - tempRatio : 0);
                }
                else
                {
                    tempCircleRatio = (byte)(curRatio * 100);
                }

                // Sends at most one Move every 0.05 seconds. Angles that change inside that window
                // are still stored, and Up sends the latest one.
                if (Time.time - mLastDragTime > 0.05f)
                {
                    mLastDragTime = Time.time;
                    mInputCollection.SkillHandler.Move(vSkill.SkillIndex, tempDragAfterAngle, tempCircleRatio);
                }

            }
        }

        public override void Up(int skillId, SkillBtnLogic curBtnLogic)
        {
            // 获取引导技能信息
            VSkillInfo vSkill = Player.Model.UiInfo.GetVSKillInfo(skillId);
            if (null == vSkill)
                return;

            if (curBtnLogic.CheckCanUse())
            {
                // Tells the handler whether the pointer moved between press and release: 1 after
                // any Move, otherwise 0.
                byte forceUpdate = (byte)(isDraging ? 1 : 0);
                var angle = isDraging ? tempDragAfterAngle : tempDragBeforAngle;
                float curRatio = GameInput.GetTouchBtnRatio(false);
                if (isDraging)
                {
                    // Recomputes the ratio at release with the same offset subtraction as Move, so
                    // the final value is not lost to throttling.
                    tempCircleRatio = (byte)(GameInput.GetTouchBtnRatio(false) * 100);
                    if (vSkill.FireRadius > 0)
                    {
                        byte tempRatio = (byte)(vSkill.FireRadius > 0 ? vSkill.OffsetRadius / vSkill.FireRadius * 100 : 0);
                        tempCircleRatio = (byte)(tempCircleRatio > tempRatio ? tempCircleRatio - tempRatio : 0);
                    }

                }
                if (CheckCancel(curBtnLogic.Record.base_circle_ratio, curRatio, vSkill.SelectTypeIdx))
                {
                    Cancel(vSkill.SkillIndex);
                }
                else
                {
                    mInputCollection.SkillHandler.Up(vSkill.SkillIndex, angle, tempCircleRatio, forceUpdate);
                }
            }
            else
            {
                // Cancel already calls ResetParam, and the call after this branch repeats it
                // harmlessly.
                Cancel(vSkill.SkillIndex);
                PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 946);
            }

            ResetParam();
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

        public override void OnEnd()
        {
            mPlayer = null;
            mLockTargetLogic = mLockTargetLogic.TryDispose();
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

        public override void ResetByView()
        {
            ResetParam();
        }

        /// <summary>
        /// 检测技能是否应该取消
        /// </summary>
        /// <param name="configRatio">配置施放时的半径</param>
        /// <param name="currRatio">当前拖动的半径</param>
        /// <param name="SelectTypeIdx">技能类型</param>
        /// <returns></returns>
        private bool CheckCancel(float configRatio, float currRatio, int SelectTypeIdx)
        {
            return false;
        }

        private void ShowSign(int skillID, Vector3 pos, Vector3 dir, float circleRatio)
        {
            // ShowMark runs only while the mark is hidden, so calls during a drag leave an already
            // shown mark untouched.
            if (NewTargetSign.Current != null && !NewTargetSign.Current.IsShow)
            {
                NewTargetSign.Current.ShowMark(skillID, InputHelper.GetSkillRecordById(skillID), pos, dir, tempDragBeforAngle, circleRatio, true);
            }
        }

        private void HideSign()
        {
            if (NewTargetSign.Current != null && NewTargetSign.Current.IsShow)
            {
                NewTargetSign.Current.HideMark();
            }
        }
    }
}
