/*
 * Facebook account login that plugs into the shared login flow. SdkLoginValid and SdkLoginBind
 * record whether this is a lookup or a bind in CurrentStatus, then start the SDK Facebook login.
 * Results come back through ValidResult, and through TouristAccountBindPlatform when a locally
 * stored tourist account must be checked. If the Facebook account is already bound, the confirm
 * dialog copies Account and Token into temporary fields and registers this object as
 * LoginMgr.Relogin. Relogin later replays those values through Valid and then clears them.
 */
using proto;

namespace DRALEBEX
{
    public class FacebookLoginImpl : LoginImpl
    {
        /// <summary>
        /// Holds Account and Token while the account scene reloads after the already-bound dialog's
        /// confirm button. Relogin reads them back and then nulls them.
        /// </summary>
        private string mTempAccount;
        private string mTempToken;

        public override EAccountType GetLoginType()
        {
            return EAccountType.AT_FACEBOOK;
        }

        public override void SdkLoginValid()
        {
            // VALID marks a lookup login; SdkLoginBind starts the same SDK call but records BIND
            // instead.
            CurrentStatus = CStatus.VALID;

            SdkMgr.Ins.LoginFacebook();
        }

        public void FaceBookLoginCallBack()
        {
        }

        public override void SdkLoginBind()
        {
            CurrentStatus = CStatus.BIND;

            SdkMgr.Ins.LoginFacebook();
        }

        public override void Relogin()
        {
            // The stashed values are restored before Valid runs and cleared only afterwards, so
            // Valid sees the credentials captured in AlreadyBindAccount.
            Account = mTempAccount;
            Token = mTempToken;
            Valid(Account, Token, Extra);

            mTempAccount = null;
            mTempToken = null;
        }

        /// <summary>
        /// 查找账户结果
        /// </summary>
        public override void ValidResult(ulong uid, string account)
        {
            // A uid of 0 is the case where no game account was found (Platform.UID documents 0 as
            // "account does not exist"). With a stored tourist account, the server is asked which
            // platforms it is bound to, and the answer arrives in TouristAccountBindPlatform.
            // Otherwise the battle guide starts.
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
        }

        /// <summary>
        /// 该账号已被绑定确认框
        /// </summary>
        public override void AlreadyBindAccount()
        {
            UIPanelManager.HidePanelByName("PanelSignIn", true);

            StateEnum.PanelTipsWithTwoBtnParam panelParam = StateEnum.PanelTipsWithTwoBtnParam.Get();
            panelParam.Title = ExtensionMethods.GetStringById(375);
            panelParam.Content = ExtensionMethods.GetStringById(11036);
            panelParam.LeftBtnTip = ExtensionMethods.GetStringById(43);
            panelParam.BtnLeftCallBack = delegate
            {
                // Confirm copies the credentials before the scene load and makes this object the
                // pending relogin, so Relogin can replay them later. Cancel clears the pending
                // relogin.
                mTempAccount = Account;
                mTempToken = Token;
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
            // uid 0 starts the battle guide. A null platform means the tourist account has no
            // binding yet, so these Facebook credentials are bound to it through the tourist
            // login. Otherwise a dialog offers either the battle guide or validating the tourist
            // login.
            if (uid == 0)
            {
                StartBattleGuide();
            }
            else if (platform == null)
            {
                SimpleSingleton<LoginMgr>.Instance.GetLoginByType(EAccountType.AT_TOURIST).BindAccount(GetLoginType(), Account, Token, Extra);
            }
            else
            {
                UIPanelManager.HidePanelByName("PanelSignIn", true);

                StateEnum.PanelTipsWithTwoBtnParam panelParam = StateEnum.PanelTipsWithTwoBtnParam.Get();
                panelParam.Title = ExtensionMethods.GetStringById(375);
                panelParam.Content = ExtensionMethods.GetStringById(11037);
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
        }
    }
}
