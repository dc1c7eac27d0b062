/*
 * Handles PC skill casting in which the mouse steers the skill while its key is held. Down aims at
 * the mouse through VLockTargetLogic.FIndForMouse, keeps the aim and ratio in GameInput's
 * free-look channel, and sends Down with ratio 0 when the skill is usable or has using_can_stop 1;
 * otherwise it shows a cooldown note. Move re-aims at most once per 0.05 seconds of accumulated
 * frame time and sends only changed angles, and Up sends the last angle and ratio and then resets.
 * Cancel only resets local state and sends nothing to the handler.
 */
using UnityEngine;
using UnityEngine.Networking;
using TBL;

namespace DRALEBEX
{
    /// <summary>
    /// PC 拖动技能点触发转向
    /// </summary>
    public class PCSkillDragComp : InputSkillComp
    {
        private VLockTargetLogic mLockTargetLogic;
        /// <summary>
        /// Last target search result; OnStart creates an empty one, so Down can still read it when
        /// no search ran.
        /// </summary>
        private VTargetResult findRet;

        private short mLastDragAngle = -1;
        private float mLastDragTime;
        //按下位置和技能Index
        private short tempDragBeforAngle;
        private short tempDragAfterAngle;
        private byte tempCircleRatio;

        private bool isDraging;

        public override void Cancel(byte idx)
        {
            ResetParam();
        }

        public override void Down(int skillId , SkillBtnLogic curBtnLogic)
        {
            isDraging = false;

            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);
            if (skillInfo == null)
            {
                return;
            }

            float ratio = GameInput.GetTouchBtnRatio(true);

            if (Player != null)
            {
                findRet = mLockTargetLogic.FIndForMouse(Player, skillInfo.FireRadius, curBtnLogic.Record, ref ratio, true);
            }
            // FIndForMouse may adjust ratio through ref, so the adjusted value is written back
            // into the free-look channel.
            GameInput.SetTouchBtnRatio(true, ratio);

            GameInput.SetTargetDir(true, findRet.direction);
            // Seeds the drag baseline so a Move at the press angle sends nothing.
            mLastDragAngle = findRet.angle;

            if (curBtnLogic.CheckCanUse())
            {
                mInputCollection.SkillHandler.Down(skillInfo.SkillIndex, findRet.angle, 0);
            }
            else if (curBtnLogic.Record.using_can_stop == 1)
            {
                //! 特殊处理服务发出UserNeedSendForceSkillAttack命令
                mInputCollection.SkillHandler.Down(skillInfo.SkillIndex, findRet.angle, 0);
            }
            else
            {
                //! 技能CDing
                PanelEvents.notifier.DispatchCmdInt(PanelEvents.SHOW_NOTE_IN_BATTLE,TextForMesType.MES_CD_TIME);
            }
        }

        public override void Move(int skillId , SkillBtnLogic curBtnLogic)
        {
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);
            if (skillInfo == null)
            {
                return;
            }

            // Only frames in which Move runs add time; subtracting 0.05 keeps the leftover toward
            // the next message.
            mLastDragTime += Time.deltaTime;
            if (mLastDragTime < 0.05f)
            {
                return;
            }
            mLastDragTime -= 0.05f;

            float ratio = GameInput.GetTouchBtnRatio(true);
            if (Player != null)
            {
                // A fire radius of zero or less is replaced by 0.1 for the search.
                float fireRadius = skillInfo.FireRadius <= 0 ? 0.1f : skillInfo.FireRadius;
                findRet = mLockTargetLogic.FIndForMouse(Player, fireRadius, curBtnLogic.Record, ref ratio, true);
                GameInput.SetTouchBtnRatio(true, ratio);
                GameInput.SetTargetDir(true, findRet.direction);
            }

            Vector3 moveDir = GameInput.GetTargetDir(true);
            tempDragAfterAngle = (short) Tr.Angle(Fix.ToFix(moveDir.x), Fix.ToFix(moveDir.z));
            if (mLastDragAngle == tempDragAfterAngle)
            {
                return;
            }

            // Ratio is scaled without any offset removal: 0.4 sends 40.
            tempCircleRatio = (byte) (ratio * 100);
            mLastDragAngle = tempDragAfterAngle;

            mInputCollection.SkillHandler.Move(skillInfo.SkillIndex, tempDragAfterAngle, tempCircleRatio);
        }

        public override void Up(int skillId , SkillBtnLogic curBtnLogic)
        {
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(skillId);
            if (skillInfo == null)
            {
                return;
            }

            byte isDraged = (byte) (isDraging ? 1 : 0);
            // mLastDragAngle is the press angle unless Move sent a changed angle later.
            mInputCollection.SkillHandler.Up(skillInfo.SkillIndex, mLastDragAngle, tempCircleRatio, isDraged);

            ResetParam();
        }

        #region 生命周期 搭配输入组件调用

        public override void OnStart()
        {
            mLockTargetLogic = new VLockTargetLogic();
            findRet = new VTargetResult();
        }

        public override bool OnUpdate()
        {
            return true;
        }

        public override void OnEnd()
        {
            mLockTargetLogic = mLockTargetLogic.TryDispose();
        }


        public override void ResetByView()
        {
            ResetParam();
        }

        /// <summary>
        /// Clears press and drag state and zeroes GameInput's free-look direction and ratio.
        /// </summary>
        public override void ResetParam()
        {
            isDraging = false;
            tempDragAfterAngle = 0;
            tempDragBeforAngle = 0;
            mLastDragAngle = -1;
            tempCircleRatio = 0;
            GameInput.SetTargetDir(true, Vector3.zero);
            GameInput.SetTouchBtnRatio(true, 0);
        }
        #endregion
    }
}
