using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// A cliff wall placed in the battle scene: its box collider gives the four corners, and center
    /// marks the play area that the wall faces. BornPos lists them, and MapConfigData turns each
    /// active one into a CliffUnitData for the kernel.
    /// </summary>
    public class VCliffUnit : MonoBehaviour
    {
        public BoxCollider box;
        public Transform center;
    }
}
