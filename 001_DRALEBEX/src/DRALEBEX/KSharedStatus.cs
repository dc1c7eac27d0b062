/*
 * Keeps a string-keyed bag of shared status values. Reads never create the dictionary; writes
 * create it through Map. Fixed-point values sit in FixedValue holders that SetFiexed reuses, so a
 * later write to the same key updates the existing holder in place.
 */
using System.Collections.Generic;
namespace DRALEBEX
{
    public class KSharedStatus
    {
        public Dictionary<string, object> mMap;
        public KSharedStatus() { }

        public Dictionary<string, object> Map
        {
            get
            {
                if (mMap == null)
                    mMap = new Dictionary<string, object>();
                return mMap;
            }
        }

        public object this[string key]
        {
            get
            {
                // Gives null both for a missing key and for a map that was never created.
                object ret = null;
                if (mMap != null)
                {
                    mMap.TryGetValue(key, out ret);
                }
                
                return ret;
            }
            set
            {
                Map[key] = value;
            }
        }
        public void Delete(string key)
        {
            if (mMap != null && mMap.ContainsKey(key))
            {
                mMap.Remove(key);
            }
        }

        /// <summary>
        /// 只能放在对象池里
        /// </summary>
        public void SetFiexed(string key, LFixed value)
        {
            // When the key already exists, its value must be a FixedValue. Any other value makes
            // the cast give null, and the write then fails.
            FixedValue fix;
            if (!Map.ContainsKey(key))
            {
                fix = new FixedValue();
                Map.Add(key, fix);
            }
            else
            {
                fix = Map[key] as FixedValue;
            }
            fix.value = value;
        }

        public LFixed GetFiexed(string key)
        {
            // The key must have been stored through SetFiexed first. A missing key throws, and a
            // value of another type makes the cast give null.
            FixedValue fix = Map[key] as FixedValue;
            
            return fix.value;
        }
        public void ClearMap()
        {
            if (mMap != null)
            {
                mMap.Clear();
            }
        }
    }
}
