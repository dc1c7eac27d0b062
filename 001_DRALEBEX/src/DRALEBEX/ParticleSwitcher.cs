using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The particle-switching part of an effect prefab; DescInfo keeps it as mSwitcher and lets it
    /// go when the view is disposed.
    /// </summary>
    public class ParticleSwitcher : MonoBehaviour
    {
    }
}
