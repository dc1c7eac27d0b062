using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Base of the test scenes' scripts: Do runs the test once when the object starts, and
    /// DoUpdate runs every frame after.
    /// </summary>
    public class TestBase : MonoBehaviour
    {
        void Start()
        {
            Do();
        }

        void Update()
        {
            DoUpdate();
        }

        protected virtual void Do()
        {
        }

        protected virtual void DoUpdate()
        {
        }
    }
}
