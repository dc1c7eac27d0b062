/*
 * Handles login through the iOS Game Center account type on top of ReloginImpl, so that switching
 * accounts can reload the account scene and validate again. Either SDK step clears
 * TouristLoginImpl.IsInvokeSdk, records VALID or BIND, and asks SdkMgr for the Game Center
 * sign-in. ValidResult branches on three things: whether the login or account scene is showing,
 * whether uid is 0, and whether LoginMgr already has a current login. Depending on these it starts
 * the guide, creates a tourist account tied to this one, binds, logs in, or asks about a relogin.
 * GetAuthAccount builds the server credential from the GameCenterInfo held in Extra.
 */
using System;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 账号登录实现
    /// </summary>
    public class IOSLoginImpl : ReloginImpl
    {
        public IOSLoginImpl()
            : base()
        {
        }

        public override EAccountType GetLoginType()
        {
            return EAccountType.AT_IOS_GAME_CENTER;
        }

        public override void SdkLoginValid()
        {
            // Clearing the shared tourist flag here means that a tourist
            // CurrentLoginAccountBindPlatforms running afterwards, while the flag is still false,
            // calls SdkLoginValid for the tourist type again.
            TouristLoginImpl.IsInvokeSdk = false;
            CurrentStatus = CStatus.VALID;
            SdkMgr.Ins.LoginGameCenter();
        }

        public override void SdkLoginBind()
        {
            TouristLoginImpl.IsInvokeSdk = false;
            CurrentStatus = CStatus.BIND;
            SdkMgr.Ins.LoginGameCenter();
        }

        /// <summary>
        /// Outside the login scene, with uid 0 and a current login, the prompt depends on whether
        /// that login already lists a Game Center binding. With a non-zero uid, the prompt appears
        /// only if the uid differs from GameConfig.uid while a current login exists.
        /// </summary>
        public override void ValidResult(ulong uid, string account)
        {
            //首次登录界面
            if (SimpleSingleton<GlobalFunction>.Instance.IsInLoginOrAccountScene())
            {
                // 游客登录 uid == 0
                if (0 == uid)
                {
                    StartBattleGuide();
                }
                else
                {
                    // 登录成功
                    CreateTouristAccountByOtherAccount();
                }
            }
            // 未首次登录界面
            else
            {
                // 游客登录 uid == 0
                if (0 == uid)
                {
                    // 游客之前登录过账户
                    if (null != SimpleSingleton<LoginMgr>.Instance.CurrentLogin)
                    {
                        UIPanelManager.HidePanelByName("PanelSignIn", true);
                        StateEnum.PanelTipsWithTwoBtnParam param = StateEnum.PanelTipsWithTwoBtnParam.Get();
                        param.Title = ExtensionMethods.GetStringById(375);
                        // 已绑定GameCenter
                        if (null != SimpleSingleton<LoginMgr>.Instance.CurrentLogin.GetBindPlatform(GetLoginType()))
                        {
                            param.Content = ExtensionMethods.GetStringById(11030);
                            param.LeftBtnTip = ExtensionMethods.GetStringById(11019);
                            param.BtnLeftCallBack = () =>
                            {
                                // Setting mRspCreateResult makes a later CreateAccountResult, when
                                // a current login exists, bind the tourist account and clear the
                                // flag before reloading the scene.
                                mRspCreateResult = true;
                                StartBattleGuide();
                            };
                        }
                        else
                        {
                            param.Content = ExtensionMethods.GetStringById(11026);
                            param.LeftBtnTip = ExtensionMethods.GetStringById(11018);
                            param.BtnLeftCallBack = () =>
                            {
                                // This binds the Game Center credentials onto the existing login,
                                // with that login as the source side of the transfer request.
                                SimpleSingleton<LoginMgr>.Instance.CurrentLogin.BindAccount(GetLoginType(), Account, Token, Extra);
                            };
                        }
                        param.RightBtnTip = ExtensionMethods.GetStringById(57);
                        UIPanelManager.ShowTipsWithTwoBtn(param);
                    }
                    else
                    {
                        StartBattleGuide();
                    }
                }
                else
                {
                    // 已经登录过账户, 而且本次登录账户与上次账户不一样, 提示玩家删除账户的角色或使用Gamecenter的角色
                    if (null != SimpleSingleton<LoginMgr>.Instance.CurrentLogin && uid != GameConfig.uid)
                    {
                        UIPanelManager.HidePanelByName("PanelSignIn", true);
                        StateEnum.PanelTipsWithTwoBtnParam param = StateEnum.PanelTipsWithTwoBtnParam.Get();
                        param.Title = ExtensionMethods.GetStringById(375);
                        param.Content = ExtensionMethods.GetStringById(11024);
                        param.LeftBtnTip = ExtensionMethods.GetStringById(43);
                        param.BtnLeftCallBack = () =>
                        {
                            // IsRelogin makes SrcBindAccountResult, when it runs, clear the flag
                            // and reload the account scene. The bind here takes the current
                            // login's type and credentials as the target and this Game Center
                            // login as the source.
                            IsRelogin = true;
                            //先刷新账户表
                            ILogin login = SimpleSingleton<LoginMgr>.Instance.CurrentLogin;
                            BindAccount(login.GetLoginType(), login.Account, login.Token, login.Extra);
                        };
                        param.RightBtnTip = ExtensionMethods.GetStringById(57);
                        UIPanelManager.ShowTipsWithTwoBtn(param);
                    }
                    // 登录成功, UID一样或者游客登录
                    else
                    {
                        GameLogin();
                    }
                }
            }
        }

        /// <summary>
        /// 发送账户服接口类型
        /// </summary>
        public override AuthAccount GetAuthAccount()
        {
            // Extra must hold a GameCenterInfo; otherwise the as-cast gives null and the next
            // field read throws NullReferenceException.
            GameCenterInfo info = Extra as GameCenterInfo;
            AuthAccount auth_account = new AuthAccount();
            auth_account.account = info.player_id;
            auth_account.account_type = (uint)GetLoginType();
            auth_account.signature = info.signature;
            auth_account.salt = info.salt;
            // The timestamp stays at the AuthAccount default when Filled reports false; a
            // non-numeric string makes UInt64.Parse throw FormatException.
            if (info.timestamp.Filled())
            {
                auth_account.timestamp = UInt64.Parse(info.timestamp);
            }
            auth_account.public_key_url = info.public_key_url;
            auth_account.app_id = info.app_bundle_id;

            return auth_account;
        }

        /// <summary>
        /// 玩家已绑定平台账户
        /// </summary>
        public override void AlreadyBindAccount()
        {
            UIPanelManager.HidePanelByName("PanelSignIn", true);
            StateEnum.PanelTipsWithTwoBtnParam param = StateEnum.PanelTipsWithTwoBtnParam.Get();
            param.Title = ExtensionMethods.GetStringById(375);
            param.Content = ExtensionMethods.GetStringById(11024);
            param.LeftBtnTip = ExtensionMethods.GetStringById(43);
            param.BtnLeftCallBack = () =>
            {
                ILogin login = SimpleSingleton<LoginMgr>.Instance.CurrentLogin;
                // A null current login makes the left button do nothing. A tourist current login
                // is bound from this login and reloads after the answer; any other type reloads
                // the account scene at once.
                if (null != login)
                {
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
            param.RightBtnTip = ExtensionMethods.GetStringById(57);
            param.BtnRightCallBack = () =>
            {
                SimpleSingleton<LoginMgr>.Instance.Relogin = null;
            };
            UIPanelManager.ShowTipsWithTwoBtn(param);
        }
    }
}
