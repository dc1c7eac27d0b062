/*
 * Adds a battle-start camera pan for the gem stone mode. After the base setup, the camera stops
 * following the player. A main-camera tween built with the player's current position then starts
 * after a three-second delay with cubic easing. Following resumes only when that tween completes.
 */
using DG.Tweening;
using UnityEngine;

namespace DRALEBEX
{
    public class VGemStoneGameEffect : VBaseGameEffect
    {
        protected override void ExecuteReallyInited()
        {
            base.ExecuteReallyInited();

            BattleStartCameraMovement();
        }

        private void BattleStartCameraMovement()
        {
            GameViewData vData = SimpleSingleton<VMCache>.Instance.ViewData;

            Transform playerTrans = vData.Player.mTransform;
            VCameraCtrl vCameraCtrl = vData.Player.mVCameraCtrl;

            vCameraCtrl.SetCameraFollowTheLens(false, CameraCtrl.CameraFollowType.BattleBegin);

            MainCameraTrans.DoMovePos(Vector3.zero, playerTrans.position, 2)
                .SetDelay(3)
                .SetEase(Ease.InOutCubic)
                .OnComplete
                (() =>
                {
                    vCameraCtrl.SetCameraFollowTheLens(true, CameraCtrl.CameraFollowType.BattleBegin);
                });
        }
    }
}
