/*
 * Drives a hero's active skill button on mobile, turning press, drag and release into SkillHandler
 * Down, Move, Up or Cancel calls. A skill with skill_style 1 uses the non-free-look joystick
 * channel and a lock-angle cooldown, LockAndleCD. When the cooldown's Check passes, a press first
 * resets the aim to the hero's move angle; when it fails, the press keeps the direction already
 * stored in GameInput. Down searches for a target, applies reversal and the offset ring and may
 * show an aim mark. Up weighs CheckCanUse, the target, the drag and table flags to fire, stop or
 * cancel, then always ends with ResetParam.
 */
using UnityEngine;
using UnityEngine.Networking;
using TBL;

namespace DRALEBEX
{
    /// <summary>
    /// 移动端主动技能操作方式===HERO专用
    /// </summary>
    public class MobileSkillComp : InputSkillComp
    {
        private CD mLockAngleCD;

        /// <summary>
        /// Created lazily with CDTool.Current.Create(0, false); it stays null while no CDTool
        /// exists, which is why every caller checks it for null.
        /// </summary>
        private CD LockAndleCD
        {
            get
            {
                if (mLockAngleCD == null)
                {
                    if (CDTool.Current != null)
                    {
                        mLockAngleCD = CDTool.Current.Create(0, false);
                    }
                }
                return mLockAngleCD;
            }
        }
        private VLockTargetLogic mLockTargetLogic;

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
            mLockAngleCD = mLockAngleCD.TryDispose();
            mLockTargetLogic = mLockTargetLogic.TryDispose();
        }

        private short mLastDragAngle = -1;
        private float mLastDragTime;
        //按下位置和技能Index
        private short tempDragBeforAngle;
        private short tempDragAfterAngle;
        private byte tempCircleRatio;

        private bool isDraging;
        /// <summary>
        /// True when Down's search returned a target id other than -1; Up uses it to decide whether
        /// a skill that needs a target may fire.
        /// </summary>
        private bool mHaveTarget;

        public override void Down(int skillId , SkillBtnLogic curBtnLogic)
        {
            //预备信息
            bool imFreeLook = curBtnLogic.Record.skill_style != 1;
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);

            #region 抗抖动Code

            // skill_style 1 only: when the cooldown's Check passes, the aim is reset to the hero's
            // current move angle with ratio 0 and the old target message is cleared.
            if (!imFreeLook)
            {
                //主动技能且不是自由视角
                if (LockAndleCD != null && LockAndleCD.Check())
                {
                    float tempCount = Player.Model.AngleInfo.MoveAngle;
                    // Turns world forward by the move angle about Y; for example 90 degrees gives
                    // the +X direction.
                    Vector3 forward = Quaternion.Euler(0, tempCount, 0) * Vector3.forward;
                    GameInput.SetTargetDir(false, forward);
                    GameInput.SetTouchBtnRatio(false, 0);
                    NewTargetSign.Current.ResetTargetMsg();
                }
            }

            #endregion

            TBL.X_Skill.Data.Values skillRecord = curBtnLogic.Record;

            //按下时候方向
            float ratio = GameInput.GetTouchBtnRatio(imFreeLook);
            curBtnLogic.ResetSendLowPowerMsgTag();

            //查找目标
            VTargetResult findRet = new VTargetResult();
            if (Player != null)
            {
                // FindForUI supplies angle, direction, target position and id, and may adjust
                // ratio through the ref argument.
                findRet = mLockTargetLogic.FindForUI(Player, skillInfo.FireRadius, skillRecord, ref ratio, false);
            }

            //有目标不一定有转向
            short moveAngle = findRet.angle;
            mHaveTarget = (findRet.targetID == -1) ? false : true;

            Vector3 reckedVector;

            #region 检查是否有转向时间

            //主动技能且不是自由视角
            if (!imFreeLook && LockAndleCD != null && !LockAndleCD.Check())
            {
                // Cooldown failing Check: the press keeps aiming along the direction already
                // stored in GameInput rather than the search result.
                Vector3 dir = GameInput.GetTargetDir(false);
                tempDragBeforAngle = (short) Tr.Angle(Fix.ToFix(dir.x), Fix.ToFix(dir.z));
                reckedVector = dir;
            }
            else
            {
                tempDragBeforAngle = moveAngle;

                reckedVector = findRet.direction;                   
                // no_target_fire 2 writes the found direction into GameInput at full ratio, so the
                // stored aim follows the search result.
                if (skillRecord.no_target_fire == 2)
                {
                    GameInput.SetTargetDir(imFreeLook, reckedVector);
                    ratio = (float) LFixed.one;
                    GameInput.SetTouchBtnRatio(imFreeLook, ratio);
                }
            }

            #endregion

            if (skillRecord.is_down_reserve == 1)
            {
                // is_down_reserve 1 flips the aim: angle 30 becomes 210 and the direction vector
                // is negated and stored.
                tempDragBeforAngle = (short) (180 + tempDragBeforAngle);
                reckedVector = -reckedVector;
                GameInput.SetTargetDir(imFreeLook, reckedVector);
            }

            #region 显示指示

            //服务器这边需要区分手指拖动技能生效的圆圈范围
            float equalOffset = 0;
            if (skillInfo.OffsetRadius > 0)
            {
                // Offset share of the fire radius; ratio is raised to at least this share, for
                // example 0.1 becomes 0.25 when the share is 0.25.
                equalOffset = skillInfo.FireRadius > 0 ? (skillInfo.OffsetRadius / skillInfo.FireRadius) : 0;
                if (ratio < equalOffset)
                {
                    ratio = equalOffset;
                }
            }

            if (NewTargetSign.Current != null && skillInfo.UseMark)
            {
                // The aim mark is skipped when the table hides it inside the dead zone or
                // FireStateUI is set.
                if (skillRecord.hide_indicator_when_inside_deadzone == 1 || skillInfo.FireStateUI == true)
                {
                    //技能配置隐藏了
                }
                else
                {
                    NewTargetSign.Current.ShowMark(skillInfo.SkillID, InputHelper.GetSkillRecordById(skillInfo.SkillID),
                        findRet.targetPos, reckedVector, tempDragBeforAngle, ratio, true);
                }
            }
            #endregion

            //有目标的时候需要计算 按钮移动比率-便宜比率(手指必须移动出去的比率)
            if (findRet.targetID >= 0) tempCircleRatio = (byte) ((ratio - equalOffset) * 100);
            else tempCircleRatio = (byte)(ratio * 100);


            #region 强制修正-播放技能按下动作
            // While the cooldown fails Check, the offset subtraction is undone and the full ratio
            // is sent; with share 0.25 a ratio of 0.75 sends 75 rather than 50.
            if (!imFreeLook)
            {
                if (LockAndleCD != null && !LockAndleCD.Check())
                {
                    tempCircleRatio = (byte) (ratio * 100);
                }
            }
            #endregion

            // Seeds the drag baseline so a Move at the press angle sends nothing.
            mLastDragAngle = tempDragBeforAngle;
            mInputCollection.SkillHandler.Down(skillInfo.SkillIndex, tempDragBeforAngle, tempCircleRatio);
        }


        public override void Up(int skillId , SkillBtnLogic curBtnLogic)
        {
            TBL.X_Skill.Data.Values skillRecord = curBtnLogic.Record;
            // The release angle is the last drag angle if Move ran, otherwise the press angle.
            short moveAngle = isDraging ? tempDragAfterAngle : tempDragBeforAngle;
            bool imFreeLook = curBtnLogic.Record.skill_style != 1;
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);

            byte isDraged = (byte) (isDraging ? 1 : 0);

            if (isDraging)
            {
                // After a drag the ratio is read again and cut by the offset percent, floored at
                // zero: 70 with share 25 gives 45.
                tempCircleRatio = (byte) (GameInput.GetTouchBtnRatio(imFreeLook) * 100);
                if (skillInfo.FireRadius > 0)
                {
                    byte test = (byte) (skillInfo.FireRadius > 0 ? ((skillInfo.OffsetRadius / skillInfo.FireRadius) * 100) : 0);
                    tempCircleRatio = (byte)((tempCircleRatio > test) ? (tempCircleRatio - test) : 0);
                }
            }

            #region 技能按键放开判定假如不能放出信息
            // A usable skill may fire; an unusable one either still sends Up or is cancelled, and
            // a note is shown in both cases.
            if (curBtnLogic.CheckCanUse())
            {
                if (skillRecord.skill_style == 1)
                {
                    // For skill_style 1 the cooldown restarts when the table sets lock_angle_time
                    // or AssistAimType is 0; a lock_angle_time of zero or less means 5 seconds.
                    if (skillRecord.lock_angle_time > 0 || Player.Model.UiInfo.AssistAimType == 0) //! 自动模式
                    {
                        float lockAngleTime = skillRecord.lock_angle_time > 0 ? skillRecord.lock_angle_time : 5f;

                        if (LockAndleCD != null)
                        {
                            // Setting the length and then calling Reset restarts the cooldown with
                            // the new time.
                            LockAndleCD.SetCDTime((float) (Fix.ToFix(lockAngleTime)));
                            LockAndleCD.Reset();
                        }
                    }
                }

                // Fires when the skill may fire without a target, a target was found on press, or
                // the finger dragged; otherwise it cancels and, for an enabled skill, shows a
                // no-target note.
                if (skillRecord.no_target_fire != 0 || mHaveTarget || isDraging)
                {
                    mInputCollection.SkillHandler.Up(skillInfo.SkillIndex, moveAngle, tempCircleRatio, isDraged);
                }
                else
                {
                    Cancel(skillInfo.SkillIndex);

                    if (skillInfo.SkillEnabled) //!不是禁用的提示
                    {
                        PanelEvents.notifier.DispatchCmdInt(PanelEvents.SHOW_NOTE_IN_BATTLE, TextForMesType.MES_NO_TARGET);
                    }
                }
            }
            else
            {
                // using_can_stop 1 still sends Up although CheckCanUse failed; otherwise the press
                // is cancelled.
                if (curBtnLogic.Record.using_can_stop == 1)
                {
                    mInputCollection.SkillHandler.Up(skillInfo.SkillIndex, moveAngle, tempCircleRatio, isDraged);
                }
                else
                {
                    Cancel(skillInfo.SkillIndex);
                }

                // The note depends on free-look: free-look skills get the cooldown text,
                // skill_style 1 skills get the keep-holding text.
                if (imFreeLook)
                {
                    PanelEvents.notifier.DispatchCmdInt(PanelEvents.SHOW_NOTE_IN_BATTLE, TextForMesType.MES_CD_TIME);//转向技能cd中的提示
                }
                else
                {
                    PanelEvents.notifier.DispatchCmdInt(PanelEvents.SHOW_NOTE_IN_BATTLE, TextForMesType.MES_KEEP_HOLD);//释放技能需要保持按下状态
                }
            }
            #endregion

            ResetParam();
        }

        public override void Move(int skillId , SkillBtnLogic curBtnLogic)
        {
            isDraging = true;

            bool imFreeLook = curBtnLogic.Record.skill_style != 1;
            if (!imFreeLook && LockAndleCD != null)
            {
                // Dragging sets the lock-angle cooldown length to zero; a later Up may set it
                // again.
                LockAndleCD.SetCDTime((float) LFixed.zero);
            }

            Vector3 moveDir = GameInput.GetTargetDir(imFreeLook);
            tempDragAfterAngle = (short) Tr.Angle(Fix.ToFix(moveDir.x), Fix.ToFix(moveDir.z));

            if (mLastDragAngle == tempDragAfterAngle)
            {
                return;
            }
            // Recorded before the 0.05-second throttle, so a dropped direction is only sent after
            // the angle changes again.
            mLastDragAngle = tempDragAfterAngle;

            //发送拖动
            if (Time.time - mLastDragTime > 0.05f)
            {
                mLastDragTime = Time.time;
                VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);
                if (skillInfo != null)
                {
                    byte ratio = (byte) (GameInput.GetTouchBtnRatio(imFreeLook) * 100);
                    //服务器这边需要区分手指拖动技能生效的圆圈范围
                    if (skillInfo.FireRadius > 0)
                    {
                        // Offset share in percent, removed from the drag ratio and floored at
                        // zero, the same as in Up.
                        byte test = (byte) (skillInfo.FireRadius > 0 ? ((skillInfo.OffsetRadius / skillInfo.FireRadius) * 100) : 0);
                        ratio = (byte)((ratio > test) ? (ratio - test) : 0);
                    }

                    mInputCollection.SkillHandler.Move(skillInfo.SkillIndex, tempDragAfterAngle, ratio);
                }
            }
        }

        public override void Cancel(byte idx)
        {
            mInputCollection.SkillHandler.Cancel(idx);
            ResetParam();
        }

        /// <summary>
        /// Clears press and drag state and zeroes GameInput's free-look direction and ratio; the
        /// non-free-look values are left unchanged.
        /// </summary>
        public override void ResetParam()
        {
            isDraging = false;
            tempDragAfterAngle = 0;
            mHaveTarget = false;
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
