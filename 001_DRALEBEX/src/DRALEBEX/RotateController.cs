using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Spins its object about the screen axis while enabled, as the no-network icon does.
    /// </summary>
    public class RotateController : MonoBehaviour
    {
        /// <summary>
        /// Degrees per second; negative turns clockwise.
        /// </summary>
        public float mSpeed = -180f;

        void Update()
        {
            transform.Rotate(0f, 0f, mSpeed * Time.deltaTime);
        }
    }
}
