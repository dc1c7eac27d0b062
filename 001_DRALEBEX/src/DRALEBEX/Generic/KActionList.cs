/*
 * Recycles action lists: Get pops the last pooled list or makes a new one when the pool is empty,
 * and Put clears a list before storing it for reuse.
 */
using System.Collections.Generic;

namespace DRALEBEX.Generic
{
    public class KActionList : XFragmentList<KBaseAction>
    {

    }
    
    public class KActionListPool
    {
        private List<KActionList> mPoolImpl = new List<KActionList>();
        public KActionListPool() { }

        public KActionList Get()
        {
            KActionList L = null;
            int C = mPoolImpl.Count;
            if (C == 0)
            {
                L = new KActionList();
            }
            else
            {
                // Taking from the end avoids shifting the remaining entries.
                L = mPoolImpl[C - 1];
                mPoolImpl.RemoveAt(C - 1);
            }
            return L;
        }

        public void Put(KActionList L)
        {
            L.Clear();
            mPoolImpl.Add(L);
        }
    }
}
