/*
 * Empty MonoBehaviour component with no members of its own.
 */
namespace DRALEBEX
{
    using UnityEngine;

    public class LogT : MonoBehaviour
    {
    }
}
