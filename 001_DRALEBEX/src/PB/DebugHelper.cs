namespace PB
{
    /// <summary>
    /// Reports a broken expectation in the log and carries on.
    /// </summary>
    public static class DebugHelper
    {
        public static void Assert(bool condition)
        {
            if (!condition)
                UnityEngine.Debug.LogError("Assert failed\n" + System.Environment.StackTrace);
        }
    }
}
