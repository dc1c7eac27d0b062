/*
 * Plays a scripted movement on a scene object, chosen by MovieType and ticked by BattleTimer's
 * FrameTimer. PlayMovie picks the per-type handler and registers OnUpdates. For the first escort
 * type, each tick moves Target by MoveDir * MoveSpeed * t until the accumulated time reaches
 * Duration. Then the handler calls the finished callback once and returns true. ResetMovie clears
 * the handlers, timer and target on destroy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class SceneMovie : MonoBehaviour
    {
        public SceneMovieType MovieType;
        public Transform Target = null;
        public List<Transform> Targets = null;
        public float Duration = 0;
        public float MoveSpeed = 0;
        public Vector3 MoveDir = Vector3.zero;

        /// <summary>
        /// Accumulated tick time, compared against Duration.
        /// </summary>
        double mElapseTime = 0;
        Func<float, bool> mCurrentHandle = null;
        Func<SceneMovieType, bool> mFinishedHandle = null;

        void Awake()
        {

        }

        void OnDestroy()
        {
            this.ResetMovie();
        }

        void ResetMovie()
        {
            mCurrentHandle = null;
            mFinishedHandle = null;
            mElapseTime = 0;
            Target = null;
        }

        public void PlayMovie()
        {
            // Passed by ref so the chosen handler is written into mCurrentHandle; unlisted types
            // leave it unchanged.
            this.SetCurrentHandle(ref mCurrentHandle);

            SimpleSingleton<BattleTimer>.Instance.FrameTimer.AddUpdateHandler(OnUpdates);
        }

        bool OnUpdates(float t)
        {
            if (mCurrentHandle == null)
            {
                // With no handler, for example after ResetMovie, the tick returns true and Target
                // is not touched.
                return true;
            }
            return mCurrentHandle(t);
        }

        void SetCurrentHandle(ref Func<float, bool> handle)
        {
            switch(MovieType)
            {
                case SceneMovieType.ESCORT_FIRST_END_POINT:
                    handle = EscortFirstMovie;
                    break;
                case SceneMovieType.ESCORT_SECOND_END_POINT:
                    handle = EscortScondMovie;
                    break;
            }
        }

        bool EscortScondMovie(float t)
        { 
            return false;
        }

        bool EscortFirstMovie(float t)
        {
            // Checked before moving: with Duration 2 and ticks of 0.5, Target moves on four ticks
            // and the fifth finishes.
            if (mElapseTime >= Duration)
            {
                if (mFinishedHandle != null)
                {
                    mFinishedHandle(this.MovieType);
                }
                // Cleared so the callback cannot run a second time.
                mFinishedHandle = null;
                return true;
            }

            mElapseTime += t;
            // Movement is linear and scales with tick length; MoveDir is used as given, without
            // normalising.
            Vector3 addPos = MoveDir * MoveSpeed * t;
            Target.position += addPos;

            return false;
        }
    }
}
