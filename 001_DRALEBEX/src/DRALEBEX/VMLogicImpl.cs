/*
 * Declares an empty class with no members of its own.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class VMLogicImpl
    {
    }
}
