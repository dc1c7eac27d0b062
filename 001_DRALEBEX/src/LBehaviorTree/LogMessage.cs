/*
 * Static logging entry points at log, warning and error level, each taking one message string.
 */
namespace LBehaviorTree
{
    public static class LogMessage
    {
        public static void Log(string message)
        {
        }

        public static void LogWarning(string message)
        {
        }

        public static void LogError(string message)
        {
        }
    }
}
