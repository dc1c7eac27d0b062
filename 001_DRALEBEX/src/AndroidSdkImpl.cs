/*
 * Android version of the ASdk bridge that forwards each call to static methods on three Java
 * classes through Unity's JNI wrapper. The SDK class handles the Google, Facebook and Huawei
 * logins, Helpshift, sharing and permissions. The Account class gets, saves and deletes a stored
 * account string. The Setting class reports country, language and free storage, and handles image
 * saving, the splash screen and app rating. The constructor binds all three classes once, and
 * every override is a single static call with no caching or checks on the C# side.
 */
using UnityEngine;
using HSMiniJSON;

public class AndroidSdkImpl : ASdk {
	private AndroidJavaClass mAndroid;
	private AndroidJavaClass mAccount;
	private AndroidJavaClass mSetting;

	/// <summary>
	/// Each AndroidJavaClass handle is held for the object's lifetime, so every later call reuses
	/// the same three bindings.
	/// </summary>
	public AndroidSdkImpl () {
		mAndroid = new AndroidJavaClass("com.priraro.www.link.SDK");
		mAccount = new AndroidJavaClass("com.priraro.www.link.Account");
		mSetting = new AndroidJavaClass("com.priraro.www.link.Setting");
	}

    public override void LoginHuawei () {
        mAndroid.CallStatic("LoginHuawei");
    }
    public override void LoginGoogle () {
		mAndroid.CallStatic ("LoginGoogle");
	}

	public override void LogoutGoogle () {
		mAndroid.CallStatic ("LogoutGoogle");
	}

	public override void LoginFacebook () {
		mAndroid.CallStatic ("LoginFacebook");
	}

	public override void LogoutFacebook () {
		mAndroid.CallStatic ("LogoutFacebook");
	}

	public override void LoginHelpshift (string userId, string name, string email) {
		mAndroid.CallStatic ("LoginHelpshift", userId, name, email);
	}

	public override void LogoutHelpshift () {
		mAndroid.CallStatic ("LogoutHelpshift");
	}


	public override void ShowFAQs (System.Collections.Generic.Dictionary<string, object> extras) {
		// The extras dictionary is serialized to one JSON string, so the Java side receives a
		// single string argument instead of a map.
		mAndroid.CallStatic ("ShowFAQs", HSMiniJSON.Json.Serialize(extras));
	}

	public override string GetAccount () {
		return mAccount.CallStatic<string> ("Get");
	}

	public override void SaveAccount (string account) {
		// The bool that the Java Save returns is read and then dropped, so callers cannot tell
		// whether saving worked; DelAccount below does the same.
		mAccount.CallStatic<bool> ("Save", account);
	}

	public override void DelAccount () {
		mAccount.CallStatic<bool> ("Del");
	}

	public override string GetCountry () {
		return mSetting.CallStatic<string> ("GetCountry");
	}

	public override string GetLanguage () {
		return mSetting.CallStatic<string> ("GetLanguage");
	}

	/// <summary>
	/// The Setting class supplies the free-storage figure as an int; the M in the name suggests
	/// megabytes.
	/// </summary>
	public override int GetSDAvailableSizeM () {
		return mSetting.CallStatic<int> ("GetSDAvailableSizeM");
	}

	public override void ShareImage (string path) {
		// The generic ShareImage maps onto the Java method named ShareImageToFacebook, with the
		// file path passed as is.
		mAndroid.CallStatic ("ShareImageToFacebook", path);
	}

	public override void SaveImage (string msg, string path) {
        mSetting.CallStatic ("SaveImage", msg, path);
	}

	public override void HideSplash () {
		mSetting.CallStatic ("HideSplash");
	}

    public override void RequestPermission()
    {
        mAndroid.CallStatic("RequestPermission");
    }

        public override bool HadPermission()
    {
        return mAndroid.CallStatic<bool>("HadPermission");
    }

    public override void RateApp(string appid)
    {
        mSetting.CallStatic("RateApp", appid);
    }
}
