/*
 * Builds a CCC→BBB→AAA object chain. On Space release, Reflection.Search walks it, and
 * Reflection.ReffInfo formats the result for type AAA into the log.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class AAA
    {

    }

    public class BBB
    {
        public AAA a = new AAA();
    }

    public class CCC
    {
        public int iii;
        public BBB b = new BBB();
    }

    public class TestCaseSearch : MonoBehaviour
    {
        CCC c = new CCC();

        void Update()
        {
            if (UnityEngine.Input.GetKeyUp(KeyCode.Space))
            {
                Reflection.RefferenceInfo ri = Reflection.Search(c);
                string info = Reflection.ReffInfo(ri, typeof(AAA));
                Debug.Log(info);
            }
        }
    }
}
