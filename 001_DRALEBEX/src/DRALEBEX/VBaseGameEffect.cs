/*
 * Scene component that stages the start and end of a battle. Start registers for
 * BATTLE_REALLY_BEGIN; unless the battle guide is running, a late-timer poller waits for the local
 * player model, hides teammate heroes, and one second later shows them again with an entry effect.
 * At the end, ExecuteBattleEnd stores a callback, hides vision targets and runs the virtual
 * DoBattleEndAction, which subclasses extend through MoveCameraToTarget and OnMoveToTarget before
 * OnBattleEnd fires the callback. Dispose removes the registration, timer and callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace DRALEBEX
{
    public class VBaseGameEffect : VGameSceneComponent
    {
        /// <summary>
        /// Handle of the one-second entry timeout, kept so RemoveEvents can cancel it.
        /// </summary>
        private TimeoutInfo mTI;

        /// <summary>
        /// Callback passed to ExecuteBattleEnd, run by OnBattleEnd and dropped on Dispose.
        /// </summary>
        private Action mEndCallBack;

        protected Transform mainCameraTrans;

        private bool m_disposed;

        // 主相机
        public Transform MainCameraTrans
        {
            get
            {
                // The transform is looked up on first use and cached. GameObject.Find only sees
                // active objects, so an active CameraRoot must exist at that point, and Unity's
                // null check makes a destroyed cached transform trigger a new lookup.
                if (mainCameraTrans == null)
                {
                    mainCameraTrans = GameObject.Find("CameraRoot").transform;
                }

                return mainCameraTrans;
            }
        }

        public override bool NeedUpdate
        {
            get { return false; }
        }

        public override bool HandlePipeMsg
        {
            get { return true; }
        }

        public override E_VGameSceneComponent Type
        {
            get { return E_VGameSceneComponent.VBaseGameEffect; }
        }

        public override void Start()
        {
            this.InitEvents();
        }

        protected virtual void InitEvents()
        {
            E_GameEvent.sNotifier.Regist("BATTLE_REALLY_BEGIN", this.OnReallyEnterBattle);
        }

        protected virtual void RemoveEvents()
        {
            E_GameEvent.sNotifier.Remove("BATTLE_REALLY_BEGIN", this.OnReallyEnterBattle);
            // Also removes the init poller, so it stops if the player model has not yet appeared.
            BattleTimer.TryRemoveLateTimerHandler(this.OnInitUpdates);
            if (null != this.mTI)
            {
                this.mTI.Cancel();
                this.mTI = null;
            }
        }

        private void OnReallyEnterBattle(ref EventArguments e)
        {
            // While the battle guide runs, the whole entry sequence is skipped: teammates are
            // neither hidden nor given the entry effect.
            if (SimpleSingleton<GuideManager>.Instance.IsInBattleGuide)
            {
                return;
            }
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(this.OnInitUpdates);
        }

        /// <summary>
        /// Polled by the late timer. Returns false until the local player and its model exist, then
        /// runs the entry sequence and returns true.
        /// </summary>
        private bool OnInitUpdates(float t)
        {
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null && viewData.Player != null && viewData.Player.Model != null)
            {
                this.ExecuteReallyInited();
                return true;
            }
            return false;
        }

        protected virtual void ExecuteReallyInited()
        {
            this.ExecuteInitHeros();
        }

        private void ExecuteInitHeros()
        {
            GameViewData vData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (null != vData)
            {
                XList<KeyValuePair<int, ViewEntity>> list = vData.mViewEntities.GetList();
                for (int i = 0, len = list.Count; i < len; i++)
                {
                    ViewEntity viewEntity = list[i].Value;
                    // Teammate heroes are hidden and stop updating here, and reappear in
                    // OnPlayEnterEffect one second later.
                    if (viewEntity.EntityType == E_KernalEntityType.HERO && viewEntity.Model.IsMyTeamate())
                    {
                        viewEntity.UpdateActive = false;
                        viewEntity.mVDetailCtrl.SetEnabled(false);
                        viewEntity.mGameObject.SetActive2(false);
                    }
                }
            }
            this.mTI = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(this.OnTimeoutToPlayEnterEffect, 1f);
        }

        private void OnTimeoutToPlayEnterEffect(TimeoutInfo ti)
        {
            this.OnPlayEnterEffect();
        }

        private void OnPlayEnterEffect()
        {
            GameViewData vData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (null != vData)
            {
                XList<KeyValuePair<int, ViewEntity>> list = vData.mViewEntities.GetList();
                for (int i = 0, len = list.Count; i < len; i++)
                {
                    ViewEntity viewEntity = list[i].Value;
                    if (viewEntity.EntityType == E_KernalEntityType.HERO && viewEntity.Model.IsMyTeamate())
                    {
                        viewEntity.UpdateActive = true;
                        viewEntity.mVDetailCtrl.SetEnabled(true);
                        viewEntity.mGameObject.SetActive2(true);
                        // The entry effect plays only for heroes that have an effect controller,
                        // at the hero's current position and rotation.
                        if (null != viewEntity.mVEffectCtrl)
                        {
                            string resPath = "Scene/Effects/Prefab/ruchang_effect";
                            Transform viewTransform = viewEntity.mTransform;
                            viewEntity.mVEffectCtrl.PlayEffectAtPosition(resPath, viewTransform.position, viewTransform.rotation, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The callback must be stored before DoBattleEndAction, because the base version ends
        /// synchronously through OnBattleEnd.
        /// </summary>
        public void ExecuteBattleEnd(Action finishCallBack)
        {
            this.mEndCallBack = finishCallBack;
            this.HideVisionTarget();
            this.DoBattleEndAction();
        }

        private void HideVisionTarget()
        {
            ViewEntity viewEntity = SimpleSingleton<VMCache>.Instance.ViewData.Player;
            if (null != viewEntity)
            {
                VisionTargetCtrl visionCtrl = viewEntity.mVisionCtrl;
                if (null != visionCtrl)
                {
                    visionCtrl.HideAll();
                    visionCtrl.SetEnabled(false);
                }
            }
        }

        protected virtual void DoBattleEndAction()
        {
            this.OnBattleEnd();
        }

        protected void MoveCameraToTarget(Transform viewTarget)
        {
            // The tween duration comes from constant-table entry 18. SetUpdate(true) makes DOTween
            // ignore Unity's time scale, so the camera still moves while the game is slowed or
            // paused.
            float cameraMoveTime = E_ConstantValue.GetFloatValue(18);
            if (null != viewTarget)
            {
                if (null != this.MainCameraTrans)
                {
                    Tweener tween = ShortcutExtensions.DOMove(this.MainCameraTrans, viewTarget.position, cameraMoveTime, false);
                    TweenSettingsExtensions.SetEase(tween, Ease.OutQuad);
                    TweenSettingsExtensions.SetUpdate(tween, true);
                    TweenSettingsExtensions.OnComplete(tween, new TweenCallback(this.OnMoveToTarget));
                }
                else
                {
                    // Without a camera or a target the move is skipped and OnMoveToTarget runs at
                    // once, so subclasses still reach their end step.
                    this.OnMoveToTarget();
                }
            }
            else
            {
                this.OnMoveToTarget();
            }
        }

        /// <summary>
        /// Hook for subclasses once the camera arrives; the base version does nothing.
        /// </summary>
        protected virtual void OnMoveToTarget()
        {

        }

        protected virtual void OnBattleEnd()
        {
            if (null != this.mEndCallBack)
            {
                this.mEndCallBack();
            }
        }

        public override void Dispose()
        {
            // The flag makes repeat calls return early, so events are removed and the callback
            // cleared only once.
            if (this.m_disposed)
            {
                return;
            }

            this.m_disposed = true;
            this.RemoveEvents();
            this.mEndCallBack = null;
        }
    }
}
