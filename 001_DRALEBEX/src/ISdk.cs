/*
 * Gathers the platform SDK surface the game calls through one interface: sign-in and sign-out for
 * several account providers, support FAQs, stored account text, country and language queries,
 * local notifications, free storage size, image sharing and saving, splash hiding, permissions and
 * app rating. A small static class beside it holds an achievement identifier constant.
 */
using System.Collections.Generic;

public static class GPGSIds
{
    public const string achievement_champtions = "YOUR_ACHIEVEMENT_ID";
}

public interface ISdk
{
    string GetSteamID();
    void LoginGameCenter();
    void LoginHuawei();
    void LoginFacebook();
    void LogoutFacebook();
    void LoginGoogle();
    void LogoutGoogle();
    void LoginHelpshift(string userId, string name, string email);
    void LogoutHelpshift();
    void ShowFAQs(Dictionary<string, object> extras);
    string GetAccount();
    void SaveAccount(string account);
    void DelAccount();
    string GetCountry();
    string GetLanguage();
    void RegisterLocalNotication();
    void FireCustomLocalNotical(string time, string content, string noticationID = "");
    void FireLocalNotical(string content1, string content2, string content3, string content4, string time);
    int GetSDAvailableSizeM();
    void ShareImage(string path);
    void SaveImage(string msg, string path);
    void HideSplash();
    void RequestPermission();
    bool HadPermission();
    void RateApp(string appid);
}
