/*
 * Switches a supply point's effects each frame between an idle look and a dead look, and shows a
 * countdown while the supply is down. Update waits until the shared view data has a player with a
 * model. It then checks the entity's own HP first and the escort-tower scene's supply table
 * second. The flags mIsPlayAtive and mIsPlayDead make each effect start once per state change
 * rather than every frame, and each Play method flips both flags. The countdown object is made the
 * first time the table reports the supply down, and is then reused until disposal.
 */
using UnityEngine;
using DG.Tweening;

namespace DRALEBEX
{
    public class VSupplyCtrl : VComponent
    {
        /// <summary>
        /// Set once the player's model exists; until then Update does nothing at all for this
        /// entity.
        /// </summary>
        bool mIsInited = false;
        bool mIsPlayAtive = false; //是否激活了补给的特效
        bool mIsPlayDead = false; //是否激活了死亡特效，包括刚开始
        HpBuffCountDown mCDLogic;

        public VSupplyCtrl()
        {
        }

        protected override void Init()
        {
            if (this.mIsInited)
            {
                return;
            }
        }

        public override void Update(float t)
        {
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;

            //初始化
            if (!this.mIsInited && viewData != null && viewData.Player != null && viewData.Player.Model != null)
            {
                this.mIsInited = true;
                this.Init();
            }

            if (this.mIsInited)
            {
                //角色死亡自动切换为死亡特效
                var model = this.Entity.Model;
                if (model != null)
                {
                    // Zero or negative HP takes priority over the supply table: the dead effect
                    // plays, the countdown is hidden, and the early return skips the table lookup
                    // for this frame.
                    if (model.UiInfo.CurHp <= 0)
                    {
                        if (!mIsPlayDead)
                        {
                            PlayDeadEffect(model);
                        }
                        if (mCDLogic != null)
                        {
                            mCDLogic.SetActive(false);
                        }
                        //分散死亡和倒计时时间
                        return;

                    }

                    int entityId = model.Uid;
                    // The cast yields null outside the escort-tower scene, so entities anywhere
                    // else skip the supply logic.
                    var sceneData = viewData.CurFrameBuffer.mSceneData as VMThreeEscortTowerSceneData;
                    if (sceneData != null && sceneData.SupplyDataList.ContainsKey(entityId))
                    {
                        var supplyData = sceneData.SupplyDataList[entityId];
                        // Each table entry is a vector: x equal to 1 means the supply is up and
                        // any other value means it is down, while y and z feed the countdown
                        // progress.
                        bool isAlive = supplyData.x == 1;
                        if (isAlive)
                        {
                            if (!mIsPlayAtive)
                            {
                                PlayAtiveEffect(model);
                            }
                        }
                        else
                        {
                            if (!mIsPlayDead)
                            {
                                PlayDeadEffect(model);
                                // The countdown is created lazily and kept, so later dead
                                // transitions only reactivate it.
                                if (mCDLogic == null)
                                {
                                        mCDLogic = new HpBuffCountDown();
                                }
                                mCDLogic.SetActive(true);
                            }
                            // Runs every frame while the supply is down, so the countdown follows
                            // the entity's position and its progress tracks the latest y and z.
                            if (mCDLogic != null && mCDLogic.IsActive)
                            {
                                mCDLogic.UpdatePos(Entity.mTransform.position);
                                mCDLogic.ChangePosYGap(0.4f);
                                mCDLogic.UpdateProgress(supplyData.y, supplyData.z);
                            }

                        }
                    }

                }

            }

        }

        /// <summary>
        /// Plays the idle effect and hides the dead one, using the first path pair for the local
        /// player's teammates and the second for everyone else; it also hides a countdown left over
        /// from the dead state.
        /// </summary>
        private void PlayAtiveEffect(ViewEntityModel model)
        {
            mIsPlayAtive = true;
            mIsPlayDead = false;

            if (this.mCDLogic != null)
            {
                this.mCDLogic.SetActive(false);
            }

            var effectCtrl = this.Entity.mVEffectCtrl;
            if (model.IsMyTeamate())
            {
                effectCtrl.PlayEffect(effectCtrl.IdleEffectResPath1, true);
                effectCtrl.HideEffect(effectCtrl.DeadEffectResPath1, false);
            }
            else
            {
                effectCtrl.PlayEffect(effectCtrl.IdleEffectResPath2, true);
                effectCtrl.HideEffect(effectCtrl.DeadEffectResPath2, false);
            }

        }

        /// <summary>
        /// Counterpart of PlayAtiveEffect: plays the dead effect and hides the idle one for the
        /// matching team's path pair, leaving the countdown alone.
        /// </summary>
        private void PlayDeadEffect(ViewEntityModel model)
        {
            mIsPlayAtive = false;
            mIsPlayDead = true;

            var effectCtrl = this.Entity.mVEffectCtrl;
            if (model.IsMyTeamate())
            {
                effectCtrl.PlayEffect(effectCtrl.DeadEffectResPath1, false);
                effectCtrl.HideEffect(effectCtrl.IdleEffectResPath1, false);
            }
            else
            {
                effectCtrl.PlayEffect(effectCtrl.DeadEffectResPath2, false);
                effectCtrl.HideEffect(effectCtrl.IdleEffectResPath2, false);
            }

        }

        public override void Release()
        {
            base.Release();
        }

        public override void Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// Guards OnDispose so a second call does nothing; the result of TryDispose replaces the
        /// countdown reference.
        /// </summary>
        bool mIsDisposed = false;
        protected override void OnDispose()
        {
            if (this.mIsDisposed)
            {
                return;
            }
            this.mIsDisposed = true;

            base.OnDispose();
            this.mCDLogic = this.mCDLogic.TryDispose();
        }
    }
}
