using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The battle map's doors that the guide opens and closes, by index in mDoors (the same index
    /// as the kernel's dynamic gates). An open door's object is hidden and a closed one shown.
    /// Current is the scene's instance while it lives.
    /// </summary>
    public class DynamicDoors : MonoBehaviour
    {
        public static DynamicDoors Current { get; private set; }

        public List<Transform> mDoors = new List<Transform>();

        void Awake()
        {
            Current = this;
        }

        void OnDestroy()
        {
            if (Current == this)
            {
                Current = null;
            }
        }

        public void OpenAllDoors()
        {
            for (int i = 0, count = mDoors.Count; i < count; ++i)
            {
                if (mDoors[i] != null)
                {
                    mDoors[i].gameObject.SetActive(false);
                }
            }
        }

        public void CloseDoor(int index)
        {
            if (index >= 0 && index < mDoors.Count && mDoors[index] != null)
            {
                mDoors[index].gameObject.SetActive(true);
            }
        }
    }
}
