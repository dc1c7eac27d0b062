/*
 * List that ignores duplicate adds by mirroring its items in a HashSet.
 */
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace DRALEBEX
{
    public class UniList<T> : List<T> where T : class,ISetItem
    {
        private HashSet<T> mSet;
        public UniList(int capacity = 1024)
            : base(capacity)
        {
            mSet = new HashSet<T>();
        }

        /// <summary>
        /// The new keyword only hides List.Add, so calls made through a List&lt;T&gt; reference
        /// bypass the duplicate check.
        /// </summary>
        public new void Add(T item)
        {
            if (mSet.Contains(item))
            {
                return;
            }
            mSet.Add(item);
            base.Add(item);
        }
        public new void Clear()
        {
            mSet.Clear();
            base.Clear();
        }
    }
}
