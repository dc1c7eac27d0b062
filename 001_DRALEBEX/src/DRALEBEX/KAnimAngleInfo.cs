/*
 * Tracks the angles a character can face (movement, firing and a mouse or joystick angle) and
 * derives the one to show through FaceAngle. FaceAngle uses the fire angle while firing, then a
 * mouse angle of zero or more, and otherwise the move angle. The firing state is not stored here;
 * it is read from the KFireStateStatus, which UI sources and timed actions switch on and off
 * through the SetFiring and StopFiring pairs. Starting fire passes the angle through Tr.FixAngle
 * and also copies it into a mouse angle that is in use. Stopping fire while moving hands the fire
 * angle back to the move angle.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KAnimAngleInfo : KProperty
    {
        int mFireAngle;
        /// <summary>
        /// A value of -1 marks the mouse angle as unset. FaceAngle and the fire setters treat any
        /// value above -1 as in use.
        /// </summary>
        int mMouseAngle = -1;

        public int FaceAngle
        {
            get { return Firing ? FireAngle : MouseAngle > -1 ? MouseAngle : MoveAngle; }
        }

        public int FireAngle
        {
            get { return mFireAngle; }
            private set { mFireAngle = value; }
        }

        public int MouseAngle
        {
            get { return mMouseAngle; }
            private set { mMouseAngle = value; }
        }

        public void InitFireAngle()
        {
            mFireAngle = MoveAngle;
            if (mMouseAngle > 0)
            {
                mMouseAngle = MoveAngle;
            }
        }

        public KFireStateStatus mStatus = new KFireStateStatus();

        public bool Firing
        {
            get { return mStatus.Firing; }
        }

        /// <summary>
        /// 移动的角度
        /// </summary>
        public int MoveAngle { get; private set; }

        /// <summary>
        /// 是否处于移动状态
        /// </summary>
        public bool Moving { get; private set; }
        
        /// <summary>
        /// 设置是否处于移动状态
        /// </summary>
        public void SetMoving(bool b)
        {
            Moving = b;
        }

        /// <summary>
        /// 设置移动角度
        /// </summary>
        /// <param name="angle"></param>
        public void SetMoveAngle(int angle)
        {
            if (MoveAngle != angle)
            {
                MoveAngle = angle;
            }
        }

        /// <summary>
        /// 设置开火角度
        /// </summary>
        /// <param name="angle"></param>
        public void SetFireAngle(int angle)
        {
            FireAngle = angle;

            if (Firing && MouseAngle > -1)
            {
                MouseAngle = angle;
            }
        }

        /// <summary>
        /// 设置摇杆角度
        /// </summary>
        /// <param name="angle"></param>
        public void SetMouseAngle(int angle)
        {
            MouseAngle = angle;
        }

        /// <summary>
        /// 设置开火状态并设置开火角度
        /// angle 严格修正
        /// </summary>
        /// <param name="angle"></param>
        public void SetFiringUI<T>(int angle, T ui) where T : class
        {
            FireAngle = Tr.FixAngle(angle);

            mStatus.SetFiringUITrue(ui);

            // When standing still, the move angle follows the new fire angle, so once firing stops
            // FaceAngle, which falls back to MoveAngle, still points the same way.
            if (!Moving)
            {
                MoveAngle = FireAngle;
            }

            if (Firing && MouseAngle > -1)
            {
                MouseAngle = FireAngle;
            }
        }

        public void StopFiringUI<T>(T ui) where T : class
        {
            mStatus.SetFiringUIFalse(ui);

            // The status is checked after this UI source is released, so the fire angle only
            // resets if firing is now off and the character is moving.
            if (!mStatus.Firing && Moving)
            {
                FireAngle = MoveAngle;
            }
        }

        /// <summary>
        /// Unlike SetFiringUI, this leaves MoveAngle unchanged even when the character is not
        /// moving. The time value is passed on to the status.
        /// </summary>
        public void SetFiringAction<T>(int angle, T action, LFixed time) where T : class
        {
            FireAngle = Tr.FixAngle(angle);

            mStatus.SetFiringActionTrue(action, time);

            if (Firing && MouseAngle > -1)
            {
                MouseAngle = FireAngle;
            }
        }

        public void StopFiringAction<T>(T action) where T : class
        {
            mStatus.SetFiringActionFalse(action);

            if (!mStatus.Firing && Moving)
            {
                FireAngle = MoveAngle;
            }
        }
    }
}
