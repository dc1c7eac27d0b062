/*
 * Three-state enum; NONE is 0, so it is the default.
 */
namespace DRALEBEX
{
    public enum CStatus
    {
        NONE,
        VALID,
        BIND
    };
}
