/*
 * Handles the tourist account, identified by a tourist account string stored in AccountMgr and the
 * device's unique identifier. Valid uses the stored account when there is one. Otherwise it shows
 * a 20-second waiting panel, starts a LoginTimeoutMgr action and asks LoginMgr for tourist
 * validation, with HidePanel given to both as the callback that starts the guide. CreateAccount
 * sends the device id, connecting first if needed, and CreateAccountResult saves Account and logs
 * into the game. The static IsInvokeSdk decides whether a bound-platform answer requests tourist
 * validation again.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 游客账号登入实现
    /// </summary>
    public class TouristLoginImpl : LoginImpl
    {
        private string mDeviceUniqueIdentifier;

        /// <summary>
        /// Static, so all instances share it; IOSLoginImpl also clears it before its SDK calls.
        /// </summary>
        public static bool IsInvokeSdk;

        public TouristLoginImpl()
            : base()
        {
            // Read once at construction and reused by every tourist create request.
            mDeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
            IsInvokeSdk = false;
        }

        public override proto.EAccountType GetLoginType()
        {
            return proto.EAccountType.AT_TOURIST;
        }

        public override void SdkLoginValid()
        {
            CurrentStatus = CStatus.VALID;
            SimpleSingleton<LoginMgr>.Instance.ValidOrBindAccount(proto.EAccountType.AT_TOURIST, null, null, null);
        }

        public override void SdkLoginBind()
        {
            CurrentStatus = CStatus.BIND;
            SimpleSingleton<LoginMgr>.Instance.ValidOrBindAccount(proto.EAccountType.AT_TOURIST, null, null, null);
        }

        public override void Valid(string account, string token, object extra)
        {
            //本地查找游客账户
            Account = SimpleSingleton<AccountMgr>.Instance.GetTouristAccount();
            if (StringExt.Filled(Account))
            {
                RequestValid();
            }
            else
            {
                LoginSdk();
            }
        }

        public override void ValidResult(ulong uid, string account)
        {
            //获取游客账户错误
            if (uid == 0)
            {
                LoginSdk();
            }
            else
            {
                // "UID有效"
                GameLogin();
            }
        }

        public override void CreateAccount()
        {
            UIPanelManager.ShowWaitingPanel(1, null, true, -1f, 11010, 0, 0);
            if (SimpleSingleton<NetworkManager>.Instance.NetworkOK)
            {
                SendAccountCreateTouristAccountReq();
            }
            else
            {
                E_GameEvent.sNotifier.Regist("CONNECT_SERVER", ConnectCallBack);
                GameLogic.Instance.ConnectLoginServer();
            }
        }

        private void ConnectCallBack(ref EventArguments e)
        {
            E_GameEvent.sNotifier.Remove("CONNECT_SERVER", ConnectCallBack);
            SendAccountCreateTouristAccountReq();
        }

        private void SendAccountCreateTouristAccountReq()
        {
            proto.AccountCreateTouristAccountReq req = new proto.AccountCreateTouristAccountReq();
            req.device_id = mDeviceUniqueIdentifier;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x000F0002, req);
        }

        public override void CreateAccountResult(ulong uid, string account)
        {
            // Saves the Account property rather than the account argument. GameLogin then needs
            // that Account to be filled.
            SimpleSingleton<AccountMgr>.Instance.SaveTouristAccount(Account);
            // "游客登录成功";
            GameLogin();
        }

        public override void CurrentLoginAccountBindPlatforms(System.Collections.Generic.List<proto.AccountKey> accounts)
        {
            base.CurrentLoginAccountBindPlatforms(accounts);

            //重构成不管是手动绑定还是游戏抬头自动引导, 由CurrentLoginAccountBindPlatforms决定是否弹抬头
            if (false == IsInvokeSdk)
            {
                SimpleSingleton<LoginMgr>.Instance.SdkLoginValid(proto.EAccountType.AT_TOURIST);
            }
            else
            {
                IsInvokeSdk = false;
            }
        }

        public override void Clear()
        {
            base.Clear();
            IsInvokeSdk = false;
        }

        private void LoginSdk()
        {
            UIPanelManager.ShowWaitingPanel(6, HidePanel, false, 20f, 57, 6010, 0);
            LoginTimeoutMgr.Ins.StartAction(HidePanel, 20f);
            SimpleSingleton<LoginMgr>.Instance.SdkLoginValid(proto.EAccountType.AT_TOURIST);
        }

        private void HidePanel()
        {
            UIPanelManager.HideWaitingPanel();
            //开始新手引导
            StartBattleGuide();
        }
    }
}
