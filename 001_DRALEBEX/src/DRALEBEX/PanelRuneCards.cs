/*
 * Shows a hero list and the card slots for the selected hero, inside a parent view that supplies
 * the icon loader. OnShow loads the hero list and picks the current hero, either the one stored in
 * global data or the first in the list. It then fills the card slots and hero buttons, and scrolls
 * the list to that hero. Hero clicks change CurHeroId, save it back to global data and refill the
 * cards. Card clicks check the unlock and active state before dispatching a purchase-panel event.
 * Hero and card ids are attached to each GameObject with AddObj2IdData, and the click handlers
 * read them back from there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace DRALEBEX
{
    public class PanelRuneCards : BasePanelSubPageView
    {
        /// <summary>
        /// Owner view; its mIconLoader loads every hero skin and card icon drawn here.
        /// </summary>
        PanelRuneMainView mParentView;
        /// <summary>
        /// Created lazily on the first UpdataHeroList call; while it is null, the buttons have not
        /// been spawned yet.
        /// </summary>
        MultplyItem mHeroListItem;
        /// <summary>
        /// Card slot components found under CardsList in Init; UpdataCardList fills them by
        /// position.
        /// </summary>
        List<HeroCardListItemDesc> mCardList;
        /// <summary>
        /// Spawned hero button objects in list order, so index i matches mHeroList[i].
        /// </summary>
        List<GameObject> mHeroBtns;
        List<TBL.X_Hero.Data.Values> mHeroList;
        /// <summary>
        /// The hero entry whose ActiveTag is currently on; it is switched off before another is
        /// highlighted, so only one hero shows as selected.
        /// </summary>
        UIDescInfo mLastHeroDesc;
        GameObject RuneBg;
        GameObject DepotBg;
        ScrollRect mHeroScroll;
        ScrollRect mScrollRect;
        private int CurHeroId;
        /// <summary>
        /// CurPrice, CurBuyType and CurMallId feed OnClickPurChase's money check and buy request.
        /// </summary>
        private int CurPrice;
        private int CurBuyType;
        private int CurCardId;
        private int CurMallId;

        public PanelRuneCards(GameObject obj, PanelRuneMainView view)
        {
            RootObj = obj;
            mParentView = view;
            Init();
        }

        /// <summary>
        /// Looks for exactly three slots, Card0 to Card2; a slot without a HeroCardListItemDesc is
        /// skipped, so mCardList can hold fewer than three.
        /// </summary>
        public override void Init()
        {
            mCardList = new List<HeroCardListItemDesc>();
            mScrollRect = RootObj.GetChildUIScript<ScrollRect>("BtnHeros");
            mHeroScroll = RootObj.GetChildUIScript<ScrollRect>("BtnHeros");
            for (int i = 0; i < 3; i++)
            {
                GameObject cardObj = RootObj.FindChildObj("CardsList/Card" + i);
                var imgIcon = RootObj.GetChildUIScript<Image>("CardsList/Card" + i + "/BtnUnLock/PriceImg");
                if (null != cardObj)
                {
                    HeroCardListItemDesc desc = cardObj.GetComponent<HeroCardListItemDesc>();
                    if (null != desc)
                    {
                        mCardList.Add(desc);
                    }
                }
            }
            mHeroBtns = new List<GameObject>();
        }

        public override void InitEvent()
        {

        }

        /// <summary>
        /// Removes the click handlers from the hero buttons before clearing the lists that
        /// reference them.
        /// </summary>
        public override void OnDestroy()
        {
            mLastHeroDesc = null;
            mHeroListItem = null;
            mParentView = null;
            mCardList.Clear();
            mCardList = null;
            int length = mHeroBtns.Count;
            for (int i = 0; i < length; i++)
            {
                UGUIClickHandler.Get(mHeroBtns[i]).RemoveAllHandler();
            }
            mHeroBtns.Clear();
            mHeroBtns = null;
            if (null != mHeroList)
            {
                mHeroList.Clear();
                mHeroList = null;
            }
            mLastHeroDesc = null;           
            RuneBg = null;
            DepotBg = null;
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        /// <summary>
        /// mHeroList must be non-empty when no hero is stored in global data, because the first
        /// entry is read directly.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            mHeroList = HeroUtils.GetHeroList();
            if (DataManager.Instance.GlobalData.CurHeroSystemSelectedHeroID != 0)
            {
                CurHeroId = DataManager.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            }
            else
            {
                CurHeroId = mHeroList[0].id;
            }
            UpdataCardList();
            UpdataHeroList();
            // The list is positioned before scrolling is turned back on; ShowScroll re-enables the
            // ScrollRect after a timer delay of 1.
            SetContainsPoaition();
            GlobalLogic.gTimer.SetTimeout(ShowScroll, 1);
        }

        /// <summary>
        /// Moves the content so the current hero's row is in view, at 120 units per row. For
        /// example, the hero at index 3 gives a Y of 360. The ScrollRect is disabled first so that
        /// it does not override the manual position; ShowScroll turns it back on. If the id is not
        /// in the list, nothing moves.
        /// </summary>
        private void SetContainsPoaition()
        {
            int length = mHeroList.Count;
            for (int i = 0; i < length; i++)
            {
                if (mHeroList[i].id == CurHeroId)
                {
                    mHeroScroll.enabled = false;
                    mHeroScroll.content.SetAnchoridPositionY(i*120);                   
                    break;
                }
            }
        }

        private void ShowScroll(TimeoutInfo t)
        {
            mHeroScroll.enabled = true;
        }

        private void Delay(TimeoutInfo t)
        {
            mHeroScroll.enabled = true;
        }

        /// <summary>
        /// Selects a hero from outside without touching global data, unlike a click in the list.
        /// </summary>
        public void OnShowCards(int heroid)
        {
            CurHeroId = heroid;
            UpdataCardList();
            UpdataHeroList();
        }

        public override void Update()
        {
            base.Update();
        }

        #region Hero列表

        /// <summary>
        /// On the first call, MultplyItem spawns one button per hero, and CreateHeroIcon records
        /// each one. Later calls reuse those buttons and refresh them by index, so the hero count
        /// must not have grown since they were spawned.
        /// </summary>
        void UpdataHeroList()
        {
            if (null == mHeroListItem)
            {
                mHeroBtns.Clear();
                mHeroListItem = RootObj.GetChildUIScript<MultplyItem>("BtnHeros/HerosContains");
                mHeroListItem.SetAndExeOnInit(mHeroList.Count, this.CreateHeroIcon);
            }
            else
            {
                int length = mHeroBtns.Count;
                for (int i = 0; i < length; ++i)
                {
                    UpdateHeroIcon(mHeroBtns[i].transform, i);
                }
            }
        }

        private void SetScrollStartPos()
        {
            mScrollRect.normalizedPosition = new Vector2(0, 0.5f);
        }

        void CreateHeroIcon(Transform trans, int index)
        {
            mHeroBtns.Add(trans.gameObject);
            UpdateHeroIcon(trans, index);
        }

        /// <summary>
        /// Refreshes one button: it stores the hero id on the object, sets the not-active marker,
        /// sets the selection highlight, loads the skin and rebinds the click handler.
        /// </summary>
        void UpdateHeroIcon(Transform trans, int index)
        {
            var heroItem = mHeroList[index];
            var dec = trans.GetComponent<UIDescInfo>();
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "HeroId", heroItem.id);
            if (SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive((uint)heroItem.id) == false)
            {
                dec.UnActiveTag.SetActive(true);    
            }
            else
            {
                dec.UnActiveTag.SetActive(false);
            }
            // Moves the single highlight to this button when it belongs to the current hero.
            if (heroItem.id == CurHeroId)
            {
                if (null != mLastHeroDesc)
                {
                    mLastHeroDesc.ActiveTag.SetActive(false);
                }
                dec.ActiveTag.SetActive(true);
                mLastHeroDesc = dec;
            }
            else
            {
                dec.ActiveTag.SetActive(false);
            }
            mParentView.mIconLoader.AddLoadSkin(dec.Icon, heroItem.id, 0, 4);
            dec.markActive(heroItem.id);
            // Clearing the handlers before adding one keeps repeated refreshes from stacking
            // several OnHeroBtnClick calls on one button.
            UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler();
            UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnHeroBtnClick;
        }

        /// <summary>
        /// Returns false and does nothing when the clicked hero is already selected. Otherwise it
        /// moves the highlight, refills the cards and stores the choice in global data, so the next
        /// OnShow reopens on this hero.
        /// </summary>
        bool OnHeroBtnClick(GameObject obj, PointerEventData data)
        {
            int heroId = UIGlobalFunction.Instance.GetDataByObj(obj, "HeroId");
            if (CurHeroId == heroId) return false;
            CurHeroId = heroId;
            if (null != mLastHeroDesc)
            {
                mLastHeroDesc.ActiveTag.SetActive(false);
            }
            mLastHeroDesc = obj.GetComponent<UIDescInfo>();
            mLastHeroDesc.ActiveTag.SetActive(true);
            UpdataCardList();
            DataManager.Instance.GlobalData.CurHeroSystemSelectedHeroID = heroId;
            return true;
        }

        #endregion

        #region Card列表

        /// <summary>
        /// Fills slot i from config entry i for the current hero. This needs the config list to
        /// have no more entries than the slots found in Init. When the config list is null, the
        /// slots keep their previous contents.
        /// </summary>
        void UpdataCardList()
        {
            var dataList = CardConfigExt.GetCardConfigListByHeroId(CurHeroId);
            if (dataList == null) return;
            for (int i = 0; i < dataList.Count; ++i)
            {
                bool unActiveState = false;
                var item = mCardList[i];
                var data = dataList[i];
                // The ids stored here are the ones OnClickBuyCard reads back on a click.
                UIGlobalFunction.Instance.AddObj2IdData(item.gameObject, "HeroId", CurHeroId);
                UIGlobalFunction.Instance.AddObj2IdData(item.gameObject, "CardId", data.id);
                if (null != mParentView && null != mParentView.mIconLoader)
                {
                    mParentView.mIconLoader.AddLoadIcon(item.AttributeIcon, data.id, new Color());
                }
                item.CardName.SetTextByUpperChar(UIGlobalFunction.Instance.GetCardTitleByItem(data.id));
                string cardName = item.CardName.text;
                // A space after the first character selects the two-line layout. For example,
                // "FIRE BOLT" uses 2 lines, "FIREBOLT" uses 1, and a leading space alone still
                // counts as 1.
                if (cardName.IndexOf(" ") > 0)
                {
                    UIGlobalFunction.Instance.SetTextAttrByLine(item.CardName, 2);
                }
                else
                {
                    UIGlobalFunction.Instance.SetTextAttrByLine(item.CardName, 1);
                }
                UIGlobalFunction.Instance.SetCardDescriptionNote(data, item.DescText);
                UGUIClickHandler.Get(item.gameObject).RemoveAllHandler();
                // The handler is bound on every slot here; only the buy-type-2 branch below
                // removes it again.
                UGUIClickHandler.Get(item.gameObject).onPointerClick += OnClickBuyCard;
                // An owned card shows in full colour and has its price hidden.
                if (DataManager.Instance.PlayerInfo.IsCardActive((uint)CurHeroId, data.id))
                {
                    item.PriceNote.SetActive(false);
                    GrayUtils.SetImageGrayForMask(item.AttributeIcon, false);
                    SetCardItemState(item, false);
                }
                else
                {
                    var dataEx = UIGlobalFunction.Instance.GetMallInfoByItemId(data.id);
                    if (dataEx != null)
                    {
                        var buyType = dataEx.initialbuy_type[0];
                        {
                            // Buy type 2 replaces the price with a text looked up from
                            // initialbuy_desc and removes the click handler, so the card cannot be
                            // clicked. Any other type shows two prices, each with an icon and a
                            // count.
                            if (buyType == 2)
                            {
                                item.PriceObj.SetActive2(false);
                                item.TipsText.gameObject.SetActive2(true);
                                var descId = dataEx.initialbuy_desc[0];
                                item.TipsText.text = descId.GetStringById();
                                UGUIClickHandler.Get(item.gameObject).RemoveAllHandler();
                            }
                            else
                            {
                                item.PriceObj.SetActive2(true);
                                item.TipsText.gameObject.SetActive2(false);
                                if (null != mParentView && null != mParentView.mIconLoader)
                                {
                                    mParentView.mIconLoader.AddLoadIcon(item.PriceTypeIcon, buyType, new Color());
                                    // The second price uses index 1 of initialbuy_type and
                                    // initialbuy_cnt, so both arrays need at least two entries
                                    // here.
                                    buyType = dataEx.initialbuy_type[1];
                                    mParentView.mIconLoader.AddLoadIcon(item.PriceTypeIcon1, buyType, new Color());
                                }
                                int nowMoney = DataManager.Instance.PlayerInfo.GetNowMoney(9044);
                                int needMoney = dataEx.initialbuy_cnt[0];
                                // When the player holds less than the cost, the count is wrapped
                                // in a colour rich-text tag. For example, owning 50 against a cost
                                // of 80 shows 80 tinted; owning 80 or more shows it plain.
                                string costText = nowMoney >= needMoney ? needMoney.ToString() : "<color=#EE0303>" + needMoney + "</color>";
                                item.CostCount.SetText(costText);
                                nowMoney = DataManager.Instance.PlayerInfo.GetNowMoney(9002);
                                needMoney = dataEx.initialbuy_cnt[1];
                                string costText1 = nowMoney >= needMoney ? needMoney.ToString() : "<color=#EE0303>" + needMoney + "</color>";
                                item.CostCount1.SetText(costText1);
                            }
                        }
                    }
                    item.PriceNote.SetActive(true);
                    GrayUtils.SetImageGrayForMask(item.AttributeIcon, true);
                    SetCardItemState(item, true);
                    unActiveState = true;
                }
                // This check runs after the ownership branch. A card that fails it is greyed with
                // its price hidden, even if it is owned.
                bool unblock = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(2, data.id);
                if (!unblock)
                {
                    SetCardItemState(item, true);
                    item.PriceNote.SetActive2(false);
                    unActiveState = true;
                }
                 
                // unActiveState selects which cooldown text format SetCardCd uses.
                SetCardCd(data, item.CdTime, item.CdIcon.gameObject, unActiveState);
            }
        }

        /// <summary>
        /// Greys the frame, cooldown icon and texts, or restores the normal white and tinted
        /// colours. A null slot is ignored.
        /// </summary>
        void SetCardItemState(HeroCardListItemDesc desc, bool gray)
        {
            if (null == desc) return;
            if (gray)
            {
                GrayUtils.SetImageGray(desc.FramBg, true);
                GrayUtils.SetImageGray(desc.CdIcon, true);
                desc.CardName.color = Color.gray;
                desc.DescText.color = Color.gray;
                desc.CdTime.color = Color.gray;
            }
            else
            {
                GrayUtils.SetImageGray(desc.FramBg, false);
                GrayUtils.SetImageGray(desc.CdIcon, false);
                desc.CardName.color = Color.white;
                desc.DescText.color = new Color(120.0f / 255.0f, 209.0f / 255.0f, 209.0f / 255.0f);
                desc.CdTime.color = new Color(163.0f / 255.0f, 1, 0.972549f);
            }
        }

        /// <summary>
        /// The cooldown is shown only when passive_cd parses as an integer greater than zero. For
        /// example, "8" shows it, while "0" or non-numeric text hides both the label and the icon.
        /// Greyed cards use string 1603 formatted with the value; other cards show the raw value
        /// followed by string 1603 formatted with a colour tag.
        /// </summary>
        void SetCardCd(TBL.X_Card.Data.Values data, Text cdText, GameObject cdIcon, bool isGray)
        {
            int cdTime = 0;
            if (int.TryParse(data.passive_cd, out cdTime))
            {
                bool active = (cdTime>0);
                cdText.gameObject.SetActive2(active);
                cdIcon.SetActive2(active);
                if(active)
                {
                    string massage = 1603.GetStringById(new string[] { data.passive_cd });
                    string leftTitle = 1603.GetStringById(new string[] { "<color=#64aeb1>" });
                    leftTitle += "</color>";
                    string str = isGray ? massage : (data.passive_cd + leftTitle );
                    cdText.SetText(str);
                }
            }
            else
            {
                cdText.gameObject.SetActive2(false);
                cdIcon.SetActive2(false);
            }
        }
        #endregion
        /// <summary>
        /// Called after a purchase so the slots redraw with the card's new owned state.
        /// </summary>
        public void OnBuyCardSuccess()
        {
            UpdataCardList();
        }

        /// <summary>
        /// Checks run in order: a blocked card shows tip 3505 and an already active card shows tip
        /// 3500, and both return false. Otherwise the purchase panel opens for the card id, but
        /// only when the id is nonzero.
        /// </summary>
        bool OnClickBuyCard(GameObject obj, PointerEventData data)
        {
            UIGlobalFunction uiFunc = UIGlobalFunction.Instance;
            CurCardId = uiFunc.GetDataByObj(obj, "CardId");
            int heroId = uiFunc.GetDataByObj(obj, "HeroId");
            bool canUnlockCard = SimpleSingleton<GlobalFunction>.Instance.IsUnBlocked(2, CurCardId);
            if (!canUnlockCard)
            {
                string txt = 3505.GetStringById();
                UIPanelManager.ShowTipsWithText(txt);
                return false;
            }
            bool isActive = DataManager.Instance.PlayerInfo.IsCardActive((uint)heroId, CurCardId);
            if (isActive)
            {
                UIPanelManager.ShowTipsWithText(3500.GetStringById());
                return false;
            }

            bool isHeroGet = DataManager.Instance.PlayerInfo.IsHeroGet((uint)heroId);
            if (CurCardId != 0)
            {
                PanelEvents.notifier.DispatchCmdInt("PANEL_PURCHASECARD_OPEN", CurCardId);
            }
            return true;
        }

       /// <summary>
       /// Compares the player's balance of CurBuyType with CurPrice. When the balance is enough, it
       /// sends a buy request for one item of CurMallId and returns true. Otherwise it shows tip
       /// 30313 formatted with that currency's name and returns false.
       /// </summary>
       private bool OnClickPurChase(GameObject obj, PointerEventData data)
       {
            int nowMoney = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(CurBuyType);
            if (nowMoney >= CurPrice)
            {
                proto.MallBuyReq sendData = new proto.MallBuyReq();
                sendData.consume_index = 0;
                sendData.mall_conf_id = (uint)CurMallId;
                sendData.item_count = 1;
                sendData.consume_item_count = CurPrice;
                sendData.consume_item_id = (uint)CurBuyType;
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.MALL_BUY_REQ, E_NetZoneCmd.MALL_BUY_RSP, sendData);
                return true;
            }
            else
            {
                UIPanelManager.ShowTipsWithText(
                    string.Format(30313.GetStringById(), UIGlobalFunction.Instance.GetMoneyNameById(CurBuyType)));
                return false;
            }
       }

        /// <summary>
        /// Strips the click handlers from every hero button and card slot; Dispose calls it before
        /// the lists are released.
        /// </summary>
        void RemoveEvents()
        {
            int length = mHeroBtns.Count;
            for (int i = 0; i < length; i++)
            {
                UGUIClickHandler.Get(mHeroBtns[i]).RemoveAllHandler();
            }
            length = mCardList.Count;
            for (int i = 0; i < length; i++)
            {
                UGUIClickHandler.Get(mCardList[i].gameObject).RemoveAllHandler();
            }
        }

        /// <summary>
        /// Makes Dispose run only once; any later call returns immediately.
        /// </summary>
        bool mDisposed = false;
        public override void Dispose()
        {

            if (mDisposed)
                return;
            mDisposed = true;
            base.Dispose();
            RemoveEvents();
            mLastHeroDesc = mLastHeroDesc.TryDispose();
            mHeroListItem = mHeroListItem.TryDispose();
            mParentView = null;
            mCardList = mCardList.TryDispose();
            mHeroBtns = mHeroBtns.TryDispose();
            mHeroList = null;
            mLastHeroDesc = mLastHeroDesc.TryDispose();            
            RuneBg = RuneBg.TryDispose();
            DepotBg = DepotBg.TryDispose();
        }
    }
}
