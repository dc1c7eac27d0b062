// Stand-in for the Bugly crash-report SDK's BuglyAgent: each call records one log line, nothing is sent.
using System;

public static class BuglyAgent
{
	/// <summary>
	/// Extra text the game attaches to its reports (the start-up stage it has reached).
	/// </summary>
	public static string mGameMarkerInfo = string.Empty;

	private static bool sInitialized;
	private static bool sDebugMode;

	public static bool IsInitialized
	{
		get { return sInitialized; }
	}

	public static void ConfigDebugMode(bool enable)
	{
		sDebugMode = enable;
		Log("ConfigDebugMode " + enable);
	}

	public static void ConfigDefault(string channel, string version, string user, long delay)
	{
		Log("ConfigDefault channel=" + channel + " version=" + version + " user=" + user + " delay=" + delay);
	}

	public static void InitWithAppId(string appId)
	{
		sInitialized = true;
		Log("InitWithAppId " + appId);
	}

	public static void EnableExceptionHandler()
	{
		Log("EnableExceptionHandler");
	}

	public static void SetScene(int sceneId)
	{
		Log("SetScene " + sceneId);
	}

	public static void Enabled()
	{
		Log("Enabled");
	}

	public static void SetUserId(string userId)
	{
		Log("SetUserId " + userId);
	}

	public static void ReportExceptionCustom(bool uncaught, string name, string reason, string stackTrace)
	{
		Log("ReportExceptionCustom " + name + ": " + reason + " | " + stackTrace + (sDebugMode ? " | " + mGameMarkerInfo : string.Empty));
	}

	private static void Log(string line)
	{
		Console.WriteLine("[Bugly] " + line);
	}
}
