// Stand-in of the Unity engine: Debug (logs to the console; Debug.unityLogger.logEnabled is honoured).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly Logger sLogger = new Logger();

		public static ILogger unityLogger { get { return sLogger; } }
		public static ILogger logger { get { return sLogger; } }
		public static bool isDebugBuild { get { return true; } }
		public static bool developerConsoleVisible { get; set; }

		internal static void Write(LogType type, object message, Object context)
		{
			if (!sLogger.logEnabled) return;
			string text = message == null ? "Null" : message.ToString();
			string stack = type == LogType.Error || type == LogType.Exception || type == LogType.Assert ? Environment.StackTrace : "";
			if (type == LogType.Log) Console.Out.WriteLine(text);
			else Console.Error.WriteLine(type + ": " + text);
			Application.RaiseLog(text, stack, type);
		}

		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
		public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, string.Format(format, args), context); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), context); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args), context); }

		public static void LogException(Exception exception) { LogException(exception, null); }

		public static void LogException(Exception exception, Object context)
		{
			if (!sLogger.logEnabled) return;
			Console.Error.WriteLine("Exception: " + exception);
			Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}

		public static void Assert(bool condition)
		{
			if (!condition) Write(LogType.Assert, "Assertion failed", null);
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition) Write(LogType.Assert, message, null);
		}

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
		LogType filterLogType { get; set; }
		void Log(object message);
		void Log(LogType logType, object message);
		void LogWarning(string tag, object message);
		void LogError(string tag, object message);
		void LogException(Exception exception);
	}

	public class Logger : ILogger
	{
		public bool logEnabled { get; set; } = true;
		public LogType filterLogType { get; set; } = LogType.Log;

		public void Log(object message) { Debug.Write(LogType.Log, message, null); }
		public void Log(LogType logType, object message) { Debug.Write(logType, message, null); }
		public void LogWarning(string tag, object message) { Debug.Write(LogType.Warning, tag + ": " + message, null); }
		public void LogError(string tag, object message) { Debug.Write(LogType.Error, tag + ": " + message, null); }
		public void LogException(Exception exception) { Debug.LogException(exception); }
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}
}
