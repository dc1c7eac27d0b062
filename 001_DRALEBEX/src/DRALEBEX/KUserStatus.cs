/*
 * KUserStatus gives a skill a lazily created string-keyed store plus two border flags. Fixed-point
 * values are kept there as FixedValue objects that are updated in place. KActionParam carries a
 * single vector. KSkillPhaseInfo exposes RemainTime and MaxTime as second names for its
 * TotalSurplusTime and TotalTime fields.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KUserStatus
    {
        private KSkillInfo mParent;
        private bool mShowBorder;
        public bool ShowBorderWithCD = false;
        public Dictionary<string, object> mMap;

        public KUserStatus(KSkillInfo parent)
        {
            mParent = parent;
        }

        public bool ShowBorder
        {
            get { return mShowBorder; }
            set { mShowBorder = value;}
        }

        public Dictionary<string, object> Map
        {
            get
            {
                if (mMap == null)
                {
                    mMap = new Dictionary<string, object>();
                }
                return mMap;
            }
        }

        /// <summary>
        /// Reading does not create the map and yields null for a missing key, while writing creates
        /// the map and overwrites any existing value.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object val = null;
                if (mMap != null)
                {
                    mMap.TryGetValue(key, out val);
                }
                return val;
            }

            set
            {
                Map[key] = value;
            }
        }

        /// <summary>
        /// A missing key gives zero; the check goes through Map, so it creates the dictionary if
        /// needed.
        /// </summary>
        public LFixed TryGetFiexed(string key)
        {
            if (Map.ContainsKey(key))
            {
                FixedValue val = Map[key] as FixedValue;
                return val.value;
            }
            return LFixed.zero;
        }

        /// <summary>
        /// An existing FixedValue is updated in place, so anyone holding that object sees the new
        /// value.
        /// </summary>
        public void SetFiexed(string key, LFixed value)
        {
            FixedValue val;
            if (!Map.ContainsKey(key))
            {
                val = new FixedValue();
                Map.Add(key, val);
            }
            else
            {
                val = Map[key] as FixedValue;
            }
            val.value = value;
        }

        public void Delete(string key)
        {
            if (mMap != null && mMap.ContainsKey(key))
            {
                mMap.Remove(key);
            }
        }

        public void ClearMap()
        {
            if (mMap != null)
            {
                mMap.Clear();
            }
        }
    }

    public class KActionParam
    {
        public Vec3 mVec3;
    }

    public class KSkillPhaseInfo
    {
        public LFixed TotalTime;
        public LFixed TotalSurplusTime;

        public LFixed RemainTime
        {
            get { return TotalSurplusTime; }
            set { TotalSurplusTime = value;}
        }

        public LFixed MaxTime
        {
            get { return TotalTime; }
            set { TotalTime = value;}
        }

        public int RemainCount;

        /// <summary>
        /// TotalTime is left unchanged; only the remaining time and count are cleared.
        /// </summary>
        public void Reset()
        {
            RemainTime = LFixed.zero;
            RemainCount = 0;
        }
    }
}
