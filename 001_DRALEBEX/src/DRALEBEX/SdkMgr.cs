using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
public class SdkMgr:ISdk
{
    private static SdkMgr INSTANCE;

    private ISdk mSdk;



    private SdkMgr()
    {
#if UNITY_ANDROID
        mSdk = new AndroidSdkImpl();
#elif UNITY_IPHONE
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            mSdk = new IOSSdkEmptyImpl();
        }
        else
        {
            mSdk = new IOSSdkImpl();
        }
#endif
    }

    public static SdkMgr Ins
    {
        get
        {
            if (null == INSTANCE)
            {
                INSTANCE = new SdkMgr();
            }

            return INSTANCE;
        }
    }

  

    public void LoginGameCenter()
    {
        mSdk.LoginGameCenter();
    }

    public void LoginGoogle()
    {
        mSdk.LoginGoogle();
    }

    public void LogoutGoogle()
    {
        mSdk.LogoutGoogle();
    }

    public void LoginFacebook()
    {
        mSdk.LoginFacebook();
    }

    public void LoginHuawei()
    {
        mSdk.LoginHuawei();
    }

    public string GetSteamID()
    {
        return mSdk.GetSteamID();
    }

    public void LogoutFacebook()
    {
        mSdk.LogoutFacebook();
    }

    public void LoginHelpshift(string userId, string name, string email)
    {
        mSdk.LoginHelpshift(userId, name, email);
    }

    public void LogoutHelpshift()
    {
        mSdk.LogoutHelpshift();
    }

    public void ShowFAQs(Dictionary<string, object> extras)
    {
        mSdk.ShowFAQs(extras);
    }

    public  string GetAccount()
    {
        return mSdk.GetAccount();
    }

    public  void SaveAccount(string account)
    {
        mSdk.SaveAccount(account);
    }

    public  void DelAccount()
    {
        mSdk.DelAccount();
    }

    public void FireCustomLocalNotical(string time, string content, string noticationID = "")
    {
        mSdk.FireCustomLocalNotical(time, content, noticationID);
    }

    public  void RegisterLocalNotication()
    {
        mSdk.RegisterLocalNotication();
    }

    /// <summary>
    /// 立刻呼叫本地通知，这个方法是发送四个推送，主要是防止获取不到手机系统语言
    /// </summary>
    public void FireLocalNotical(string content1, string content2, string content3, string content4, string time)
    {
        mSdk.FireLocalNotical(content1, content2, content3, content4, time);
    }

    public string GetCountry()
    {
        return mSdk.GetCountry();
    }

    public string GetLanguage()
    {
        return mSdk.GetLanguage();
    }

    public int GetSDAvailableSizeM()
    {
        return mSdk.GetSDAvailableSizeM();
    }

    public void ShareImage(string path)
    {
        mSdk.ShareImage(path);
    }

    public void SaveImage(string msg, string path)
    {
        mSdk.SaveImage(msg, path);
    }

    public void HideSplash()
    {
        mSdk.HideSplash();
    }

    public void Clear()
    {
        mSdk.LogoutFacebook();
        mSdk.LogoutHelpshift();
    }
	
	public void RequestPermission()
	{
		mSdk.RequestPermission();
	}

	public bool HadPermission()
	{
		return mSdk.HadPermission();
	}

    public void RateApp(string appid)
    {
        mSdk.RateApp(appid);
    }
}
}
