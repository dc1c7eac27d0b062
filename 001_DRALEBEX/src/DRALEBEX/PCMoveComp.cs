/*
 * Converts the W, A, S and D keys into move and stop requests for the PC player. The codes of the
 * pressed keys are summed, and the sum picks one of eight angles running clockwise from W at 0.
 * When that angle differs from the last one sent, it is written into GameInput's joystick target,
 * turned into a fixed-point angle and sent through MoveHandler. The last angle is forgotten every
 * 0.5 seconds so a held direction is sent again, and with no keys held, stops are sent on at most
 * two updates after the last move.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// PC端键盘移动
    /// </summary>
    public class PCMoveComp : InputComp
    {
        /// <summary>
        /// Codes are chosen so every one- or two-key sum is distinct: W+D is 11, D+S 9, S+A -11,
        /// W+A -9.
        /// </summary>
        const int W = 1;
        const int D = 10;
        const int S = -1;
        const int A = -10;
        const int RT = W + D; //右上
        const int RB = D + S; //右下 9
        const int LB = S + A; //左下
        const int LT = W + A; //左上 -9

        /// <summary>
        /// 摇杆角度
        /// </summary>
        private short mLastAngle;
        /// <summary>
        /// 允许EndMove的次数 
        /// </summary>
        private int StopMoveTimes = MaxStopMoveTimes;
        /// <summary>
        /// 允许停止的次数
        /// </summary>
        const int MaxStopMoveTimes = 2;

        private float mMoveCheckTime; //摇杆输入检查


        public override void OnStart()
        {
            // -1 matches no computed angle, so the first key press after start is always sent.
            mLastAngle = -1;
            StopMoveTimes = MaxStopMoveTimes;
        }

        public override void OnEnd()
        {

        }

        public override bool OnUpdate()
        {
            if (!InputHelper.IsVMNotNull())
            {
                return false;
            }

            mMoveCheckTime += Time.deltaTime;
            // Clearing mLastAngle every 0.5 seconds makes a held direction resend.
            if (mMoveCheckTime > 0.5f)
            {
                mLastAngle = -1;
                mMoveCheckTime = 0;
            }

            bool res = false;

            // Opposite keys cancel: W with S sums to 0 and counts as no input, and any three keys
            // reduce to one key, as W, S and D give 10, the same as D alone.
            int tempDir = 0;
            short tempAngle = 0;

            if (Input.GetKey(KeyCode.W))
            {
                res = true;

                tempDir += W;
            }
            if (Input.GetKey(KeyCode.S))
            {
                res = true;

                tempDir += S;
            }
            if (Input.GetKey(KeyCode.A))
            {
                res = true;

                tempDir += A;
            }
            if (Input.GetKey(KeyCode.D))
            {
                res = true;

                tempDir += D;
            }

            Vector3 v3 = Vector3.zero;
            if (tempDir != 0)
            {
                switch (tempDir)
                {
                    case W:
                        {
                            tempAngle = 0;
                            break;
                        }
                    case RT:
                        {
                            tempAngle = 45;
                            break;
                        }
                    case D:
                        {
                            tempAngle = 90;
                            break;
                        }
                    case RB:
                        {
                            tempAngle = 135;
                            break;
                        }
                    case S:
                        {
                            tempAngle = 180;
                            break;
                        }
                    case LB:
                        {
                            tempAngle = 225;
                            break;
                        }
                    case A:
                        {
                            tempAngle = 270;
                            break;
                        }
                    case LT:
                        {
                            tempAngle = 315;
                            break;
                        }
                }
                if (tempAngle != mLastAngle)
                {
                    // Rotating up (0,1,0) by 360 minus the angle about Z gives the stick vector;
                    // angle 90 rotates by 270 and gives (1,0), stored as LTargetX 1 and LTargetZ
                    // 0.
                    Quaternion qut = Quaternion.Euler(0, 0, 360 - tempAngle);
                    v3 = qut * new Vector3(0, 1, 0);
                    GameInput.LTargetX = v3.x;
                    GameInput.LTargetZ = v3.y;
                    Vec3 v31 = new Vec3(Fix.ToFix(GameInput.LTargetX), LFixed.zero, Fix.ToFix(GameInput.LTargetZ));
                    v31.Normalize();
                    int angle = Tr.Angle(v31.x, v31.z);
                    // tempAngle is replaced by the fixed-point angle, and that value is the one
                    // stored and sent.
                    tempAngle = (short)angle;
                    mLastAngle = tempAngle;
                    mInputCollection.MoveHandler.Move(tempAngle);
                    // Zeroing the count arms up to two stop messages for when the keys are
                    // released.
                    StopMoveTimes = 0;
                    PanelEvents.notifier.DispatchCmd(PanelEvents.MOVE_DIRECTION_KEY, null);
                }
            }
            else
            {
                if (IsSendStopMove())
                {
                    mInputCollection.MoveHandler.Stop();
                    mLastAngle = -1;
                }
            }
            // True whenever any of the four keys is held, even when they cancel out; false with no
            // keys held.
            return res;
        }

        /// <summary>
        /// A stop is allowed while the count is below MaxStopMoveTimes; after a move the count is
        /// 0, so stops go out on the next two key-free updates only.
        /// </summary>
        private bool IsSendStopMove()
        {
            if (StopMoveTimes >= MaxStopMoveTimes)
            {
                return false;
            }
            StopMoveTimes++;
            return true;
        }
    }
}
