/*
 * Keeps login state in PlayerPrefs: the chosen account type, an encoded Zenlefen username and
 * password pair, and a tourist account that is kept in step with SdkMgr. The getters return an
 * empty string when nothing is stored. Clear wipes the login type and the credentials but leaves
 * the tourist account.
 */
using UnityEngine;
using proto;

namespace DRALEBEX
{
public class AccountMgr : SimpleSingleton<AccountMgr>
{
    private const string ZENLEFEN_KEY = "s112233";
    private const string ZENLEFEN_USERNAME_KEY = "s123";
    private const string ZENLEFEN_PASSWORD_KEY = "s321";
    private const string LOGIN_TYPE_KEY = "s456";
    private const string TOURIST_KEY = "s567";

    private const byte A = 6;
    private const byte B = 7;
    private const byte C = 5;

    public EAccountType GetLoginType()
    {
        // Returns AT_UNDEFINED when no type was ever saved or after DelLoginType removed it.
        return (EAccountType)PlayerPrefs.GetInt(LOGIN_TYPE_KEY, (int)EAccountType.AT_UNDEFINED);
    }

    public void SaveZenlefen(string username, string password)
    {
        // Username and password use the same three constants in a different order (A,B,C against
        // B,A,C), and each getter decodes with its matching order. Changing one side alone stops
        // stored values from round-tripping.
        PlayerPrefs.SetString(ZENLEFEN_USERNAME_KEY, Encryption.Encode(username, A, B, C));
        PlayerPrefs.SetString(ZENLEFEN_PASSWORD_KEY, Encryption.Encode(password, B, A, C));
    }

    public string GetZenlefenUsername()
    {
        var username = PlayerPrefs.GetString(ZENLEFEN_USERNAME_KEY, string.Empty);
        if (username.Filled())
            return Encryption.Decode(username, A, B, C);
        return string.Empty;
    }

    public string GetZenlefenPassword()
    {
        var password = PlayerPrefs.GetString(ZENLEFEN_PASSWORD_KEY, string.Empty);
        if (password.Filled())
            return Encryption.Decode(password, B, A, C);
        return string.Empty;
    }

    public string GetTouristAccount()
    {
        string account = PlayerPrefs.GetString(TOURIST_KEY, string.Empty);
        // The local copy wins. If it is empty, the SDK's account is used and cached locally only
        // when non-empty. If the local copy exists, it is pushed back to the SDK so both hold the
        // same value.
        if (!account.Filled())
        {
            account = SdkMgr.Ins.GetAccount();

            if (account.Filled())
            {
                PlayerPrefs.SetString(TOURIST_KEY, account);
            }

        }
        else
        {
            SdkMgr.Ins.SaveAccount(account);
        }
      
        return account;
    }

    public void SaveLoginType(EAccountType loginType)
    {
        // DEBUG and IP logins are saved as tourist, so GetLoginType never returns those two values
        // after a save.
        if (loginType == EAccountType.DEBUG || loginType == EAccountType.IP)
        {
            loginType = EAccountType.AT_TOURIST;
        }
        PlayerPrefs.SetInt(LOGIN_TYPE_KEY, (int)loginType);
    }

    public void SaveTouristAccount(string account)
    {
        PlayerPrefs.SetString(TOURIST_KEY, account);
        SdkMgr.Ins.SaveAccount(account);
  }

    public void DelLoginType()
    {
        PlayerPrefs.DeleteKey(LOGIN_TYPE_KEY);
    }

    public void DelZenlefen()
    {
        PlayerPrefs.DeleteKey(ZENLEFEN_USERNAME_KEY);
        PlayerPrefs.DeleteKey(ZENLEFEN_PASSWORD_KEY);
    }

    public void DelTouristAccount()
    {
        PlayerPrefs.DeleteKey(TOURIST_KEY);
        SdkMgr.Ins.DelAccount();
    }

    public void Clear()
    {
        SimpleSingleton<AccountMgr>.Instance.DelLoginType();
        SimpleSingleton<AccountMgr>.Instance.DelZenlefen();
    }
}
}
