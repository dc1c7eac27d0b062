/*
 * Base implementation of ISdk in which every member does nothing. The getters return fixed
 * defaults: null for the Steam ID and account, an empty string for country and language, 0 for
 * free storage and false for the permission check. Derived classes can override the members their
 * platform supports, and any member left alone keeps these no-op results.
 */
using System.Collections.Generic;
public class ASdk : ISdk
{

    public virtual string GetSteamID()
    {
        return null;
    }
    public virtual void LoginGameCenter()
    {
    }

    public virtual void LoginHuawei()
    {
    }

    public virtual void LoginGoogle()
    {
    }

    public virtual void LogoutGoogle()
    {
    }

    public virtual void LoginFacebook()
    {
    }

    public virtual void LogoutFacebook()
    {
    }

    public virtual void LoginHelpshift(string userId, string name, string email)
    {
    }

    public virtual void LogoutHelpshift()
    {
    }

    public virtual void ShowFAQs(Dictionary<string, object> extras)
    {
    }

    public virtual string GetAccount()
    {
        return null;
    }

    public virtual void SaveAccount(string account)
    {
    }

    public virtual void DelAccount()
    {
    }

    public virtual void RegisterLocalNotication()
    {

    }

    public virtual void FireLocalNotical(string content1, string content2, string content3, string content4, string time)
    {

    }

    public virtual void FireCustomLocalNotical(string time, string content, string noticationID = "")
    {

    }

    public virtual string GetCountry()
    {
        return string.Empty;
    }

    public virtual string GetLanguage()
    {
        return string.Empty;
    }

    /// <summary>
    /// Always reports 0 megabytes free here, so callers that compare against a required size will
    /// treat storage as insufficient unless a derived class overrides this.
    /// </summary>
    public virtual int GetSDAvailableSizeM()
    {
        return 0;
    }

    public virtual void ShareImage(string path)
    {

    }
    public virtual void SaveImage(string msg, string path)
    {

    }

    public virtual void HideSplash()
    {

    }

    public virtual void RequestPermission() { }

    /// <summary>
    /// Reports the permission as not granted unless overridden, even after RequestPermission has
    /// been called on this base.
    /// </summary>
    public virtual bool HadPermission() { return false; }

    public virtual void RateApp(string appid) { }

    public virtual void LoginSteam() { }

	public virtual void AddSchedule (int hourOfDay, int minute, int second, int delaySeconds, string title, string content, int requestCode, string receiverClassName) {}

	public virtual void DelSchedule (int requestCode) {}

	public virtual void DelAllSchedule () {}
}
