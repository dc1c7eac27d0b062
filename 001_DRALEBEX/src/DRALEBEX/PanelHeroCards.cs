/*
 * Shows a hero's card slots inside a hero detail view, with each slot's name, description,
 * cooldown, lock state and unlock prices, and sends taps on a slot to a purchase panel. The
 * constructor finds the child widgets and subscribes the click handlers once. OnShow records the
 * hero id and then calls UpdateView, which refreshes the rune total and fills every slot from the
 * card and mall tables. SetCardData stores each card's id on its slot frame, and BuyCard reads
 * that id back when the frame is tapped. ClosePanel and HidePanel hide the panel, while OnDestroy
 * and Dispose remove the handlers and release the references.
 */
using System.Collections.Generic;
using DRALEBEX.MsgPacket;
using TBL;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using X_Card = TBL.X_Card;
using X_Hero = TBL.X_Hero;

namespace DRALEBEX
{
    /// <summary>
    /// The class is not a component. It wraps objects that already exist in the scene and shows or
    /// hides them together with their container.
    /// </summary>
    public class PanelHeroCards : System.IDisposable
    {
        /// <summary>
        /// This is the container passed to the constructor. It is shown in OnShow and hidden in
        /// ClosePanel and HidePanel.
        /// </summary>
        private GameObject mObjContainer;
        /// <summary>
        /// This is the "HeroCards" child of the container. Every widget path in Init is resolved
        /// relative to it.
        /// </summary>
        private GameObject mObj;

        private PanelHeroDetailView mParentView;
        private Text mTitle;
        private GameObject mBtnClose;
        private Text mHeroName;
        private Text mWealthCount;

        /// <summary>
        /// OnShow sets this field, and SetCardData, SetCardItemBtnState and BuyCard all read it, so
        /// they depend on OnShow having run first.
        /// </summary>
        private uint mCurHeroId;

        /// <summary>
        /// Init fills this list with CardItem1 to CardItem3 in that order. Index i here is paired
        /// with the i-th card config of the hero.
        /// </summary>
        private List<HeroCardListItemDesc> mListCardDescs = new List<HeroCardListItemDesc>();

        /// <summary>
        /// This flag makes Dispose return at once on any call after the first.
        /// </summary>
        bool mDisposed;

        public PanelHeroCards(GameObject obj, PanelHeroDetailView parentView)
        {
            mObjContainer = obj;
            mObj = mObjContainer.FindChildObj("HeroCards");
            mParentView = parentView;
            // Init runs from the constructor, so the "HeroCards" child must already exist under
            // obj. Calling Init again would add the slots and their click handlers a second time.
            Init();
        }

        public void Init()
        {
            mTitle = mObj.GetChildUIScript<Text>("Bg/root/Title");
            mBtnClose = mObj.FindChildObj("Bg/BtnClose");
            mHeroName = mObj.GetChildUIScript<Text>("Name");
            mWealthCount = mObj.GetChildUIScript<Text>("TotalWealth/Count");

            // The loop tries CardItem1, CardItem2 and CardItem3. A slot whose object or component
            // is missing is skipped, so the list can hold fewer than three entries and the later
            // slots move down an index.
            for (int i = 1; i < 4; i++)
            {
                GameObject cardItem = mObj.FindChildObj("CardItem" + i);
                if (null != cardItem)
                {
                    HeroCardListItemDesc itemDesc = cardItem.GetComponent<HeroCardListItemDesc>();
                    if (null != itemDesc)
                        mListCardDescs.Add(itemDesc);
                }
            }

            // This runs only after the slots are collected, because InitEvent subscribes to the
            // frame of each slot in the list.
            InitEvent();
            InitComponentText();
        }

        public void OnShow(int heroId)
        {
            //显示容器gameobject
            mObjContainer.SetActive2(true);
            UIPanelManager.ShowComponentGameObject(mObj);

            // The hero name below is set only when the hero is found in the hero table. Otherwise
            // the name from the previous hero stays on screen.
            mCurHeroId = (uint)heroId;

            X_Hero.Data.Values heroData;
            if (X_Hero.Data.map.TryGetValue(heroId, out heroData))
            {
                string strHeroName = heroData.hero_name_e.GetStringById();
                mHeroName.SetText(strHeroName);
            }

            // UpdateView must come after mCurHeroId is set, because every slot is filled from that
            // id.
            UpdateView();
        }

        public void SetTotalRuneDebrisCount()
        {
            mWealthCount.SetText(DataManager.Instance.PlayerInfo.GetRuneStr());
        }

        void InitEvent()
        {
            UGUIClickHandler.Get(mBtnClose).onPointerClick += ClosePanel;

            for (int i = 0; i < mListCardDescs.Count; i++)
            {
                UGUIClickHandler.Get(mListCardDescs[i].FramBg.gameObject).onPointerClick += BuyCard;
            }
        }

        void InitComponentText()
        {
            mTitle.SetTextById(30452);
        }

        /// <summary>
        /// This method is public so callers can refresh the rune total and the slot states without
        /// reopening the panel.
        /// </summary>
        public void UpdateView()
        {
            SetTotalRuneDebrisCount();
            SetCardData();
        }

        void SetCardData()
        {
            List<X_Card.Data.Values> cardConfigs = CardConfigExt.GetCardConfigListByHeroId((int)mCurHeroId);
            // A hero with no card list hides every slot.
            if (null == cardConfigs)
                cardConfigs = new List<X_Card.Data.Values>();
            // Example: a hero with two configs and three slots fills slots 0 and 1 and hides slot
            // 2.
            for (int i = 0; i < mListCardDescs.Count; ++i)
            {
                // Slots beyond the number of configs are hidden, so they cannot show or be tapped
                // with the contents from an earlier hero.
                mListCardDescs[i].gameObject.SetActive2(cardConfigs.Count > i);
                if (cardConfigs.Count > i)
                {
                    HeroCardListItemDesc desc = mListCardDescs[i];
                    X_Card.Data.Values data = cardConfigs[i];

                    string cardName = UIGlobalFunction.Instance.GetCardTitleByItem(data.id).GetStringById();
                    desc.CardName.SetText(cardName);
                    // The card id is stored on the frame under the key "ID". BuyCard reads it back
                    // from the tapped object.
                    UIGlobalFunction.Instance.AddObj2IdData(desc.FramBg.gameObject, "ID", data.id);
                    bool isActive = DataManager.Instance.PlayerInfo.IsCardActive(mCurHeroId, data.id);
                    desc.Lock.gameObject.SetActive2(!isActive);
                    UIGlobalFunction.Instance.SetCardDescriptionNote(data, desc.DescText, 1);
                    // If the parent view or its icon loader is missing, no icon load is requested
                    // for this slot.
                    if (mParentView != null && mParentView.mIconLoader != null)
                    {
                        mParentView.mIconLoader.AddLoadIcon(desc.AttributeIcon, data.id);
                    }
                    SetCardCd(data, desc.CdTime, desc.CdIcon.gameObject);
                    SetCardItemBtnState(desc, data, isActive);
                }
            }
        }

        void SetCardCd(X_Card.Data.Values data, Text cdText, GameObject cdIcon)
        {
            // A cooldown string such as "8" shows the text and the icon, with the raw string
            // formatted into text 1603. Strings such as "0", "-1" or "" hide both the text and the
            // icon.
            int cdNum = 0;
            if (int.TryParse(data.passive_cd, out cdNum))
            {
                bool isActive = cdNum > 0;
                cdText.gameObject.SetActive2(isActive);
                cdIcon.SetActive2(isActive);
                if (isActive)
                {
                    cdText.SetTextById(1603, data.passive_cd);
                }
            }
            else
            {
                cdText.gameObject.SetActive2(false);
                cdIcon.SetActive2(false);
            }
        }

        void SetCardItemBtnState(HeroCardListItemDesc desc, X_Card.Data.Values cardData, bool isActive)
        {
            // After the null checks, a locked hero wins over everything else, then a blocked card
            // module, and only then does the card's own active flag choose the state.
            if (null != desc && cardData != null)
            {
                bool isHeroActive = DataManager.Instance.PlayerInfo.IsHeroActive(mCurHeroId);
                if (!isHeroActive)
                {
                    // The card whose id matches the one returned for this hero gets text 2012.
                    // Every other card gets text 30311.
                    uint currentCardId = DataManager.Instance.PlayerInfo.GetGettedOnCardByHeroId(mCurHeroId);
                    desc.PriceNote.SetActive2(false);
                    desc.GettedNote.gameObject.SetActive2(true);
                    if (cardData.id == currentCardId)
                        desc.GettedNote.SetTextById(2012);
                    else
                        desc.GettedNote.SetTextById(30311);     //所属英雄未开通，卡牌未激活
                    SetCardGray(desc, true);
                }
                else
                {
                    bool isOpen = GlobalFunction.Instance.IsUnBlocked((int)Module_type.CARD, cardData.id);
                    if (!isOpen)
                    {
                        desc.PriceNote.SetActive2(false);
                        desc.GettedNote.gameObject.SetActive2(false);
                        SetCardGray(desc, true);
                        // The early return skips the price and tip setup for a card whose module
                        // is blocked.
                        return;
                    }

                    if (isActive)
                    {
                        desc.PriceNote.SetActive2(false);
                        desc.GettedNote.gameObject.SetActive2(false);
                        SetCardGray(desc, false);
                    }
                    else
                    {
                        desc.PriceNote.SetActive2(true);
                        SetCardGray(desc, true);
                        //解锁方式
                        bool isSuccess = GetCardIsFinish(cardData.id, desc);
                        if (isSuccess)
                        {
                            // Both values start at zero, and SetPrice leaves them unchanged when
                            // no mall config exists.
                            int cardPrice = 0;
                            int sourceId = 0;
                            SetPrice(cardData.id, ref cardPrice, ref sourceId);
                            desc.GettedNote.gameObject.SetActive2(false);
                            if (mParentView != null && mParentView.mIconLoader != null)
                            {
                                mParentView.mIconLoader.AddLoadIcon(desc.PriceTypeIcon, sourceId);
                                int DiamondCount = DataManager.Instance.PlayerInfo.GetNowMoney(9044);
                                // Example: a balance of 50 against a price of 80 gives
                                // "<color=#EE0303>80</color>", while a balance of 100 gives the
                                // plain "80".
                                string diamondPrice = DiamondCount >= cardPrice ? cardPrice.ToString() : "<color=#EE0303>" + cardPrice + "</color>";
                                desc.CostCount.SetText(diamondPrice);

                                // This second call reads index 1 of the mall arrays. If that
                                // initial count is zero, cardPrice and sourceId keep the values
                                // from the first call.
                                SetPrice(cardData.id, ref cardPrice, ref sourceId, false);
                                mParentView.mIconLoader.AddLoadIcon(desc.PriceTypeIcon1, sourceId);
                                int gold = DataManager.Instance.PlayerInfo.GetNowMoney(9002);
                                string goldPrice = gold >= cardPrice ? cardPrice.ToString() : "<color=#EE0303>" + cardPrice + "</color>";
                                desc.CostCount1.SetText(goldPrice);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 是否可购买（任务解锁的卡牌显示提示）
        /// </summary>
        private bool GetCardIsFinish(int cardId, HeroCardListItemDesc desc)
        {
            // Only the first mall config for the card is used. With no config, buying stays
            // allowed. If index 0 of initialbuy_type is the task sale type, initialbuy_desc[0] is
            // shown as a text id and buying is blocked.
            dataconfig.x_mall_conf heroCfgData = null;
            bool canBuy = true;
            List<dataconfig.x_mall_conf> conf = MallConfigExt.GetMallConfigListByItemId(cardId);
            if (conf != null && conf.Count > 0)
            {
                heroCfgData = conf[0];
            }
            //任务类型
            if (heroCfgData != null && heroCfgData.initialbuy_type[0] == (int)SALE_TYPE.TYPE_TASK)
            {
                int descTaskNum = heroCfgData.initialbuy_desc[0];
                desc.TipsText.text = descTaskNum.GetStringById();
                canBuy = false;
            }
            desc.TipsText.gameObject.SetActive2(!canBuy);

            desc.PriceObj.SetActive2(canBuy);
            return canBuy;
        }

        /// <summary>
        /// 设置价格
        /// </summary>
        private void SetPrice(int cardId, ref int price, ref int priceType, bool isEssence = true)
        {
            // isEssence selects index 0 of the mall arrays and false selects index 1. A non-zero
            // discount count takes precedence over the initial count. Example: initial {100, 5000}
            // and discount {80, 0} give 80 with type initialbuy_type[0] for index 0, and 5000 with
            // type initialbuy_type[1] for index 1.
            dataconfig.x_mall_conf cfgData = null;
            List<dataconfig.x_mall_conf> conf = MallConfigExt.GetMallConfigListByItemId(cardId);
            if (conf != null && conf.Count > 0)
            {
                cfgData = conf[0];
            }
            if (cfgData == null)
            {
                return;
            }
            if (isEssence)
            {
                // When the initial count at the chosen index is zero, price and priceType are left
                // exactly as the caller passed them.
                if (cfgData.initialbuy_cnt[0] != 0)
                {
                    if (cfgData.discountbuy_cnt[0] != 0)
                    {
                        price = cfgData.discountbuy_cnt[0];
                    }
                    else
                    {
                        price = cfgData.initialbuy_cnt[0];
                    }
                    priceType = cfgData.initialbuy_type[0];
                }
            }
            else
            {
                if (cfgData.initialbuy_cnt[1] != 0)
                {
                    if (cfgData.discountbuy_cnt[1] != 0)
                    {
                        price = cfgData.discountbuy_cnt[1];
                    }
                    else
                    {
                        price = cfgData.initialbuy_cnt[1];
                    }
                    priceType = cfgData.initialbuy_type[1];
                }
            }
        }

        bool BuyCard(GameObject obj, PointerEventData data)
        {
            // The checks run in order: hero owned, card module unblocked, card not yet active.
            // Each failing check shows a tip and returns false.
            bool isOpen = DataManager.Instance.PlayerInfo.IsHeroGet(mCurHeroId);
            if (!isOpen)
            {
                UIPanelManager.ShowTipsWithText(30311.GetStringById());     //提示：所属英雄未开通
                return false;
            }
            // This is the id that SetCardData stored on the frame under the key "ID".
            int cardId = UIGlobalFunction.Instance.GetDataByObj(obj, "ID");
            bool unIsBlocked = GlobalFunction.Instance.IsUnBlocked((int)Module_type.CARD, cardId);
            if (!unIsBlocked)
            {
                string tips = 3505.GetStringById();             //该卡牌暂未开通
                UIPanelManager.ShowTipsWithText(tips);
                return false;
            }
            bool isActive = DataManager.Instance.PlayerInfo.IsCardActive(mCurHeroId, cardId);
            if (isActive)
            {
                UIPanelManager.ShowTipsWithText(3500.GetStringById());     //卡牌已激活
                return false;
            }
            // Only when every check passes does the card id go out as a command to open the
            // purchase panel, and the handler returns true.
            PanelEvents.notifier.DispatchCmdInt("PANEL_PURCHASECARD_OPEN", cardId);
            return true;
        }

        /// <summary>
        /// When gray is true, the icons, the frame and the three texts are greyed. When it is
        /// false, the card name turns white and the description and cooldown text use RGB 120, 209,
        /// 209.
        /// </summary>
        void SetCardGray(HeroCardListItemDesc desc, bool gray = false)
        {
            desc.AttributeIcon.SetImageGray(gray);
            desc.FramBg.SetImageGray(gray);
            desc.CdIcon.SetImageGray(gray);
            if (gray)
            {
                desc.DescText.color = Color.gray;
                desc.CardName.color = Color.gray;
                desc.CdTime.color = Color.gray;
            }
            else
            {
                Color c = new Color(120f / 255f, 209f / 255f, 209f / 255f);
                desc.DescText.color = c;
                desc.CardName.color = Color.white;
                desc.CdTime.color = c;
            }
        }

        public bool ClosePanel(GameObject obj, PointerEventData data)
        {
            mObjContainer.SetActive2(false);
            UIPanelManager.HideComponentGameObject(mObj);
            // Unlike HidePanel, closing also clears the button state on the parent view.
            mParentView.SetBtnState(null);
            return true;
        }

        /// <summary>
        /// Hides the panel the same way ClosePanel does, but leaves the parent view's state alone.
        /// </summary>
        public void HidePanel()
        {
            mObjContainer.SetActive2(false);
            UIPanelManager.HideComponentGameObject(mObj);
        }

        public void OnHide() { }

        /// <summary>
        /// Removes the close and slot handlers and then drops the references, without disposing the
        /// scene objects.
        /// </summary>
        public void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);

            for (int i = 0; i < mListCardDescs.Count; i++)
                UGUIClickHandler.Get(mListCardDescs[i].FramBg.gameObject).RemoveAllHandler(true);

            mObj = null;
            mParentView = null;
            mTitle = null;
            mBtnClose = null;
            mHeroName = null;
            mWealthCount = null;
            mListCardDescs = null;
        }
        public virtual void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;            
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);

            for (int i = 0; i < mListCardDescs.Count; i++)
                UGUIClickHandler.Get(mListCardDescs[i].FramBg.gameObject).RemoveAllHandler(true);

            // Each TryDispose result is assigned back to its field.
            mObj = mObj.TryDispose();
            mParentView = null;
            mTitle = mTitle.TryDispose();
            mBtnClose = mBtnClose.TryDispose();
            mHeroName = mHeroName.TryDispose();
            mWealthCount = mWealthCount.TryDispose();
            mListCardDescs = mListCardDescs.TryDispose();
        }
    }
}
