/*
 * Wraps one InputCollectionImpl: the first SetUp creates it with the given context, and Dispose
 * disposes and drops it. Both calls act only once, so Container is null before SetUp and after
 * Dispose.
 */
using UnityEngine;

namespace DRALEBEX {
    public class InputProxy : IBaseCom {
        public IInputCollection Container {
            get { return mContainer; }
        }

        private void CreateInputCollection(object context) {
            // The null check keeps an existing collection from being replaced.
            if (mContainer == null) {
                mContainer = new InputCollectionImpl();
                mContainer.SetUp(context);
            }
        }

        #region IBaseCom
        private IInputCollection mContainer;
        private bool mDisposed = false;
        public void Dispose() {
            if(mDisposed) {
                return;
            }

            mDisposed = true;
            if(mContainer != null) {
                mContainer.Dispose();
                mContainer = null;
            }
        }

        private bool mSetUp = false;
        public void SetUp(object context) {
            if(mSetUp) {
                return;}
            mSetUp = true;

            CreateInputCollection(context);
        }
        #endregion
    }
}
