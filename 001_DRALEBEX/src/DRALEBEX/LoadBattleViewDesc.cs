/*
 * Holds GameObjects assigned to the component and releases them once, through TryDispose, on an
 * explicit Dispose call or when Unity destroys the object.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class LoadBattleViewDesc : MonoBehaviour, IDisposable
    {
        public GameObject[] TextureRes;

        #region IDisposable members

        private bool mDisposed;

        public virtual void Dispose()
        {
            if (mDisposed) { return; }
            mDisposed = true;

            this.TextureRes = this.TextureRes.TryDispose();
        }

        private void OnDestroy()
        {
            this.Dispose();
        }

        #endregion
    }
}
