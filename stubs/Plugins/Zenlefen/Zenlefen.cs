// Stand-in for the publisher's account sign-in service (Zenlefen), which is not rebuilt here: no account
// can be signed in, so every login reports failure to its caller. Compiled into the game assembly (it
// answers through the game's Http.IReqResult).
using System;

public static class Zenlefen
{
	[Serializable]
	public class LoginResult
	{
		public string webToken;
	}

	public static void SyncLogin(string username, string password, Http.IReqResult result)
	{
		UnityEngine.Debug.Log("Zenlefen stand-in: no sign-in service on this machine");
		result.OnFaild("sign-in service not available");
	}
}
