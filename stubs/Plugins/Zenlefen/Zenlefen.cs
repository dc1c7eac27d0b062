// Stand-in for the Zenlefen account SDK: logs in with a user name and password over HTTP at the server that
// DRALEBEX_SERVER_URL names (<url>zenlefen/login), and hands the reply to the receiver on the frame loop.
// Compiled into the game assembly (its receiver is the game's Http.IReqResult), not into Plugins.dll.
using System;
using System.Collections;
using UnityEngine;

public class Zenlefen : MonoBehaviour
{
	public class LoginResult
	{
		public string webToken;
	}

	public static void SyncLogin(string username, string password, Http.IReqResult result)
	{
		string server = Environment.GetEnvironmentVariable("DRALEBEX_SERVER_URL");
		GameObject go = new GameObject("Zenlefen");
		DontDestroyOnLoad(go);
		go.AddComponent<Zenlefen>().StartCoroutine(Login(go, server, username, password, result));
	}

	static IEnumerator Login(GameObject go, string server, string username, string password, Http.IReqResult result)
	{
		yield return null;
		if (string.IsNullOrEmpty(server))
		{
			Destroy(go);
			result.OnFaild("DRALEBEX_SERVER_URL names no account server");
			yield break;
		}
		WWW www = new WWW(server + "zenlefen/login?username=" + Uri.EscapeDataString(username ?? "") + "&password=" + Uri.EscapeDataString(password ?? ""));
		yield return www;
		Destroy(go);
		if (!string.IsNullOrEmpty(www.error))
			result.OnFaild(www.error);
		else
			result.OnSuccess(www.text);
	}
}
