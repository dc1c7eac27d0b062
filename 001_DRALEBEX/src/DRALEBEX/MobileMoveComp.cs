/*
 * Turns the mobile joystick into move and stop requests sent through the shared input collection's
 * MoveHandler. Each OnUpdate adds frame time to two timers: while the stick is held, a sample is
 * acted on at most once per 0.05 seconds, and every 0.5 seconds the last sent angle is forgotten
 * so an unchanged direction is sent again. StopMoveTimes counts stops already sent since the last
 * move and limits how many stops follow release to MaxStopMoveTimes.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 移动端摇杆移动
    /// </summary>
    public class MobileMoveComp : InputComp
    {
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
        /// <summary>
        /// Seconds since a held-stick sample was last acted on; reset to zero each time one is
        /// handled.
        /// </summary>
        private float mLeftTime;

        public override void OnStart()
        {
            // Starting at the cap means releasing the stick sends no stop until a move has been
            // made.
            StopMoveTimes = MaxStopMoveTimes;
        }

        public override bool OnUpdate()
        {
            // Without the view model nothing is read or sent and the timers are left unchanged.
            if (!InputHelper.IsVMNotNull())
            {
                return false;
            }

            bool res = false;
            mLeftTime += UnityEngine.Time.deltaTime;
            mMoveCheckTime += Time.deltaTime;
            // Clearing mLastAngle every 0.5 seconds lets a direction that has not changed be sent
            // again.
            if (mMoveCheckTime > 0.5f)
            {
                mLastAngle = -1;
                mMoveCheckTime = 0;
            }

            if (GameInput.LDown) //摇杆否按下
            {
                if(mLeftTime > 0.05f)
                {
                    mLeftTime = 0;
                    if (GameInput.OutBaseCircle()) //摇杆在基础圆圈外
                    {
                        // Zeroing the count arms IsSendStopMove for up to two stop messages after
                        // release.
                        StopMoveTimes = 0; //设置可EndMove次数
                
                        Vec3 v3 = new Vec3(Fix.ToFix(GameInput.LTargetX), LFixed.zero, Fix.ToFix(GameInput.LTargetZ));
                        v3.Normalize();
                        int angle = Tr.Angle(v3.x, v3.z);
                
                        short dirAngle = (short)angle;
                        // The same direction is not resent; this path returns false while every
                        // other path past the view-model check returns true.
                        if (mLastAngle == dirAngle)
                        {
                            return res;
                        }
                
                        mLastAngle = dirAngle;
                        mInputCollection.MoveHandler.Move(dirAngle);
                    }
                    else
                    {
                        // Inside the base circle a stop is sent on each handled sample and
                        // counted, so after two such samples release adds no further stops.
                        StopMoveTimes++;
                        mInputCollection.MoveHandler.Stop();
                        mLastAngle = -1;
                    }
                }
            }
            else //摇杆放开了
            {
                if (IsSendStopMove())
                {
                    mInputCollection.MoveHandler.Stop();
                    mLastAngle = -1;
                }
            }

            return true;
        }

        /// <summary>
        /// A stop is allowed while the count is below MaxStopMoveTimes; after a move the count is
        /// 0, so release gives stops on two updates (0 to 1, 1 to 2) and none after.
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

        public override void OnEnd()
        {

        }
    }
}
