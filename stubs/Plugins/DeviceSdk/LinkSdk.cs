// Stand-in for the device SDK that AndroidSdkImpl reaches through AndroidJavaClass ("com.priraro.www.link.SDK"): the
// storage permission, granted when asked and kept in a file beside the persistent folder (an unpack empties that folder), answered to the game the way the
// SDK does (RequestPermissionResult on the MgrLoginCallbackBehaviour object). A device with nothing signed in: the
// Google, Facebook and Huawei sign-ins answer that they failed; other calls do nothing.
using System.IO;
using System.Reflection;
using UnityEngine;

public static class LinkSdk
{
	const string ClassName = "com.priraro.www.link.SDK";
	const string Receiver = "MgrLoginCallbackBehaviour";

	static string GrantFile
	{
		get { return Application.persistentDataPath.TrimEnd('/') + ".permission"; }
	}

	public static void Install()
	{
		AndroidJavaObject.Register(ClassName, Call);
	}

	static object Call(string method, object[] args)
	{
		switch (method)
		{
			case "HadPermission":
				return File.Exists(GrantFile);
			case "RequestPermission":
				File.WriteAllText(GrantFile, "granted");
				Send(Receiver, "RequestPermissionResult", "granted");
				return null;
			case "LoginGoogle":
			case "LoginFacebook":
			case "LoginHuawei":
				Send(Receiver, method + "Failed", "no account signed in on this device");
				return null;
			default:
				return null;
		}
	}

	// UnitySendMessage: the named method of each script on the named object, with one string.
	static void Send(string objectName, string methodName, string value)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null)
			return;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
			if (m != null)
				m.Invoke(mb, new object[] { value });
		}
	}
}
