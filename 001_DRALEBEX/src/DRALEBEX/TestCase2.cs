/*
 * Each render callback adds the object's name to a static log shared by all instances. Every third
 * call prints the log and clears it.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class TestCase2 : TestBase
    {
        protected override void DoUpdate()
        {
            base.DoUpdate();
        }

        static int n = 0;
        static string info = string.Empty;
        void OnWillRenderObject()
        {
            // The counter runs 1, 2, 3, 1, and so on, so the log is printed on calls 3, 6, 9 and
            // so on.
            ++n;
            if (n >= 4) n = 1;
            Debug.Log("n:" + n);
            string s = "name:" + gameObject.name;
            info = info + s + "\r\n";

            if (n == 3)
            {
                Debug.Log(info);
                info = string.Empty;
            }
        }
    }
}
