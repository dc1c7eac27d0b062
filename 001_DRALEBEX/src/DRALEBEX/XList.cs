/*
 * Extends List<T> with a GetEnumerator that hides the base one and hands out a ListEnumerator
 * taken from a shared pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DRALEBEX
{
    [System.Serializable]
    public class XList<T> : List<T>, IEnumerable<T>
    {
        public XList()
            : base()
        {

        }
        public XList(IEnumerable<T> collection)
            : base(collection)
        {

        }
        public XList(int capacity)
            : base(capacity)
        {

        }

        /// <summary>
        /// Chosen only when the static type is XList; through a List&lt;T&gt; reference the base
        /// enumerator is used.
        /// </summary>
        public new IEnumerator<T> GetEnumerator()
        {
            ListEnumerator<T> le = ListEnumerator<T>.sPool.Get();
            le.SetList(this);
            return le;
        }
    }
}
