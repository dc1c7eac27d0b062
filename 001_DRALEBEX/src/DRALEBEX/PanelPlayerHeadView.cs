/*
 * Lists player head images from the X_PlayerHead table, filtered by a category tab, and shows the
 * selected head's details so the player can equip it. OnShow reads the equipped head id and builds
 * the filtered, sorted list in UpdateHead. The scroller then fills each visible item through
 * CreateHeadItem and SetHeadItem, and SetRightInfoById fills the right-hand details. A tab click
 * changes CurType and rebuilds the list. A head click moves the single shared selection marker,
 * updates the details and, while the head's active tag shows, sends a touch request. For a head on
 * trial, a timer handler counts the remaining seconds down and refreshes the entry at zero; OnHide
 * unregisters it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using proto;
using TBL;
using UnityEngine;
using UnityEngine.UI;
using X_Item = TBL.X_Item;
using X_PlayerHead = TBL.X_PlayerHead;

namespace DRALEBEX
{
    public class PanelPlayerHeadView : BasePanel
    {
        /// <summary>
        /// Categories compared against each table row's type in CanShow through CurType; ALL is 0
        /// and disables filtering, the rest take 1 to 4 in order, so the Country tab keeps rows
        /// whose type is 4.
        /// </summary>
        public enum HeadType
        {
            ALL = 0,
            DEFAULT,
            OTHER,
            ACTIVE,
            COUNTRY,
        }

        /// <summary>
        /// A single marker object that SetSelectTagPosition reparents under whichever scroll item
        /// shows the selected head.
        /// </summary>
        GameObject mSelectObj;

        GameObject mUseBtn;

        GameObject mCloseBtn;

        UIMultiScroller mHeadItem;

        Text mTittleText;

        List<X_PlayerHead.Data.Values> HeadList;

        /// <summary>
        /// Filtered and sorted rows for the current tab; scroller indexes passed to SetHeadItem
        /// index into this list.
        /// </summary>
        List<X_PlayerHead.Data.Values> mCurTypeHeads = new List<X_PlayerHead.Data.Values>();

        /// <summary>
        /// Item objects handed out by the scroller, kept so OnDestroy can strip their click
        /// handlers; emptied on every UpdateHead.
        /// </summary>
        List<GameObject> mHeadObj;

        /// <summary>
        /// Item transform and index most recently passed to SetHeadItem; the trial countdown
        /// refreshes this entry when time runs out.
        /// </summary>
        Transform mCurSelectedHead;

        int mCurSelectedIndex;

        /// <summary>
        /// Head id shown in the details; starts as the equipped head in OnShow and changes on each
        /// head click.
        /// </summary>
        int CurSelectId;

        /// <summary>
        /// HeadType stored as int; 0 shows every row and OnHide resets it to 0.
        /// </summary>
        int CurType = 0;

        /// <summary>
        /// Tab button to its state controller, iterated by SetBtnState to press one tab and release
        /// the rest.
        /// </summary>
        XDictionary<GameObject, BtnStateController1> mDicBtnController = new XDictionary<GameObject, BtnStateController1>();

        /// <summary>
        /// Tab button to the category it filters by, read in OnBtnClick.
        /// </summary>
        XDictionary<GameObject, HeadType> mDicType = new XDictionary<GameObject, HeadType>();

        /// <summary>
        /// Seconds accumulated since the last countdown tick; set to 1.0 in SetRightInfoById so the
        /// first update ticks at once.
        /// </summary>
        float mCdTimer = 0.0f;

        /// <summary>
        /// Whole seconds of trial left for the selected head, decremented once per tick.
        /// </summary>
        uint mTrialLeftTime;

        Text mHeadName;

        Text mHeadDesc;

        Text mCd;

        Image mHeadImg;

        Text mUseingText;

        GameObject mBtnDefault;

        GameObject mBtnOther;

        GameObject mBtnAll;

        GameObject mBtnActive;

        GameObject mBtnCountry;

        /// <summary>
        /// Non-null exactly while registered with GlobalLogic.gTimer, which keeps the handler from
        /// being added twice.
        /// </summary>
        Func<float, bool> mUpdateCdHandler;

        DataPlayerInfo playerData = DataManager.Instance.PlayerInfo;
        /// <summary>
        /// Reused for the countdown text to build one string per tick.
        /// </summary>
        StringBuilder mStringBuilder = new StringBuilder();

        public PanelPlayerHeadView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_CHANGEHEAD_PANEL);
        }

        /// <summary>
        /// Set by the first Dispose call so later calls return immediately.
        /// </summary>
        bool mDisposed = false;

        /// <summary>
        /// Resolves every child by path, so Init must run before InitEvent, OnShow or any click
        /// handler touches these fields.
        /// </summary>
        public override void Init()
        {
            mHeadObj = new List<GameObject>();
            mSelectObj = FindChildObj("PlayerInfoPopPanel/SelectImg");
            mUseBtn = FindChildObj("PlayerInfoPopPanel/HeadRightInfo/UseBtn");
            mCloseBtn = FindChildObj("PlayerInfoPopPanel/CloseBtn");
            mHeadName = this.GetChildUIScript<Text>("PlayerInfoPopPanel/HeadRightInfo/PlayerHead/HeadName");
            mHeadDesc = this.GetChildUIScript<Text>("PlayerInfoPopPanel/HeadRightInfo/HeadDetail");
            mCd = this.GetChildUIScript<Text>("PlayerInfoPopPanel/HeadRightInfo/Cd");
            mUseingText = this.GetChildUIScript<Text>("PlayerInfoPopPanel/HeadRightInfo/UsingText");
            mHeadImg = this.GetChildUIScript<Image>("PlayerInfoPopPanel/HeadRightInfo/PlayerHead/PlayerHeadImg");
            mTittleText = this.GetChildUIScript<Text>("PlayerInfoPopPanel/TopImage/Tittle");
            mHeadItem = this.GetChildUIScript<UIMultiScroller>("PlayerInfoPopPanel/HeadView/HeadContains");
            mBtnAll = FindChildObj("BtnContains/BtnAll");
            mBtnDefault = FindChildObj("BtnContains/BtnDefault");
            mBtnOther = FindChildObj("BtnContains/BtnOther");
            mBtnActive = FindChildObj("BtnContains/BtnActivity");
            mBtnCountry = FindChildObj("BtnContains/BtnCountry");
            // Both dictionaries are keyed by the same five tab objects.
            mDicBtnController.Add(mBtnAll, mBtnAll.GetComponent<BtnStateController1>());
            mDicBtnController.Add(mBtnDefault, mBtnDefault.GetComponent<BtnStateController1>());
            mDicBtnController.Add(mBtnOther, mBtnOther.GetComponent<BtnStateController1>());
            mDicBtnController.Add(mBtnActive, mBtnActive.GetComponent<BtnStateController1>());
            mDicBtnController.Add(mBtnCountry, mBtnCountry.GetComponent<BtnStateController1>());
            mDicType.Add(mBtnAll, HeadType.ALL);
            mDicType.Add(mBtnDefault, HeadType.DEFAULT);
            mDicType.Add(mBtnOther, HeadType.OTHER);
            mDicType.Add(mBtnActive, HeadType.ACTIVE);
            mDicType.Add(mBtnCountry, HeadType.COUNTRY);
            InitText();
        }

        private void InitText()
        {
            // Labels are set from numeric string ids.
            mUseingText.SetTextById(30112);
            mBtnAll.GetChildUIScript<Text>("Text").SetTextByUpperChar(30109, false);
            mBtnDefault.GetChildUIScript<Text>("Text").SetTextByUpperChar(30110, false);
            mBtnOther.GetChildUIScript<Text>("Text").SetTextByUpperChar(30111, false);
            mUseBtn.GetChildUIScript<Text>("Text").SetTextById(178);
            mBtnActive.GetChildUIScript<Text>("Text").SetTextByUpperChar(132, false);
            mBtnCountry.GetChildUIScript<Text>("Text").SetTextByUpperChar(30140, false);
            mTittleText.SetTextByUpperChar(30113, false);
        }

        public override void InitEvent()
        {
            // Every handler added here is removed in OnDestroy with RemoveAllHandler.
            UGUIClickHandler.Get(mUseBtn).onPointerClick += OnUseHeadClick;
            UGUIClickHandler.Get(mCloseBtn).onPointerClick += OnClosePanelClick;
            UGUIClickHandler.Get(mBtnAll).onPointerClick += OnBtnClick;
            UGUIClickHandler.Get(mBtnDefault).onPointerClick += OnBtnClick;
            UGUIClickHandler.Get(mBtnOther).onPointerClick += OnBtnClick;
            UGUIClickHandler.Get(mBtnActive).onPointerClick += OnBtnClick;
            UGUIClickHandler.Get(mBtnCountry).onPointerClick += OnBtnClick;
        }

        public override void OnBack()
        {
        }

        public override void Dispose()
        {
            // Base disposal runs first, then each field is released through TryDispose or set to
            // null.
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            base.Dispose();
            playerData = null;
            mCurTypeHeads = mCurTypeHeads.TryDispose();
            mSelectObj = mSelectObj.TryDispose();
            mUseBtn = mUseBtn.TryDispose();
            mCloseBtn = mCloseBtn.TryDispose();
            mHeadItem = mHeadItem.TryDispose();
            mTittleText = mTittleText.TryDispose();
            HeadList = null;
            mHeadObj = mHeadObj.TryDispose();
            mHeadName = mHeadName.TryDispose();
            mHeadDesc = mHeadDesc.TryDispose();
            mHeadImg = mHeadImg.TryDispose();
            mUseingText = mUseingText.TryDispose();
            mBtnDefault = mBtnDefault.TryDispose();
            mBtnOther = mBtnOther.TryDispose();
            mBtnAll = mBtnAll.TryDispose();
            mBtnActive = mBtnActive.TryDispose();
            mBtnCountry = mBtnCountry.TryDispose();
            mDicBtnController = mDicBtnController.TryDispose();
            if (mDicType != null)
            {
                mDicType.Clear();
                mDicType = null;
            }
        }

        public override void OnDestroy()
        {
            // Clears handlers on the fixed buttons, disposes the tab controllers, then clears
            // handlers on every recycled head item before dropping the references.
            UGUIClickHandler.Get(mUseBtn).RemoveAllHandler(true);
            UGUIClickHandler.Get(mCloseBtn).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAll).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnDefault).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnOther).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnActive).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnCountry).RemoveAllHandler(true);
            var mDicBtnControllerList = mDicBtnController.GetList();
            for (int i = 0; i < mDicBtnControllerList.Count; i++)
            {
                var btnPair = mDicBtnControllerList[i];
                if (null != btnPair.Value)
                {
                    btnPair.Value.Dispose();
                }
            }
            mHeadItem = null;
            mSelectObj = null;
            mUseBtn = null;
            mCloseBtn = null;
            mTittleText = null;
            HeadList = null;
            for (int i = 0, icnt = mHeadObj.Count; i < icnt; i++)
            {
                UGUIClickHandler.Get(mHeadObj[i]).RemoveAllHandler(true);
            }
            mHeadObj.Clear();
            mHeadObj = null;
            mHeadName = null;
            mHeadDesc = null;
            mHeadImg = null;
            mUseingText = null;
            mBtnDefault = null;
            mBtnCountry = null;
            mBtnOther = null;
            mBtnAll = null;
            mBtnActive = null;
            mBtnCountry = null;
            mDicBtnController.Clear();
            mDicBtnController = null;
            mDicType.Clear();
            mDicType = null;
        }

        public override void OnHide()
        {
            // Resetting the filter makes the next show start on All, and removing the countdown
            // handler stops it ticking while hidden.
            CurType = 0;
            SetUpdateHeadLeftTimeHandler(false);
        }

        public override void OnShow()
        {
            if (playerData != null)
            {
                // Order matters: CurSelectId must be set before UpdateHead so SetHeadItem can
                // place the marker, and SetBtnState(mBtnAll) matches CurType 0.
                HeadList = X_PlayerHead.Data.list;
                CurSelectId = playerData.GetPlayerHeadId();
                UpdateHead();
                SetRightInfoById(CurSelectId);
                SetBtnState(mBtnAll);
            }
        }

        public override void Update()
        {
        }

        //更新当前类型头像列表
        private void UpdateHead()
        {
            // Skipped when the scroller is missing. mHeadObj is emptied before CreateScroll so the
            // CreateHeadItem callbacks refill it with this build's items.
            if (null != mHeadItem)
            {
                GetCurTypeHeads();
                mHeadObj.Clear();
                mHeadItem.CreateScroll(mCurTypeHeads.Count, 6, CreateHeadItem);
            }
            // Clears any gray state on the marker.
            GrayUtils.SetObjAndChildsGray(mSelectObj, false);
        }

        private void GetCurTypeHeads()
        {
            // Walks the table from its last row to its first, keeping rows allowed by CanShow,
            // then sorts.
            mCurTypeHeads.Clear();
            for (int i = X_PlayerHead.Data.list.Count - 1; i >= 0; i--)
            {
                X_PlayerHead.Data.Values value = X_PlayerHead.Data.list[i];
                if (CanShow(value.type))
                {
                    mCurTypeHeads.Add(value);
                }
            }

            // Ordering: the equipped head first, then higher active value, then among heads not
            // equipped the later get time, then lower id. With equal times and ids 5 and 8, ret1
            // becomes 8 and ret2 5, so the result is -3 and id 5 goes first. Two rows that are
            // both in use compare as 0.
            mCurTypeHeads.Sort((item1, item2) =>
            {
                int ret1 = playerData.isHeadImageUse(item1.id) ? 1 : 0;
                int ret2 = playerData.isHeadImageUse(item2.id) ? 1 : 0;

                if (ret1 != ret2)
                {
                    return (ret2 - ret1);
                }

                int item1Active = 0;
                // The active value comes from the out parameter of GetHeadIsActive, read through
                // the DataManager singleton.
                SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeadIsActive(item1.id, out item1Active);
                int item2Active = 0;
                SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeadIsActive(item2.id, out item2Active);
                if (item1Active != item2Active)
                {
                    return item2Active - item1Active;
                }

                if (ret1 == ret2 && ret2 == 0)
                {
                    int time1 = playerData.GetHeadGetTime(item1.id);
                    int time2 = playerData.GetHeadGetTime(item2.id);

                    // With time1 100 and time2 50, ret1 is 1 and ret2 0, so the comparer returns
                    // -1 and item1 sorts first.
                    ret1 = (time1 > time2) ? 1 : 0;
                    // Equal times leave both ret1 and ret2 at 0, so the id tiebreak below decides.
                    ret2 = (time2 > time1) ? 1 : 0;
                }

                if (ret1 == ret2 && ret2 == 0)
                {
                    ret1 = item2.id;
                    ret2 = item1.id;
                }

                return ret2 - ret1;
            });
        }

        /// <summary>
        /// 重复利用
        /// </summary>
        private void CreateHeadItem(UIMultiScrollIndex trans, int index)
        {
            // The scroller hands the same objects back as it recycles them, so the Contains check
            // keeps each object listed once.
            if (!mHeadObj.Contains(trans.gameObject))
            {
                mHeadObj.Add(trans.gameObject);
            }

            SetHeadItem(trans.transform, index);
        }

        private void SetHeadItem(Transform trans, int index)
        {
            // Recorded for UpdateHeadTrialLeftTime, which refreshes this entry when the trial
            // ends.
            mCurSelectedHead = trans;
            mCurSelectedIndex = index;

            X_PlayerHead.Data.Values value = mCurTypeHeads[index];
            X_Item.Data.Values item;
            UIDescInfo icon = trans.GetComponent<UIDescInfo>();

            UIGlobalFunction uiFunction = UIGlobalFunction.Instance;
            // Stores the head id on the object so OnHeadClick can read it back after recycling.
            uiFunction.AddObj2IdData(trans.gameObject, "HeadId", value.id);

            if (CurSelectId == value.id)
            {
                SetSelectTagPosition(trans);
            }
            
            // Clearing first keeps a recycled object from collecting one more OnHeadClick per
            // reuse.
            UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnHeadClick;

            // Tags, icon and gray state are only set for ids present in the item table.
            if (X_Item.Data.map.TryGetValue(value.id, out item))
            {
                icon.ActiveTag.SetActive(false);

                DataPlayerInfo dataPlayerInfo = DataManager.Instance.PlayerInfo;
                if (dataPlayerInfo != null)
                {
                    int isActive;
                    // canUse is the return value of GetHeadIsActive, while isActive is its out
                    // value and drives the active tag; a nonzero trial time shows the trial tag.
                    bool canUse = dataPlayerInfo.GetHeadIsActive(value.id, out isActive);
                    bool isTry = (dataPlayerInfo.GetHeadTrialLeftTime(value.id) != 0U);
                    
                    icon.UnActiveTag.SetActive2(isTry);
                    icon.ActiveTag.SetActive((isActive>0));
                    Color color = (canUse ? new Color(1.0f, 1.0f, 1.0f) : new Color(0.0f, 0.0f, 0.0f));
                    icon.Icon.sprite = uiFunction.GetPlayerHeadIconByItemId(value.id);

                    if (value.id == CurSelectId)
                    { 
                        SetSelectTagPosition(trans);
                    }

                    // Icon and frame turn gray when the head cannot be used.
                    GrayUtils.SetImageGrayForMask(icon.Icon, !canUse);
                    GrayUtils.SetImageGrayForMask(icon.Frame, !canUse);
                }
            }
        }

        private void SetSelectTagPosition(Transform trans)
        {
            // Removes the marker from the child list of the scroll item it was under before moving
            // it, then adds it to the new item's list.
            UIMultiScrollIndex index = mSelectObj.GetComponentInParent<UIMultiScrollIndex>();
            if (null != index)
            {
                index.RemoveChildObj(mSelectObj);
            }

            mSelectObj.SetActive2( true);
            mSelectObj.transform.SetParent(trans);
            // Centres the marker on the item.
            mSelectObj.transform.localPosition = new Vector3(0,0);
            index = trans.GetComponent<UIMultiScrollIndex>();
            if (null != index)
            {
                index.AddChildObj(mSelectObj);
            }
        }

        private bool OnHeadClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            SetSelectTagPosition(obj.transform);
            UIDescInfo icon = obj.GetComponent<UIDescInfo>();
            // Reads the id stored by SetHeadItem.
            int id = UIGlobalFunction.Instance.GetDataByObj(obj, "HeadId");

            CurSelectId = id;
            SetRightInfoById(CurSelectId);
            // The touch request is sent only while the active tag is visible; OnTouchSuccess then
            // rebuilds the list.
            if(icon.ActiveTag.activeSelf)
            { 
                TouchReq msg = new TouchReq();
                msg.item_id = (uint)CurSelectId;
                msg.system_id = 2U;
                DRALEBEX.NetworkManagerSend.Instance.SendCmd(131096U, 131097U, msg);
            }

            return true;
        }
        ///设置头像页面右边信息+CD
        private void SetRightInfoById(int headID)
        {
            X_Item.Data.Values item;
            // Ids missing from the item table leave the details, button and countdown unchanged.
            if (X_Item.Data.map.TryGetValue(headID, out item))
            {
                DataPlayerInfo dataPlayerInfo = DataManager.Instance.PlayerInfo;
                if (dataPlayerInfo == null)
                {
                    return;
                }

                mTrialLeftTime = dataPlayerInfo.GetHeadTrialLeftTime(headID);
                bool isTry = (mTrialLeftTime != 0U);

                int getTime = dataPlayerInfo.GetHeadGetTime(headID);
                bool isImageUsed = dataPlayerInfo.isHeadImageUse(headID);

                // The use button shows when the head is not equipped and was obtained (get time
                // above 0) or is on trial, so get time 0 with 300 trial seconds still shows it.
                mUseBtn.SetActive((!isImageUsed) && (getTime > 0 || isTry));
                mIconLoader.AddLoadIcon(mHeadImg, headID);
                mUseingText.gameObject.SetActive(isImageUsed);
                mHeadName.SetTextById(item.name);

                // A description id of 0 shows empty text.
                string desString = item.description != 0 ? item.description.GetStringById() : string.Empty;
                mHeadDesc.SetText(desString);
                mCd.gameObject.SetActive2(isTry);
                // The handler is always removed first, so a head without trial time stops any
                // countdown left from the previous selection.
                SetUpdateHeadLeftTimeHandler(false);
                if (isTry)
                {
                    mCdTimer = 1.0f;
                    SetUpdateHeadLeftTimeHandler(true);
                }
            }
        }
        
        private bool UpdateHeadTrialLeftTime(float t)
        {
            // Adds the frame time and, once a second has built up, subtracts one second and keeps
            // the remainder: from 1.0 plus 0.016 the tick runs and leaves 0.016.
            mCdTimer += t;
            if (mCdTimer >= 1.0f && null != mCd)
            {
                --mCdTimer;
                // At zero, refreshes the recorded entry and the details; SetRightInfoById
                // unregisters this handler, and returns true here.
                if (mTrialLeftTime <= 0)
                {
                    UpdateHeadState(mCurSelectedHead, mCurSelectedIndex);
                    SetRightInfoById(CurSelectId);
                    return true;
                }

                // Shows the current value before decrementing, so 300 remaining is shown as 300,
                // then 299 a second later.
                string strLeftTime = TimeUtil.FormatTime(mTrialLeftTime, 2U);
                mStringBuilder.Length = 0;
                
                // Text is the string for id 604, a space, then the formatted time.
                mStringBuilder.Append(604.GetStringById());
                mStringBuilder.Append(" ");
                mStringBuilder.Append(strLeftTime);

                strLeftTime = mStringBuilder.ToString();

                mCd.SetText(strLeftTime);
                --mTrialLeftTime;
            }
            return false;
        }

        //单个头像状态改变刷新
        private void UpdateHeadState(Transform head, int index)
        {
            // The index is checked against the list because the list may have been rebuilt since
            // the item was recorded.
            if (null != head && mCurTypeHeads != null && mCurTypeHeads.Count > index)
            {
                SetHeadItem(head, index);
            }
        }

        public void SetUpdateHeadLeftTimeHandler(bool add)
        {
            // Adding is ignored while a handler is registered; removing always leaves the field
            // null.
            if (add)
            {
                if (mUpdateCdHandler == null)
                {
                    mUpdateCdHandler = UpdateHeadTrialLeftTime;
                    GlobalLogic.gTimer.AddUpdateHandler(mUpdateCdHandler);
                }                
            }
            else
            {
                if (mUpdateCdHandler != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateCdHandler);
                }
                mUpdateCdHandler = null;
            }
        }

        private bool CanShow(int type)
        {
            if (CurType == 0)
            {
                return true;
            }

            return (type == CurType);
        }

        private bool OnUseHeadClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Only sends the request with the selected id; the panel closes in
            // OnChangeHeadSuccess.
            proto.SetImageReq msg = new proto.SetImageReq();
            msg.image_id = (uint)CurSelectId;
            DRALEBEX.NetworkManagerSend.Instance.SendCmd(131380U, 131381U, msg);
            return true;
        }

        private bool OnClosePanelClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            UIPanelManager.BackPanel();
            HidePanel(true);
            return true;
        }

        private bool OnBtnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The marker is hidden because the selected head may not be in the new category;
            // SetHeadItem shows it again if it is.
            mSelectObj.SetActive2(false);
            CurType = (int)mDicType[obj];
            SetBtnState(obj);
            UpdateHead();
            return true;
        }

        private void SetBtnState(GameObject obj)
        {
            // Presses the given tab and sets every other tab to normal.
            XList<KeyValuePair<GameObject, BtnStateController1>> list = mDicBtnController.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                var btnPair = list[i];
                if (btnPair.Key == obj)
                {
                    btnPair.Value.SetState(BtnStateController1.E_BtnState.PRESSED);
                }
                else
                {
                    btnPair.Value.SetState(BtnStateController1.E_BtnState.NORMAL);
                }
            }
        }

        public void OnTouchSuccess()
        {
            // Rebuilds so the order and tags reflect the touched head.
            UpdateHead();
        }

        public void OnChangeHeadSuccess()
        {
            UIPanelManager.BackPanel();
            HidePanel(true);
        }
    }
}
