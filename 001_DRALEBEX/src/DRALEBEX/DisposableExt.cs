/*
 * Collects IDisposable objects so they can be disposed together. AutoRelease adds an object to a
 * container's DisposeList and returns it for chaining. DisposeItemContainer disposes its list in
 * insertion order, then clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class DisposeItemContainer : IDisposeContainer, IDisposable
    {
        private readonly XList<IDisposable> mList = new XList<IDisposable>();
        private bool mDisposed;

        ICollection<IDisposable> IDisposeContainer.DisposeList
        {
            get { return mList; }
        }

        public void Dispose()
        {
            // After the first call, the flag makes repeat calls do nothing, including the call
            // from the finalizer.
            if (!mDisposed)
            {
                mDisposed = true;
                for (int i = 0, max = mList.Count; i < max; i++)
                {
                    var it = mList[i];
                    it.Dispose();
                }
                mList.Clear();
            }
        }

        ~DisposeItemContainer()
        {
            Dispose();
        }
    }

    public static class DisposableExt
    {
        public static T AutoRelease<T>(this T it, IDisposeContainer c) where T : IDisposable
        {
            c.DisposeList.Add(it);
            return it;
        }
    }
}
