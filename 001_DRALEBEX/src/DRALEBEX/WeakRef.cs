/*
 * Typed weak reference: Lock returns the target as T, or null once the target is collected or is
 * not a T. The implicit conversion to T calls Lock.
 */
using System;

namespace DRALEBEX
{
    public sealed class WeakRef<T> : WeakReference
            where T : class
    {
        public WeakRef(T target)
            : base(target, false)
        {
        }

        public WeakRef(T target, bool trackResurrection)
            : base(target, trackResurrection)
        {
        }

        public T Lock()
        {
            return Target as T;
        }

        [Obsolete("use WeakRef.Lock instead!")]
        public override bool IsAlive
        {
            get { return false; }
        }

        public static implicit operator T(WeakRef<T> weakRef) { return weakRef.Lock(); }
    }
}
