/*
 * Login screen. It picks the current server from GameConfig.ServerList by a saved dropdown index
 * and lets a free-form IP be typed when that server is the "Input IP" entry. It starts login with
 * the account name saved in PlayerPrefs. A login in progress is tracked by DataGlobal.IsLoggingIn;
 * a six-second timeout or a CONNECT_FAILED_ZONE pipe message clears it so the button works again.
 * Changing server hides this panel and opens the server list through a panel event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelLoginView : BasePanelAdapter
    {
        #region 注册的所有组件
        //区服列表
        private Text mCurServerName;
        //提示信息
        private Text mNotes;
        //登陆按钮
        private GameObject mBtnLogin;
        //选择服务器页面的按钮
        private GameObject mBtnChangeServer;

        //输入Ip
        private InputField mInputServerIp;
        #endregion

        /// <summary>
        /// Holds the GlobalData reference taken when the panel object is constructed. Dispose sets
        /// it to null, and each use checks for null first.
        /// </summary>
        DataGlobal dg = DataManager.Instance.GlobalData;

        public PanelLoginView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_LOGIN);
        }

        public override void Init()
        {
            mBtnLogin = FindChildObj("BtnLogin");
            mCurServerName = this.GetChildUIScript<Text>("Server/ServerName");
            mBtnChangeServer = FindChildObj("Server");
            mNotes = this.GetChildUIScript<Text>("tips_bg/Tips");
            mInputServerIp = this.GetChildUIScript<InputField>("InputServerIp");
            // The IP field starts hidden; OnShow shows it only for the "Input IP" server.
            mInputServerIp.gameObject.SetActive2(false);
            InitComponentText();
        }

        private void InitComponentText()
        {
            this.GetChildUIScript<Text>("Server/Note").SetTextById(11000);
            mBtnLogin.GetComponentInChildren<Text>().SetTextById(16);
            mNotes.SetTextById(11011);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnLogin).onPointerClick += Login;
            UGUIClickHandler.Get(mBtnChangeServer).onPointerClick += ChangeServer;
            //输入IP监听变化
            mInputServerIp.onValueChanged.AddListener(OnInputChanged);
            // Registered here and removed in RemoveEvents, which Dispose calls; OnDestroy does not
            // remove it.
            E_NetMsg.sPipe.Regist("CONNECT_FAILED_ZONE", OnConnectedFail);
        }

        private bool Login(GameObject obj, PointerEventData data)
        {
            var account = PlayerPrefs.GetString("CurrentAccount");
            // With no saved account, or a login already running, no new login request is made. The
            // timeout below is restarted in every case.
            if (!string.IsNullOrEmpty(account) && dg != null)
            {
                //如果当前没有在登陆中，才请求登陆
                if (dg.IsLoggingIn == false)
                {
                    GlobalFunction.Instance.LoginGame(account);
                }
            }

            //登陆超时时间
            GlobalLogic.gTimer.RemoveTimeout(ResetLoggingInTag);
            // Removing before setting keeps a single pending timeout, so six seconds after the
            // latest click IsLoggingIn is forced back to false.
            GlobalLogic.gTimer.SetTimeout(ResetLoggingInTag, 6f);

            // A typed IP is saved only when the field is shown and not empty, so OnShow can refill
            // it the next time.
            if (mInputServerIp.gameObject.activeSelf && !string.IsNullOrEmpty(mInputServerIp.text))
            {
                PlayerPrefs.SetString("InputIp", mInputServerIp.text);
            }

            return true;
        }

        private void ResetLoggingInTag(TimeoutInfo t)
        {
            if (dg != null)
            {
                dg.IsLoggingIn = false;
            }
        }

        /// <summary>
        /// A failed zone connection ends the login state at once and cancels the pending timeout.
        /// </summary>
        private void OnConnectedFail(ref PipeMsg msg)
        {
            if (dg != null)
            {
                dg.IsLoggingIn = false;
                GlobalLogic.gTimer.RemoveTimeout(ResetLoggingInTag);
            }
        }

        private bool ShowAccountView(GameObject obj, PointerEventData data)
        {
            //登陆页面
            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_LOGIN", null);
            return true;
        }

        private bool ChangeServer(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByType(this, true);
            PanelEvents.notifier.DispatchCmd("PANEL_SERVERS_OPEN", null);
            return true;
        }

        private void OnInputChanged(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Empty input is ignored, so clearing the field keeps the last IP on the current
                // server entry.
                DataManager.Instance.GlobalData.CurServer.ServerIp = value;
            }
        }

        public override void OnDestroy()
        {
            //按钮绑定事件
            UGUIClickHandler.Get(mBtnLogin).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnChangeServer).RemoveAllHandler();
            mInputServerIp.onValueChanged.RemoveAllListeners();

            mCurServerName = null;
            mBtnLogin = null;
            mBtnChangeServer = null;
            mNotes = null;
            mInputServerIp = null;
        }

        public override void OnShow()
        {
            // PlayerPrefs.GetInt returns 0 when the key is missing. An index past the end of the
            // list falls back to the first server; for example, index 4 with three servers selects
            // index 0.
            int max = PlayerPrefs.GetInt("selectserverdropdownidx");

            if (GameConfig.ServerList.Count > max)
            {
                DataManager.Instance.GlobalData.CurServer = GameConfig.ServerList[max];
            }
            else
            {
                DataManager.Instance.GlobalData.CurServer = GameConfig.ServerList[0];
            }

            // The server whose name is the literal "Input IP" turns on the IP field, prefilled
            // from the IP saved by Login.
            if (DataManager.Instance.GlobalData.CurServer.ServerName == "Input IP")
            {
                mInputServerIp.gameObject.SetActive2(true);

                var ipStr = PlayerPrefs.GetString("InputIp");
                mInputServerIp.text = ipStr;
            }
            else
            {
                mInputServerIp.gameObject.SetActive2(false);
            }

            mCurServerName.SetText(DataManager.Instance.GlobalData.CurServer.ServerName);
        }

        private void RemoveEvents()
        {
            if (mBtnLogin != null)
            {
                UGUIClickHandler.Get(mBtnLogin).RemoveAllHandler();
            }

            if (mBtnChangeServer != null)
            {
                UGUIClickHandler.Get(mBtnChangeServer).RemoveAllHandler();
            }

            if (mInputServerIp != null)
            {
                mInputServerIp.onValueChanged.RemoveAllListeners();
            }

            E_NetMsg.sPipe.Remove("CONNECT_FAILED_ZONE", OnConnectedFail);
            GlobalLogic.gTimer.RemoveTimeout(ResetLoggingInTag);
        }

        public override void OnHide()
        {
            // Hiding cancels the pending timeout, so that timeout no longer resets IsLoggingIn
            // afterwards.
            GlobalLogic.gTimer.RemoveTimeout(ResetLoggingInTag);
        }

        #region 清理
        bool mIsDisposed = false;
        public override void Dispose()
        {
            if (mIsDisposed) return;
            mIsDisposed = true;

            base.Dispose();

            // Images and event handlers are released before dg and the component fields are
            // cleared.
            UnloadPanelImg();
            RemoveEvents();

            dg = null;

            mCurServerName = mCurServerName.TryDispose();
            mNotes = mNotes.TryDispose();
            mBtnLogin = mBtnLogin.TryDispose();
            mBtnChangeServer = mBtnChangeServer.TryDispose();
            mInputServerIp = mInputServerIp.TryDispose();
        }
        #endregion
    }
}
