using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// A cliff wall placed in the battle scene: its box, and the point inside the play area that
    /// its inner side faces.
    /// </summary>
    public class VCliffUnit : MonoBehaviour
    {
        public BoxCollider box;
        public Transform center;
    }
}
