using System;

namespace DRALEBEX
{
    /// <summary>
    /// Lazily created single instance of T. The first Instance read creates it and registers it
    /// in SimpleSingletonList, whose CleanUp disposes and drops every instance not suspended.
    /// </summary>
    public class SimpleSingleton<T> : ISingleton where T : class, new()
    {
        protected static T sInstance;

        bool mSuspended;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new T();
                    SimpleSingletonList.sList.Add(sInstance as ISingleton);
                }
                return sInstance;
            }
        }

        public static bool HasInstance()
        {
            return sInstance != null;
        }

        /// <summary>
        /// The instance if one was made, else null; it never creates one.
        /// </summary>
        public static T TryGetInstance()
        {
            return sInstance;
        }

        public void CleanInstance()
        {
            if ((object)sInstance == this)
            {
                sInstance = null;
            }
        }

        public bool Suspended
        {
            get { return mSuspended; }
        }

        public void SuspendThis(bool b)
        {
            mSuspended = b;
        }
    }
}
