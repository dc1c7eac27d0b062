/*
 * Holds a list of scene Animators addressed by index and switches each between an "Idle" state and
 * a "Play" state. PlayMovie also starts a LateTimer timeout for a duration read from the constant
 * table and stores the index on the returned TimeoutInfo, so OnPlayEnd can tell which animation
 * ended. Current points at the live instance, and Dispose clears the list exactly once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 场景动画管理器
    /// </summary>
    public class SceneMovieControler : MonoBehaviour, System.IDisposable
    {
        // 动画状态名字
        private const string MOVIE_IDLE = "Idle";
        /// <summary>
        /// State names are passed straight to Animator.Play, so they must match the controller's
        /// states.
        /// </summary>
        private const string MOVIE_ACTION = "Play";

        //所有动画
        public List<Animator> AllSceneMovieList = new List<Animator>();
        public static SceneMovieControler Current;

        //初始化
        void Awake()
        {
            Current = this;
        }

        //销毁
        void OnDestroy()
        {
            Dispose();
        }

        //重置动画
        public void ResetMovie(int idx)
        {
            // Indices at or past the list length are ignored.
            if (idx < AllSceneMovieList.Count)
            {
                var animator = AllSceneMovieList[idx];
                if (animator != null)
                {
                    animator.Play(MOVIE_IDLE);
                }
            }
        }

        //播放动画
        public void PlayMovie(int idx)
        {
            if (idx < AllSceneMovieList.Count)
            {
                var animator = AllSceneMovieList[idx];
                animator.Play(MOVIE_ACTION);

                // Timeout length is read from the constant table by id 1076.
                var animDuration = E_ConstantValue.GetFloatValue(1076);
                var ti = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnPlayEnd, animDuration);
                // The index is carried on the TimeoutInfo so the callback can find the animator it
                // belongs to.
                ti.intValue = idx;
            }
        }

        void OnPlayEnd(TimeoutInfo ti)
        {
            var idx = ti.intValue;
            if (idx < AllSceneMovieList.Count)
            {
            }
        }

        /// <summary>
        /// Makes Dispose safe to call both explicitly and from OnDestroy.
        /// </summary>
        bool mDisposed = false;
        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            this.AllSceneMovieList = this.AllSceneMovieList.TryDispose();
        }
    }
}
