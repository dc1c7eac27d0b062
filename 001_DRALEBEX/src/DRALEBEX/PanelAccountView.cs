/*
 * Login screen panel that shows either a manual account field with a login button or a row of
 * platform login buttons, depending on GameConfig.AutoLogin. Init looks up children by path, fills
 * the localized texts, hides the Huawei and Steam buttons and shifts the tip lines, and InitEvent
 * then wires each button. The manual path saves the account to PlayerPrefs and dispatches
 * PANEL_OPEN_LOGIN_VIEW. Each platform button asks LoginMgr to log in with its account type unless
 * a login is already under way. OnShow refreshes per-show state, while OnHide, OnDestroy and
 * Dispose stop the audio, cancel the timeout and drop handlers.
 */
using proto;
using System;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelAccountView : BasePanelAdapter
    {
        /// <summary>
        /// Holds the typed account name, which is saved under the CurrentAccount key and restored
        /// in OnShow.
        /// </summary>
        private InputField mAccount;
        private GameObject mBtnLogin;

        private GameObject mAccountObj;
        private GameObject mBtns;

        private GameObject mBtnTourists;
        private GameObject mBtnFaceBook;
        private GameObject mBtnHI_REZS;
        private GameObject mBtnHuawei;
        private GameObject mBtnSteam;


        private GameObject mLineLeft;
        private GameObject mLineMiddle;
        private GameObject mLineRight;

        private Text mDefInputMsg;
        private Text mDefInputPass;
        private Text mBtnLoginText;
        private Text mVersion;

        private Text mAccountNote;
        private Text mPasswordNote;
        private Text mNotes;

        private PlayLoginBgAudio mPlayLoginAudioController;
        /// <summary>
        /// The pending timeout; OnHide and OnDestroy cancel it, and ResetBtnLogiState clears it.
        /// </summary>
        private TimeoutInfo mTi;

        private GameObject mBtnRoot;
        private GameObject mTipRoot;
        private GameObject mMaskRoot;


        private bool mIsDisposed = false;
        /// <summary>
        /// Set back to true in OnShow and in ResetBtnLogiState.
        /// </summary>
        private bool mBtnLoginUseful = true;

        public PanelAccountView()
        {
            // A root content panel, loaded from the prefab path set in UIPanelPrefabPathConfig.
            isRoot = true;
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_ACOUNT);
        }

        public override int GetPanelID() { return 1; }
        public override void Init()
        {

            mAccountObj = FindChildObj("Account");
            mBtns = FindChildObj("Btns");

            // All paths are relative to the panel root, so renaming a child in the prefab breaks
            // the lookup.
            mAccount = GetChildUIScript<InputField>("Account/InputField");

            mAccountNote = GetChildUIScript<Text>("Account/Text");
            mPasswordNote = GetChildUIScript<Text>("Password/Text");

            mPlayLoginAudioController = GetChildUIScript<PlayLoginBgAudio>("audioController");

            mBtnTourists = FindChildObj("Btns/ButtonTourists");
            mBtnFaceBook = FindChildObj("Btns/ButtonFaceBook");
            mBtnHuawei = FindChildObj("Btns/ButtonHuawei");
            mBtnHI_REZS = FindChildObj("Btns/ButtonHI-REZS");
            mBtnSteam = FindChildObj("Btns/ButtonSteam");

            mLineLeft = FindChildObj("Tips/2/LineL");
            mLineMiddle = FindChildObj("Tips/2/LineM");
            mLineRight = FindChildObj("Tips/2/LineR");

            mBtnLogin = FindChildObj("BtnLogin");

            mDefInputMsg = GetChildUIScript<Text>("Account/InputField/Placeholder");
            mDefInputPass = GetChildUIScript<Text>("Password/InputField/Placeholder");
            // The login label is the first Text found on the button or its children.
            mBtnLoginText = mBtnLogin.GetComponentInChildren<Text>();
            mVersion = GetChildUIScript<Text>("Version");
            mNotes = GetChildUIScript<Text>("tips_bg/Tips");

            mAccountNote.SetTextById(11005);
            mPasswordNote.SetTextById(11006);

            // The login label uses the upper-case form of its string.
            mBtnLoginText.SetTextByUpperChar(11007);
            // String 15 is also the error tip that ShowLoginView shows for an empty field.
            mDefInputMsg.SetTextById(15);
            mDefInputPass.SetTextById(11008);
            mNotes.SetTextById(11011);

            mBtnTourists.GetChildUIScript<Text>("Text").SetTextById(1604);
            mBtnFaceBook.GetChildUIScript<Text>("Text").SetTextById(1605);
            mBtnHuawei.GetChildUIScript<Text>("Text").SetTextById(1611);
            mBtnHI_REZS.GetChildUIScript<Text>("Text").SetTextById(1606);
            mBtnSteam.GetChildUIScript<Text>("Text").SetTextById(2105);

            mBtnRoot = FindChildObj("Btns");
            mTipRoot = FindChildObj("Tips");
            mMaskRoot = FindChildObj("Mask");

            // String 1609 is formatted with the string for id 2100 as its argument.
            mTipRoot.GetChildUIScript<Text>("1/Bg/Text").SetTextById(1609, ExtensionMethods.GetStringById(2100));
            // Huawei and Steam start hidden, and OpenAccountLoginBtn turns Steam back on.
            mBtnHuawei.SetActive(false);
            mBtnSteam.SetActive(false);

            // With the left line hidden, the middle line moves left by 300 and the right line
            // grows 100 wider and moves left by 300 - 100/2 = 250.
            int offset = 300;
            int ldr_width_extend = 100;
            mLineLeft.SetActive(false);
            RectTransform mLineMiddleRectTransform = mLineMiddle.GetComponent<RectTransform>();
            mLineMiddleRectTransform.localPosition = mLineMiddleRectTransform.localPosition - new Vector3(offset, 0, 0);
            mLineRight.GetComponent<RectTransform>().sizeDelta = mLineRight.GetComponent<RectTransform>().sizeDelta + new Vector2(ldr_width_extend, 0);
            RectTransform mLineRightRectTransform = mLineRight.GetComponent<RectTransform>();
            mLineRightRectTransform.localPosition = mLineRightRectTransform.localPosition - new Vector3(offset - ldr_width_extend / 2, 0, 0);
            mTipRoot.GetChildUIScript<Text>("2/Bg/Text").SetTextById(1610);
        }

        public override void InitEvent()
        {
            // The login button opens the login view, and every other button starts a platform
            // login.
            UGUIClickHandler.Get(mBtnLogin).onPointerClick += ShowLoginView;

            UGUIClickHandler.Get(mBtnTourists).onPointerClick += LoginByTourists;
            UGUIClickHandler.Get(mBtnFaceBook).onPointerClick += LoginByFaceBook;
            UGUIClickHandler.Get(mBtnHuawei).onPointerClick += LoginByHuawei;
            // mBtnHI_REZS is wired to LoginByJALRAVAN, which logs in with AT_ZENLEFEN.
            UGUIClickHandler.Get(mBtnHI_REZS).onPointerClick += LoginByJALRAVAN;

            UGUIClickHandler.Get(mBtnSteam).onPointerClick += LoginBySteam;
        }

        void OpenAccountLoginBtn(ref EventArguments ea)
        {
            // Its ref EventArguments parameter fits an event handler signature, and its only
            // effect is to show the Steam button.
            mBtnSteam.SetActive(true);
        }

        #region Event Handles

        private bool ShowLoginView(GameObject obj, PointerEventData data)
        {
            // An empty field shows a tip and returns false, and it neither saves nor opens
            // anything.
            if (string.IsNullOrEmpty(mAccount.text))
            {
                var errMsg = ExtensionMethods.GetStringById(15);
                UIPanelManager.ShowTipsWithText(errMsg);
                return false;
            }
            // Saved before the dispatch so that the next OnShow can refill the field.
            PlayerPrefs.SetString("CurrentAccount", mAccount.text);
            Debug.Log("CurrentAccount" + mAccount.text);
            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_LOGIN_VIEW", null);

            return true;
        }

        private bool LoginByTourists(GameObject obj, PointerEventData data)
        {
            // While UIPanelManager.bInLoginState is set, each platform handler returns true
            // without starting another login.
            if (UIPanelManager.bInLoginState)
                return true;
            SimpleSingleton<LoginMgr>.Instance.Login(EAccountType.AT_TOURIST);
            return true;
        }

        private bool LoginByFaceBook(GameObject obj, PointerEventData data)
        {
            if (UIPanelManager.bInLoginState)
                return true;
            SimpleSingleton<LoginMgr>.Instance.Login(EAccountType.AT_FACEBOOK);
            return true;
        }

        private bool LoginByHuawei(GameObject obj, PointerEventData data)
        {
            if (UIPanelManager.bInLoginState)
                return true;
            SimpleSingleton<LoginMgr>.Instance.Login(EAccountType.AT_HUAWEI);
            return true;
        }

        private bool LoginBySteam(GameObject obj, PointerEventData data)
        {
            if (UIPanelManager.bInLoginState)
                return true;
            SimpleSingleton<LoginMgr>.Instance.Login(EAccountType.AT_STEAM);
            return true;
        }

        private bool LoginByJALRAVAN(GameObject obj, PointerEventData data)
        {
            if (UIPanelManager.bInLoginState)
                return true;
            SimpleSingleton<LoginMgr>.Instance.Login(EAccountType.AT_ZENLEFEN);
            return true;
        }

        private void ResetBtnLogiState(TimeoutInfo t)
        {
            mTi = null;
            // The button is re-enabled and un-greyed only while the panel is still open.
            if (IsOpen())
            {
                mBtnLoginUseful = true;
                GrayUtils.SetObjAndChildsGray(mBtnLogin, false);
            }
        }

        #endregion
        public override void OnShow()
        {
            // AutoLogin shows the platform buttons and hides the manual field and login button;
            // otherwise it is the reverse.
            mBtnLogin.SetActive2(!GameConfig.AutoLogin);
            mAccountObj.gameObject.SetActive2(!GameConfig.AutoLogin);
            mBtns.SetActive2(GameConfig.AutoLogin);
            if (mPlayLoginAudioController != null)
            {
                mPlayLoginAudioController.PlayAudio();
            }
            // Resets the global login-scene state to NONE each time the panel is shown.
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.NONE;

            // The version line formats string 210 with the app version and the full resource
            // version.
            var strVersion = ExtensionMethods.GetStringById(210, VersionInfo.AppVersion, VersionInfo.FullResVersion);
            mVersion.SetText(strVersion);

            mBtnLoginUseful = true;
            GrayUtils.SetObjAndChildsGray(mBtnLogin, false);

            // Restores the last saved account into the field.
            var a = PlayerPrefs.GetString("CurrentAccount");
            if (a != null)
            {
                mAccount.SetText(a);
                Debug.Log("    " + a);
            }


            // The tourist button's description depends on whether the SDK account is already
            // filled.
            if (SdkMgr.Ins.GetAccount().Filled())
            {
                mBtnTourists.GetChildUIScript<Text>("Desc").SetTextById(1607);
            }
            else
            {
                mBtnTourists.GetChildUIScript<Text>("Desc").SetTextById(1608);
            }

            // On the first show the PlayerPrefs key is absent, so the tip and mask appear and the
            // key is written, and later shows keep both hidden.
            if (!PlayerPrefs.HasKey("1_2_3_5_6_7"))
            {
                mTipRoot.SetActive(true);
                mMaskRoot.SetActive(true);
                PlayerPrefs.SetString("1_2_3_5_6_7", "1_2_3_5_6_7");
            }
            else
            {
                mMaskRoot.SetActive(false);
                mTipRoot.SetActive(false);
            }
            
        }

        public override void OnHide()
        {
            if (mPlayLoginAudioController != null)
            {
                mPlayLoginAudioController.StopAudio();
            }

            // Cancelling here keeps ResetBtnLogiState from acting on a hidden panel.
            if (mTi != null)
            {
                mTi.Cancel();
                mTi = null;
            }
        }

        public override void OnDestroy()
        {
            // Only the login button's handlers are removed here; Dispose also removes those of the
            // Tourists, FaceBook, Huawei and HI_REZS buttons.
            UGUIClickHandler.Get(mBtnLogin).RemoveAllHandler(true);

            mAccount = null;
            mBtnLogin = null;
            mDefInputMsg = null;
            mDefInputPass = null;
            mBtnLoginText = null;
            mVersion = null;
            mAccountNote = null;
            mPasswordNote = null;
            mNotes = null;

            if (mTi != null)
            {
                mTi.Cancel();
                mTi = null;
            }
        }


        #region IDisposable

        public override void Dispose()
        {
            
            // Any call after the first returns at once.
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            //  释放掉
            
            base.Dispose();

            
            // Handlers are removed before the fields below are released.
            UGUIClickHandler.Get(mBtnTourists).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnFaceBook).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHuawei).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnHI_REZS).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnLogin).RemoveAllHandler(true);
            
            //回收其它资源
            UnloadPanelImg();
            // Each field is replaced with what TryDispose returns once the panel image has been
            // unloaded.
            mAccount = mAccount.TryDispose();
            mBtnLogin = mBtnLogin.TryDispose();
            mDefInputMsg = mDefInputMsg.TryDispose();
            mDefInputPass = mDefInputPass.TryDispose();
            mBtnLoginText = mBtnLoginText.TryDispose();
            mVersion = mVersion.TryDispose();
            mAccountNote = mAccountNote.TryDispose();
            mPasswordNote = mPasswordNote.TryDispose();
            mNotes = mNotes.TryDispose();
            mTi = mTi.TryDispose();
        }
        #endregion
    }
}
