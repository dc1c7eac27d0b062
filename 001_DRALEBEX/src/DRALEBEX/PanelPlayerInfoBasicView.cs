/*
 * Fills the basic player-info sub-page and runs its rename flow. OnShow pulls a PlayerInfoData
 * from the parent panel and writes the name, head icon, level bar and rank division with its
 * stars; only the local player's own profile gets the rename and change-head buttons. The rename
 * popup sits beside this page and shows a cost text based on how many rename cards are in the
 * backpack. Confirming either sends SET_NAME_REQ with a card, or, when the player has enough
 * coupons, first opens a tips panel whose button sends the request with coupons. Init must run
 * before any other call, because every later step reads the widget fields it finds by path.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 个人信息基本界面。
    /// </summary>
    public class PanelPlayerInfoBasicView : BasePanelSubPageView
    {
        #region 数据

        /// <summary>
        /// Refreshed from the parent on every OnShow; the rank and star code reads it directly, so
        /// it must be set before SetPlayerRankInfo runs.
        /// </summary>
        PlayerInfoData mPlayerData;
        PanelPlayerInfoView mParent;

        GameObject mBtnChangeName;
        GameObject mBtnChangeHead;
        GameObject mChangeHeadRedPoint;

        Image mPlayerHead;
        Image mPlayerRankImg;
        Text mPlayerName;
        Text mPlayerId;
        Text mPlayerLevel;
        Text mPlayerExp;
        GameObject mRankview;
        Text mRankText;
        MultplyItem mMultStar;
        Text mStarCount;
        GameObject mStarItem;
        GameObject mUnRankView;

        Text mUnRankText;
        Text mRankViewTittle;
        Transform mRankViewTitleRightLine;

        /// <summary>
        /// Rank table row for the shown player's division, or null when the lookup fails; its
        /// star_count chooses between stars on an arc and a single counted star.
        /// </summary>
        TBL.X_Rank.Data.Values mRankData;
        Slider mPlayerLevSlider;
        RectTransform mLevelProcess;

        List<Vector3> mStarPosition;          //普通段位图标星星位置
        List<Vector3> mFourStarPos;           //四颗星星布局
        GameObject mLimitStarPanel;           //排位对胜场限制星星界面
        GameObject mUnLimiteStarPanel;        //排位对胜场不限制星星界面
        Text mStarNumText;

        /// <summary>
        /// Coupon price of a rename when no rename card is owned, read once in Init from constant
        /// entry 85.
        /// </summary>
        int CostCoupon;


        GameObject ChangeNameView;
        Text mChangeNameTittle;
        Text mChangeNameDesc;
        InputField mChangeNameInput;
        GameObject mBtnSureChangeName;
        GameObject mBtnCancelChangeName;
        GameObject mBtnCloseChangeName;
        /// <summary>
        /// Count of backpack item 6000, captured when the rename popup opens; OnClickSureChangeName
        /// uses this snapshot to choose between card and coupon.
        /// </summary>
        int ChangeNameCardNum = 0;
        /// <summary>
        /// Cached delegate to OnClickSureInTips, so the same instance is handed to every coupon
        /// confirmation panel.
        /// </summary>
        Action mSureCallback;

        /// <summary>
        /// Makes the body of Dispose run at most once per instance.
        /// </summary>
        bool mDisposed = false;

        #endregion

        #region 构造方法

        /// <summary>
        /// Init runs right away, so obj must already hold the expected child hierarchy, and its
        /// parent must hold PanelChangeName.
        /// </summary>
        public PanelPlayerInfoBasicView(GameObject obj, PanelPlayerInfoView view)
        {
            RootObj = obj;
            mParent = view;
            Init();
        }

        // 回收。
        public override void Dispose()
        {
            // Repeated calls return here, so base.Dispose and each TryDispose run only on the
            // first call.
            if (mDisposed)
                return;
            mDisposed = true;
            base.Dispose();
            // 参数相关。
            mPlayerData = null;
            mParent = null;
            // 组件相关。
            mBtnChangeName = mBtnChangeName.TryDispose();
            mBtnChangeHead = mBtnChangeHead.TryDispose();
            mChangeHeadRedPoint = mChangeHeadRedPoint.TryDispose();
            mPlayerHead = mPlayerHead.TryDispose();
            mPlayerRankImg = mPlayerRankImg.TryDispose();
            mPlayerName = mPlayerName.TryDispose();
            mPlayerId = mPlayerId.TryDispose();
            mPlayerLevel = mPlayerLevel.TryDispose();
            mPlayerExp = mPlayerExp.TryDispose();
            mRankview = mRankview.TryDispose();
            mRankText = mRankText.TryDispose();
            mUnRankView = mUnRankView.TryDispose();
            mUnRankText = mUnRankText.TryDispose();
            mRankViewTittle = mRankViewTittle.TryDispose();
            mPlayerLevSlider = mPlayerLevSlider.TryDispose();
            ChangeNameView = ChangeNameView.TryDispose();
            mChangeNameTittle = mChangeNameTittle.TryDispose();
            mChangeNameDesc = mChangeNameDesc.TryDispose();
            mChangeNameInput = mChangeNameInput.TryDispose();
            mBtnSureChangeName = mBtnSureChangeName.TryDispose();
            mBtnCancelChangeName = mBtnCancelChangeName.TryDispose();
            mLimitStarPanel = mLimitStarPanel.TryDispose();
            mUnLimiteStarPanel = mUnLimiteStarPanel.TryDispose();
            mBtnCloseChangeName = mBtnCloseChangeName.TryDispose();
            mStarNumText = mStarNumText.TryDispose();
            // 其它。
            mSureCallback = mSureCallback.TryDispose();
            mLevelProcess = mLevelProcess.TryDispose();
        }

        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Every widget is found by a fixed child path under RootObj; renaming a node in the
            // prefab leaves the matching field without its widget.
            mBtnChangeName = RootObj.FindChildObj("ChangeNameBtn");
            mBtnChangeHead = RootObj.FindChildObj("ChangeHeadBtn");
            mChangeHeadRedPoint = RootObj.FindChildObj("ChangeHeadBtn/RedPoint");
            mRankview = RootObj.FindChildObj("PlayerRankInfo/RankInfo");
            mUnRankView = RootObj.FindChildObj("PlayerRankInfo/UnRank");

            mPlayerHead = RootObj.GetChildUIScript<Image>("PlayerHead/PlayerHeadImg");
            mPlayerName = RootObj.GetChildUIScript<Text>("PlayerNameBg/PlayerName");
            mPlayerId = RootObj.GetChildUIScript<Text>("PlayerNameBg/PlayerId");
            mPlayerLevel = RootObj.GetChildUIScript<Text>("PlayerLevSlider/PlayerLev");
            mPlayerExp = RootObj.GetChildUIScript<Text>("PlayerLevSlider/PlayerExp");
            mUnRankText = RootObj.GetChildUIScript<Text>("PlayerRankInfo/UnRank/UnRankText");
            mMultStar = RootObj.GetChildUIScript<MultplyItem>("PlayerRankInfo/RankInfo/StarZone");
            mStarCount = RootObj.GetChildUIScript<Text>("PlayerRankInfo/RankInfo/StarZone/StarCount");
            mStarItem = RootObj.FindChildObj("PlayerRankInfo/RankInfo/StarZone/Star");
            mRankViewTittle = RootObj.GetChildUIScript<Text>("PlayerRankInfo/Title/Tittle");
            // The .transform access needs the TittleLine node to be found.
            mRankViewTitleRightLine = RootObj.FindChildObj("PlayerRankInfo/Title/TittleLine").transform;
            mLevelProcess = RootObj.GetChildUIScript<RectTransform>("PlayerLevSlider/Fill Area");
            mPlayerRankImg = RootObj.GetChildUIScript<Image>("PlayerRankInfo/RankInfo/RankImage");
            mRankText = RootObj.GetChildUIScript<Text>("PlayerRankInfo/RankInfo/RankText");
            mLimitStarPanel = RootObj.FindChildObj("PlayerRankInfo/RankInfo/StarImagePanel");
            mUnLimiteStarPanel = RootObj.FindChildObj("PlayerRankInfo/RankInfo/MasterStar");
            mStarNumText = RootObj.GetChildUIScript<Text>("PlayerRankInfo/RankInfo/MasterStar/Text");

            mFourStarPos = new List<Vector3>();
            mFourStarPos.Add(new Vector3(-137,198));
            mFourStarPos.Add(new Vector3(-78,221));
            mFourStarPos.Add(new Vector3(-8,221));
            mFourStarPos.Add(new Vector3(53,198));

            CostCoupon = E_ConstantValue.GetIntValue(85);

            // The rename popup is looked up under RootObj's parent, not under RootObj, so it is a
            // sibling of this page.
            ChangeNameView = RootObj.transform.parent.gameObject.FindChildObj("PanelChangeName");
            mChangeNameTittle = ChangeNameView.GetChildUIScript<Text>("ChangeNamePop/root/Title");
            mChangeNameDesc = ChangeNameView.GetChildUIScript<Text>("ChangeNamePop/PopDetail");
            mChangeNameInput = ChangeNameView.GetChildUIScript<InputField>("ChangeNamePop/InputField");
            mChangeNameInput.gameObject.GetChildUIScript<Text>("Placeholder").SetTextById(3003);

            mBtnSureChangeName = ChangeNameView.FindChildObj("ChangeNamePop/BtnSure");
            mBtnCancelChangeName = ChangeNameView.FindChildObj("ChangeNamePop/BtnCancle");
            mBtnCloseChangeName = ChangeNameView.FindChildObj("ChangeNamePop/Close");

            mSureCallback = OnClickSureInTips;

            // InitText and InitEvent use the widget fields found above, so they must run last.
            InitText();
            InitEvent();
        }

        void InitText()
        {

            // The callback runs now and again on every language change; after upper-casing text
            // 30107 it resizes the title line to the new text width.
            mRankViewTittle.AddLansChangeListenerAndInvoke(text =>
            {
                text.SetTextByUpperChar(30107);
                UIGlobalFunction.Instance.SetTitleIconSize(mRankViewTittle, mRankViewTitleRightLine, 40);
            });
            mUnRankText.SetTextById(30108);
            mBtnChangeName.GetChildUIScript<Text>("BtnText").SetTextById(30115);
            mBtnChangeHead.GetChildUIScript<Text>("BtnText").SetTextById(30116);
            mBtnSureChangeName.GetChildUIScript<Text>("Text").SetTextByUpperChar(11010);
            mBtnCancelChangeName.GetChildUIScript<Text>("Text").SetTextByUpperChar(57);
            mChangeNameTittle.SetTextByUpperChar(30115);
        }

        /// <summary>
        /// 初始化代理
        /// </summary>
        public override void InitEvent()
        {
            // Handlers are added with +=, so each call of InitEvent adds another copy; OnDestroy
            // removes them all.
            UGUIClickHandler.Get(mBtnChangeName).onPointerClick += OnChangeNameClick;
            UGUIClickHandler.Get(mBtnChangeHead).onPointerClick += OnClickChangeHead;

            UGUIClickHandler.Get(mBtnSureChangeName).onPointerClick += OnClickSureChangeName;
            // Cancel and close share one handler, and both only hide the popup.
            UGUIClickHandler.Get(mBtnCancelChangeName).onPointerClick += OnChangeNameCloseClick;
            UGUIClickHandler.Get(mBtnCloseChangeName).onPointerClick += OnChangeNameCloseClick;
            // Every edit goes through OnValueChange, which limits the name length.
            mChangeNameInput.onValueChanged.AddListener(OnValueChange);
        }

        #endregion

        #region 子界面监听
        /// <summary>
        /// 显示界面
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();

            // The rename popup is hidden on each show, so it never stays open from an earlier
            // view.
            ChangeNameView.SetActive2(false);
            mPlayerData = mParent.GetPlayerInfo();
            // When the parent gives no data, the widgets keep whatever they showed before.
            if (mPlayerData != null)
            {
                SetBasicPlayerInfo(mPlayerData);
                // The rename and change-head buttons appear only on the player's own profile; the
                // red point needs both that and the head red-point flag from DataManager.
                mBtnChangeName.SetActive2(mPlayerData.IsPlayerSelf);
                mBtnChangeHead.SetActive2(mPlayerData.IsPlayerSelf);
                var res = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsPlayerHeadRedPoint();
                mChangeHeadRedPoint.SetActive2(mPlayerData.IsPlayerSelf && res);
            }
        }

        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public override void OnHide()
        {
            base.OnHide();
            // Stops any UI effect playing on the rank image's transform when the page hides.
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mPlayerRankImg.transform);
        }

        /// <summary>
        /// 回收界面
        /// </summary>
        public override void OnDestroy()
        {
            // Removes the handlers that InitEvent registered on the five buttons.
            UGUIClickHandler.Get(mBtnChangeName).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnChangeHead).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnSureChangeName).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnCancelChangeName).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnCloseChangeName).RemoveAllHandler(true);

            mPlayerData = null;
            mParent = null;

            // The listener is removed while the field is still set; after the clearing below, it
            // could no longer be reached.
            if (mChangeNameInput != null && mChangeNameInput.onValueChanged != null)
            {
                mChangeNameInput.onValueChanged.RemoveListener(OnValueChange);
            }

            // Only references are dropped here; unlike Dispose, no TryDispose is called.
            mBtnChangeName = null;
            mBtnChangeHead = null;
            mChangeHeadRedPoint = null;

            mPlayerHead = null;
            mPlayerRankImg = null;
            mPlayerName = null;
            mPlayerId = null;
            mPlayerLevel = null;
            mPlayerExp = null;
            mRankview = null;
            mRankText = null;
            mUnRankView = null;
            mUnRankText = null;
            mRankViewTittle = null;
            mPlayerLevSlider = null;
            ChangeNameView = null;
            mChangeNameTittle = null;
            mChangeNameDesc = null;
            mChangeNameInput = null;
            mBtnSureChangeName = null;
            mBtnCancelChangeName = null;
            mSureCallback = null;
        }
        #endregion

        #region 数据更新

        /// <summary>
        /// Writes the name, head, level and rank in turn; SetPlayerRankInfo also reads mPlayerData,
        /// which OnShow has just set.
        /// </summary>
        void SetBasicPlayerInfo(PlayerInfoData data)
        {
            mPlayerName.SetText(data.PlayerName);
            SetHeadImageById(data.PlayerHeadId);
            SetPlayerLevelInfo(data.PlayerLev, data.PlayerNowExp);
            SetPlayerRankInfo(data.PlayerRankLevle, data.PlayerRankStar);
        }

        void SetHeadImageById(int Id)
        {
            // Without a parent or its icon loader, the head image is left as it was; otherwise the
            // loader is given the image and the head id.
            if (mParent != null && mParent.mIconLoader != null)
            {
                mParent.mIconLoader.AddLoadIcon(mPlayerHead, Id);
            }
        }

        void SetPlayerLevelInfo(int lev, int CurExp)
        {
            string levTitle = string.Format(ExtensionMethods.GetStringById(30114), lev);
            mPlayerLevel.SetText(lev.ToString());
            TBL.X_Level.Data.Values LevData;
            // Levels missing from X_Level leave the bar and the experience text unchanged.
            if (TBL.X_Level.Data.map.TryGetValue(lev, out LevData))
            {
                var levelUpExp = LevData.exp;
                // For example, 150 of 200 exp gives 0.75, a fill width of 156 and the text
                // "150/200"; 250 of 200 shows text 100 and clamps the fill to the full 208.
                var percentage = (float)CurExp / (float)levelUpExp;
                var isExceed = CurExp > levelUpExp;
                var expText = isExceed ? ExtensionMethods.GetStringById(100) : CurExp + "/" + levelUpExp;

                // The fill object is hidden only when the ratio is exactly zero, such as at 0 exp.
                mLevelProcess.gameObject.SetActive2(percentage != 0);
                percentage = percentage > 1 ? 1 : percentage;
                // 208 is the width of a full bar; only x of sizeDelta changes and y is kept.
                mLevelProcess.sizeDelta = new Vector2(208 * percentage, mLevelProcess.sizeDelta.y);
                mPlayerExp.SetText(expText);
            }
        }

        void SetPlayerRankInfo(int rankId, int starNum)
        {
            // Starts in the unranked state and switches only when a rank row is found.
            mRankview.SetActive2(false);
            mUnRankView.SetActive2(true);
            UIGlobalFunction uImanager = UIGlobalFunction.Instance;
            // The rank row is looked up from mPlayerData.PlayerRankLevle, so mPlayerData must
            // already be set.
            mRankData = UIGlobalFunction.Instance.GetRankData(mPlayerData.PlayerRankLevle);
            if (mRankData != null)
            {
                // The division name is looked up again on each language change, reading
                // mPlayerData at the time the callback runs.
                mRankText.AddLansChangeListenerAndInvoke(divitionName =>
               {
                   var name = UIGlobalFunction.Instance.GetDivitionName(mPlayerData.PlayerRankLevle);
                   divitionName.SetText(name);
               });
                mPlayerRankImg.sprite = uImanager.GetDivitionIcon(mRankData.icon);
                mRankview.SetActive2(true);
                mUnRankView.SetActive2(false);
                ShowStarForCurDivition();
            }
        }

        #region for subStar


        void ShowStarForCurDivition()
        {
            int starNum = mRankData.star_count;
            // A division with star_count 0 has no arc: one star item is shown, with an "X n" count
            // when n exceeds 1. With 5 stars, the star moves to x -45 beside "X 5"; with 1, it is
            // centred with no count; with 0, neither shows.
            if (starNum == 0)
            {
                mMultStar.SetAndExeOnInit(0);
                mStarCount.gameObject.SetActive2(mPlayerData.PlayerRankStar > 1);
                mStarItem.SetActive2(mPlayerData.PlayerRankStar > 0);
                if (mPlayerData.PlayerRankStar > 1)
                {
                    mStarCount.SetText("X " + mPlayerData.PlayerRankStar);
                    mStarItem.transform.localPosition = new Vector3(-45, 200, 0);
                }
                else
                {
                    mStarItem.transform.localPosition = new Vector3(0, 200, 0);
                }
            }
            else
            {
                // Otherwise the single star and its count are hidden, and MultplyItem builds
                // starNum items, each placed by SetStarState; a negative star_count builds
                // nothing.
                mStarItem.SetActive2(false);
                mStarCount.gameObject.SetActive2(false);
                if (null != mMultStar && starNum > 0)
                {
                    mMultStar.SetAndExeOnInit(starNum, SetStarState);
                }
            }
        }

        void SetStarState(Transform trans, int index)
        {
            if (mRankData != null)
            {
                var btnStateCtrl = trans.GetComponent<BtnStateController>();
                // A star is lit when its index is below the owned star count; owning 2 of 4 lights
                // indices 0 and 1.
                var state = (BtnStateController.E_BtnState)((mPlayerData.PlayerRankStar > index) ? 1 : 0);
                btnStateCtrl.SetState(state);

                //计算角度
                var unitRadio = 23 * Mathf.Deg2Rad;
                var originRadio = -(mRankData.star_count - 1) * unitRadio / 2;
                var radio = originRadio + index * unitRadio;
                var posX = Mathf.Sin(radio) * 190;
                var posY = 190 * Mathf.Cos(radio);
                trans.localPosition = new Vector3(posX, posY, 0);
            }
        }
        #endregion

        #region 显示改名


        void SetChangeNameInfo()
        {
            // The card count is refreshed each time the popup opens. Both texts are formatted with
            // 1 and the count; the no-card text also gets CostCoupon.
            ChangeNameCardNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetBackPackItemCountById(6000);
            string info;
            if (ChangeNameCardNum >= 1)
            {
                info = string.Format(ExtensionMethods.GetStringById(30117), 1, ChangeNameCardNum);
            }
            else
            {
                info = string.Format(ExtensionMethods.GetStringById(30123), 1, ChangeNameCardNum, CostCoupon);
            }
            mChangeNameDesc.SetText(info);
            // Clearing the input here is the only reset; closing the popup keeps the typed text.
            mChangeNameInput.text = string.Empty;
        }


        bool OnChangeNameClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Shows the popup and then fills it, so ChangeNameCardNum is updated on every open.
            UIPanelManager.ShowComponentGameObject(ChangeNameView);
            SetChangeNameInfo();
            return true;
        }

        bool OnChangeNameCloseClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            CloseChangeName();
            return true;
        }

        void CloseChangeName()
        {
            UIPanelManager.HideComponentGameObject(ChangeNameView);
        }

        bool OnClickSureChangeName(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Strips newlines, spaces, tabs and carriage returns anywhere in the text, not only at
            // the ends, so "a b" becomes "ab".
            var content = mChangeNameInput.text.
                Replace("\n", string.Empty).
                Replace(" ", string.Empty).
                Replace("\t", string.Empty).
                Replace("\r", string.Empty);
            if (string.IsNullOrEmpty(content))
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(11004));
                return true;
            }
            var oldName = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerName();
            // The stripped text is compared with the current name, and an unchanged name is
            // rejected while the popup stays open.
            if (oldName == content)
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(30125));
                return true;
            }
            // Uses the card count from when the popup opened, not a fresh count.
            if (ChangeNameCardNum >= 1)
            {
                SendChangeNameReq(false);
            }
            else
            {
                int coupon = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.coupon;
                // With enough coupons a confirmation panel opens; otherwise a tip built from texts
                // 30313 and 50010 is shown and no request is sent.
                if (coupon >= CostCoupon)
                {
                    OpenTipsPanel();
                }
                else
                {
                    var text = string.Format(ExtensionMethods.GetStringById(30313), ExtensionMethods.GetStringById(50010));
                    UIPanelManager.ShowTipsWithText(text);
                }
            }
            // Every path that reaches here closes the popup, including a shortfall of coupons;
            // only the early returns above keep it open.
            CloseChangeName();
            return true;
        }

        void OpenTipsPanel()
        {
            var title = ExtensionMethods.GetStringById(30115);
            var content = string.Format(ExtensionMethods.GetStringById(30118), CostCoupon);
            var tipsPanel = UIPanelManager.ShowTipsWithBtn(content, title);
            // Pressing the tips panel's button calls OnClickSureInTips, which sends the request
            // paid with coupons.
            tipsPanel.BtnCallback = mSureCallback;
        }

        void OnClickSureInTips()
        {
            // By now the popup is closed, but its input still holds the typed name, which
            // SendChangeNameReq reads again.
            SendChangeNameReq(true);
        }

        void SendChangeNameReq(bool isUseCoupon)
        {
            // The same stripping as OnClickSureChangeName is repeated, because the coupon path
            // arrives here later and reads the field again.
            var content = mChangeNameInput.text.
                Replace("\n", string.Empty).
                Replace(" ", string.Empty).
                Replace("\t", string.Empty).
                Replace("\r", string.Empty);
            if (string.IsNullOrEmpty(content))
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(11004));
                return;
            }
            // The IsChangeName flag is set to true before every request is sent.
            SimpleSingleton<DataManager>.Instance.GlobalData.IsChangeName = true;
            SetNameReq request = new SetNameReq();
            request.name = content;
            request.use_coupon = isUseCoupon;
            // The request is sent paired with SET_NAME_RSP, and this method does not wait for the
            // reply; the public OnSetNameSuccess refreshes the shown name.
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.SET_NAME_REQ, E_NetZoneCmd.SET_NAME_RSP, request);
        }

        public void OnSetNameSuccess()
        {
            var playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            if (playerInfo != null)
            {
                // The new name is read back from DataManager, not from the input field.
                var content = playerInfo.GetPlayerName();
                mPlayerName.SetText(content);
                var text = ExtensionMethods.GetStringById(30122);
                UIPanelManager.ShowTipsWithText(text);
            }
        }

        #endregion

        #region 显示改头像

        bool OnClickChangeHead(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Changing the head is handed off by dispatching PANEL_OPEN_CHANGEHEAD with no
            // payload.
            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_CHANGEHEAD", null);
            return true;
        }

        void OnValueChange(string content)
        {
            // Each edit is replaced with GetActiveContent's result, limited by
            // GameConfig.MAX_LENGTH_CHAR_NAME.
            var leftContent = UIGlobalFunction.Instance.GetActiveContent(content, GameConfig.MAX_LENGTH_CHAR_NAME);
            mChangeNameInput.SetText(leftContent);
        }
        #endregion

        #region for subStar

        void SetStarObjPosition(int starNum, int ownerSatr)
        {
            UIGlobalFunction uImanager = UIGlobalFunction.Instance;
            // A starNum of 0 shows the unlimited-star panel with "x" and the owned count; any
            // other value shows the limited-star panel instead.
            if (starNum == 0)
            {
                mLimitStarPanel.SetActive(false);
                mUnLimiteStarPanel.SetActive(true);
                mStarNumText.SetText("x" + ownerSatr);
            }
            else
            {
                mLimitStarPanel.SetActive(true);
                mUnLimiteStarPanel.SetActive(false);
            }
        }
        #endregion
        #endregion
    }
}
