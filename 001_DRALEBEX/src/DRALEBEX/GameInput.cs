/*
 * Holds the static input state that touch controls write and gameplay reads: the left stick's X
 * and Z, and a drag ratio and a target direction for each of the skill and attack buttons. Stick
 * reads snap tiny values to zero and flip sign when GameConfig.MirroredCamera is set, and LDown
 * and OutBaseCircle are built on those reads. Reset clears every value along with the player's
 * skill UI control. SkillCtrlCmdParam packs one skill-control command into byte and short fields.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace DRALEBEX
{
    public class GameInput {
        private const int STOP = -1;
        public static Action<SkillCmdParam> OnSkillTrigger;
        public static Action<SkillCtrlCmdParam> OnSkillCtrl;

        private static float mLtargetX = 0f;
        private static float mLtargetZ = 0f;

        private static float mSkillTouchBtnRatio = 0f;
        private static float mAttackTouchBtnRatio = 0f;

        private static Vector3 mSkillTargetDir = Vector3.zero;
        private static Vector3 mAttackTargetDir = Vector3.zero;

        public static float LTargetX {
            get {
                // Values under 0.00001 in magnitude are stored back as exactly 0 so that LDown can
                // test with ==; for example, a raw 0.000004 reads as 0, and with Z also 0 LDown is
                // false.
                if (Mathf.Abs(mLtargetX) < 0.00001f) {
                    mLtargetX = 0f;
                }

                // Only the returned value is negated; the stored field keeps the unmirrored sign,
                // and the setter takes unmirrored input.
                if (GameConfig.MirroredCamera == true) {
                    return -mLtargetX;
                }

                return mLtargetX;
            }
            set { mLtargetX = value; }
        }

        public static float LTargetZ {
            get {
                if (Mathf.Abs(mLtargetZ) < 0.00001f) {
                    mLtargetZ = 0f;
                }

                if (GameConfig.MirroredCamera == true) {
                    return -mLtargetZ;
                }

                return mLtargetZ;
            }
            set { mLtargetZ = value; }
        }

        public static bool LDown {
            get {
                if (LTargetX == 0f && LTargetZ == 0f) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        public static float GetTouchBtnRatio(bool isSkill) {
            if (isSkill) {
                return mSkillTouchBtnRatio;
            } else {
                return mAttackTouchBtnRatio;
            }
        }

        public static void SetTouchBtnRatio(bool isSkill, float value) {
            // A negative value zeroes the attack ratio whichever button is named and leaves the
            // skill ratio unchanged; for example, SetTouchBtnRatio(true, -1) sets the attack ratio
            // to 0.
            if (value < 0) {//388 。第二个普工按钮需要处于半透明状态，设置小于0才不会让圈子为空心。BUG 379
                mAttackTouchBtnRatio = 0;
            } else {
                if (isSkill) {
                    mSkillTouchBtnRatio = value;
                } else {
                    mAttackTouchBtnRatio = value;
                }
            }
        }

        public static Vector3 GetTargetDir(bool isSkill) {
            if (isSkill) {
                return mSkillTargetDir;
            }
            return mAttackTargetDir;
        }

        public static void SetTargetDir(bool isSkill, Vector3 value) {
            if (isSkill) {
                mSkillTargetDir = value;
            }
            else {
                mAttackTargetDir = value;
            }
        }

        /// <summary>
        /// 判断是否超出了技能按钮底盘
        /// </summary>
        /// <returns></returns>
        public static bool OutBaseCircle() {
            //如果没有严格检查在边框里面任何一个值，说明上一帧拖动值太大了
            if (Mathf.Abs(LTargetX) > 15 || Mathf.Abs(LTargetZ) > 15)
                return true;
            else
                return false;
        }

        #region 内置游戏操控数值

        public static void Reset()
        {
            mLtargetX = 0f;
            mLtargetZ = 0f;
            mSkillTouchBtnRatio = 0f;
            mAttackTouchBtnRatio = 0f;
            mSkillTargetDir = Vector3.zero;
            mAttackTargetDir = Vector3.zero;

            // Clearing reaches beyond the statics: if a player entity with a skill sender and UI
            // logic exists, its skill control is cleared too; otherwise only the fields above are
            // reset.
            ViewEntity player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if (player != null) {
                VSkillSenderCtrl senderCtrl = player.mVSkillSenderCtrl;
                if (senderCtrl != null && senderCtrl.UILogic != null) {
                    senderCtrl.UILogic.ClearSkillCtrl();
                }
            }
        }

        #endregion
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    public struct SkillCtrlCmdParam {
        public SkillCtrlCmdParam(byte state, short angle, byte skillIndex, byte ratio, byte dragState) {
            Angle = angle;
            SkillIndex = skillIndex;
            Ratio = ratio;
            CtrlState = state;
            DragState = dragState;
        }

        /// <summary>
        /// Short form for commands that carry no direction: Angle and Ratio are set to 0.
        /// </summary>
        public SkillCtrlCmdParam(byte state, byte skillIndex, byte dragState) {
            CtrlState = state;
            Angle = (short) 0;
            Ratio = (byte)0;
            SkillIndex = skillIndex;
            DragState = dragState;
        }

        public short Angle { get; set; }

        public byte SkillIndex { get; set; }

        public byte Ratio { get; set; }

        public byte CtrlState { get; set; }
        public byte DragState { get; set; }
    }
}
