/*
 * Drives login through the Huawei account type. SdkLoginValid or SdkLoginBind records VALID or
 * BIND in CurrentStatus, then asks SdkMgr to start the Huawei sign-in. ValidResult continues to
 * GameLogin for a non-zero uid. For uid 0 it either requests the stored tourist account's bound
 * platforms or starts the guide. AlreadyBindAccount and TouristAccountBindPlatform show two-button
 * prompts. Their callbacks either register this object as LoginMgr.Relogin and reload the account
 * scene, or fall back to the tourist login. mTempAccount and mTempToken carry the credentials
 * across that reload into Relogin.
 */
using UnityEngine;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 华为账号登入实现
    /// </summary>
    public class HuaweiLoginImpl : LoginImpl
    {
        /// <summary>
        /// Credentials saved by the AlreadyBindAccount left-button callback so that Relogin can
        /// restore them; Relogin clears both once they have been passed to Valid.
        /// </summary>
        private string mTempAccount;
        private string mTempToken;

        public HuaweiLoginImpl()
            : base()
        {
        }

        public override EAccountType GetLoginType()
        {
            return EAccountType.AT_HUAWEI;
        }

        public override void SdkLoginValid()
        {
            CurrentStatus = CStatus.VALID;
            SdkMgr.Ins.LoginHuawei();
        }

        public override void SdkLoginBind()
        {
            CurrentStatus = CStatus.BIND;
            SdkMgr.Ins.LoginHuawei();
        }

        public override void Relogin()
        {
            // Extra is not saved alongside the temporary pair, so Valid receives whatever Extra
            // holds at this moment.
            Account = mTempAccount;
            Token = mTempToken;
            Valid(Account, Token, Extra);
            mTempAccount = null;
            mTempToken = null;
        }

        public override void ValidResult(ulong uid, string account)
        {
            // 游客登录
            if (uid == 0)
            {
                // 游客ID存在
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
                // "UID有效"
                GameLogin();
            }
        }

        public override void AlreadyBindAccount()
        {
            UIPanelManager.HidePanelByName("PanelSignIn", true);
            StateEnum.PanelTipsWithTwoBtnParam param = StateEnum.PanelTipsWithTwoBtnParam.Get();
            param.Title = ExtensionMethods.GetStringById(375);
            param.Content = ExtensionMethods.GetStringById(11040);
            param.LeftBtnTip = ExtensionMethods.GetStringById(43);
            param.BtnLeftCallBack = () =>
            {
                mTempAccount = Account;
                mTempToken = Token;
                // Registering this object as LoginMgr.Relogin pairs with the credentials saved
                // just above; the right button clears the registration instead.
                SimpleSingleton<LoginMgr>.Instance.Relogin = this;
                SimpleSingleton<GlobalFunction>.Instance.LoadAccountScene(false);
            };
            param.RightBtnTip = ExtensionMethods.GetStringById(57);
            param.BtnRightCallBack = () =>
            {
                SimpleSingleton<LoginMgr>.Instance.Relogin = null;
            };
            UIPanelManager.ShowTipsWithTwoBtn(param);
        }

        public override void TouristAccountBindPlatform(ulong uid, AccountKey platform)
        {
            // 游客未绑定任何平台账号
            if (uid == 0)
            {
                //直接开始新手引导
                StartBattleGuide();
            }
            else if (platform != null)
            {
                //"游客未绑定huawei", 提示玩家是使用游客ID还是绑定切换账户
                UIPanelManager.HidePanelByName("PanelSignIn", true);
                StateEnum.PanelTipsWithTwoBtnParam param = StateEnum.PanelTipsWithTwoBtnParam.Get();
                param.Title = ExtensionMethods.GetStringById(375);
                param.Content = ExtensionMethods.GetStringById(11041);
                param.LeftBtnTip = ExtensionMethods.GetStringById(43);
                param.BtnLeftCallBack = () =>
                {
                    StartBattleGuide();
                };
                param.RightBtnTip = ExtensionMethods.GetStringById(57);
                param.BtnRightCallBack = () =>
                {
                    // The right choice re-runs validation through the tourist login object held by
                    // LoginMgr rather than through this Huawei login.
                    SimpleSingleton<LoginMgr>.Instance.GetLoginByType(EAccountType.AT_TOURIST).SdkLoginValid();
                };
                UIPanelManager.ShowTipsWithTwoBtn(param);
            }
            else
            {
                //游客绑定hauwei
                SimpleSingleton<LoginMgr>.Instance.GetLoginByType(EAccountType.AT_TOURIST).BindAccount(GetLoginType(), Account, Token, Extra);
            }
        }
    }
}
