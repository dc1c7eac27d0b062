/*
 * Handles a mobile skill button as press, drag and release, passing each stage to SkillHandler
 * with an angle and a 0–100 ring ratio. Down finds a target through VLockTargetLogic for the
 * starting angle and sends Down only when the button's CheckCanUse passes; otherwise it cancels
 * and shows a note. Move and Up do nothing unless that Down succeeded: Move sends throttled drag
 * updates, and Up sends the final angle and ratio and then resets. The ratio sent has the skill's
 * offset share removed, so finger travel inside the offset ring counts as zero.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 移动端普通按下攻击（需转强）
    /// </summary>
    public class MobileNormalDownAtkComp : InputSkillComp
    {
        private VLockTargetLogic mLockTargetLogic;
        /// <summary>
        /// Last angle sent by Down or Move; ResetParam puts it back to -1.
        /// </summary>
        private short mLastDragAngle = -1;
        /// <summary>
        /// Time.time of the last drag message; drags go out at most once per 0.05 seconds.
        /// </summary>
        private float mLastDragTime;
        //按下位置和技能Index
        private short tempDragBeforAngle;
        private short tempDragAfterAngle;
        private byte tempCircleRatio;

        private bool isDraging;
        /// <summary>
        /// Set by Down from CheckCanUse; Move and Up return at once while it is false, so a refused
        /// press sends nothing more.
        /// </summary>
        private bool isDownSuccess;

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
            // Dropping the cached player makes the Player getter fetch it from VMCache again on
            // next use.
            mPlayer = null;
            mLockTargetLogic = mLockTargetLogic.TryDispose();
        }

        public override void Cancel(byte idx)
        {
            // The handler is told first, then local drag state and GameInput's non-free-look aim
            // are cleared.
            mInputCollection.SkillHandler.Cancel(idx);
            ResetParam();
        }

        public override void Down(int skillId, SkillBtnLogic curBtnLogic)
        {
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);
            if (skillInfo == null)
            {
                return;
            }

            isDownSuccess = curBtnLogic.CheckCanUse();

            //按下的时候 开始自动转向 缓冲
            if (isDownSuccess)
            {
                TBL.X_Skill.Data.Values skillRecord = curBtnLogic.Record;

                // Reads the non-free-look button ratio; FindForUI may change it through the ref
                // argument.
                float ratio = GameInput.GetTouchBtnRatio(false);
                curBtnLogic.ResetSendLowPowerMsgTag();

                //查找目标
                VTargetResult findRet = new VTargetResult();
                    if (Player != null)
                {
                    findRet = mLockTargetLogic.FindForUI(Player, skillInfo.FireRadius, skillRecord, ref ratio, false); //! 移动端锁定默认改成在HeroAI逻辑里面做
                }

                short moveAngle = findRet.angle;
                tempDragBeforAngle = moveAngle;

       
                //服务器这边需要区分手指拖动技能生效的圆圈范围
                float equalOffset = 0;
                if (skillInfo.OffsetRadius > 0)
                {
                    // Share of the fire radius taken by the offset ring; ratio is lifted to at
                    // least this share, so with share 0.25 a ratio of 0.1 becomes 0.25.
                    equalOffset = skillInfo.FireRadius > 0 ? (skillInfo.OffsetRadius / skillInfo.FireRadius) : 0;
                    if (ratio < equalOffset)
                    {
                        ratio = equalOffset;
                    }
                }


                //有目标的时候需要计算 按钮移动比率-便宜比率(手指必须移动出去的比率)

                if (findRet.targetID >= 0) ratio = ratio - equalOffset;
                // With a target the offset share is subtracted before scaling to a byte: ratio
                // 0.75 and share 0.25 send 50, while with no target 0.75 sends 75.
                tempCircleRatio = (byte) (ratio * 100);
                // Seeds the drag baseline so a Move that points the same way as the press sends
                // nothing.
                mLastDragAngle = tempDragBeforAngle;
                mInputCollection.SkillHandler.Down(skillInfo.SkillIndex, tempDragBeforAngle, tempCircleRatio);
            }
            else
            {
                // A press that CheckCanUse refuses is cancelled through the handler and replaced
                // by a keep-holding note.
                Cancel(skillInfo.SkillIndex);
                PanelEvents.notifier.DispatchCmdInt(PanelEvents.SHOW_NOTE_IN_BATTLE, TextForMesType.MES_KEEP_HOLD); //! 技能加点保持
            }
        }

        public override void Move(int skillId, SkillBtnLogic curBtnLogic)
        {
            if (!isDownSuccess)
            {
                return;
            }

            // Marks the press as dragged so Up uses the drag angle and a freshly read ratio
            // instead of the press values.
            isDraging = true;

            Vector3 moveDir = GameInput.GetTargetDir(false);
            // Angle of the current non-free-look aim direction; if it matches the last one,
            // nothing is sent and the timer is not touched.
            tempDragAfterAngle = (short) Tr.Angle(Fix.ToFix(moveDir.x), Fix.ToFix(moveDir.z));

            if (mLastDragAngle == tempDragAfterAngle)
            {
                return;
            }

            // Recorded before the throttle check, so a direction dropped by the throttle is only
            // sent once the angle changes again.
            mLastDragAngle = tempDragAfterAngle;

            //发送拖动
            if (Time.time - mLastDragTime > 0.05f)
            {
                mLastDragTime = Time.time;

                VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);
                if (skillInfo != null)
                {
                    byte ratio = (byte) (GameInput.GetTouchBtnRatio(false) * 100);

                    //服务器这边需要区分手指拖动技能生效的圆圈范围
                    if (skillInfo.FireRadius > 0)
                    {
                        // Offset share in percent, removed from the ratio and floored at zero:
                        // ratio 70 with share 25 sends 45, ratio 20 sends 0.
                        byte test = (byte) (skillInfo.FireRadius > 0 ? ((skillInfo.OffsetRadius / skillInfo.FireRadius) * 100) : 0);
                        ratio = (byte)((ratio > test) ? (ratio - test) : 0);
                    }

                    //ratio 是圆圈范围内的比例
                    mInputCollection.SkillHandler.Move(skillInfo.SkillIndex, tempDragAfterAngle, ratio);
                }
            }
        }

        public override void Up(int skillId, SkillBtnLogic curBtnLogic)
        {
            if (!isDownSuccess)
            {
                return;
            }

            //没有移动过那么方向就是之前的方向
            short moveAngle = isDraging ? tempDragAfterAngle : tempDragBeforAngle;
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);
            // 1 when Move ran since the press, which tells the handler the release followed a
            // drag.
            byte isDraged = (byte) (isDraging ? 1 : 0);

            //! 松手半径圆圈比例
            if (isDraging)
            {
                // After a drag the ratio is read again and reduced by the offset percent as in
                // Move; without a drag the value worked out by Down is sent.
                tempCircleRatio = (byte) (GameInput.GetTouchBtnRatio(false) * 100);
                //服务器这边需要区分手指拖动技能生效的圆圈范围
                if (skillInfo.FireRadius > 0 )
                {
                    byte test = (byte) (skillInfo.FireRadius > 0 ? ((skillInfo.OffsetRadius / skillInfo.FireRadius) * 100) : 0);
                    tempCircleRatio = (byte)((tempCircleRatio > test) ? (tempCircleRatio - test) : 0);
                }
            }

            mInputCollection.SkillHandler.Up(skillInfo.SkillIndex, moveAngle, tempCircleRatio, isDraged);
            // Clears isDownSuccess among the rest, so later Move or Up calls are ignored until
            // another successful Down.
            ResetParam();
        }

        public override void ResetByView()
        {
            // A release coming from the view only clears state; the handler is not called.
            ResetParam();
        }

        /// <summary>
        /// Returns every press and drag field to its idle value and zeroes GameInput's
        /// non-free-look direction and ratio.
        /// </summary>
        public override void ResetParam()
        {
            tempDragBeforAngle = -1;
            tempDragAfterAngle = -1;
            tempCircleRatio = 0;
            mLastDragAngle = -1;

            isDraging = false;
            isDownSuccess = false;

            GameInput.SetTargetDir(false, Vector3.zero);
            GameInput.SetTouchBtnRatio(false, 0);
        }
    }
}
