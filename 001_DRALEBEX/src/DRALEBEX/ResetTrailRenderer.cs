/*
 * Clears the assigned trail whenever this component is disabled, so when the object is enabled
 * again the trail holds none of its earlier points.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class ResetTrailRenderer : MonoBehaviour
    {
        public TrailRenderer trailRenderer;

        void OnDisable()
        {
            trailRenderer.Clear();
        }
    }
}
