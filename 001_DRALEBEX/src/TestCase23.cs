/*
 * A component with an empty OnGUI, so it draws nothing.
 */
using UnityEngine;

public class TestCase23 : MonoBehaviour
{
    void OnGUI()
    {

    }
}
