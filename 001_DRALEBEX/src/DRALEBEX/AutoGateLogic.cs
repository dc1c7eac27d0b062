/*
 * Drives one gate's Animator between its "Opened" and "Closed" states. Awake switches off the
 * check-area collider and each non-null collider in mColliders. SetOpen can be called every frame,
 * as AutoGates does, because it only starts a crossfade when the requested state differs from
 * mIsOpen. Dispose releases the collider list and the gate object once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class AutoGateLogic : MonoBehaviour, System.IDisposable
    {
        public BoxCollider mCheckArea;
        public GameObject mGate;
        public Animator mAnimator;
        public List<BoxCollider> mColliders = new List<BoxCollider>();

        public float AnimationTime = 0.5f;
        /// <summary>
        /// Starts false, so a first SetOpen(false) triggers no animation.
        /// </summary>
        bool mIsOpen = false;

        void Awake()
        {
            if (mCheckArea != null)
            {
                mCheckArea.enabled = false;
            }

            // Null entries are skipped, so unassigned slots in the list are allowed.
            for (int i = 0, n = mColliders.Count; i < n; ++i)
            {
                if (mColliders[i] != null)
                {
                    mColliders[i].enabled = false;
                }
            }
        }

        public void SetOpen(bool isOpen)
        {
            // This comparison keeps a caller that repeats the same state each frame from
            // restarting the same CrossFade.
            if (mIsOpen != isOpen)
            {
                mIsOpen = isOpen;
                if (isOpen)
                {
                    mAnimator.CrossFade("Opened", AnimationTime);
                }
                else
                {
                    mAnimator.CrossFade("Closed", AnimationTime);
                }
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes a second Dispose call do nothing. Each field is replaced by what
            // TryDispose returns.
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                mColliders = mColliders.TryDispose();
                mGate = mGate.TryDispose();

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
