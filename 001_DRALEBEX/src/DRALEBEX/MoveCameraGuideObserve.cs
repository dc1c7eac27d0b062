/*
 * Pans the camera from the player to a guide target and back, keeping the player frozen meanwhile.
 * If the target is found, the player is stopped and given the Stop buff, and the target's first
 * child effect is shown. A helper object created at the player's position is tweened to the target
 * and made the camera's trace target. On arrival a head tip shows for waitTime, then the helper
 * tweens back. EndGuide removes the buff, points the camera at the player again, hides the effect
 * and destroys the helper. With no target nothing happens, and the step is not ended here.
 */
using UnityEngine;
using DG.Tweening;

namespace DRALEBEX
{
    /// <summary> 引导摄像机飘到指定区域 </summary>
    public class MoveCameraGuideObserve : BaseViewGuideObserve
    {
        /// <summary>
        /// Seconds for each leg of the pan, out and back, read in Setup.
        /// </summary>
        private float moveTime;
        private LFixed waitTime;
        /// <summary>
        /// Object the camera traces during the pan; created per run and destroyed in EndGuide.
        /// </summary>
        private GameObject attachObj = null;
        private GameObject guideItem = null;
        /// <summary>
        /// Pending wait at the target; EndGuide cancels it if the step ends before it fires.
        /// </summary>
        private TimeoutInfo mWaitEndTimeout = null;

        public MoveCameraGuideObserve()
            : base()
        {
        }

        public override void Setup(TBL.X_NewGuide.Data.Values data)
        {
            base.Setup(data);
            moveTime = E_ConstantValue.GetFloatValue(E_ConstantValue.GUIDE_MOVE_CAMERA_TIME);
            waitTime = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.GUIDE_AFTER_MOVE_CAMERA_WAIT);
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);

            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null)
            {
                ViewEntity player = viewData.Player;
                if (player != null)
                {
                    // Removing the Stop buff releases the player frozen in PlayCameraMoveToTarget.
                    VExtUtils.AddOrRemoveBuff(player.Model.Uid, E_BattleBuff.Stop, false);
                    if (player.mVCameraCtrl != null)
                    {
                        // 表现立即往目标点走
                        player.mVCameraCtrl.SetTraceTarget(player.mTransform);
                    }
                }
            }

            if (mWaitEndTimeout != null)
            {
                mWaitEndTimeout.Cancel();
                mWaitEndTimeout = null;
            }
            if (guideItem != null)
            {
                // The same first-child effect that PlayCameraMoveToTarget showed.
                Transform effectTf = guideItem.transform.GetChild(0); //特效为子物体第0个
                if (effectTf != null)
                {
                    effectTf.gameObject.SetActive2(false);
                }
            }
            if (attachObj != null)
            {
                GameObject.Destroy(attachObj);
                attachObj = null;
            }
        }

        protected override void FindGuideTarget()
        {
            // 找指定区域
            this.guideItem = this.GetGuideItem();
            if (this.guideItem != null)
            {
                PlayCameraMoveToTarget();
            }
            else
            {
                // 没有找到区域时不做处理
            }
        }

        private void PlayCameraMoveToTarget()
        {
            GameViewData tGameData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (tGameData != null && tGameData.Player != null)
            {
                VExtUtils.StopMove();
                VExtUtils.AddOrRemoveBuff(tGameData.Player.Model.Uid, E_BattleBuff.Stop, true);
            }
            Transform effectTf = guideItem.transform.GetChild(0); //特效为子物体第0个
            if (effectTf != null)
            {
                effectTf.gameObject.SetActive2(true);
            }

            // 创建摄像机观察目标
            attachObj = new GameObject("CamMoveObj");
            attachObj.transform.SetParent(null);
            attachObj.transform.localScale = Vector3.one;
            // Starts at the player's model position, so the pan begins from the player.
            attachObj.transform.position = this.GetPlayerPos();
            Tweener tween = attachObj.transform.DOMove(this.guideItem.transform.position, moveTime);
            tween.SetEase(Ease.Linear);
            // SetUpdate(true) makes the tween ignore Time.timeScale, so the pan runs even when
            // game time is scaled.
            tween.SetUpdate(true);
            tween.OnComplete(OnMoveToTarget);

            // 设置摄像机新看点
            if (tGameData != null && tGameData.Player != null)
            {
                VCameraCtrl camCtrl = tGameData.Player.mVCameraCtrl;
                if (camCtrl != null)
                {
                    // From here the camera follows the tweened helper instead of the player.
                    camCtrl.SetTraceTarget(attachObj.transform);
                }
            }
        }

        private void OnMoveToTarget()
        {
            if (SystemSetModel.IsSteam)
            {
                NewGuideHeadTips.ShowTips(mConfig.Steam_desc_id);
            }
            else
            {
                NewGuideHeadTips.ShowTips(mConfig.desc_id);
            }
            // The tip stays up for waitTime; the timeout is kept so EndGuide can cancel it.
            mWaitEndTimeout = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnWaitEnd, (float)waitTime);
        }

        private void OnWaitEnd(TimeoutInfo t)
        {
            NewGuideHeadTips.Hide();
            // 飘回来
            Tweener tween = attachObj.transform.DOMove(this.GetPlayerPos(), moveTime);
            tween.SetEase(Ease.Linear);
            tween.SetUpdate(true);
            tween.OnComplete(OnMoveBackFinished);
        }

        private void OnMoveBackFinished()
        {
            EndGuide();
        }

        private Vector3 GetPlayerPos()
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if(viewData != null && viewData.Player != null)
            {
                return viewData.Player.Model.Position;
            }
            // With no player, the pans use the world origin.
            return Vector3.zero;
        }
    }
}
