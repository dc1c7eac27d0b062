/*
 * Username-and-password login that runs through Zenlefen HTTP calls, with this object receiving
 * the results as an Http.IReqResult. SdkLoginValid tries the stored credentials; if either is
 * missing, or for SdkLoginBind, it opens the login panel instead. OnSuccess reads the web token
 * from the JSON reply and hands it to LoginMgr.ValidOrBindAccount, and ValidResult later saves the
 * username and password carried in Extra. OnFaild deletes the stored credentials and reopens the
 * panel. The already-bound dialog stashes Token and Extra for Relogin, as the other login types
 * do.
 */
using proto;

namespace DRALEBEX
{
    public class ZenlefenLoginImpl : LoginImpl,Http.IReqResult
    {
        /// <summary>
        /// Only Token and Extra are stashed; Relogin reuses the Account field as it stands.
        /// </summary>
        private string mTempToken;
        private object mTempExtra;

        public override EAccountType GetLoginType()
        {
            return EAccountType.AT_ZENLEFEN;
        }

        public override void SdkLoginBind()
        {
            CurrentStatus = CStatus.BIND;

            UIPanelManager.ShowPanelByCanvas2("PanelZenlefenLogin", null);
        }

        public override void SdkLoginValid()
        {
            CurrentStatus = CStatus.VALID;

            string username = SimpleSingleton<AccountMgr>.Instance.GetZenlefenUsername();
            string password = SimpleSingleton<AccountMgr>.Instance.GetZenlefenPassword();
            // Both stored values must be filled to log in without the panel. OnFaild deletes them,
            // so after a failure the next attempt shows the panel.
            if (username.Filled() && password.Filled())
            {
                Zenlefen.SyncLogin(username, password, this);
            }
            else
            {
                UIPanelManager.ShowPanelByCanvas2("PanelZenlefenLogin", null);
            }
        }

        /// <summary>
        /// The arguments are not used here; the call goes straight to RequestValid.
        /// </summary>
        public override void Valid(string account, string token, object extra)
        {
            RequestValid();
        }

        /// <summary>
        /// 查找账户结果
        /// </summary>
        public override void ValidResult(ulong uid, string account)
        {
            // This uid 0 handling matches the Facebook login: with a stored tourist account, its
            // bindings are queried; otherwise the battle guide starts.
            if (uid == 0)
            {
                if (SimpleSingleton<AccountMgr>.Instance.GetTouristAccount().Filled())
                {
                    SimpleSingleton<LoginMgr>.Instance.ReqTouristAccountBindPlatforms();
                }
                else
                {
                    StartBattleGuide();
                }    
            }
            else
            {
                GameLogin();
            }
            
            
            
            // Credentials are saved after either branch, but only when Extra carries both a
            // username and a password.
            if (Username.Filled() && Password.Filled())
            {
                SimpleSingleton<AccountMgr>
                    .Instance.SaveZenlefen(Username, Password);
            }
        }

        public override void Relogin()
        {
            Token = mTempToken;
            Extra = mTempExtra;
            Valid(Account, Token, Extra);
            mTempToken = null;
            mTempExtra = null;
        }

        /// <summary>
        /// 该账号已被绑定确认框
        /// </summary>
        public override void AlreadyBindAccount()
        {
            UIPanelManager.HidePanelByName("PanelSignIn", true);

            StateEnum.PanelTipsWithTwoBtnParam panelParam = StateEnum.PanelTipsWithTwoBtnParam.Get();
            panelParam.Title = ExtensionMethods.GetStringById(375);
            panelParam.Content = ExtensionMethods.GetStringById(11035);
            panelParam.LeftBtnTip = ExtensionMethods.GetStringById(43);
            panelParam.BtnLeftCallBack = delegate
            {
                // Confirm stashes Token and Extra, registers this object as the pending relogin,
                // and loads the account scene. Cancel clears the pending relogin.
                mTempToken = Token;
                mTempExtra = Extra;
                SimpleSingleton<LoginMgr>.Instance.Relogin = this;
                SimpleSingleton<GlobalFunction>.Instance.LoadAccountScene(false);
            };

            panelParam.RightBtnTip = ExtensionMethods.GetStringById(57);
            panelParam.BtnRightCallBack = delegate
            {
                SimpleSingleton<LoginMgr>.Instance.Relogin = null;
            };

            UIPanelManager.ShowTipsWithTwoBtn(panelParam);
        }

        public override void TouristAccountBindPlatform(ulong uid, proto.AccountKey platform)
        {
            // uid 0 returns early after starting the battle guide. Otherwise a non-null platform
            // shows a dialog, and a null platform binds to the tourist account.
            if (uid == 0)
            {
                StartBattleGuide();
                return;
            }

            if (platform != null)
            {
                UIPanelManager.HidePanelByName("PanelSignIn", true);
                StateEnum.PanelTipsWithTwoBtnParam panelParam = StateEnum.PanelTipsWithTwoBtnParam.Get();
                panelParam.Title = ExtensionMethods.GetStringById(375);
                panelParam.Content = ExtensionMethods.GetStringById(11038);
                panelParam.LeftBtnTip = ExtensionMethods.GetStringById(43);
                panelParam.BtnLeftCallBack = delegate
                {
                    StartBattleGuide();
                };
                panelParam.RightBtnTip = ExtensionMethods.GetStringById(57);
                panelParam.BtnRightCallBack = delegate
                {
                    ILogin login = SimpleSingleton<LoginMgr>.Instance.GetLoginByType(EAccountType.AT_TOURIST);
                    login.SdkLoginValid();
                };
                UIPanelManager.ShowTipsWithTwoBtn(panelParam);
            }
            else
            {
                //记录游客账号
                SimpleSingleton<LoginMgr>.Instance.GetLoginByType(EAccountType.AT_TOURIST).
                    BindAccount(GetLoginType(), Account, Token, Extra);
            }
        }

        public void OnSuccess(string content)
        {
            UIPanelManager.HidePanelByName("PanelZenlefenLogin", true);

            Zenlefen.LoginResult zenlefenLoginResult = UnityEngine.JsonUtility.FromJson<Zenlefen.LoginResult>(content);
            // The account is passed as null, the token is the parsed webToken, and the current
            // Extra is kept.
            SimpleSingleton<LoginMgr>.Instance.ValidOrBindAccount(EAccountType.AT_ZENLEFEN, null, zenlefenLoginResult.webToken, Extra);
        }

        public void OnFaild(string error)
        {
            UIPanelManager.ShowPanelByCanvas2("PanelZenlefenLogin", null);
            UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(11033), true, false, 0);
            // Deleting the stored credentials makes the next SdkLoginValid show the panel instead
            // of retrying them.
            SimpleSingleton<AccountMgr>.Instance.DelZenlefen();
            Logger.LogServerError("zenlefenLogin OnFaild = " + error);
        }

        private string Username
        {
            // Extra is expected to be an object array with the username at index 0 and the
            // password at index 1. A null Extra yields null, and any other type throws
            // InvalidCastException.
            get { return Extra == null ? null : ((object[])Extra)[0].ToString(); }
        }

        private string Password
        {
            get { return Extra == null ? null : ((object[])Extra)[1].ToString(); }
        }
    }
}
