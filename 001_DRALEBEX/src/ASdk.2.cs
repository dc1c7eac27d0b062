using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for the platform SDKs; every member is a no-op or returns an empty default, so a platform
/// only overrides what it supports.
/// </summary>
public abstract class ASdk {

    public virtual void LoginHuawei() { }
    public virtual void LoginGoogle () { }

	public virtual void LogoutGoogle () { }

	public virtual void LoginFacebook () { }

	public virtual void LogoutFacebook () { }

	public virtual void LoginHelpshift (string userId, string name, string email) { }

	public virtual void LogoutHelpshift () { }

	public virtual void ShowFAQs (Dictionary<string, object> tagsDictionary) { }

    public virtual void LoginSteam() { }

    /// <summary>
    /// Default account is an empty string, while the PlayerPrefs variant can return null; callers
    /// should handle both.
    /// </summary>
    public virtual string GetAccount () {
		return "";
	}

	public virtual void SaveAccount (string account) { }

	public virtual void DelAccount () { }

	public virtual string GetCountry () {
		return "";
	}

	public virtual string GetLanguage () {
		return "";
	}

	/// <summary>
	/// Zero free space is the fallback for platforms without a real query.
	/// </summary>
	public virtual int GetSDAvailableSizeM () {
		return 0;
	}

	public virtual void ShareImage (string path) {}

	public virtual void AddSchedule (int hourOfDay, int minute, int second, int delaySeconds, string title, string content, int requestCode, string receiverClassName) {}

	public virtual void DelSchedule (int requestCode) {}

	public virtual void DelAllSchedule () {}

	public virtual void SaveImage (string msg, string path) {}

	public virtual void HideSplash () {}

    /// <summary>
    /// Reports no permission by default, so callers on such platforms will keep seeing it as
    /// missing.
    /// </summary>
    public virtual bool HadPermission() { return false; }

    public virtual void RequestPermission() { }

    public virtual void RateApp(string appid) { }

    
}
