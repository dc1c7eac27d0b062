/*
 * A component whose Start and Update are both empty, so it does nothing when attached.
 */
using UnityEngine;

public class TestCase24 : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {

    }
}
