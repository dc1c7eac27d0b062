/*
 * Google Play login built on ReloginImpl. Both SDK entry points clear TouristLoginImpl.IsInvokeSdk
 * and record VALID or BIND before starting the SDK Google login. ValidResult chooses among several
 * paths from three inputs: whether the login or account scene is active, whether the uid is 0, and
 * whether a current login exists. The outcome is the battle guide, creating a tourist account from
 * this one, a bind or rebind dialog, or GameLogin. AlreadyBindAccount's dialog either rebinds a
 * tourist login with IsRelogin set or reloads the scene for other login types.
 */
using proto;

namespace DRALEBEX
{
    public class GoogleLoginImpl : ReloginImpl
    {
        

        public GoogleLoginImpl()
        {
            
        }

        public override EAccountType GetLoginType()
        {
            return EAccountType.AT_ANDROID_GOOGLE_PLAY;
        }

        public override void SdkLoginValid()
        {
            // IsInvokeSdk is cleared on both the validate and bind paths before the SDK call.
            TouristLoginImpl.IsInvokeSdk = false;
            CurrentStatus = CStatus.VALID;

            SdkMgr.Ins.LoginGoogle();
        }

        public override void SdkLoginBind()
        {
            TouristLoginImpl.IsInvokeSdk = false;
            CurrentStatus = CStatus.BIND;
            SdkMgr.Ins.LoginGoogle();
        }
        
        /// <summary>
        /// 查找账户结果
        /// </summary>
        public override void ValidResult(ulong uid, string account)
        {
            // Inside the login or account scene, only the uid decides the path. Outside it, the
            // current login and GameConfig.uid also take part.
            if (SimpleSingleton<GlobalFunction>.Instance.IsInLoginOrAccountScene())
            {
                if (uid == 0)
                {
                    StartBattleGuide();
                }
                else
                {
                    CreateTouristAccountByOtherAccount();
                }
            }
            else if (uid == 0)
            {
                if (SimpleSingleton<LoginMgr>.Instance.CurrentLogin != null)
                {
                    UIPanelManager.HidePanelByName("PanelSignIn", true);

                    StateEnum.PanelTipsWithTwoBtnParam panelParam = StateEnum.PanelTipsWithTwoBtnParam.Get();
                    panelParam.Title = ExtensionMethods.GetStringById(375);
                    // A non-null binding means the current login already has a Google Play
                    // platform attached. In that case confirming sets mRspCreateResult and starts
                    // the battle guide. Otherwise confirming binds this Google account to the
                    // current login.
                    if (SimpleSingleton<LoginMgr>.Instance.CurrentLogin.GetBindPlatform(GetLoginType()) != null)
                    {
                        panelParam.Content = ExtensionMethods.GetStringById(11029);
                        panelParam.LeftBtnTip = ExtensionMethods.GetStringById(11019);
                        panelParam.BtnLeftCallBack = delegate
                        {
                            mRspCreateResult = true;
                            StartBattleGuide();
                        };
                    }
                    else
                    {
                        panelParam.Content = ExtensionMethods.GetStringById(11025);
                        panelParam.LeftBtnTip = ExtensionMethods.GetStringById(11018);
                        panelParam.BtnLeftCallBack = delegate
                        {
                            SimpleSingleton<LoginMgr>.Instance.CurrentLogin.BindAccount(GetLoginType(), Account, Token, Extra);
                        };
                    }

                    panelParam.RightBtnTip = ExtensionMethods.GetStringById(57);
                    UIPanelManager.ShowTipsWithTwoBtn(panelParam);
                }
                else
                {
                    StartBattleGuide();
                }
            }
            else if (SimpleSingleton<LoginMgr>.Instance.CurrentLogin != null)
            {
                // A found uid that differs from GameConfig.uid gets a dialog; the same uid goes
                // straight to GameLogin.
                if (uid != GameConfig.uid)
                {
                    UIPanelManager.HidePanelByName("PanelSignIn", true);

                    StateEnum.PanelTipsWithTwoBtnParam panelParam = StateEnum.PanelTipsWithTwoBtnParam.Get();
                    panelParam.Title = ExtensionMethods.GetStringById(375);
                    panelParam.Content = ExtensionMethods.GetStringById(11028);
                    panelParam.LeftBtnTip = ExtensionMethods.GetStringById(43);
                    panelParam.BtnLeftCallBack = delegate
                    {
                        // IsRelogin is set before BindAccount, which receives the current login's
                        // type and credentials rather than this object's own.
                        IsRelogin = true;
                        ILogin currnetLogin = SimpleSingleton<LoginMgr>.Instance.CurrentLogin;
                        BindAccount(currnetLogin.GetLoginType(), currnetLogin.Account, currnetLogin.Token, currnetLogin.Extra);
                    };
                    panelParam.RightBtnTip = ExtensionMethods.GetStringById(57);
                    UIPanelManager.ShowTipsWithTwoBtn(panelParam);
                }
                else
                {
                   GameLogin();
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
            panelParam.Content = ExtensionMethods.GetStringById(11028);
            panelParam.LeftBtnTip = ExtensionMethods.GetStringById(43);
            panelParam.BtnLeftCallBack = delegate
            {
                ILogin login = SimpleSingleton<LoginMgr>.Instance.CurrentLogin;
                if (login!=null)
                {
                    // Only a tourist current login is rebound with IsRelogin. Any other type goes
                    // through ReloginLoadScene, and a null current login makes confirm do nothing.
                    if (login.GetLoginType() == EAccountType.AT_TOURIST)
                    {
                        IsRelogin = true;
                        BindAccount(login.GetLoginType(), login.Account, login.Token, login.Extra);
                    }
                    else
                    {
                        ReloginLoadScene();
                    }    
                }
            };

            panelParam.RightBtnTip = ExtensionMethods.GetStringById(57);
            panelParam.BtnRightCallBack = delegate
            {
                // Cancel clears the pending relogin.
                SimpleSingleton<LoginMgr>.Instance.Relogin = null;               
            };


            UIPanelManager.ShowTipsWithTwoBtn(panelParam);
        }
    }
}
