/*
 * Counts references and calls an ITerminator's OnNoneRefferenceHandler when the count reaches zero
 * or below. ComRef keeps a plain integer: the RefCount setter and the -- operator can fire the
 * handler, while ++ and Reset never do. StrictComRef counts distinct objects in a HashSet, so
 * retaining the same object twice counts once, releasing an object it does not hold does nothing,
 * and only a Release that removes an object and leaves the set empty fires the handler.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class ComRef
    {
        public interface ITerminator
        {
            void OnNoneRefferenceHandler();
        }

        public ComRef(ITerminator handler)
        {
            mHandler = handler;
        }

        public void Reset()
        {
            mRefCount = 0;
        }

        public int RefCount
        {
            get
            {
                return mRefCount;
            }
            set
            {
                mRefCount = value;

                if ( mRefCount <= 0 && mHandler != null )
                {
                    mHandler.OnNoneRefferenceHandler();
                }
            }
        }

        public static ComRef operator ++(ComRef r)
        {
            r.mRefCount++;
            return r;
        }

        public static ComRef operator --(ComRef r)
        {
            // Fires on every decrement that ends at or below zero, so going 1 to 0 to -1 calls the
            // handler twice.
            r.mRefCount--;

            if( r.mRefCount <= 0 && r.mHandler != null )
            {
                r.mHandler.OnNoneRefferenceHandler();
            }

            return r;
        }

        ITerminator mHandler;
        int mRefCount;
    }

    public class StrictComRef
    {
        public StrictComRef(ComRef.ITerminator handler)
        {
            mHandler = handler;
        }

        public void Retain( object obj )
        {
            if( !mSet.Contains( obj ) )
            {
                mSet.Add( obj );
            }
        }
        
        public void Release( object obj )
        {
            if (mSet.Contains(obj))
            {
                mSet.Remove(obj);

                if (mSet.Count == 0 && mHandler != null)
                {
                    mHandler.OnNoneRefferenceHandler();
                }
            }
        }

        public void Reset()
        {
            mSet.Clear();
        }

        ComRef.ITerminator mHandler;

        HashSet<object> mSet = new HashSet<object>();
    }
}
