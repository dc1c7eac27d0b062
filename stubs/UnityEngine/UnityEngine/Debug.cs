// Stand-in of the Unity engine: Debug (logs to the console; Debug.unityLogger.logEnabled is honoured).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly Logger sLogger = new Logger();

		public static ILogger unityLogger { get { return sLogger; } }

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
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }

		public static void LogException(Exception exception) { LogException(exception, null); }

		public static void LogException(Exception exception, Object context)
		{
			if (!sLogger.logEnabled) return;
			Console.Error.WriteLine("Exception: " + exception);
			Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}

		/// <summary>
		/// The DrawLine overloads draw nothing in this stub. In Unity they draw the line in the
		/// Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	internal sealed class Logger : ILogger
	{
		public bool logEnabled { get; set; } = true;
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
