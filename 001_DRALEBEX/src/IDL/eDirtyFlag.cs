/*
 * Serializable record change states, where zero means no change is pending.
 */
using System;

namespace IDL
{
    [Serializable]
    public enum eDirtyFlag
    {
        eDIRTY_NONE = 0,
        eDIRTY_CREATE = 1,
        eDIRTY_UPDATE = 2,
        eDIRTY_DELETE = 3,
    }
}
