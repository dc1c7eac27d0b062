/*
 * Lets a player sign in with a Zenlefen account name and password. Login checks both fields, keeps
 * the values and calls Zenlefen.SyncLogin with this panel as the Http.IReqResult, so the result
 * arrives in OnSuccess or OnFaild. OnSuccess parses the JSON reply and hands its webToken, plus
 * the saved name and password, to LoginMgr.ValidOrBindAccount, then clears them. Register opens
 * the account web page externally, and LoadFromFile shows the same page in an in-app UniWebView.
 */
namespace DRALEBEX {



  using proto;


  using UnityEngine;
  using UnityEngine.UI;
  using UnityEngine.EventSystems;

  public class PanelZenlefenLogin : BasePanelAdapter, Http.IReqResult {
    private GameObject mMask;

    private InputField mAccount;
    private InputField mPassword;

    private GameObject mLogin;
    private GameObject mRegister;

    private Text mTip;

    private string mVUsername;
    private string mVPassword;

    private UniWebView mWebView;

    public PanelZenlefenLogin() {
      this.panelType = EPanelType.Content;

      this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_ZENLEFEN_LOGIN);
    }

    override public void Init() {
      this.mMask = this.FindChildObj("Mask");
      this.mAccount = this.FindChildObj("Root/Body/Account").GetComponent<InputField>();
      this.mPassword = this.FindChildObj("Root/Body/Password").GetComponent<InputField>();
      this.mLogin = this.FindChildObj("Root/Body/Login");
      this.mRegister = this.FindChildObj("Root/Body/Register");
      this.mTip = this.FindChildObj("Root/Body/Tip").GetComponent<Text>();

      // Placeholder and button labels come from string ids; the tip text is set here but stays
      // hidden until a check fails.
      this.mAccount.gameObject.GetChildUIScript<Text>("Placeholder").SetTextById(15);
      this.mPassword.gameObject.GetChildUIScript<Text>("Placeholder").SetTextById(11006);
      this.mRegister.GetChildUIScript<Text>("Text").SetTextById(11019);
      this.mLogin.GetChildUIScript<Text>("Text").SetTextById(11007);

      this.mTip.SetTextById(-15000);
      this.mTip.gameObject.SetActive(false);
    }

    override public void InitEvent() {
      UGUIClickHandler.Get(this.mMask).onPointerClick += this.Close;
      UGUIClickHandler.Get(this.mLogin).onPointerClick += this.Login;
      UGUIClickHandler.Get(this.mRegister).onPointerClick += this.Register;
    }

    override public void OnShow() {
      // The account field is prefilled from AccountMgr's stored name, while the password always
      // starts empty.
      this.mAccount.text = SimpleSingleton<AccountMgr>.Instance.GetZenlefenUsername();
      this.mPassword.text = string.Empty;

      this.mTip.gameObject.SetActive(false);
    }

    override public void OnHide() {
      UIPanelManager.HidePanelByTypeFromStack(this);
    }

    override public void OnDestroy() {
      UGUIClickHandler.Get(this.mMask).onPointerClick -= this.Close;
      UGUIClickHandler.Get(this.mLogin).onPointerClick -= this.Login;
      UGUIClickHandler.Get(this.mRegister).onPointerClick -= this.Register;
    }

    private bool Close(GameObject target, PointerEventData eventData) {
      SimpleSingleton<LoginMgr>.Instance.IsTrigger = true;

      this.HidePanel();

      return true;
    }

    private bool Login(GameObject target, PointerEventData eventData) {
      // The account is checked before the password, so with both empty only the account message is
      // shown; either failure returns false without sending a request.
      if (!this.mAccount.text.Filled()) {
        this.mTip.gameObject.SetActive(true);
        this.mTip.text = 11032.GetStringById();

        return false;
      }

      if (!this.mPassword.text.Filled()) {
        this.mTip.gameObject.SetActive(true);
        this.mTip.text = 11031.GetStringById();

        return false;
      }

      // Kept in fields because OnSuccess passes them on after the request reports back.
      this.mVUsername = this.mAccount.text;
      this.mVPassword = this.mPassword.text;

      Zenlefen.SyncLogin(this.mVUsername, this.mVPassword, this);

      return true;
    }

    private bool Register(GameObject target, PointerEventData eventData) {
      Application.OpenURL("https://account.zenlefen.example/my-account");

      return true;
    }

    public void LoadFromFile() {
      // Only one web view is open at a time; the field is cleared when the view asks to close,
      // which allows a new one.
      if (mWebView != null) {
        return;
      }

      mWebView = CreateWebView();
      mWebView.url = "https://account.zenlefen.example/my-account";
      mWebView.insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

      int num = UniWebViewHelper.screenHeight;
      mWebView.OnWebViewShouldClose += delegate (UniWebView webView) {
        mWebView = null;
        return true;
      };

      mWebView.Load();
      mWebView.Show();
    }

    private UniWebView CreateWebView() {
      // An existing "WebView" object is reused, but each call adds a new UniWebView component to
      // it.
      var go = GameObject.Find("WebView");
      if (go == null) {
        go = new GameObject("WebView");
      }

      var webView = go.AddComponent<UniWebView>();
      webView.toolBarShow = true;
      return webView;
    }

    public void OnSuccess(string content) {
      // Outside the login scene the panel closes on success; in the login scene it is left as it
      // is.
      if (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneName
        != ECurSceneType.LOGINT_SCENE) {
        this.HidePanel();
      }

      var result = JsonUtility.FromJson<Zenlefen.LoginResult>(content);

      // The saved name and password go along as extra arguments and are cleared right after the
      // call.
      SimpleSingleton<LoginMgr>.Instance.ValidOrBindAccount(EAccountType.AT_ZENLEFEN, null, result.webToken
          , new object[] {mVUsername, mVPassword});

      mVUsername = null;
      mVPassword = null;
    }

    public void OnFaild(string error) {
      // A failed login shows a tip with string 11033 and logs the error text.
      UIPanelManager.ShowTipsWithoutBtnForCanvas2(11033.GetStringById());

      Logger.LogServerError("zenlefenLogin OnFaild = " + error);
    }
  }
}
