using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// A marker that an effect prefab carries when its movement stops with its owner's; DescInfo
    /// keeps it as STransLation and lets it go when the view is disposed.
    /// </summary>
    public class StopTranslation : MonoBehaviour
    {
    }
}
