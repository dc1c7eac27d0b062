/*
 * Keeps two Inspector-assigned effect objects and releases them through Dispose, which a flag
 * guards so the effects are released at most once. OnDestory forwards to Dispose.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class GameResultDesc : MonoBehaviour, IDisposable
    {
        public UnityEngine.GameObject PreEffect;
        public UnityEngine.GameObject LastEffect;
        private bool mIsDisposed = false;

        public GameResultDesc()
        {
        }

        public void OnDestory()
        {
            this.Dispose();
        }

        public virtual void Dispose()
        {
            if (mIsDisposed) return;
            mIsDisposed = true;
            // The value returned by TryDispose is written back into each field.
            PreEffect = PreEffect.TryDispose();
            LastEffect = LastEffect.TryDispose();
        }
    }
}
