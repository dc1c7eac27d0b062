/*
 * Supplies the Steam account type. The SDK steps only record VALID or BIND in CurrentStatus, and
 * validation goes straight to RequestValid. A zero uid from validation starts the guide through
 * LoginSdk, and a non-zero uid continues to GameLogin.
 */
using UnityEngine;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// Steam账户登入实现
    /// </summary>
    public class SteamLoginImpl : LoginImpl
    {
        private string mTempAccount;
        private string mTempToken;

        public SteamLoginImpl()
            : base()
        {
        }

        public override EAccountType GetLoginType()
        {
            return EAccountType.AT_STEAM;
        }

        public override void SdkLoginValid()
        {
            CurrentStatus = CStatus.VALID;
        }

        public override void SdkLoginBind()
        {
            CurrentStatus = CStatus.BIND;
        }

        /// <summary>
        /// The arguments are ignored; the request is built from GetAuthAccount.
        /// </summary>
        public override void Valid(string account, string token, object extra)
        {
            RequestValid();
        }

        public override void Relogin()
        {
            Account = mTempAccount;
            Token = mTempToken;
            Valid(Account, Token, Extra);
            mTempAccount = null;
            mTempToken = null;
        }

        public override void ValidResult(ulong uid, string account)
        {
            //获取游客账户错误
            if (uid == 0)
            {
                // For uid 0, LoginSdk here only starts the battle guide, the same outcome as the
                // base class.
                LoginSdk();
            }
            else
            {
                // "UID有效"
                GameLogin();
            }
        }

        public override AuthAccount GetAuthAccount()
        {
            AuthAccount auth_account = new AuthAccount();

            return auth_account;
        }

        private void LoginSdk()
        {
            StartBattleGuide();
        }
    }
}
