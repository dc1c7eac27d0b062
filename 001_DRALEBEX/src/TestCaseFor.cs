/*
 * Fills an XList<int> with the values 1 to 10000 in Start. The loop runs once per element of the
 * 10000-long vi array, whose contents are not used. It then calls GetEnumerator once.
 */
using DRALEBEX;
using UnityEngine;

public class TestCaseFor : MonoBehaviour
{
    XList<int> L = null;

    int[] vi = new int[10000];
    void Start()
    {
        L = new XList<int>();
        int n = 0;
        foreach(int v in vi)
        {
            ++n;
            L.Add(n);
        }
        L.GetEnumerator();
    }


    void Update()
    {
        if (UnityEngine.Input.GetKeyUp(KeyCode.Space))
        {

        }
    }
}
