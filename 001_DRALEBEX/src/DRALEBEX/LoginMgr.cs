/*
 * Keeps one ILogin implementation per account channel and moves the validate, bind and game-login
 * flows between those channel objects and the server. Callers start validation through Login,
 * TryLogin or SdkLoginValid. The channel's result comes back through ValidOrBindAccount, and
 * GameLogin sends the game login request. The server replies registered by Init are sent on to the
 * matching ILogin by account type, so Init must run before any request. CurrentValid, CurrentBind
 * and CurrentLogin carry state from a request to its reply, and Clear resets them. IsTrigger
 * blocks repeat calls for five seconds, and LoginTimeoutMgr runs one delayed action at a time on a
 * GameLogic coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using proto;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// 渠道登陆管理器
	/// </summary>
	public class LoginMgr : SimpleSingleton<LoginMgr>
	{
		/// <summary>
		/// 是否允许调用，为false时不可触发login login1 relogin方法
		/// </summary>
		private bool mIsTrigger;
		/// <summary>
		/// 记录协程
		/// </summary>
		private Coroutine mTriggerCoroutine;

		/// <summary>
		/// 所有渠道登陆接口的容器，key=渠道类型 value=实例
		/// </summary>
		private Dictionary<EAccountType, ILogin> mLogins;
		/// <summary>
		/// 最后一次校验账户ok的渠道账户
		/// 最后一次绑定账户的渠道账户
		/// 每次登录账户不同需要置空
		/// 游戏登录ok
		/// </summary>
		private ILogin CurrentValid { get; set; }
		private ILogin CurrentBind { get; set; }

		/// <summary>
		/// 当前正在使用的账户渠道平台，必须保存
		/// 游戏登录ok
		/// </summary>
		public ILogin CurrentLogin { get; private set; }
		public LoginMgr()
		{
			// Each channel added here gets exactly one implementation; GetLoginByType returns null
			// for any type not added, such as ACCOUNT_TEST.
			mLogins = new Dictionary<EAccountType, ILogin>();
			mLogins.Add (EAccountType.AT_TOURIST, new TouristLoginImpl ());
			mLogins.Add (EAccountType.AT_ANDROID_GOOGLE_PLAY, new GoogleLoginImpl());
			mLogins.Add (EAccountType.AT_IOS_GAME_CENTER, new IOSLoginImpl());
			mLogins.Add (EAccountType.AT_FACEBOOK, new FacebookLoginImpl ());
			mLogins.Add (EAccountType.AT_ZENLEFEN, new ZenlefenLoginImpl ());
			mLogins.Add (EAccountType.AT_HUAWEI, new HuaweiLoginImpl ());
			mLogins.Add (EAccountType.AT_STEAM, new SteamLoginImpl ());

			// Starts open so the first entry call passes; with NotRspBindResult false the next
			// copy-account reply is handled normally.
			mIsTrigger = true;
			NotRspBindResult = false;
			LoginServerCallBack = null;
		}
		/// <summary>
		/// Reading the getter has side effects: an open gate returns true, closes itself and starts
		/// a coroutine that reopens it after 5 seconds, so later reads in that window return false.
		/// Example: Login at t=0 proceeds, a second Login at t=2 is ignored, and one at t=6
		/// proceeds. Setting true reopens the gate at once and stops the pending timer; setting
		/// false closes it without cancelling a pending timer.
		/// </summary>
		public bool IsTrigger
		{
			get 
			{
				if (mIsTrigger) 
				{
					mIsTrigger = false;
					mTriggerCoroutine = GameLogic.Instance.StartCoroutine (Trigger (5));
					return true;
				} 
				else 
				{
					return false;
				}
			}
			set
			{
				mIsTrigger = value;
				if (mIsTrigger) 
				{
					CancelTrigger ();
				}
			} 
		}
		/// <summary>
		/// 绑定账户确成功后page复位
		/// </summary>
		public bool NotRspBindResult { get; set; }


		public Action LoginServerCallBack;


		/// <summary>
		/// Read by TryRelogin, which uses it once and then sets it to null.
		/// </summary>
		public ILogin Relogin { get; set; }


		public void Init()
		{
			RegNetEvent ();
		}
		/// <summary>
		/// 发送登陆协议，成功后调用此方法
		/// </summary>
		public void UnpackResFinished()
		{
			GameConfig.AutoLoginServer = null;
			GameLogic.Instance.RequestServerInfo ();
		}
		/// <summary>
		/// IOS启动时渠道账户登录
		/// </summary>
		public void TryLogin()
		{
			if (GameConfig.AutoLogin) 
			{
				// Test accounts, Game Center and Google Play are skipped here. IsTrigger is
				// checked last, so the gate is consumed only when the type check passes.
				EAccountType type = AccountMgr.Instance.GetLoginType ();
				if (type != EAccountType.ACCOUNT_TEST && type != EAccountType.AT_IOS_GAME_CENTER && type != EAccountType.AT_ANDROID_GOOGLE_PLAY && IsTrigger)
				{
					SdkLoginValid (type);
				}
			}
		}
		/// <summary>
		/// IOS重新登陆
		/// </summary>
		public void TryRelogin()
		{
			if (Relogin != null && IsTrigger) 
			{
				// The relogin runs 0.6 seconds later and Relogin is cleared after it, so one
				// stored value triggers at most once.
				GlobalLogic.gGlobalTimer.SetTimeout (delegate(TimeoutInfo inf) 
				{
					Relogin.Relogin ();
					Relogin = null;
				}, 0.6f);
			}
		}
		/// <summary>
		/// 通用渠道登陆，只有游客渠道使用，glogin permissionImpl 需要提前调用平台登录
		/// </summary>
		public void Login(EAccountType type)
		{
			if (IsTrigger)
			{
				SdkLoginValid (type);
			}
		}
		/// <summary>
		/// 通用渠道登陆，如果是设备列表触发的调用
		/// </summary>
		public void SdkLoginValid(EAccountType type)
		{
			// The waiting panel shows even when the type has no implementation or the channel is
			// already logged in; ValidOrBindAccount and the UID-by-account reply hide it.
			UIPanelManager.ShowWaitingPanel (1, null, true, -1f, 11010, 0, 0);

			ILogin login = GetLoginByType (type);
			if (login != null) 
			{
				// SDK validation starts only for a channel that is not logged in and whose own
				// IsTrigger gate is open.
				if (!login.IsLogin && login.IsTrigger) 
				{
					login.SdkLoginValid ();
				}
			}
		}
		/// <summary>
		/// 通用渠道帐号绑定
		/// </summary>
		public void Bind(EAccountType type)
		{
			// Binding needs a logged-in current account and is skipped when that account already
			// returns a platform for this type.
			if (CurrentLogin != null)
			{
				if (CurrentLogin.IsLogin)
				{
					if (CurrentLogin.GetBindPlatform(type) == null) 
					{
						ILogin login = GetLoginByType (type);
						if (login != null && login.IsTrigger) 
						{
							login.SdkLoginBind ();
						}
					}
				}
			}
		}
		/// <summary>
		/// 通用游戏登陆
		/// </summary>
		public void GameLogin(EAccountType type, ulong uid, string account)
		{
			// Runs only while no game login is current. Clearing CurrentValid and CurrentBind
			// drops any pending validate or bind state before the new session starts, and the uid
			// is stored before the request, which sends the account type as an unsigned number.
			if (CurrentLogin == null)
			{
				CurrentBind = null;
				CurrentValid = null;
				CurrentLogin = GetLoginByType(type);
				GameConfig.uid = uid;
				GameLogic.Instance.mGameLogin.SendLoginReq(account, (uint)type);
			}
		}
		/// <summary>
		/// AccountType, UID, account校验或者绑定成功后消息到位
		/// </summary>
		public void ValidOrBindAccount(EAccountType type, string account = null, string token = null, object extra = null)
		{
			// The channel's CurrentStatus picks the flow. Credentials are copied only while a flow
			// is pending. VALID hands them to that channel's Valid, and BIND forwards them to the
			// logged-in account's BindAccount. Status then returns to NONE, so a repeated callback
			// reaches neither branch.
			UIPanelManager.HideWaitingPanel ();

			ILogin login = LoginMgr.Instance.GetLoginByType(type);
			if (login != null) 
			{
				if (login.CurrentStatus != CStatus.NONE) 
				{
					login.Account = account;
					login.Token = token;
					login.Extra = extra;
				}
				if (login.CurrentStatus == CStatus.VALID) 
				{
					CurrentValid = login;
					CurrentValid.Valid (account, token, extra);
				}
				else if (login.CurrentStatus == CStatus.BIND) 
				{
					CurrentBind = login;
					// The logged-in account is the bind target; CurrentBind stays set so the
					// copy-account reply can reach it in the already-bound case.
					CurrentLogin.BindAccount (CurrentBind.GetLoginType(), CurrentBind.Account, CurrentBind.Token, CurrentBind.Extra);
				}
				login.CurrentStatus = CStatus.NONE;
			}
		}
		/// <summary>
		/// 当前登陆账户人工校验
		/// </summary>
		public void CheckCurrentLogin()
		{
			if (CurrentLogin != null) 
			{
				CurrentLogin.CheckLogin ();
			}
		}
		/// <summary>
		/// 获取当前账户绑定平台，默认请求
		/// </summary>
		public void ReqCurrentLoginAccountBindPlatforms()
		{
			GetMyAccountsReq req = new GetMyAccountsReq ();
			NetworkManager.Instance.SendCmd((int)E_NetZoneCmd.GET_MY_ACCOUNTS_REQ, req);
		}
		/// <summary>
		/// 获取游客账户绑定平台，必须提前校验游客账户，默认请求
		/// </summary>
		public void ReqTouristAccountBindPlatforms()
		{
			AuthAccount auth = new AuthAccount ();
			// The request names the caller by the stored tourist account.
			auth.account_type = (uint)EAccountType.AT_TOURIST;
			auth.account = AccountMgr.Instance.GetTouristAccount ();

			AccountGetMyAccountsReq req = new AccountGetMyAccountsReq ();
			req.auth_account = auth;
			NetworkManager.Instance.SendCmd((int)E_NetZoneCmd.ACCOUNT_GET_MY_ACCOUNTS_REQ, req);
		}
		/// <summary>
		/// Steam账号登陆，获取绑定平台账号
		/// </summary>
		public void ReqSteamAccountBindPlatforms()
		{
			AuthAccount auth = new AuthAccount ();
			// Only the account type is filled in; no account string is set on this request.
			auth.account_type = (uint)EAccountType.AT_STEAM;

			AccountGetMyAccountsReq req = new AccountGetMyAccountsReq ();
			req.auth_account = auth;
			NetworkManager.Instance.SendCmd((int)E_NetZoneCmd.ACCOUNT_GET_MY_ACCOUNTS_REQ, req);
		}
		/// <summary>
		/// 当前渠道账户登陆成功
		/// </summary>
		public void CurrentLoginSuccess()
		{
			// Marks each implementation whose type equals CurrentLogin's as logged in and every
			// other one as logged out; with no current login nothing changes.
			if (CurrentLogin != null) 
			{
				Dictionary<EAccountType, ILogin>.ValueCollection value = mLogins.Values;
				Dictionary<EAccountType, ILogin>.ValueCollection.Enumerator it = value.GetEnumerator ();
				while (it.MoveNext()) 
				{
					if (it.Current.GetLoginType () == CurrentLogin.GetLoginType ()) 
					{
						it.Current.IsLogin = true;
					}
					else 
					{
						it.Current.IsLogin = false;	
					}
				}
			}
		}
		/// <summary>
		/// 登陆管理仓库数据获取
		/// </summary>
		public ILogin GetLoginByType(EAccountType type)
		{
			ILogin login = null;
			// TryGetValue leaves login null for unknown types, so every caller checks for null
			// before use.
			mLogins.TryGetValue (type, out login);
			return login;
		}
		/// <summary>
		/// 相关渠道账户内部数据的清理
		/// login底层侦测到立马清理数据，之后还会继续校验
		/// </summary>
		public void Clear()
		{
			// Resets the session. It drops the three current accounts, clears every channel,
			// zeroes the stored uid and reopens the gate directly. A pending Trigger coroutine
			// keeps running, but it only sets the gate to true again.
			CurrentValid = null;
			CurrentBind = null;

			CurrentLogin = null;

			Dictionary<EAccountType, ILogin>.ValueCollection value = mLogins.Values;
			Dictionary<EAccountType, ILogin>.ValueCollection.Enumerator it = value.GetEnumerator ();
			while (it.MoveNext()) 
			{
				it.Current.Clear ();
			}
			GameConfig.uid = 0;
			mIsTrigger = true;
			NotRspBindResult = false;
		}

		#region 请求响应

		/// <summary>
		/// 普通前置登陆
		/// </summary>
		private void RegNetEvent()
		{
			//通知登陆登陆服服务器成功
			BridgeZone.Instance.Regist ((int)E_NetZoneCmd.MAIN_LOGIN_RSP, delegate (ProtoBuf.IExtensible msg)
			{
				// On success, cached commands are flushed and the heartbeat is started; any other
				// code leaves the network state as it was.
				LoginRsp rsp = msg as LoginRsp;
				if (rsp.ret.ret == (int)ECODE.ECODE_SUCCESS)
				{
					//清楚普通协议缓存
					NetworkManager.Instance.FlushCacheInstructions();
					//启动心跳逻辑
					NetworkManager.Instance.StartHeartBeatLogic();
				}
			});

			/// <summary>
			/// 指定账户账户校正，返回uid 其他渠道登录/tour caucus
			/// </summary>
			BridgeZone.Instance.Regist ((int)E_NetZoneCmd.ACCOUNT_GET_UID_BY_ACCOUNT_RSP, delegate (ProtoBuf.IExtensible rsp) 
			{
				// Ends the wait started by SdkLoginValid. A nonzero code shows its localized text;
				// otherwise the uid and account are stored on the channel named in the reply, and
				// ValidResult continues the flow.
				UIPanelManager.HideWaitingPanel ();

				AccountGetUidByAccountRsp msg = rsp as AccountGetUidByAccountRsp;
				if (msg.ret.ret != 0)
				{
					UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(msg.ret.ret),true);
				}
				else 
				{
					ILogin login = GetLoginByType ((EAccountType)msg.account_type);
					if (login != null) 
					{
						login.UID = msg.uid;
						login.Account = msg.account;
						login.ValidResult (msg.uid, msg.account);
					}
				}
			});
			/// <summary>
			/// 创建游客账户
			/// </summary>
			BridgeZone.Instance.Regist ((int)E_NetZoneCmd.ACCOUNT_CREATE_TOURIST_ACCOUNT_RSP, delegate (ProtoBuf.IExtensible rsp) 
			{
				// Tourist creation always goes to the tourist implementation, with status reset to
				// NONE before CreateAccountResult; a failure code gets no handling here.
				AccountCreateTouristAccountRsp msg = rsp as AccountCreateTouristAccountRsp;
				if (msg.ret.ret == 0)
				{
					#region 返回创建渠道ok或者glogin

					ILogin login = GetLoginByType (EAccountType.AT_TOURIST);
					if (login != null) 
					{
						login.CurrentStatus = CStatus.NONE;
						login.UID = msg.uid;
						login.Account = msg.account;
						login.CreateAccountResult (msg.uid, msg.account);
					}
					#endregion
				}
			});
			/// <summary>
			/// 创建其他账户
			/// </summary>
			BridgeZone.Instance.Regist ((int)E_NetZoneCmd.ACCOUNT_CREATE_UID_BY_ACCOUNT_RSP, delegate (ProtoBuf.IExtensible rsp) 
			{
				AccountCreateUidByAccountRsp msg = rsp as AccountCreateUidByAccountRsp;
				if (msg.ret.ret == 0)
				{
					#region 返回创建渠道ok或者glogin

					// Same as tourist creation, but the channel comes from the reply's account
					// type.
					ILogin login = GetLoginByType ((EAccountType)msg.account_type);
					if (login != null) 
					{
						login.CurrentStatus = CStatus.NONE;
						login.UID = msg.uid;
						login.Account = msg.account;
						login.CreateAccountResult (msg.uid, msg.account);
					}
					#endregion
				}
			});
			/// <summary>
			/// 绑定指定账户
			/// </summary>
			BridgeZone.Instance.Regist ((int)E_NetZoneCmd.ACCOUNT_COPY_ACCOUNT_RSP, delegate (ProtoBuf.IExtensible rsp) 
			{
				// When NotRspBindResult is set, one copy-account reply is dropped and the flag is
				// cleared. The early return also skips the reset at the end, so CurrentValid and
				// CurrentBind stay as they were.
				if (NotRspBindResult) 
				{
					NotRspBindResult = false;
					return;
				}

				AccountCopyAccountRsp msg = rsp as AccountCopyAccountRsp;
				if (msg.ret.ret != 0)
				{
					// An already-bound error goes to the channel being bound; any other error, or
					// an already-bound error with no pending bind, shows a tip.
					if (msg.ret.ret == (int)ECODE.ECODE_ULTRAGUID_BINDED && CurrentBind != null) 
					{
						//该账户已被绑定，其他处理
						CurrentBind.AlreadyBindAccount ();
					}
					else 
					{
						UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(msg.ret.ret),true);
					}
				}
				else 
				{
					#region 返回绑定渠道ok或者glogin

					// With no game login yet, a successful copy finishes validation: the validated
					// channel takes the uid and starts the game login. With a login active, the
					// reply is a bind result for the current account and for the source and
					// destination channels; those lookups are used directly, so both types must be
					// ones registered in the constructor.
					if (CurrentLogin == null)
					{
						//glogin
						if (CurrentValid != null)
						{
							CurrentValid.UID = msg.uid;
							CurrentValid.GameLogin ();
						}
					}
					else 
					{
						CurrentLogin.BindAccountResult (msg.uid, (EAccountType)msg.src_account_type, msg.src_account, (EAccountType)msg.dst_account_type, msg.dst_account);
						GetLoginByType ((EAccountType)msg.src_account_type).SrcBindAccountResult ();
						GetLoginByType ((EAccountType)msg.dst_account_type).DstBindAccountResult ();
					}
					#endregion
				}
				// Pending validate and bind state is cleared after every reply that gets this far,
				// success or error.
				CurrentValid = null;
				CurrentBind = null;
			});
			/// <summary>
			/// 获取当前渠道平台绑定账户
			/// </summary>
			BridgeZone.Instance.Regist ((int)E_NetZoneCmd.GET_MY_ACCOUNTS_RSP, delegate (ProtoBuf.IExtensible rsp) 
			{
				GetMyAccountsRsp msg = rsp as GetMyAccountsRsp;
				if (msg.ret.ret == 0) 
				{
					if (CurrentLogin != null)
					{
						// Bound platform keys go to the current login only on success and only
						// while one exists.
						CurrentLogin.CurrentLoginAccountBindPlatforms (msg.account_keys);
					}
				}
			});
			/// <summary>
			/// 使用新游客账户替换旧游客账户 返回新游客账户
			/// </summary>
			BridgeZone.Instance.Regist ((int)E_NetZoneCmd.ACCOUNT_CREATE_TOURIST_ACCOUNT_BY_OTHER_ACCOUNT_RSP, delegate (ProtoBuf.IExtensible rsp) 
			{
				UIPanelManager.HideWaitingPanel();

				AccountCreateTouristAccountByOtherAccountRsp msg = rsp as AccountCreateTouristAccountByOtherAccountRsp;
				if (msg.ret.ret == 0) 
				{
					#region
					// The new tourist account is saved before the game login under the other
					// account type; GameLogin does nothing if a login is already current.
					AccountMgr.Instance.SaveTouristAccount (msg.tourist_account);
					GameLogin ((EAccountType)msg.other_account_type, msg.uid, msg.other_account);
					#endregion
				}
			});
			/// <summary>
			/// 获取游客账户绑定平台
			/// </summary>
			BridgeZone.Instance.Regist ((int)E_NetZoneCmd.ACCOUNT_GET_MY_ACCOUNTS_RSP, delegate (ProtoBuf.IExtensible rsp) 
			{
				AccountGetMyAccountsRsp msg = rsp as AccountGetMyAccountsRsp;
				if (msg.ret.ret == 0) 
				{
					if (CurrentValid != null)
					{
						// Picks the first key whose type equals the validated channel's type; keys
						// stays null when none match, and null is passed on. The whole reply is
						// ignored when no validation is pending.
						AccountKey keys = null;
						if (msg.account_keys.Count > 0) 
						{
							for (int i = 0; i < msg.account_keys.Count; i++) 
							{
								AccountKey key = msg.account_keys [i];
								if ((uint)CurrentValid.GetLoginType() == key.account_type) 
								{
									keys = key;
									break;
								}
							}
						}
						CurrentValid.TouristAccountBindPlatform (msg.uid, keys);
					}
				}
			});
		}
		#endregion
	
		private IEnumerator Trigger(float timeout)
		{
			// Reopens the gate after timeout seconds and drops its handle, so CancelTrigger will
			// not stop a coroutine that has finished.
			yield return new WaitForSeconds (timeout);
			mIsTrigger = true;
			mTriggerCoroutine = null;
		}
		private void CancelTrigger()
		{
			if (mTriggerCoroutine != null) 
			{
				GameLogic.Instance.StopCoroutine (mTriggerCoroutine);
				mTriggerCoroutine = null;
			}
		}
	}
	/// <summary>
	/// 批量超时处理，比如销毁时处理
	/// 执行过后就清理当前超时管理器
	/// </summary>
	public class LoginTimeoutMgr
	{
		/// <summary>
		/// Created on the first read of Ins.
		/// </summary>
		private static LoginTimeoutMgr INS;
		/// <summary>
		/// 是否执行过action操作
		/// </summary>
		private bool mIsExecuteAction;

		/// <summary>
		/// Non-null only while an action is waiting for its delay.
		/// </summary>
		private Coroutine mCoroutine;
		private LoginTimeoutMgr()
		{
			CancelAction ();
		}
		public static LoginTimeoutMgr Ins
		{
			get
			{
				if (INS == null) 
				{
					INS = new LoginTimeoutMgr ();
				}
				return INS;
			}
		}
		public void StartAction(Action action, float delay)
		{
			// Cancelling first means at most one delayed action is ever outstanding.
			CancelAction ();
			mCoroutine = GameLogic.Instance.StartCoroutine (Action(action, delay));
		}
		public void CancelAction()
		{
			mIsExecuteAction = false;
			if (mCoroutine != null) 
			{
				GameLogic.Instance.StopCoroutine (mCoroutine);
			}
			mCoroutine = null;
		}
		public bool IsExecuteAction
		{
			get
			{
				// True only after an action has run and no newer one is pending; StartAction and
				// CancelAction both reset it to false.
				return mCoroutine == null && mIsExecuteAction;
			}
		}
		private IEnumerator Action(Action action, float delay)
		{
			yield return new WaitForSeconds (delay);
			// The action runs before the state updates; if it throws, the coroutine stops,
			// mCoroutine stays set and IsExecuteAction stays false.
			action ();
			mCoroutine = null;
			mIsExecuteAction = true;
		}
	}
}
