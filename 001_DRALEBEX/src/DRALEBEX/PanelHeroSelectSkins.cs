/*
 * Drives the skin-selection list shown while picking a hero, plus the popup for buying or trying a
 * skin. OnShow loads the hero's skins, sorts them, sizes the scroll container and rebuilds one
 * item per skin through CreateSkinItem, which stores SkinId, Index and TarilId on each item. A
 * click on an item then branches: an owned skin is applied straight away through UseSkin, a skin
 * with a trial card in the bag asks for confirmation and sends an inventory-use request, and any
 * other skin opens the purchase popup or shows a tip. The item waiting to be applied is held in
 * mCachegameObject between the click and the later server response, and UseSkin clears it once
 * done. Dispose removes the response listener that InitEvent registers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using TBL;
using dataconfig;
using proto;
using ProtoBuf;
using DG.Tweening;


namespace DRALEBEX
{
    /// <summary>
    /// Owns no MonoBehaviour; the parent HeroSelect creates it with the root object and must call
    /// OnShow before any item exists, then Dispose or OnDestory to unregister the network listener.
    /// </summary>
    public class PanelHeroSelectSkins : IDisposable
    {
        private HeroSelect mheroSelect;

        /// <summary>
        /// Item objects in list order, filled by SetSkinItem during UpdateSkinItem and handed to
        /// the menu controller.
        /// </summary>
        private List<GameObject> mSkinListObj = new List<GameObject>();

        private GameObject mRoot;
        private GameObject mSkinPanel;
        private MultplyItem mSkinMult;
        /// <summary>
        /// Skin ids for the current hero, in the order produced by SortSkinList; item index N shows
        /// mSkinList[N].
        /// </summary>
        private List<int> mSkinList;
        /// <summary>
        /// Item that currently hides its border and carries the selected tag, so the next selection
        /// can restore its border.
        /// </summary>
        private GameObject mLastSelectSkinObj;
        private HeroSelectSkinMenuController mSkinMenuController;
        private GameObject mSelectedTag;

        private GameObject mBuySkinPanel;
        private GameObject mBtnBuy;
        private GameObject mPricePanel;
        private GameObject mUseSkinCloseBtn;
        /// <summary>
        /// Item clicked but not yet applied; UseSkin reads its stored ids and returns early while
        /// it is null.
        /// </summary>
        private GameObject mCachegameObject;

        private Text mSkinName;
        private Text mSkinAttribute;
        private Text mSkinAttributeValue;
        private Text mSkinAttribute1;
        private Text mSkinAttributeValue1;
        private Text mGetHeroTips;
        private Text mPriceText;
        private Image mPriceImg;

        private GameObject mHeroMode; // 英雄模型
        private RectTransform mContainsRect;

        /// <summary>
        /// Index of the item whose skin equals mNowSkinId, written while items are built; if no
        /// item matches, the value from the previous build stays.
        /// </summary>
        private int InitSlectSkinIndex;

        private int mLastSelectSkinId;// 界面显示当前选中皮肤
        private int mNowSkinId; // 上次使用皮肤
        /// <summary>
        /// Trial card item id read from the clicked item; 0 means no card, and OnClickUseTaril
        /// sends nothing in that case.
        /// </summary>
        private int mNowTarilId;
        private int mCurSelectedHeroId;
        private int mCurSkinTime;
        
        /// <summary>
        /// These four values are filled by OpenBuySkinView and read by the confirm and buy steps,
        /// so the popup must be opened before the buy button can send a valid request.
        /// </summary>
        private int mNowMallId;
        private int mNowItemId;
        private int mNowBuyType;
        private int mNowPrice;
        private bool mIsOpen = false;
        
        private bool mDisposed = false;

        /// <summary>
        /// Init runs at once, so root must already contain the SkinPanel and PanelUsesSKinTrial
        /// children it looks up by path.
        /// </summary>
        public PanelHeroSelectSkins(HeroSelect parent, GameObject root)
        {
            mheroSelect = parent;
            mRoot = root;
            mSkinMenuController = new HeroSelectSkinMenuController();
            this.Init();
        }

        /// <summary>
        /// init
        /// </summary>
        private void Init()
        {
            // Every later step looks up widgets by fixed child paths, so renaming a child in the
            // prefab breaks the matching lookup here.
            mSkinList = new List<int>();
            mSkinPanel = mRoot.FindChildObj("SkinPanel");
            mSkinMult = mSkinPanel.GetChildUIScript<MultplyItem>("PanelSkinList/SkinListContains");

            mBuySkinPanel = mRoot.FindChildObj("PanelUsesSKinTrial");
            mSkinName = mBuySkinPanel.GetChildUIScript<Text>("UseSkinPop/HeroName");
            mSkinAttribute = mBuySkinPanel.GetChildUIScript<Text>("UseSkinPop/AttributeName");
            mSkinAttributeValue = mBuySkinPanel.GetChildUIScript<Text>("UseSkinPop/AttributeValue");
            mSkinAttribute1 = mBuySkinPanel.GetChildUIScript<Text>("UseSkinPop/AttributeName1");
            mSkinAttributeValue1 = mBuySkinPanel.GetChildUIScript<Text>("UseSkinPop/AttributeValue1");
            mGetHeroTips = mBuySkinPanel.GetChildUIScript<Text>("UseSkinPop/GetHeroTips");
            mBtnBuy = mBuySkinPanel.FindChildObj("UseSkinPop/BtnUse");
            mBtnBuy.GetChildUIScript<Text>("Text").SetTextById(6540);
            mUseSkinCloseBtn = mBuySkinPanel.FindChildObj("UseSkinPop/CloseImg");
            mSelectedTag = mSkinPanel.FindChildObj("PanelSkinList/ui02_skinsicon");
            mPricePanel = mBuySkinPanel.FindChildObj("UseSkinPop/PricePanel");
            mPriceImg = mBuySkinPanel.GetChildUIScript<Image>("UseSkinPop/PricePanel/PriceImg");
            mPriceText = mBuySkinPanel.GetChildUIScript<Text>("UseSkinPop/PricePanel/Price");
			// The same SkinListContains object is read both as the item spawner and as the
			// RectTransform that SetContainHeight resizes.
			mContainsRect = mSkinPanel.GetChildUIScript<RectTransform>("PanelSkinList/SkinListContains");
            InitEvent();
        }

        /// <summary>
        /// init event
        /// </summary>
        private void InitEvent()
        {
            UGUIClickHandler.Get(mBtnBuy).onPointerClick += OnClickSureInSkinPop;
            // Existing handlers on the close button are cleared first so that building this panel
            // again does not stack a second close handler.
            UGUIClickHandler.Get(mUseSkinCloseBtn).RemoveAllHandler(true);
            UGUIClickHandler.Get(mUseSkinCloseBtn).onPointerClick += OnClickCloseSkinPop;
            // The listener fires for INVENTORY_USE_RSP responses delivered through BridgeZone;
            // RemoveEvents must undo it on disposal.
            BridgeZone.Instance.Regist((int)CMD.MainSvrCmd.INVENTORY_USE_RSP, OnUseSkinTryCard);
        }

        /// <summary>
        /// Closes the purchase popup and asks for a final confirmation; only the confirm button of
        /// that tip runs BuySkinInHeroSelect.
        /// </summary>
        private bool OnClickSureInSkinPop(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            this.CloseSkinPop();
            string content = ExtensionMethods.GetStringById(6541);
            var info = UIGlobalFunction.Instance.GetSkinInfoById(mNowSkinId);
            string skinName = info.name.GetStringById();
            string name = UIGlobalFunction.Instance.GetMoneyNameById(mNowBuyType);
            // String 6541 is formatted with three arguments in order: price, currency name and
            // skin name.
            content = string.Format(content, mNowPrice.ToString(), name, skinName);
            ShowTipsPanel(content, this.BuySkinInHeroSelect);
            return true;
        }

        private bool OnClickCloseSkinPop(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            this.CloseSkinPop();
            return true;
        }

        /// <summary>
        /// Hides the popup and its preview model, then tells the parent to show the hero with
        /// mNowSkinId, the skin in use.
        /// </summary>
        private void CloseSkinPop()
        {
            if (null != mBuySkinPanel)
            {
                mBuySkinPanel.SetActive2(false);
            }

            if (null != mHeroMode)
            {
                mHeroMode.SetActive2(false);
            }
            mheroSelect.UpdateHeroModeOnSelectSkin(mCurSelectedHeroId, mNowSkinId);
        }

        /// <summary>
        /// show tip panel with button
        /// </summary>
        /// <param name="content">tips content</param>
        private void ShowTipsPanel(string content, Action callBack)
        {
            // The tip panel is created first and the callback is set on the returned panel
            // afterwards; the action runs only if the player presses its button.
            PanelTipsWithBtn.TipParams tip = new PanelTipsWithBtn.TipParams();
            tip.PanelType = 0;
            tip.BtnTips = ExtensionMethods.GetStringById(43);
            Action action = callBack;
            tip.NoteContent = content;
            PanelTipsWithBtn itemShowBtnPanel = UIPanelManager.ShowTipsWithBtn(tip);
            itemShowBtnPanel.BtnCallback = action;
        }

        /// <summary>
        /// Sends the purchase only when the balance in the currency mNowBuyType is at least
        /// mNowPrice; for example a balance of 80 against a price of 100 shows string 30313 with
        /// the currency name instead.
        /// </summary>
        private void BuySkinInHeroSelect()
        {
            int nowMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(mNowBuyType);
            if (nowMoney >= mNowPrice)
            {

                // One item is bought at the stored price, using consume slot 0; this panel
                // registers no handler for the MALL_BUY_RSP reply.
                MallBuyReq req = new MallBuyReq();
                req.consume_index = 0;
                req.mall_conf_id = (uint)mNowMallId;
                req.item_count = 1;
                req.consume_item_count = mNowPrice;
                req.consume_item_id = (uint)mNowBuyType;
                req.item_id = (uint)mNowItemId;
                NetworkManagerSend.Instance.SendCmd((int)CMD.MainSvrCmd.MALL_BUY_REQ, (int)CMD.MainSvrCmd.MALL_BUY_RSP, req);
            }
            else
            {
                string name = UIGlobalFunction.Instance.GetMoneyNameById(mNowBuyType);
                UIPanelManager.ShowTipsWithText(string.Format(ExtensionMethods.GetStringById(30313), name));
            }
        }
        //使用试用卡
        private void OnClickUseTaril()
        {
            // A zero id means the clicked skin had no trial card, so nothing is sent; the reply is
            // handled by OnUseSkinTryCard.
            if (mNowTarilId != 0)
            {
                proto.InventoryUseReq req = new InventoryUseReq();
                req.item_id = (UInt32)mNowTarilId;
                req.item_count = 1;
                NetworkManagerSend.Instance.SendCmd((int)CMD.MainSvrCmd.INVENTORY_USE_REQ, (int)CMD.MainSvrCmd.INVENTORY_USE_RSP, req);
            }
        }
        /// <summary>
        /// Rebuilds the whole list for heroId: read the equipped skin, fetch and sort the ids, size
        /// the container, then create items; the size and item steps rely on the sorted list
        /// already being in place.
        /// </summary>
        public void OnShow(int heroId)
        {
            mIsOpen = true;
            
            mCurSelectedHeroId = heroId;

            mSkinPanel.SetActive2(true);

            mSkinList.Clear();

            // Read before the items are built, because CreateSkinItem compares each skin with
            // mNowSkinId to place the selected tag.
            mNowSkinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(heroId);

            // The fetched list replaces the one cleared just above.
            mSkinList = UIGlobalFunction.Instance.GetHeroSkinIdsOnSelect(heroId, false, false, true);

            SortSkinList();

			SetContainHeight ();

            UpdateSkinItem();
        }

		// 根据数量设定容器高度
		private void SetContainHeight()
		{
            // Height is 243 per skin and width is kept, so 5 skins give a container 1215 high; an
            // empty list gives height 0.
            Rect r = mContainsRect.rect;
			int heroCount = mSkinList.Count;
            mContainsRect.sizeDelta = new Vector2(r.width, 243 * heroCount);
		}

        /// <summary>
        /// Orders skins owned first, then, within the same ownership, those not flagged by
        /// IsMallDataSpecialGet before those that are, then by ascending id. For example owned 5,
        /// unowned plain 3 and unowned special 2 sort to 5, 3, 2.
        /// </summary>
        private void SortSkinList()
        {
            DataPlayerInfo Playerinfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            UIGlobalFunction UI = UIGlobalFunction.Instance;
            mSkinList.Sort(delegate (int item1, int item2)
            {
                int id1 = Playerinfo.GetIsHaveSkin(mCurSelectedHeroId, item1) ? 1 : 0;
                int id2 = Playerinfo.GetIsHaveSkin(mCurSelectedHeroId, item2) ? 1 : 0;
                int index1 = UI.IsMallDataSpecialGet(item1) ? 0 : 1;
                int index2 = UI.IsMallDataSpecialGet(item2) ? 0 : 1;
                if (id1 != id2)
                {
                    // Owned skins score 1, so a positive result puts item2 first whenever only
                    // item2 is owned.
                    return id2 - id1;
                }
                else if (index1 != index2)
                {
                    // Flagged skins score 0, so when item1 is flagged and item2 is not the result
                    // is 1 and item1 moves after item2.
                    return index2 - index1;
                }
                return item1 - item2;
            });
        }

        /// <summary>
        /// Public so the parent can refresh the items without reloading the list; the spawner is
        /// looked up again if ResetData or OnDestory cleared it.
        /// </summary>
        public void UpdateSkinItem()
        {
            if (null == mSkinMult)
            {
                mSkinMult = mSkinPanel.GetChildUIScript<MultplyItem>("PanelSkinList/SkinListContains");
            }

            // Cleared before spawning because SetSkinItem appends each created item, and the menu
            // controller expects one entry per current skin.
            mSkinListObj.Clear();
            mSkinMult.SetAndExeOnInit(mSkinList.Count, SetSkinItem);

            if (mSkinList.Count > 0)
            {
                // The menu controller gets the full item list and is then told which index and
                // skin to mark as selected.
                mSkinMenuController.InitBtn(mSkinListObj, 33f, mSkinPanel.FindChildObj("PanelSkinList/SkinListContains"));
                mSkinMenuController.OnBtnClick(InitSlectSkinIndex, mNowSkinId);
            }
        }
        
        /// <summary>
        /// Spawner callback: records the item and fills it with the skin at the same index.
        /// </summary>
        private void SetSkinItem(Transform trans, int index)
        {
            if (null != mSkinListObj)
            {
                mSkinListObj.Add(trans.gameObject);
                CreateSkinItem(trans, index);
            }
        }
        
        private void CreateSkinItem(Transform trans, int index)
        {
            // Items can be reused across rebuilds, so old click handlers are removed before a new
            // one is added at the end.
            UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);

            int id = mSkinList[index];

            int SkinId = id;

            var info = UIGlobalFunction.Instance.GetSkinInfoById(SkinId);
            var mallinfo = UIGlobalFunction.Instance.GetMallInfoByItemId(SkinId);

            UIGlobalFunction UI = UIGlobalFunction.Instance;

            // A missing skin record gives hero id 0 for the sprite lookup, though the name and
            // activity checks below still read info directly.
            int heroId = info != null ? info.heroId : 0;

            var SkinItem = trans.GetComponent<HeroSelectItems>();
            SkinItem.mHeroName.SetTextById(info.name);
            SkinItem.mHeroImg.sprite = UIGlobalFunction.Instance.GetHeroSpriteById(heroId, SkinId, 4);
            SkinItem.mHeroTipNote.gameObject.SetActive2(false);

            //皮肤不激活
            if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((UInt32)info.heroId))
            {
                GrayUtils.SetObjAndChildsGrayForMask(SkinItem.mHeroImg.gameObject, true);
                return;
            }

            // These keys are read back by OnSkinItemClick and UseSkin; TarilId is 0 when no trial
            // card for this skin is in the bag.
            UI.AddObj2IdData(trans.gameObject, "SkinId", SkinId);
            UI.AddObj2IdData(trans.gameObject, "Index", index);
            int TarilId = UIGlobalFunction.Instance.IsHeroTrialInBag(SkinId);
            UI.AddObj2IdData(trans.gameObject, "TarilId", TarilId);

            int addvalue = info.rune_addition;
            if (addvalue > 0)
            {
                SkinItem.mAttributeCon1.gameObject.SetActive2(true);
                SkinItem.mAttruibuteText.SetTextById(1011);
                // The addition is divided by 100 with integer division, so 250 shows as +2 through
                // string 7010; values of 0 or below hide the row.
                string value = "+" + ExtensionMethods.GetStringById(7010, new string[] { (addvalue / 100).ToString() });
                SkinItem.mAttruibuteValue.SetText(value);
            }
            else
            {
                SkinItem.mAttributeCon1.gameObject.SetActive2(false);
            }

            addvalue = info.silver_key_addition;
            if (addvalue > 0)
            {
                SkinItem.mAttributeCon2.gameObject.SetActive2(true);
                string value = "+" + ExtensionMethods.GetStringById(7010, new string[] { (addvalue / 100).ToString() });
                SkinItem.mAttruibuteText1.SetTextById(9607);
                SkinItem.mAttruibuteValue1.SetText(value);
            }
            else
            {
                SkinItem.mAttributeCon2.gameObject.SetActive2(false);
            }


            // Owned skins are shown in color; unowned ones show tip 6537 when a trial card exists
            // and are grayed otherwise.
            if (SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin(heroId, SkinId))
            {
                GrayUtils.SetObjAndChildsGrayForMask(SkinItem.mHeroImg.gameObject, false);
            }
            else
            {
                if(TarilId != 0)
                {
                    SkinItem.mHeroTipNote.gameObject.SetActive2(true);
                    SkinItem.mHeroTipNote.SetTextById(6537);
                }
                else
                {
                    GrayUtils.SetObjAndChildsGrayForMask(SkinItem.mHeroImg.gameObject, true);
                }
            }
            UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnSkinItemClick;
            // The equipped skin loses its border, takes the tag and becomes the remembered
            // selection and initial index.
            if (SkinId == mNowSkinId)
            {
                SkinItem.HeroBorder.SetActive2(false);
                SetSelectedTagPos(trans);
                mLastSelectSkinObj = trans.gameObject;
                mLastSelectSkinId = mNowSkinId;
                InitSlectSkinIndex = index;
            }
            else
            {
                SkinItem.HeroBorder.SetActive2(true);
            }


        }

        /// <summary>
        /// Returns false only when the clicked skin is already selected and owned; every other
        /// click returns true after taking one of three paths.
        /// </summary>
        private bool OnSkinItemClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            UIGlobalFunction UI = UIGlobalFunction.Instance;


            int id = UI.GetDataByObj(obj, "SkinId");
            mNowTarilId = UI.GetDataByObj(obj, "TarilId");

            TBL.X_Skin.Data.Values info = UI.GetSkinInfoById(id);
            int heroId = info != null ? info.heroId : 0;

            if(mLastSelectSkinId==id && SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin(heroId, id))
            {
                return false;
            }
            // Recorded before the ownership test, so an unowned skin stays clickable again, since
            // the early return above also requires ownership.
            mLastSelectSkinId = id;
            if (SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin(heroId, id))
            {
                mCachegameObject = obj;
                UseSkin();
            }
            else
            {
                int tarilId = UIGlobalFunction.Instance.IsHeroTrialInBag(id);
                if (tarilId > 0)
                {//有试用卡
                    string content = ExtensionMethods.GetStringById(6536);
                    var skinInfo = UIGlobalFunction.Instance.GetSkinInfoById(mNowSkinId);
                    string skinName = skinInfo.name.GetStringById();
                    // String 6536 is formatted with one skin name; confirming the tip calls
                    // OnClickUseTaril, and the cached item is applied only after a successful
                    // response.
                    content = string.Format(content, skinName);
                    mCachegameObject = obj;
                    ShowTipsPanel(content, OnClickUseTaril);
                }
                else
                {//去购买
                    x_mall_conf malinfo = UIGlobalFunction.Instance.GetMallInfoByItemId(id);
                    if(malinfo != null)
                    {
                        // The popup opens only when both initial cost types are ordinary
                        // currencies and the item is not in a limited-time window; with the
                        // purchase feature off the click then does nothing.
                        if (malinfo.initialbuy_type[0] != CostType.OtherType && malinfo.initialbuy_type[1] != CostType.OtherType && !UIGlobalFunction.Instance.IsMallDataInLimiteTime(malinfo, false))
                        {
                            if(ModelActiveConfig.IsPurchaseFunctionOpen)
                                OpenBuySkinView(id); 
                        }
                        else
                        {
                        // Otherwise the mall entry's own description id is shown, falling back to
                        // 30331 when that id is 0.
                        int contentId = malinfo.initialbuy_desc[0];
                        contentId = contentId == 0 ? 30331 : contentId;
                        UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(contentId));
                        }
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// receive use skin try response
        /// </summary>
        /// <param name="rspt"></param>
        private void OnUseSkinTryCard(IExtensible rspt)
        {
            InventoryUseRsp rsp = rspt as InventoryUseRsp;
            if (rsp.ret.ret == 0)
            {
                UseSkin();
            }
        }
        /// <summary>
        /// use skin
        /// </summary>
        private void UseSkin()
        {
            if (null == mCachegameObject)
            {
                return;
            }
            UIGlobalFunction UI = UIGlobalFunction.Instance;

            int id = UI.GetDataByObj(mCachegameObject, "SkinId");
            mNowTarilId = UI.GetDataByObj(mCachegameObject, "TarilId");
            var info = UI.GetSkinInfoById(id);
            int heroId = info != null ? info.heroId : 0;

            var SkinItem = mCachegameObject.GetComponent<HeroSelectItems>();

            // The previous item gets its border back before the new one hides its own, so only one
            // item shows as selected.
            if (null != mLastSelectSkinObj)
            {
                var lastSkinItem = mLastSelectSkinObj.GetComponent<HeroSelectItems>();

                lastSkinItem.HeroBorder.SetActive2(true);
            }
            int index = UI.GetDataByObj(mCachegameObject,"Index");
            mSkinMenuController.OnBtnClick(index, id);

            SkinItem.HeroBorder.SetActive2(false);

            mLastSelectSkinObj = mCachegameObject;
            SetSelectedTagPos(mCachegameObject.transform);
            if (id != mNowSkinId)
            {
                // In network mode the change goes to the match server as GameSelectSkin; otherwise
                // a HeroUseSkinReq goes to the main server and expects MAIN_HERO_USE_SKIN_RSP.
                if (VMConfig.NetworkMode)
                {
                    GameSelectSkin selectSkin = new GameSelectSkin();
                    selectSkin.skin_id = (UInt32)id;
                    NetworkManagerMatch.Instance.SendCmd((int)CMD_GAME.CmdGameControl.GAME_SELECT_SKIN, selectSkin);
                }
                else
                {
                    HeroUseSkinReq selectSkin = new HeroUseSkinReq();
                    selectSkin.skin_id = (UInt32)id;
                    NetworkManagerSend.Instance.SendCmd((int)CMD.MainSvrCmd.MAIN_HERO_USE_SKIN_REQ, (int)CMD.MainSvrCmd.MAIN_HERO_USE_SKIN_RSP, selectSkin);
                }
                // mNowSkinId changes as soon as the request is sent, without waiting for a reply,
                // so CloseSkinPop and later clicks already use the new skin.
                mNowSkinId = id;
                mheroSelect.UpdateHeroModeOnSelectSkin(heroId, mNowSkinId);
            }
            // Clearing the cache stops a later inventory response from applying the same item
            // again.
            mCachegameObject = null;
        }

        /// <summary>
        /// set the skin select tag position
        /// </summary>
        /// <param name="selectedTran">select item transform</param>
        private void SetSelectedTagPos(Transform selectedTran)
        {
            if (null != mSelectedTag && null != selectedTran)
            {
                // Making the tag a child of the item at local zero lets it move with the item when
                // the list scrolls.
                mSelectedTag.transform.SetParent(selectedTran);
                mSelectedTag.transform.localPosition = Vector3.zero;
            }
        }

        //打开购买皮肤界面
        private void OpenBuySkinView(int skinId)
        {
            mBuySkinPanel.SetActive2(true);
            var info = UIGlobalFunction.Instance.GetSkinInfoById(skinId);
            int heroId = info != null ? info.heroId : 0;
            mSkinName.SetTextById(info.name);

            int addvalue = info.rune_addition;
            if (addvalue > 0)
            {
                mSkinAttribute.gameObject.SetActive2(true);
                mSkinAttributeValue.gameObject.SetActive2(true);
                mSkinAttribute.SetTextById(1011);
                string value = "+" + ExtensionMethods.GetStringById(7010, new string[] { (addvalue / 100).ToString() });
                mSkinAttributeValue.SetText(value);
            }
            else
            {
                mSkinAttribute.gameObject.SetActive2(false);
                mSkinAttributeValue.gameObject.SetActive2(false);
            }

            addvalue = info.silver_key_addition;
            if (addvalue > 0)
            {
                mSkinAttribute1.gameObject.SetActive2(true);
                mSkinAttributeValue1.gameObject.SetActive2(true);
                string value = "+" + ExtensionMethods.GetStringById(7010, new string[] { (addvalue / 100).ToString() });
                mSkinAttribute1.SetTextById(1014);
                mSkinAttributeValue1.SetText(value);
            }
            else
            {
                mSkinAttributeValue1.gameObject.SetActive2(false);
                mSkinAttribute1.gameObject.SetActive2(false);
            }

            // When the hero itself is not active, the buy button and price are hidden and tip
            // 30311 is shown, so no purchase can start from here.
            if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((UInt32)heroId))
            {
                mGetHeroTips.gameObject.SetActive2(true);
                mGetHeroTips.SetTextById(30311);
                mBtnBuy.SetActive2(false);
                mPricePanel.SetActive2(false);
            }
            else
            {
                mGetHeroTips.gameObject.SetActive2(false);
                mPricePanel.SetActive2(true);
                int cost = 0;
                var mallInfo = UIGlobalFunction.Instance.GetMallInfoByItemId(skinId);
                if (mallInfo != null)
                {
                    // A non-zero discount count is used as the price; otherwise the initial count
                    // is, so 0 means no discount.
                    if (mallInfo.discountbuy_cnt[0] != 0)
                    {
                        cost = mallInfo.discountbuy_cnt[0];
                    }
                    else
                    {
                        cost = mallInfo.initialbuy_cnt[0];
                    }
                    mPriceText.SetText(cost.ToString());
                    mPriceImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(mallInfo.initialbuy_type[0]);
                    mNowMallId = mallInfo.id;
                    mNowBuyType = mallInfo.initialbuy_type[0];
                    mNowItemId = mallInfo.itemid;
                }
                // Without a mall entry the price stays 0 and the mall, currency and item ids keep
                // their earlier values.
                mNowPrice = cost;
                mBtnBuy.SetActive2(true);

            }

            TBL.X_Hero.Data.Values heroInfo = UIGlobalFunction.Instance.GetHeroConfigurationDataById(heroId);
            ModeShowController.ShowHeroParam showHeroParam = new ModeShowController.ShowHeroParam();
            showHeroParam.data = heroInfo;
            showHeroParam.skinId = skinId;
            // Two hero ids start on action type 0; every other hero starts on 3.
            if (heroId == 1012 || heroId == 1015)
            {
                showHeroParam.fristActionType = 0;
            }
            else
            {
                showHeroParam.fristActionType = 3;
            }
            showHeroParam.showPos = 2;
            showHeroParam.playOtherAnimaiton = true;
            showHeroParam.callBack = null;
            // The model loads asynchronously, so mHeroMode is set only when LoadHeroModeOver runs.
            showHeroParam.LoadResOverCallBack = LoadHeroModeOver;
            this.ShowHeroModel(showHeroParam);
        }

        /// <summary>
        /// Stores the loaded model so CloseSkinPop can hide it; a null result leaves nothing to
        /// place.
        /// </summary>
        private void LoadHeroModeOver(GameObject heroMode)
        {
            mHeroMode = heroMode;
            if (null == mHeroMode)
            {
                return;
            }

            var point = mHeroMode.FindChildObj("SelectHeroPoint");
            if (null != point)
            {
				// Only models that contain a SelectHeroPoint child are moved under the
				// CanvasScreenCamera object with a fixed offset, a scale of 25 and layer 15 on
				// every child.
				GameObject bagUI = GameObject.Find ("CanvasScreenCamera");
                var trans = mHeroMode.transform;
                trans.SetLocation(bagUI.transform, 0, 0, 0);
                trans.localPosition = new Vector3(-16, -32, 144);
                trans.localScale = new Vector3(25, 25, 25);
                mHeroMode.layer = 15;
                foreach(var item in mHeroMode.GetComponentsInChildren<Transform>())
                {
                    item.gameObject.layer = 15;
                }
            }
            
            mHeroMode.SetActive(true);
        }

        public void ShowHeroModel(ModeShowController.ShowHeroParam showHeroParams)
        {
            UIGlobalFunction.Instance.ShowHeroMode(showHeroParams);
        }

        /// <summary>
        /// when the skin select success , update the UI
        /// </summary>
        private void OnSelectSkinSuccess()
        {
            // Reads the hero of the last selected skin into a local value that is not used
            // further.
            TBL.X_Skin.Data.Values info = UIGlobalFunction.Instance.GetSkinInfoById(mLastSelectSkinId);
            int heroId = info != null ? info.heroId : 0;
        }

        /// <summary>
        /// Exposes the equipped skin id; setting it changes which item OnShow and CreateSkinItem
        /// mark as selected until OnShow reads it again.
        /// </summary>
        public int CurSelectedSkinId
        {
            get { return mNowSkinId; }
            set { mNowSkinId = value; }
        }

        /// <summary>
        /// Runs once because of the mDisposed flag; it unregisters the inventory listener and drops
        /// the references it holds.
        /// </summary>
        public void Dispose()
        {
            if(mDisposed)
                return;

            mDisposed = true;
            mIsOpen = false;
            // TryDispose is called on the parent, the spawner, the skin list and the menu
            // controller, and each field takes the value it returns.
            mheroSelect = mheroSelect.TryDispose();
            mheroSelect = null;
            mRoot = null;
            RemoveEvents();

            mSkinMult = mSkinMult.TryDispose();
            mSkinList = mSkinList.TryDispose();
            mSkinPanel = null;
            mSkinListObj = null;
            mLastSelectSkinObj = null;
            mSkinMenuController = mSkinMenuController.TryDispose();

            mBuySkinPanel = null;
            mBtnBuy = null;
            mPricePanel = null;
            mSkinName = null;

            mSkinAttribute = null;
            mSkinAttributeValue = null;
            mGetHeroTips = null;
            mPriceText = null;
            mPriceImg = null;

        }

        /// <summary>
        /// Dropping the spawner makes the next UpdateSkinItem find it again under SkinPanel.
        /// </summary>
        public void ResetData()
        {
            mSkinMult = null;
        }

        /// <summary>
        /// Clears the spawner before Dispose, so that Dispose gets a null spawner to pass to
        /// TryDispose.
        /// </summary>
        public void OnDestory()
        {
            mSkinMult = null;
            mIsOpen = false;
            this.Dispose();
        }

        /// <summary>
        /// Must mirror the registration in InitEvent so that later INVENTORY_USE_RSP replies no
        /// longer reach this object.
        /// </summary>
        private void RemoveEvents()
        {
            BridgeZone.Instance.Remove((int)CMD.MainSvrCmd.INVENTORY_USE_RSP, OnUseSkinTryCard);
        }
    }
}
