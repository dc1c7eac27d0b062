/*
 * Each frame, copies the open/closed flags from the current frame's scene data onto the
 * AutoGateLogic components in mGates, matching them by index. Update returns early while the
 * VMCache singleton, its view data or the gates data is missing, so the gates keep their last
 * state until data arrives.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class AutoGates : MonoBehaviour, System.IDisposable
    {
        public List<AutoGateLogic> mGates = new List<AutoGateLogic>();
        VmAutoGatesData mAutoGatesData;

        private void Update()
        {
            VMCache cache = SimpleSingleton<VMCache>.Instance;
            if (cache == null)
            {
                return;
            }

            GameViewData gameViewData = cache.ViewData;
            if (gameViewData == null)
            {
                return;
            }
            mAutoGatesData = gameViewData.CurFrameBuffer.mSceneData.GetAutoGatesData();
            if (mAutoGatesData == null)
            {
                return;
            }

            // Only the shared prefix is applied. With 3 gates and 5 flags, flags 3 and 4 are
            // ignored. With 5 gates and 3 flags, gates 3 and 4 keep their state.
            int n = System.Math.Min(mGates.Count, mAutoGatesData.Open_Status.Count);
            for (int i = 0; i < n; ++i)
            {
                mGates[i].SetOpen(mAutoGatesData.Open_Status[i]);
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                mGates = mGates.TryDispose();
                mAutoGatesData = mAutoGatesData.TryDispose();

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
