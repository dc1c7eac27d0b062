/*
 * Integer move-state codes, plain and special, that KAnimDecisionBase writes to its
 * implementation's MoveState.
 */
namespace DRALEBEX
{
    public class E_KMoveState
    {
        public const int IDLE = 1;
        public const int WALK = 2;
        public const int RUN = 3;
        public const int WALK_SP = 4;
        public const int RUN_SP = 5;
        public const int IDLE_SP = 6;
    }
}
