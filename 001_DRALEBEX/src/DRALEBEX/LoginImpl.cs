/*
 * Holds the shared state and server round trips for every account type: credentials (UID, Account,
 * Token, Extra), login flags, and a table of platforms bound to the current identity. Subclasses
 * supply the account type and the SDK start-up. The base turns credentials into AuthAccount
 * requests to validate, create or transfer accounts. When the network is down it connects to the
 * login server first and sends once the CONNECT_SERVER event fires. ValidResult and the other
 * result methods react to a returned uid. They lead either to GameLogin or to StartBattleGuide,
 * whose guide end or direct fallback calls CreateAccount. The constructor calls Clear.
 */
using System;
using System.Collections.Generic;
using proto;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 账户的逻辑类
    /// </summary>
    public abstract class LoginImpl : ILogin
    {
        /// <summary>
        /// 已绑定账户列表
        /// </summary>
        private Dictionary<int, Platform> mBindPlatforms;

        /// <summary>
        /// Gate read through IsTrigger: Clear sets it to true, a read sets it to false, and Trigger
        /// sets it back to true three seconds later.
        /// </summary>
        private bool mIsTigger;
        /// <summary>
        /// 功能: 已经检测账户登入, 避免主城界面手动弹出与关闭, 再一次发送检查登入请求
        /// 使用: 只在2分钟最后检测到登入时进行赋值
        /// </summary>
        private bool mIsAlreadyCheckLogin;

        /// <summary>
        /// Each subclass's type is used as the dictionary key for bound-platform lookups and as
        /// account_type in the AuthAccount requests.
        /// </summary>
        public abstract EAccountType GetLoginType();
        /// <summary>
        /// Subclasses set CurrentStatus to VALID or BIND here, and most of them also begin their
        /// platform or tourist sign-in.
        /// </summary>
        public abstract void SdkLoginValid();
        public abstract void SdkLoginBind();

        public LoginImpl()
        {
            mBindPlatforms = new Dictionary<int, Platform>();
            // Clear empties mBindPlatforms, so the dictionary must be created before this call;
            // swapping the two lines would throw NullReferenceException.
            Clear();
        }

        /// <summary>
        /// 当前状态
        /// </summary>
        public CStatus CurrentStatus { get; set; }

        /// <summary>
        /// 用户唯一标识ID
        /// </summary>
        public ulong UID { get; set; }

        /// <summary>
        /// 账户名字
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 账户密合符
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 必要信息
        /// </summary>
        public object Extra { get; set; }

        /// <summary>
        /// 是否已登入
        /// </summary>
        public bool IsLogin { get; set; }

        /// <summary>
        /// 检查账户是否已经登录
        /// </summary>
        public bool IsTrigger
        {
            // Reading IsTrigger has a side effect. The first read returns true and arms a 3-second
            // timeout, and reads before Trigger fires return false. Example: reads at 0 s and 1 s
            // give true and then false; a read after 3 s gives true again.
            get
            {
                if (mIsTigger)
                {
                    mIsTigger = false;
                    GlobalLogic.gGlobalTimer.SetTimeout(Trigger, 3f);
                    return true;
                }

                return false;
            }
        }

        public void GameLogin()
        {
            // 确保玩家填完了所有的登录式中需要的数据, 再dispatch 10002
            if (0 < UID && StringExt.Filled(Account) && null == SimpleSingleton<LoginMgr>.Instance.CurrentLogin)
            {
                SimpleSingleton<AccountMgr>.Instance.SaveLoginType(GetLoginType());
                SimpleSingleton<LoginMgr>.Instance.GameLogin(GetLoginType(), UID, Account);
            }
        }

        public virtual void Relogin()
        { }

        public Platform GetBindPlatform(proto.EAccountType type)
        {
            Platform platform = null;
            // TryGetValue leaves platform null for a type that was never added to the table.
            mBindPlatforms.TryGetValue((int)type, out platform);
            return platform;
        }

        /// <summary>
        /// This default credential is the account name plus id_token; IOSLoginImpl and
        /// SteamLoginImpl override it.
        /// </summary>
        public virtual AuthAccount GetAuthAccount()
        {
            //默认实现非游客账户
            return new AuthAccount()
            {
                account_type = (uint)GetLoginType(),
                account = this.Account,
                id_token = this.Token
            };
        }

        /// <summary>
        /// The arguments are ignored here; RequestValid reads the credentials back through
        /// GetAuthAccount.
        /// </summary>
        public virtual void Valid(string account, string token, object extra)
        {
            RequestValid();
        }

        public virtual void ValidResult(ulong uid, string account)
        {
            // 获取游客账户错误
            if (uid == 0)
            {
                StartBattleGuide();
            }
            else
            {
                // UID有效
                GameLogin();
            }
        }

        public virtual void CreateAccount()
        {
            RequestCreateAccount();
        }

        public virtual void CreateAccountResult(ulong uid, string account)
        {
            CreateTouristAccountByOtherAccount();
        }

        public virtual void CreateTouristAccountByOtherAccount()
        {
            // Combines the device's unique identifier with this login's AuthAccount. It sends
            // directly, without the connect-first fallback that the other requests use.
            AccountCreateTouristAccountByOtherAccountReq req = new AccountCreateTouristAccountByOtherAccountReq();
            req.device_id = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            req.auth_account = GetAuthAccount();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x000F000E, req);
        }

        public virtual void BindAccount(proto.EAccountType dstType, string dstAccount, string dstToken, object dstExtra)
        {
            // This login is the source of the transfer, and the dst arguments describe the target
            // account.
            RequestBindAccount(dstType, dstAccount, dstToken, dstExtra);
        }

        public virtual void BindAccountResult(ulong uid, EAccountType srcType, string srcAccount, EAccountType dstType, string dstAccount)
        {
            //增加一个本地绑定记录
            Platform platform = GetBindPlatform(dstType);
            // Only a missing type is added, so a repeated result for the same type keeps the first
            // record; the event and the tip still fire every time.
            if (null == platform)
            {
                // The record uses this login's UID property, not the uid argument.
                platform = new Platform(UID, dstAccount, dstType);
                mBindPlatforms.Add((int)platform.Type, platform);
            }

            E_GameEvent.sNotifier.DispatchCmd("BIND_ACCOUNT_SUCCESS", dstType);
            UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(11034));
        }

        public virtual void SrcBindAccountResult()
        { }

        public virtual void DstBindAccountResult()
        { }

        public virtual void AlreadyBindAccount()
        { }

        public virtual void CurrentLoginAccountBindPlatforms(List<proto.AccountKey> accounts)
        {
            //初始已绑定账户列表
            mBindPlatforms.Clear();
            // Rebuilds the table from the server list and skips AT_TOURIST entries. Two entries of
            // the same non-tourist type would make Dictionary.Add throw ArgumentException.
            for (int i = 0, imax = accounts.Count; i < imax; i++)
            {
                proto.AccountKey key = accounts[i];
                proto.EAccountType type = (EAccountType)key.account_type;
                //过滤游客账户
                if (type != EAccountType.AT_TOURIST)
                {
                    mBindPlatforms.Add((int)type, new Platform(UID, key.account_id, type));
                }
            }
        }

        public virtual void TouristAccountBindPlatform(ulong uid, AccountKey platform)
        { }

        public void CheckLogin()
        {
            // Runs at most once between Clear calls. It needs IsLogin, and it sets the guard
            // before asking LoginMgr for the bound platforms.
            if (IsLogin && !mIsAlreadyCheckLogin)
            {
                mIsAlreadyCheckLogin = true;
                SimpleSingleton<LoginMgr>.Instance.ReqCurrentLoginAccountBindPlatforms();
            }
        }

        public void StartBattleGuide()
        {

            // With guide mode on, login flags are cleared, the connection is disposed and shadow
            // data is reset before the simulated role and guide 1 start. Account creation then
            // waits for BATTLE_GUIDE_END. With guide mode off, the account is created at once.
            if (ModelActiveConfig.IsGuideModeOpen)
            {
                DataManager datamanager = SimpleSingleton<DataManager>.Instance;

                datamanager.GlobalData.IsLoggedIn = false;
                datamanager.GlobalData.IsKickedOff = false;
                datamanager.GlobalData.IsLoginOut = false;
                datamanager.GlobalData.IsLoggingIn = false;

                SimpleSingleton<NetworkManager>.Instance.Dispose(false);

                //断开连接后消除影子空间原有数据, 还有一条进入引导后, 消除影子空间原有数据的逻辑
                GameLogic.Instance.SceneChangeLogic.InitShadowData();

                SimpleSingleton<GuideManager>.Instance.InitSimulateRoleInfo();
                SimpleSingleton<GuideManager>.Instance.InitGuide(1, null);

                // OnBattleGuideEnd answers the end of the guide by calling CreateAccount.
                E_GameEvent.sNotifier.Regist("BATTLE_GUIDE_END", OnBattleGuideEnd);
            }
            else
            {
                CreateAccount();
            }
        }

        public virtual void Clear()
        {
            CurrentStatus = CStatus.NONE;
            UID = 0;
            Account = null;
            Token = null;
            Extra = null;
            IsLogin = false;
            // Resetting mIsTigger to true makes the next IsTrigger read succeed after a logout.
            mIsTigger = true;
            mIsAlreadyCheckLogin = false;
            mBindPlatforms.Clear();
        }

        protected void RequestValid()
        {
            // Sends immediately when connected. Otherwise it registers a CONNECT_SERVER handler
            // and connects; the handler removes itself before sending, so a later connect does not
            // send again.
            if (SimpleSingleton<NetworkManager>.Instance.NetworkOK)
            {
                SendAccountGetUidByAccountReq();
            }
            else
            {
                E_GameEvent.sNotifier.Regist("CONNECT_SERVER", RequestValidCallBack);
                GameLogic.Instance.ConnectLoginServer();
            }
        }

        private void RequestValidCallBack(ref EventArguments e)
        {
            E_GameEvent.sNotifier.Remove("CONNECT_SERVER", RequestValidCallBack);
            SendAccountGetUidByAccountReq();
        }

        private void SendAccountGetUidByAccountReq()
        {
            AccountGetUidByAccountReq req = new AccountGetUidByAccountReq();
            req.auth_account = GetAuthAccount();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x000F0004, req);
        }

        protected void RequestCreateAccount()
        {
            // The waiting panel is shown before either path, so it also covers the connect delay.
            UIPanelManager.ShowWaitingPanel(1, null, true, -1f, 11010, 0, 0);
            if (SimpleSingleton<NetworkManager>.Instance.NetworkOK)
            {
                SendAccountCreateUidByAccountReq();
            }
            else
            {
                E_GameEvent.sNotifier.Regist("CONNECT_SERVER", RequestCreateAccountCallBack);
                GameLogic.Instance.ConnectLoginServer();
            }
        }

        private void RequestCreateAccountCallBack(ref EventArguments e)
        {
            E_GameEvent.sNotifier.Remove("CONNECT_SERVER", RequestCreateAccountCallBack);
            SendAccountCreateUidByAccountReq();
        }

        private void SendAccountCreateUidByAccountReq()
        {
            AccountCreateUidByAccountReq req = new AccountCreateUidByAccountReq();
            req.auth_account = GetAuthAccount();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x000F0006, req);
        }

        protected void RequestBindAccount(EAccountType dstType, string dstAccount, string dstToken, object extra)
        {
            AccountTransferAccountReq req = new AccountTransferAccountReq();

            // For both sides of the transfer, Game Center types read GameCenterInfo, tourist types
            // use the locally stored tourist account, and other types use account and id_token.
            // Example: an iOS login binding AT_TOURIST sends Game Center fields as the source and
            // the stored tourist account as the target.
            AuthAccount src_auth_account = new AuthAccount();
            //gamecenter
            if (GetLoginType() == EAccountType.AT_IOS_GAME_CENTER)
            {
                // The source reads this login's Extra while the target reads the extra argument;
                // each must be a GameCenterInfo or the cast gives null.
                GameCenterInfo info = Extra as GameCenterInfo;
                src_auth_account.account = info.player_id;
                src_auth_account.account_type = (uint)GetLoginType();
                src_auth_account.signature = info.signature;
                src_auth_account.salt = info.salt;
                if (info.timestamp.Filled())
                {
                    src_auth_account.timestamp = UInt64.Parse(info.timestamp);
                }
                src_auth_account.public_key_url = info.public_key_url;
                src_auth_account.app_id = info.app_bundle_id;
            }
            else
            {
                src_auth_account.account_type = (uint)GetLoginType();
                if (GetLoginType() == EAccountType.AT_TOURIST)
                {
                    src_auth_account.account = SimpleSingleton<AccountMgr>.Instance.GetTouristAccount();
                }
                else
                {
                    src_auth_account.account = Account;
                    src_auth_account.id_token = Token;
                }
            }

            AuthAccount dst_auth_account = new AuthAccount();
            //gamecenter
            if (dstType == EAccountType.AT_IOS_GAME_CENTER)
            {
                GameCenterInfo info = extra as GameCenterInfo;
                dst_auth_account.account = info.player_id;
                dst_auth_account.account_type = (uint)dstType;
                dst_auth_account.signature = info.signature;
                dst_auth_account.salt = info.salt;
                if (info.timestamp.Filled())
                {
                    dst_auth_account.timestamp = UInt64.Parse(info.timestamp);
                }
                dst_auth_account.public_key_url = info.public_key_url;
                dst_auth_account.app_id = info.app_bundle_id;
            }
            else
            {
                dst_auth_account.account_type = (uint)dstType;
                if (dstType == EAccountType.AT_TOURIST)
                {
                    dst_auth_account.account = SimpleSingleton<AccountMgr>.Instance.GetTouristAccount();
                }
                else
                {
                    dst_auth_account.account = dstAccount;
                    dst_auth_account.id_token = dstToken;
                }
            }

            req.src_auth_account = src_auth_account;
            req.dst_auth_account = dst_auth_account;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(0x000F000A, req);
        }

        private void OnBattleGuideEnd(ref EventArguments e)
        {
            CreateAccount();
        }

        private void Trigger(TimeoutInfo inf)
        {
            // Timeout callback armed by IsTrigger; it reopens the gate for the next read.
            mIsTigger = true;
        }
    }
}
