using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The client's log: each call goes to the engine's console at its level. Format-style calls
    /// fill {0}.. from args.
    /// </summary>
    public static class Logger
    {
        public static int isCurrentLogError;
        public static bool startLog;

        public static void Info(string msg)
        {
            Debug.Log(msg);
        }

        public static void Warn(string msg)
        {
            Debug.LogWarning(msg);
        }

        public static void Error(string format, params object[] args)
        {
            // Error and LogSubError both go to Debug.LogError.
            Debug.LogError(Fill(format, args));
        }

        public static void LogSubError(string format, params object[] args)
        {
            Debug.LogError(Fill(format, args));
        }

        public static void LogServer(string msg)
        {
            Debug.Log(msg);
        }

        public static void LogServerError(string msg)
        {
            Debug.LogError(msg);
        }

        public static void LogExceptionUnity(Exception ex)
        {
            Debug.LogException(ex);
        }

        static string Fill(string format, object[] args)
        {
            // With no args, the text is logged as is, so literal braces in it do not throw
            // FormatException.
            if (args == null || args.Length == 0)
            {
                return format;
            }
            return string.Format(format, args);
        }
    }
}
