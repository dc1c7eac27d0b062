using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Starts the screens' coroutines. RunCorountine steps an IEnumerator&lt;bool&gt; on the frame timer
    /// (XCorountine: it ends when it yields false); RunCorountine2 runs an engine coroutine on
    /// GameLogic. Disposing the handle stops either.
    /// </summary>
    public static class CommonCoroutine
    {
        public static IDisposable RunCorountine(IEnumerator<bool> iter, Action onBeforeDispose = null, float? maxTime = null)
        {
            XCorountine c = new XCorountine(iter);
            c.mOnBeforeDisposeHandler = onBeforeDispose;
            if (maxTime.HasValue)
            {
                c.mMaxTime = maxTime.Value;
            }
            c.Start();
            return c;
        }

        public static IDisposable RunCorountine2(IEnumerator iter)
        {
            return new EngineCoroutine(GameLogic.Instance, GameLogic.Instance.StartCoroutine(iter));
        }

        public static void DestroyCorountine(IDisposable coroutine)
        {
            coroutine.TryDispose();
        }

        private sealed class EngineCoroutine : IDisposable
        {
            private MonoBehaviour mOwner;
            private Coroutine mCoroutine;

            public EngineCoroutine(MonoBehaviour owner, Coroutine coroutine)
            {
                mOwner = owner;
                mCoroutine = coroutine;
            }

            public void Dispose()
            {
                if (mOwner != null && mCoroutine != null)
                {
                    mOwner.StopCoroutine(mCoroutine);
                }
                mOwner = null;
                mCoroutine = null;
            }
        }
    }
}
