/*
 * Receives login and permission results as one-string callbacks and hands them to LoginMgr.
 * Success handlers split the string into a fixed number of parts and call ValidOrBindAccount with
 * the account type, ID and token, logging an error when the count is wrong. The Google and Game
 * Center handlers share TouristLoginImpl.IsInvokeSdk: the first of them to run sets it, and later
 * callbacks are then ignored. When a login fails in the login or account scene before the timeout
 * action runs, the handler falls back to the tourist login's StartBattleGuide.
 */
using UnityEngine;
using DRALEBEX;
using proto;
public class MgrLoginCallbackBehaviour : MonoBehaviour
{
    private void Awake()
    {
        // Keeps the object alive across scene loads, so callbacks still find it after the scene
        // changes.
        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable()
    {

    }
    public void RequestPermissionResult(string result)
    {
        // The result string is not read. Only the REQUEST_PERMISSION event is raised, with no
        // argument.
        E_GameEvent.sNotifier.DispatchAndRemove("REQUEST_PERMISSION", null);
    }
    #region 谷歌登陆的回调
    public void LoginGoogleSuccess(string result)
    {
        if (!TouristLoginImpl.IsInvokeSdk)
        {
            // The flag is set before parsing, so even a malformed result uses up the single
            // allowed callback.
            TouristLoginImpl.IsInvokeSdk = true;
            string[] sArray = result.Split('|');  //uid| name | email|token
            if (sArray.Length == 4)
            {
                string Id = sArray[0];
                string userId = sArray[1];
                string idToken = sArray[2];
                string email = sArray[3];
                // The Id comes from part 0 and the token from part 2, while parts 1 and 3 are
                // unused. For "a|b|c|d", the Id is a and the token is c.
                SimpleSingleton<LoginMgr>.Instance.ValidOrBindAccount(EAccountType.AT_ANDROID_GOOGLE_PLAY, Id, idToken);
            }
            else
            {
                Debug.LogError("返回数据字符长度不合法");
            }
        }
    }

    public void LoginGoogleFailed(string result)
    {
        // IsTrigger is set on every failure, even when the fallback below does not run.
        SimpleSingleton<LoginMgr>.Instance.IsTrigger = true;
        if (!TouristLoginImpl.IsInvokeSdk && SimpleSingleton<GlobalFunction>.Instance.IsInLoginOrAccountScene() && !LoginTimeoutMgr.Ins.IsExecuteAction)
        {
            TouristLoginImpl.IsInvokeSdk = true;       //都已经走到失败了 把它置为true
            // Cancels the pending timeout action before starting the tourist fallback.
            LoginTimeoutMgr.Ins.CancelAction();     // 登陆超时机制
            SimpleSingleton<LoginMgr>.Instance.GetLoginByType(EAccountType.AT_TOURIST).StartBattleGuide();
        }
    }
    public void LogoutGoogleSuccess(string result)
    {

    }
    #endregion

    #region 华为登陆的回调
    public void LoginHuaweiSuccess(string result)
    {
        string[] sArray = result.Split('|');  //display_name| uid| token
        // Unlike the Google handler, this one has no IsInvokeSdk guard.
        if (sArray.Length == 3)
        {
            string displayName = sArray[0];
            string Id = sArray[1];
            string idToken = sArray[2];
            SimpleSingleton<LoginMgr>.Instance.ValidOrBindAccount(EAccountType.AT_HUAWEI, Id, idToken);
        }
        else
        {
            Debug.LogError("返回数据字符长度不合法");
        }
    }

    public void LoginHuaweiFailed(string result)
    {
        SimpleSingleton<LoginMgr>.Instance.IsTrigger = true;

    }
    public void LogoutHuaweiSuccess(string result)
    {

    }

    #endregion

    #region FB登陆的回调
    public void LoginFacebookSuccess(string result)
    {
        string[] sArray = result.Split('|');
        if (sArray.Length == 3)
        {
            string Id = sArray[0];
            string userId = sArray[1];
            string idToken = sArray[2];
            // The ID passed on is part 1, not part 0. Part 0 is unused.
            SimpleSingleton<LoginMgr>.Instance.ValidOrBindAccount(EAccountType.AT_FACEBOOK, userId, idToken);
        }
        else
        {
            Debug.LogError("返回数据字符长度不合法");
        }
    }

    public void LoginFacebookFailed(string result)
    {
        SimpleSingleton<LoginMgr>.Instance.IsTrigger = true;
    }
    public void LogoutFacebookSuccess(string result)
    {

    }
    #endregion

    #region  IOS GameCenter登录回调
    public void IOSGameGameCenterVerifySuccess(string result)
    {
        if (!TouristLoginImpl.IsInvokeSdk)
        {
            TouristLoginImpl.IsInvokeSdk = true;
            // The fields are separated by spaces. If there are not exactly six parts, nothing
            // further happens, but the flag is already set.
            string[] sArray = result.Split(' ');
            if (sArray.Length == 6)
            {
                GameCenterInfo gameInfo = new GameCenterInfo();
                gameInfo.signature = sArray[0];
                gameInfo.timestamp = sArray[1];
                gameInfo.salt = sArray[2];
                gameInfo.public_key_url = sArray[3];
                gameInfo.player_id = sArray[4];
                gameInfo.app_bundle_id = sArray[5];
                // Game Center passes no token. The GameCenterInfo object carries the data instead.
                SimpleSingleton<LoginMgr>.Instance.ValidOrBindAccount(EAccountType.AT_IOS_GAME_CENTER, gameInfo.player_id, null, gameInfo);
            }
        }
    }

    public void IOSGameGameCenterVerifyFail(string result)
    {
        SimpleSingleton<LoginMgr>.Instance.IsTrigger = true;
        if (!TouristLoginImpl.IsInvokeSdk && SimpleSingleton<GlobalFunction>.Instance.IsInLoginOrAccountScene() && !LoginTimeoutMgr.Ins.IsExecuteAction)
        {
            TouristLoginImpl.IsInvokeSdk = true;       //都已经走到失败了 把它置为true
            LoginTimeoutMgr.Ins.CancelAction();     // 登陆超时机制
            SimpleSingleton<LoginMgr>.Instance.GetLoginByType(EAccountType.AT_TOURIST).StartBattleGuide();
        }
    }
    public void IOSSaveImageSucess(string success)
    {
        // Shows the text for ID 64100 as a tip with no buttons. The success argument is not read.
        UIPanelManager.ShowTipsWithoutBtnForCanvas2(64100.GetStringById(), true);
    }
    public void PhotoAlbumPermissionsTips(string success)
    {
        UIPanelManager.ShowTipsWithoutBtnForCanvas2(14024.GetStringById(), true);
    }

    #endregion
}
