/*
 * Turns the PC mouse position into hero rotation requests. Every 0.05 seconds of accumulated frame
 * time it asks VLockTargetLogic for the mouse angle, but only while InputHelper.CanUseSkill holds.
 * Rotate is sent through RotateHandler only when the angle differs from the last one sent.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// PC鼠标转向逻辑
    /// </summary>
    public class PCMouseRotateComp : InputComp
    {
        private short mLastDirAngle = -1;
        
        private float deltaTime;
        private VLockTargetLogic mLockTargetLogic;
        private VTargetResult findRet;

        protected ViewEntity mPlayer;
        protected ViewEntity Player
        {
            get
            {
                if (mPlayer == null)
                {
                    mPlayer = SimpleSingleton<VMCache>.Instance.GetPlayer();
                }
                return mPlayer;
            }
        }


        public override void OnStart()
        {
            mLockTargetLogic = new VLockTargetLogic();
        }

        public override bool OnUpdate()
        {
            if (Player == null)
                return false;
            deltaTime += Time.deltaTime;
            if (deltaTime > 0.05f)
            {
                // Subtracting 0.05 instead of zeroing keeps leftover time: a 0.08-second total
                // leaves 0.03 toward the next check.
                deltaTime -= 0.05f;
                if (InputHelper.CanUseSkill)
                {
                    findRet = mLockTargetLogic.GetMouseAngel(Player);
                }

                // When CanUseSkill is false, the previous findRet is compared again, so no new
                // rotation goes out.
                if (mLastDirAngle != findRet.angle)
                {
                    mLastDirAngle = findRet.angle;
                    mInputCollection.RotateHandler.Rotate(mLastDirAngle);
                }
            }

            return true;
        }

        public override void OnEnd()
        {
            mPlayer = null;
            mLockTargetLogic = mLockTargetLogic.TryDispose();
            // Forgetting the last angle makes the next start send the first angle it computes if
            // that angle is not -1.
            mLastDirAngle = -1;
        }
    }
}
