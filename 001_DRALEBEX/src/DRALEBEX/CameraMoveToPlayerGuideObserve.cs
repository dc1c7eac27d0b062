/*
 * Pans the player's camera back to the player with a tween and shows a head tip while it moves.
 * Setup reads the move time and the tip stay time from constants. DoGuide starts the pan and the
 * tip. The guide ends when the tween completes, or at once when there is no player or camera.
 * EndGuide puts the camera back on the player and destroys the temporary object.
 */
using TBL;
using UnityEngine;
using DG.Tweening;
using X_NewGuide = TBL.X_NewGuide;

namespace DRALEBEX
{
    public class CameraMoveToPlayerGuideObserve : InstantGuideObserve
    {
        private const int HEAD_TIPS = 20020;//镜头已从出口移回自己的位置
        private GameObject attachObj;
        /// <summary>
        /// Tween length in seconds, read in Setup.
        /// </summary>
        private float moveTime;
        /// <summary>
        /// How long the head tip stays before RemoveHeadTips hides it.
        /// </summary>
        private float headTipsStayTime;

        public override void Setup(X_NewGuide.Data.Values data)
        {
            base.Setup(data);
            moveTime = E_ConstantValue.GetFloatValue(E_ConstantValue.GUIDE_MOVE_TO_PLAYER_TIME);
            headTipsStayTime = E_ConstantValue.GetFloatValue(E_ConstantValue.GUIDE_HEAD_TIPS_STAY_TIME);
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);

            GameViewData data = SimpleSingleton<VMCache>.Instance.ViewData;
            if (data != null && data.Player != null)
            {
                VCameraCtrl vCam = data.Player.mVCameraCtrl;
                if (vCam != null)
                {
                    // Camera tracing goes back to the player however the guide ended, early or
                    // after the tween.
                    vCam.SetTraceTarget(data.Player.mTransform);
                }
            }
            if (attachObj != null)
            {
                GameObject.Destroy(attachObj);
                attachObj = null;
            }

            // Cancels a pending tip removal so it does not fire after the step has ended.
            BattleTimer.TryRemoveTimerTimeOut(RemoveHeadTips);
        }

        protected override void DoGuide()
        {
            MoveCameraToPlayer();
            ShowHeadTips();
        }

        private void MoveCameraToPlayer()
        {
            GameViewData data = SimpleSingleton<VMCache>.Instance.ViewData;
            if (data != null && data.Player != null)
            {
                ViewEntity tPlayer = data.Player;
                VCameraCtrl vCam = tPlayer.mVCameraCtrl;
                if (vCam != null)
                {
                    // A temporary object starts at the camera's current look-at point. The camera
                    // traces it while it moves linearly to where the player stands now; a player
                    // who moves later is not followed.
                    attachObj = new GameObject("CamMoveObj");
                    attachObj.transform.SetParent(null);
                    attachObj.transform.localScale = Vector3.one;
                    attachObj.transform.position = vCam.GetLookAtPos();

                    Vector3 tTargetPos = tPlayer.mTransform.position;
                    
                    // SetUpdate(true) makes the tween run on unscaled time, so it still moves when
                    // Time.timeScale is 0.
                    Tweener tTweener = attachObj.transform.DOMove(tTargetPos, moveTime).SetEase(Ease.Linear).SetUpdate(true);
                    tTweener.OnComplete(OnMoveToTarget);
                    vCam.SetTraceTarget(attachObj.transform);
                }
                else
                {
                    EndGuide();
                }
            }
            else
            {
                EndGuide();
            }
        }

        private void OnMoveToTarget()
        {
            EndGuide();
        }

        private void ShowHeadTips()
        {
            NewGuideHeadTips.ShowTips(HEAD_TIPS);
            // This runs even when MoveCameraToPlayer has already ended the step, so the tip still
            // appears and hides after headTipsStayTime.
            SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(RemoveHeadTips, headTipsStayTime);
        }

        private void RemoveHeadTips(TimeoutInfo ti)
        {
            NewGuideHeadTips.Hide();
        }
    }
}
