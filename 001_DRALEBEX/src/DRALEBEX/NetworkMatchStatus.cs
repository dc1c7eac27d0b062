/*
 * Holds one process-wide flag. NetworkMatchHelper reads it, and only SetInTheStateOfConfromtation
 * can change it.
 */
namespace DRALEBEX {
    public static class NetworkMatchStatus {
        public static bool InTheStateOfConfromtation { get; private set; }

        public static void SetInTheStateOfConfromtation(bool val)
        {
            InTheStateOfConfromtation = val;
        }
    }
}
