/*
 * Keeps one reachable TestCase14: Awake records the newest instance, and Current builds a
 * GameObject named TestCase14 with this component when none is recorded.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class TestCase14 : TestBase
    {
        public string txt;


        static TestCase14 mCurrent;

        void Awake()
        {
            mCurrent = this;
        }

        public static TestCase14 Current
        {
            get
            {
                // Unity's overloaded equality also treats a destroyed component as null, so a
                // destroyed instance is replaced too.
                if (null == mCurrent)
                {
                    GameObject go = new GameObject("TestCase14");
                    mCurrent = go.AddComponent<TestCase14>();
                }

                return mCurrent;
            }
        }
    }
}
