/*
 * Unity component that exposes the last awakened instance as Current, along with its outline point
 * transforms. Dispose runs once, from OnDestroy or a direct call, and clears Current and the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
public class MapOutlinePoints : MonoBehaviour, System.IDisposable
{
    public List<Transform> outLinePoints;

    private bool mDispose = false;

    public static MapOutlinePoints Current { get; private set; }
    void Awake()
    {
        Current = this;
    }

    public virtual void Dispose()
    {
        if (mDispose == false)
        {
            mDispose = true;
        }
        else
        {
            return;
        }

        Current = null;
        outLinePoints = outLinePoints.TryDispose();
    }
    private void OnDestroy()
    {
        Dispose();
    }
}
}
