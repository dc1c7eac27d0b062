/*
 * Adds a cross-account relogin cycle. ReloginLoadScene hides the sign-in panels, stashes Account,
 * Token and Extra, registers this object as LoginMgr.Relogin and loads the account scene. Relogin
 * later restores the stash and validates again. IsRelogin defers that reload until
 * SrcBindAccountResult, and mRspCreateResult makes CreateAccountResult bind the tourist account
 * first. Validation is skipped while LoginTimeoutMgr.IsExecuteAction is true.
 */
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 跨账户重登录实现
    /// </summary>
    public abstract class ReloginImpl : LoginImpl
    {
        /// <summary>
        /// 接收系统注销成功绑定处理方式
        /// </summary>
        protected bool mRspCreateResult;

        public ReloginImpl()
            : base()
        {
            IsRelogin = false;
            mRspCreateResult = false;
        }

        protected bool IsRelogin { get; set; }
        private string ReloginAccount { get; set; }
        private string ReloginToken { get; set; }
        private object ReloginExtra { get; set; }

        public override void Relogin()
        {
            Account = ReloginAccount;
            Token = ReloginToken;
            Extra = ReloginExtra;
            Valid(Account, Token, Extra);
            ReloginAccount = null;
            ReloginToken = null;
            ReloginExtra = null;
        }

        public override void Valid(string account, string token, object extra)
        {
            // While the timeout manager reports an executing action, the call does nothing.
            // Otherwise the pending action is cancelled before the base sends the validation.
            if (!LoginTimeoutMgr.Ins.IsExecuteAction)
            {
                LoginTimeoutMgr.Ins.CancelAction();
                base.Valid(account, token, extra);
            }
        }

        public override void CreateAccountResult(ulong uid, string account)
        {
            //现在不知道它是否需要在没有OnLogin的情况下登入游戏
            if (null == SimpleSingleton<LoginMgr>.Instance.CurrentLogin)
            {
                base.CreateAccountResult(uid, account);
            }
            //重约束2个平台的创角逻辑:
            //每次注销到欢迎界面会发送10034和10042分别创建GameCenter和TOURIST账户;
            //10034如果收到已创建过该平台的uid且有游戏角色则需要发送10042去创新身份, 如果没有则通知进入CreateRole;
            //10042会将身份数据重置(尤其是loginlastest), 但不会通知改变太多地方void ChangeLogin(ILogin login);
            else
            {
                if (mRspCreateResult)
                {
                    // The flag is used up once. LoginMgr.NotRspBindResult is set for the tourist
                    // bind that follows and is cleared on the other path.
                    mRspCreateResult = false;
                    SimpleSingleton<LoginMgr>.Instance.NotRspBindResult = true;
                    //再创建游客账户
                    BindAccount(EAccountType.AT_TOURIST, SimpleSingleton<AccountMgr>.Instance.GetTouristAccount(), null, null);
                }
                else
                {
                    SimpleSingleton<LoginMgr>.Instance.NotRspBindResult = false;
                }

                ReloginLoadScene();
            }
        }

        public override void SrcBindAccountResult()
        {
            if (IsRelogin)
            {
                IsRelogin = false;
                ReloginLoadScene();
            }
        }

        protected void ReloginLoadScene()
        {
            //隐藏登录面板
            UIPanelManager.HidePanelByName("PanelSignIn", true);
            //隐藏游客绑定面板
            UIPanelManager.HidePanelByNameFromStack("PanelOperationTipView", false);

            // Relogin reads this stash back and then empties it.
            ReloginAccount = Account;
            ReloginToken = Token;
            ReloginExtra = Extra;

            SimpleSingleton<LoginMgr>.Instance.Relogin = this;
            SimpleSingleton<GlobalFunction>.Instance.LoadAccountScene(false);
        }

        public override void Clear()
        {
            base.Clear();
            this.IsRelogin = false;
            this.mRspCreateResult = false;
        }
    }
}
