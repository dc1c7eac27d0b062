/*
 * Keeps the particle systems, behaviours and animators bound to one effect instance and switches
 * them as a group. SetEnabled walks the three lists in that order: it restarts or stops particles
 * through PlayPS, sets each behaviour's enabled flag, and rewinds animators through PlayAni. Null
 * entries are skipped in every loop. UpdateAnimListWhenCreate samples the first animation frame of
 * a freshly created effect, and Dispose releases the lists a single time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX {
    /// <summary>
    ///  指代与特效绑定之后的各种组件
    ///  1,动画播放
    ///  2,是否带有特效
    ///  3,果果效果
    ///  每次激活特效后，由于特效的动画组件可能会存有一帧的错乱表现
    ///  调用SetEnabled接口，
    ///  为了将这一帧的错乱表现修正，以及解决，特效第一次问题上关闭，下一次开启时的重新播放的问题
    ///  只要是第一次接口之后将其关闭了，也会让特效组件关闭
    /// </summary>
    [System.Serializable]
    public class DescInfoExt : IDisposable {
        public bool HasAnim = false;                               // 是否带有动画组件
        public List<Behaviour> BevList = new List<Behaviour>();
        public List<Animator> AnimList = new List<Animator>();
        public List<ParticleSystem> PSList = new List<ParticleSystem>();
        /// <summary>
        /// Only SetA2BEffectDelayTime touches this here, and when it is null the delay setter does
        /// nothing.
        /// </summary>
        public A2BEffect a2bEffect = null;

        #region 更新

        /// <summary>
        /// 刚创建出来的更新Animator
        /// 由于创建马上显示时会有闪烁的情况
        /// 所以在创建时，执行第一帧动画
        /// </summary>
        public void UpdateAnimListWhenCreate() {
            for (int i = 0, max = AnimList.Count; i < max; i++) {
                Animator anim = AnimList[i];
                if (anim != null) {
                    // 但是这里执行之后，可能会播放出该动作某一个跳帧的下一帧的画面，暂时影响不大
                    anim.Update(0);
                }
            }
        }

        public void SetA2BEffectDelayTime(float time) {
            if (a2bEffect != null) {
                a2bEffect.delayTime = time;
            }
        }

        public void SetEnabled(bool value) {
            for (int i = 0, max = PSList.Count; i < max; i++) {
                ParticleSystem ps = PSList[i];
                if (ps == null) { continue; }
                PlayPS(ps, value);
            }

            for (int i = 0, max = BevList.Count; i < max; i++) {
                Behaviour bv = BevList[i];
                if (bv == null) { continue; }
                bv.enabled = value;
            }

            for (int i = 0, max = AnimList.Count; i < max; i++) {
                Animator ator = AnimList[i];
                if (ator == null) { continue; }
                PlayAni(ator, value);
            }
        }

        public static void PlayPS(ParticleSystem ps, bool value) {
            if (ps == null) { return; }
            // A system on an inactive GameObject is left alone in both directions, so it is
            // neither played nor stopped.
            if (ps.gameObject.activeSelf) {
                if (value) {
                    // 必须先stop然后再play才能够正常播放从第一帧开始的特效
                    if (!ps.isStopped) {
                        ps.Stop(false);
                    }
                    ps.Play();
                }
                else {
                    ps.Stop(false);
                }
            }
        }

        public static void PlayAni(Animator anim, bool value) {
            if (anim == null) { return; }
            // Disabling first means a false value, or a true value on an inactive object, leaves
            // the animator switched off.
            anim.enabled = false;

            if (value == true && anim.gameObject.activeSelf == true) {
                anim.enabled = true;

                AnimatorCullingMode cullingMode = anim.cullingMode;
                // Culling is forced to AlwaysAnimate so the zero-delta Update below evaluates the
                // pose even when the renderer is off screen; the original mode is restored
                // afterwards.
                anim.cullingMode = AnimatorCullingMode.AlwaysAnimate;

                int hash = anim.GetCurrentAnimatorStateInfo(0).fullPathHash;
                // Replays whatever state layer 0 is in from normalized time 0 and samples it at
                // once, so the effect shows its first frame instead of where it last stopped.
                anim.Play(hash, -1, 0f);
                anim.Update(0f);

                anim.cullingMode = cullingMode;
            }
        }

        #endregion

        #region 生命周期

        bool mIsDisposed = false;
        public void Dispose() {
            // The guard makes a second Dispose a no-op; each list field is replaced with whatever
            // TryDispose returns.
            if (mIsDisposed == true) { return; }
            mIsDisposed = true;

            AnimList = DisposeExt.TryDispose(AnimList);
            BevList = DisposeExt.TryDispose(BevList);
            PSList = DisposeExt.TryDispose(PSList);
        }

        #endregion
    }
}
