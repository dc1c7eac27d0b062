/*
 * Abstract MonoBehaviour base whose Dispose runs the overridable OnDispose hook at most once,
 * guarded by a flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseDesc : MonoBehaviour, IDisposable
{
    private bool mDisposed = false;

    public void Dispose()
    {
        if (this.mDisposed)
        {
            return;
        }

        this.mDisposed = true;

        this.OnDispose();
    }

    protected virtual void OnDispose()
    {
    }
}
