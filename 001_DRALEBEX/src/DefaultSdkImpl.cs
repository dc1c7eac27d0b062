/*
 * Fallback ASdk that keeps the account string in PlayerPrefs under one key and always reports
 * 99999 for free storage, so storage checks always pass.
 */
using UnityEngine;

public class DefaultSdkImpl : ASdk {

	private const string ACCOUNT_KEY = "Account";


	public override string GetAccount () {
		// A missing key gives back the null default.
		return PlayerPrefs.GetString (ACCOUNT_KEY, null);
	}

	public override void SaveAccount (string account) {
		PlayerPrefs.SetString (ACCOUNT_KEY, account);
	}

	public override void DelAccount () {
		PlayerPrefs.DeleteKey (ACCOUNT_KEY);
	}

	public override int GetSDAvailableSizeM () {
		return 99999;
	}
}
