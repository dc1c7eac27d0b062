/*
 * Gives a callback a per-frame hook: Make spawns a new GameObject named VDriver holding this
 * component, and each LateUpdate passes Time.deltaTime to the stored callback, ignoring the bool
 * it returns.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class VDriver : MonoBehaviour
    {
        private Func<float, bool> mFn;

        private byte mCacheCode;
        private string mCacheString;

        private void LateUpdate()
        {
            if (mFn != null)
            {
                mFn(Time.deltaTime);
            }
        }

        public static void Make(Func<float, bool> fn)
        {
            GameObject go = new GameObject("VDriver");
            VDriver vd = go.AddComponent<VDriver>();
            vd.mFn = fn;
        }
    }
}
