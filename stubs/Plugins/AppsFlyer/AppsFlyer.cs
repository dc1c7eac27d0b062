// Stand-in for the AppsFlyer install-tracking SDK: settings are kept, each event records one log line, nothing is sent.
using System;
using System.Collections.Generic;

public static class AppsFlyer
{
	private static string sDevKey;
	private static string sCustomerUserId;
	private static string sAppId;
	private static string sCurrencyCode;
	private static bool sDebug;
	private static string sAppsFlyerId;

	public static void setAppsFlyerKey(string key)
	{
		sDevKey = key;
	}

	public static void setCustomerUserID(string id)
	{
		sCustomerUserId = id;
	}

	public static void setIsDebug(bool debug)
	{
		sDebug = debug;
	}

	public static void init(string devKey)
	{
		sDevKey = devKey;
		Log("init user=" + sCustomerUserId);
	}

	public static void setAppID(string appId)
	{
		sAppId = appId;
	}

	public static void setAndroidIdData(string androidId)
	{
		if (sDebug)
			Log("android id " + androidId);
	}

	public static void setCurrencyCode(string currencyCode)
	{
		sCurrencyCode = currencyCode;
	}

	/// <summary>
	/// The install id: made once per run, as the SDK makes one per install.
	/// </summary>
	public static string getAppsFlyerId()
	{
		if (sAppsFlyerId == null)
			sAppsFlyerId = Guid.NewGuid().ToString("N");
		return sAppsFlyerId;
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		string values = string.Empty;
		if (eventValues != null)
		{
			foreach (KeyValuePair<string, string> kv in eventValues)
				values += " " + kv.Key + "=" + kv.Value;
		}
		Log("event " + eventName + values + (sCurrencyCode != null ? " currency=" + sCurrencyCode : string.Empty) + " app=" + sAppId);
	}

	private static void Log(string line)
	{
		Console.WriteLine("[AppsFlyer] " + line);
	}
}
