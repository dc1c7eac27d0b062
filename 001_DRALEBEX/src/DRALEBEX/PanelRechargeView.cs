/*
 * Lists the recharge packs a player can buy and turns a click on one into a purchase request.
 * OnShow plays the slide-in set up in Init, records whether the player already has the first-paid
 * reward, and creates the purchase logic. It then rebuilds the list of paid IDs from the player's
 * pay info and the table rows flagged for display, and the scrolling list fills each item through
 * SetItemData. Clicking an item dispatches "Buy" on the purchase notifier; result events hide the
 * waiting panel or show tips, and a price refresh fills the list again. A player-info update
 * closes the panel when the reward first appears, or redraws the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

using TBLCache = TBL.X_Recharge;
using proto;

namespace DRALEBEX
{
    public class PanelRechargeView : BasePanel
    {
        /// <summary>
        /// IDs of recharge rows the player has paid for, rebuilt by ShowCurPageView; SetItemData
        /// checks it to choose between the repeat bonus (discount) and the first-charge bonus.
        /// </summary>
        public List<uint> mRechargedIdList = new List<uint>();
        /// <summary>
        /// Whether the first-paid reward was held when the panel was last shown; lets
        /// OnUpdatePlayerInfo close the panel only when the state changes from not held to held.
        /// </summary>
        private bool mFirstRechargeMark = false;
        private MultplyItem mListShower;
        /// <summary>
        /// Items that were given the Recharge click handler; OnHide stops their effects and empties
        /// the list, and RemoveEvents unhooks Recharge from them.
        /// </summary>
        public List<GameObject> mVecEventItem = new List<GameObject>();
        private PanelEventSystem mPanelEventSystem;

        private bool mDisposed = false;

        /// <summary>
        /// Table rows with show_in_recharge == 1, in table order; the index passed to SetItemData
        /// points into this list.
        /// </summary>
        private List<TBLCache.Data.Values> mListItems = new List<TBLCache.Data.Values>();
        /// <summary>
        /// Caches each list item's RechargeListItemDesc by transform so GetComponent runs only the
        /// first time an item is filled.
        /// </summary>
        private Dictionary<Transform, RechargeListItemDesc> mDescMap = new Dictionary<Transform, RechargeListItemDesc>();

        public PanelRechargeView():base()
        {
            PanelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_RECHARGE_PATH);

            AffiliatedPanelParam param = new AffiliatedPanelParam();
            param.ModelId = (int)EModelID.TOPVIEW;
            param.PanelName = "PanelTopView";
            // The top view is set up with title string 64007 and the mall recharge panel type, and
            // is registered as an affiliated panel pointing back at this panel.
            OpenTopViewParam openParam = UIPanelManager.GetTopViewParam(64007, (int)EPanelType.PANEL_MALL_RECHARGE, 0, 0, null);
            openParam.parentPanel = this;
            openParam.localUISibling = int.MaxValue;
            param.Params = openParam;
            AddAffiliatedPanel(param);
        }

        public override void Init()
        {
            mListShower = GetChildUIScript<MultplyItem>("Scroll View/Content");
            InitAnimation();
        }

        private void InitAnimation()
        {
            UIPanelAnimationPrama prama = new UIPanelAnimationPrama();
            Transform animTrans = FindChildObj("Scroll View").transform;
            prama.Obj = animTrans;
            prama.TRANSPOSITION = true;
            Vector3 animEndPos = animTrans.GetAnchoridPosition();
            // The scroll view slides up 200 units to its anchored position while fading from alpha
            // 0 to 1, both over 0.4 s; an end y of 50 starts it at -150.
            prama.TransStartPos = new Vector3(animEndPos.x, animEndPos.y - 200, animEndPos.z);
            prama.TransEndPos = animEndPos;
            prama.TransCostTime = 0.4f;
            prama.ALPHA = true;
            prama.StartAlpha = 0f;
            prama.EndAlpha = 1f;
            prama.AlphaCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, prama);
        }

        public override void InitEvent()
        {
            // Every handler registered here is removed in RemoveEvents, which Dispose calls.
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);

            Notifier notifier = E_PurchaseEvent.sNotifier;
            notifier.Regist("UI_PurchaseBegin", OnPunchaseBegin);
            notifier.Regist("UI_PurchaseSucceed", OnPunchaseSucceed);
            notifier.Regist("UI_PurchaseFailed", OnPunchaseFailed);
            notifier.Regist("UI_PurchaseCancel", OnPunchaseCancel);
            notifier.Regist("UI_PurchaseNoSupport", OnPunchaseNotSupport);
            notifier.Regist("UI_PurchaseServerBusy", OnPurchaseServerBusy);
            notifier.Regist("UI_RefreshPriceUI", OnRefreshPriceUI);
        }

        private void OnPunchaseBegin(ref EventArguments e)
        { }

        private void OnPunchaseSucceed(ref EventArguments e)
        {
            // Success only hides the waiting panel; the player-info update is what redraws the
            // list or closes the panel.
            UIPanelManager.HideWaitingPanel();
        }

        private void OnPunchaseFailed(ref EventArguments e)
        {
            UIPanelManager.HideWaitingPanel();
            // Failure and cancel hide the waiting panel and show the same tip string.
            UIPanelManager.ShowTipsWithoutBtnForCanvas2(64021.GetStringById());
        }

        private void OnPunchaseCancel(ref EventArguments e)
        {
            UIPanelManager.HideWaitingPanel();
            UIPanelManager.ShowTipsWithoutBtnForCanvas2(64021.GetStringById());
        }

        private void OnPurchaseServerBusy(ref EventArguments e)
        {
            UIPanelManager.HideWaitingPanel();
            // The server-busy tip uses string ID -2.
            UIPanelManager.ShowTipsWithoutBtnForCanvas2((-2).GetStringById());
        }

        private void OnRefreshPriceUI(ref EventArguments e)
        {
            if (null != mListShower)
            {
                // Fills the current rows again without rebuilding mListItems, so each item asks
                // the store for its price anew.
                mListShower.SetAndExeOnInit(mListItems.Count, SetItemData);
            }
        }

        private void OnPunchaseNotSupport(ref EventArguments e)
        {
            // Unlike the other outcomes this one leaves the waiting panel as it is.
            UIPanelManager.ShowTipsWithoutBtnForCanvas2(64023.GetStringById());
        }

        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            if (IsOpen())
            {
                // For example, if the panel opened without the reward (mark false) and an update
                // brings it, the mark becomes true and the panel hides; any later update only
                // redraws the list.
                if (!mFirstRechargeMark && DataManager.Instance.PlayerInfo.IsHasFirstPaidReward())
                {
                    mFirstRechargeMark = true;
                    UIPanelManager.HidePanelByType(this);
                }
                else
                {
                    ShowCurPageView();
                }
            }
        }

        public override void OnShow()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);
            // Taking the mark from the current state stops a player who already has the reward
            // from having the panel closed by the next update.
            mFirstRechargeMark = DataManager.Instance.PlayerInfo.IsHasFirstPaidReward();
            // Created before ShowCurPageView because SetItemData reads PurchaseLogic.Current for
            // product IDs and prices.
            PurchaseLogic.Create();

            ShowCurPageView();
            // Resets the list content to y 0 each time the panel is shown.
            mListShower.transform.SetAnchoridPositionY(0f);
        }

        public override void OnHide()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            for (int i = 0, iMax = mVecEventItem.Count; i < iMax; i++)
            {
                GameObject item = mVecEventItem[i];
                SimpleSingleton<UIEffectManager>.Instance.StopEffect(item.transform, eUIEffectType.PanelRechargeItemEffect);
            }
            mVecEventItem.Clear();
        }

        public override void OnClose()
        {
            if( DataManager.Instance.PlayerInfo.IsHasFirstPaidReward())
            {
                // Closing after the first paid recharge opens the first-recharge panel, which then
                // shows its receive button.
                PanelEvents.notifier.DispatchCmd("PANEL_FIRST_RECHARGE_OPEN");
            }
        }

        public override void OnBack()
        {
            // Returning to this panel runs the full show again, including the animation and list
            // rebuild.
            OnShow();
        }

        public override void OnDestroy()
        {
            // Dispose unregisters events and releases the lists before the fields are nulled.
            Dispose();
            mListShower = null;
            mRechargedIdList = null;
            mListItems = null;
            mDescMap = null;
        }

        private void RemoveEvents()
        {
            for (int i = 0; i < mVecEventItem.Count; i++)
            {
                GameObject item = mVecEventItem[i];
                if (null != item)
                {
                    UGUIClickHandler.Get(item).onPointerClick -= Recharge;
                }
            }

            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);

            Notifier notifier = E_PurchaseEvent.sNotifier;
            notifier.Remove("UI_PurchaseBegin", OnPunchaseBegin);
            notifier.Remove("UI_PurchaseSucceed", OnPunchaseSucceed);
            notifier.Remove("UI_PurchaseFailed", OnPunchaseFailed);
            notifier.Remove("UI_PurchaseCancel", OnPunchaseCancel);
            notifier.Remove("UI_PurchaseNoSupport", OnPunchaseNotSupport);
            notifier.Remove("UI_PurchaseServerBusy", OnPurchaseServerBusy);
            notifier.Remove("UI_RefreshPriceUI", OnRefreshPriceUI);
        }

        private void ShowCurPageView()
        {
            PbRolePayInfo payInfo = DataManager.Instance.PlayerInfo.RoleInfo.pay_info;

            List<PbPayDetailInfo> payInfoList = payInfo.pay_info_list;
            mRechargedIdList.Clear();

            // A null or empty pay list leaves no paid IDs, so every row shows its first-charge
            // bonus.
            if (payInfoList != null && payInfoList.Count > 0)
            {
                for (int i = 0; i < payInfoList.Count; i++)
                {
                    mRechargedIdList.Add(payInfoList[i].id);
                }
            }

            mListItems.Clear();

            List<TBLCache.Data.Values> valueList = TBLCache.Data.list;
            for (int i = 0; i < valueList.Count; i++)
            {
                if (valueList[i].show_in_recharge == 1)
                {
                    mListItems.Add(valueList[i]);
                }
            }

            // The list is told how many rows there are and calls SetItemData for each item with
            // its row index.
            if (null != mListShower)
            {
                mListShower.SetAndExeOnInit(mListItems.Count, SetItemData);
            }
        }

        private void SetItemData(Transform trans, int index)
        {
            //添加UI按钮点击事件
            if (null == trans.GetComponent<UGUIClickHandler>())
            {
                UGUIClickHandler.Get(trans.gameObject).onPointerClick += Recharge;
                mVecEventItem.Add(trans.gameObject);
            }

            //创建物品图标
            RechargeListItemDesc item = null;

            if (! mDescMap.ContainsKey(trans))
            {
                item = trans.GetComponent<RechargeListItemDesc>();
                mDescMap.Add(trans, item);
            }

            item = mDescMap[trans];

            TBLCache.Data.Values config;

            // The row is looked up again by ID; if the map has no entry, the item keeps whatever
            // it showed before.
            if (TBLCache.Data.map.TryGetValue(mListItems[index].id, out config))
            {

                item.RechargeItemID = PurchaseLogic.Current.GetProductID(config);
                item.RechargeItemPrice = config.money;
                item.MoneyType = config.money_type;
                // The item icon comes from the row's param used as an item ID, and the commodity
                // icon from the Recharge icon folder by the row's icon name.
                item.ItemIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId((int)config.param);

                string moneyType = "$";
                item.mCommodityIcon.sprite = UIGlobalFunction.Instance.LoadSPriteFromFolder(UIPanelPrefabPathConfig.UI_ITEM_ICON + "Recharge/" + config.icon, config.icon);

                Vector3 offsetPos = Vector3.zero;
                // Three icon names get a fixed offset for the item effect; every other icon uses
                // no offset.
                if (config.icon.Equals("100004"))
                {
                    offsetPos = 107 * Vector3.up;
                }
                else if (config.icon.Equals("100006"))
                {
                    offsetPos = 81 * Vector3.up;
                }
                else if (config.icon.Equals("100008"))
                {
                    offsetPos = 20 * Vector3.right;
                }

                // The effect is delayed by half a second per row index, so row 3 starts after 1.5
                // s and the effects appear one after another.
                GlobalLogic.gTimer.SetTimeout((t) => { SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelRechargeItemEffect, trans, offsetPos, default(Vector3), parentName: string.Empty, isResetPark: false, autoDisable: true); }, index * 0.5f);
                // Already paid: the bonus is the discount and the label is hidden; jewel 60 with
                // discount 6 shows "+6" and a count of 66, while discount 0 shows no bonus text
                // and a count of 60.
                if (mRechargedIdList.Contains((uint)config.id))
                {
                    string discount = string.Empty;
                    if (0 < config.discount)
                    {
                        discount = "+" + config.discount;
                    }
                    item.mPresentTokens.SetText(discount);
                    item.RechargeItemCount = config.jewel + config.discount;
                    item.mLabelIcon.gameObject.SetActive2(false);
                }
                else
                {
                    // Not yet paid: the bonus is first_charge, and the label is shown with string
                    // 64022.
                    string firstCharge = string.Empty;
                    if (0 < config.first_charge)
                    {
                        firstCharge = "+" + config.first_charge;
                    }
                    item.mPresentTokens.SetText(firstCharge);
                    item.RechargeItemCount = config.jewel + config.first_charge;
                    item.mLabelText.text = 64022.GetStringById();
                    item.mLabelIcon.gameObject.SetActive2(true);
                }
                // A store price is preferred; otherwise money is read as hundredths behind a "$",
                // so money 100 shows "$ 1".
                string storePrice = PurchaseLogic.Current.GetProductPrice(item.RechargeItemID);
                if (storePrice != string.Empty)
                {
                    item.mItemPrice.text = storePrice;
                }
                else
                {
                    item.mItemPrice.text = moneyType + " " + (config.money * 0.01).ToString();
                }

                // The token count shows the base jewels only, with the bonus shown separately in
                // mPresentTokens.
                item.mTokensCnt.text = config.jewel.ToString();

            }
        }

        /// <summary>
        /// Sets the product ID, count and price straight on the given object's
        /// RechargeListItemDesc, which must be present on it.
        /// </summary>
        public void SetRechargeItem(GameObject Item, string ItemID, int Itemnum, float ItemPrice)
        {
            RechargeListItemDesc item = Item.GetComponent<RechargeListItemDesc>();
            item.RechargeItemID = ItemID;
            item.RechargeItemCount = Itemnum;
            item.RechargeItemPrice = ItemPrice;

        }

        private bool Recharge(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The clicked item's RechargeListItemDesc, filled by SetItemData, is passed as the
            // "Buy" command's data.
            RechargeListItemDesc item = obj.GetComponent<RechargeListItemDesc>();

            E_PurchaseEvent.sNotifier.DispatchCmd("Buy", item);

            return true;
        }


        /// <summary>
        /// Returns true when there is a current login that is either not a tourist or a tourist
        /// with a WeChat binding; otherwise, including when no one is logged in, it shows a
        /// two-button tip whose right button opens the system settings, and returns false.
        /// </summary>
        private bool CanRecharge()
        {
            ILogin login = LoginMgr.Instance.CurrentLogin;
            if (login != null)
            {
                if (login.GetLoginType() == EAccountType.AT_TOURIST)
                {
                    Platform platform = null;

                    platform = login.GetBindPlatform(EAccountType.WECHAT);
                    if (platform != null)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            StateEnum.PanelTipsWithTwoBtnParam param = StateEnum.PanelTipsWithTwoBtnParam.Get();
            param.Title = 64007.GetStringById();
            param.Content = 64025.GetStringById();

            param.RightBtnTip = 60001.GetStringById();
            param.BtnRightCallBack = () =>
            {
                PanelEvents.notifier.DispatchCmd("PANEL_OPEN_SYSTEM_SETTING");
            };

            param.LeftBtnTip = 57.GetStringById();

            UIPanelManager.ShowTipsWithTwoBtn(param);

            return false;
        }

        public override void Dispose()
        {
            if (mDisposed) { return; } else { mDisposed = true; }
            base.Dispose();
            // RemoveEvents runs before the lists are released because it walks mVecEventItem to
            // unhook the item handlers.
            RemoveEvents();
            mListShower = mListShower.TryDispose();
            mRechargedIdList = mRechargedIdList.TryDispose();
            mVecEventItem = mVecEventItem.TryDispose();
            mListItems = mListItems.TryDispose();
            mDescMap = mDescMap.TryDispose();
        }

        public override void Update()
        {

        }
    }

    public class RechargeItemData
    {
        public string mProductID;
        public float mCost;
        public string mCurrencyType;
    }
}
