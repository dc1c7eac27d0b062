/*
 * Shows two treasure boxes, one paid for with gold and one with diamonds, and opens them through
 * the server. Init finds the UI children and fills both prices from the treasure chest table. A
 * click checks the player's balance against that price and, if it is enough, sends an open request
 * built from the table row. The reply turns each returned item into an ItemdataInfo in
 * TreasureBoxDatas, shows the receive-tips panel and hides the buy areas, which the
 * PANEL_TREASURE_BOX_VIEW_OPEN event shows again. Events are added in InitEvent and removed in
 * RemoveEvents, which Dispose calls.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace DRALEBEX{
    public class PanelTreasureBoxView : BasePanel{
        //金宝箱
        private GameObject _GoldBoxItem;
        private Text _GoldBoxDescTips;
        private GameObject __GoldBoxButtonBg;
        private GameObject _BuyGoldBoxButton;
        private Sprite _GoldItemSprite;
        private Text _GoldBoxPrice;

        //钻石宝箱
        private GameObject _DiamondBoxItem;
        private Text _DiamondBoxDescTips;
        private GameObject __DiamonBoxButtonBg;
        private GameObject _BuyDiamondBoxButton;
        private Sprite _DiamondItemSprite;
        private Text _DiamondBoxPrice;

        //面板物品展示UI
        private GameObject _PanelItemShow;
        private GameObject _ReceiveTreasureBoxButton;

        //当前开启宝箱Id
        public int mBoxId;
        /// <summary>
        /// Guard shared by InitEvent and RemoveEvents, so handlers are attached and detached at
        /// most once each.
        /// </summary>
        private bool mAddedEvents = false;

        private bool mDisposed = false;

        /// <summary>
        /// A content-type panel built from the treasure box prefab path.
        /// </summary>
        public PanelTreasureBoxView(){
            PanelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TREASURE_BOX);
        }

        public override void Init()
        {

            // Child paths are relative to the panel root; the gold and diamond halves mirror each
            // other under GoldBoxBg and DiamondBoxBg.
            _GoldBoxItem = FindChildObj("GoldBoxBg/ItemSprite");
            _GoldBoxDescTips = GetChildUIScript<Text>("GoldBoxBg/Tips/Text");
            
            _BuyGoldBoxButton = FindChildObj("GoldBoxBg/ButtonBg/Button");
            // Only the sprite of the coin image is kept, not the Image component.
            _GoldItemSprite = GetChildUIScript<UnityEngine.UI.Image>("GoldBoxBg/ButtonBg/IconBg/CoinImage").sprite;
            _GoldBoxPrice = GetChildUIScript<Text>("GoldBoxBg/ButtonBg/IconBg/Text");
            __GoldBoxButtonBg = FindChildObj("GoldBoxBg/ButtonBg");

            _DiamondBoxItem = FindChildObj("DiamondBoxBg/ItemSprite");
            _DiamondBoxDescTips = GetChildUIScript<Text>("DiamondBoxBg/Tips/Text");
           
            _BuyDiamondBoxButton = FindChildObj("DiamondBoxBg/ButtonBg/Button");
            _DiamondItemSprite = GetChildUIScript<UnityEngine.UI.Image>("DiamondBoxBg/ButtonBg/IconBg/CoinImage").sprite;
            _DiamondBoxPrice = GetChildUIScript<Text>("DiamondBoxBg/ButtonBg/IconBg/Text");
            __DiamonBoxButtonBg = FindChildObj("DiamondBoxBg/ButtonBg");
                       
            // Prices are read once here from table rows 100001 and 100002, so the labels show the
            // table price as it was at init time.
            _GoldBoxPrice.text = GetOpenBoxPriceByID(100001).ToString();
            _DiamondBoxPrice.text = GetOpenBoxPriceByID(100002).ToString();

            if (_PanelItemShow != null)
            {
                _PanelItemShow.SetActive(false);
            }
        }

        /// <summary>
        /// Hooks both click handlers, the show and hide events and the open-chest reply; a second
        /// call returns at once.
        /// </summary>
        public override void InitEvent()
        {
            if (mAddedEvents == true)
            {
                return;
            }
            mAddedEvents = true;

            UGUIClickHandler.Get(_BuyGoldBoxButton).onPointerClick += BuyGoldBoxEvent;
            UGUIClickHandler.Get(_BuyDiamondBoxButton).onPointerClick += BuyDiamondBoxEvent;

            PanelEvents.notifier.Regist(PanelEvents.PANEL_TREASURE_BOX_VIEW_OPEN , ShowBuyBtn);
            PanelEvents.notifier.Regist(PanelEvents.PANEL_TREASURE_BOX_VIEW_CLOSE , HideBuyBtn);

            SimpleSingleton<BridgeZone>.Instance.Regist((uint)proto.CMD.MainSvrCmd.OPEN_TREASURE_CHEST_RSP , OnSetOpenTreasureBoxRsp);
        }

        private void RemoveEvents()
        {
            if (mAddedEvents == false)
            {
                return;
            }
            mAddedEvents = false;

            UGUIClickHandler.Get(_BuyGoldBoxButton).onPointerClick -= BuyGoldBoxEvent;
            UGUIClickHandler.Get(_BuyDiamondBoxButton).onPointerClick -= BuyDiamondBoxEvent;

            PanelEvents.notifier.Remove(PanelEvents.PANEL_TREASURE_BOX_VIEW_OPEN , ShowBuyBtn);
            PanelEvents.notifier.Remove(PanelEvents.PANEL_TREASURE_BOX_VIEW_CLOSE , HideBuyBtn);

            SimpleSingleton<BridgeZone>.Instance.Remove((uint)proto.CMD.MainSvrCmd.OPEN_TREASURE_CHEST_RSP , OnSetOpenTreasureBoxRsp);
        }

        /// <summary>
        /// On the view-open event both buy areas become active again, together with the buttons
        /// under them.
        /// </summary>
        private void ShowBuyBtn(ref EventArguments e)
        {
            __GoldBoxButtonBg.SetActive(true);
            __DiamonBoxButtonBg.SetActive(true);
        }

        /// <summary>
        /// Hides both buy areas at once; the buttons sit under these backgrounds, so they become
        /// inactive with them.
        /// </summary>
        private void HideBuyBtn(ref EventArguments e)
        {
            __GoldBoxButtonBg.SetActive(false);
            __DiamonBoxButtonBg.SetActive(false);
        }

        public override void OnShow()
        {
           
        }

        /// <summary>
        /// Hiding is passed on to HidePanel with true.
        /// </summary>
        public override void OnHide()
        {
            HidePanel(true);
        }

        public override void OnBack()
        {
           
        }

        /// <summary>
        /// All click handlers are removed before the panel is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(_BuyGoldBoxButton).RemoveAllHandler(true);
            UGUIClickHandler.Get(_BuyDiamondBoxButton).RemoveAllHandler(true);

            DestroyPanel();
        }

        public override void Update()
        {

        }

        /// <summary>
        /// Looks up the box in the treasure chest table and, if it is found, sends the box id,
        /// currency type and price as the cost, expecting OPEN_TREASURE_CHEST_RSP. An unknown id
        /// only logs an error; it returns true in both cases.
        /// </summary>
        private bool OpenBoxReq(int _BoxId)
        {
            proto.OpenTreasureChestReq _req = new proto.OpenTreasureChestReq();
            TBL.X_TreasureChest.Data.Values data;
            if (TBL.X_TreasureChest.Data.map.TryGetValue(_BoxId, out data))
            {
                _req.box_id = (uint)_BoxId;
                _req.cost_type = (uint)data.currency_type;
                _req.cost_cnt = (uint)data.price;

                NetworkManagerSend.Instance.SendCmd((uint)proto.CMD.MainSvrCmd.OPEN_TREASURE_CHEST_REQ, (uint)proto.CMD.MainSvrCmd.OPEN_TREASURE_CHEST_RSP, _req);
            }
            else
            {
                Debug.LogError("获取宝箱数据失败");
            }
            return true;
        }

        private void OnSetOpenTreasureBoxRsp(IExtensible rsp)
        {
            // A zero ret code is success; any other code shows its error note as a tip on the
            // second canvas.
            proto.OpenTreasureChestRsp rspObj = rsp as proto.OpenTreasureChestRsp;
            //返回成功或失败
            if (rspObj.ret.ret == 0)
            {
                Debug.Log("服务器正常响应 开宝箱事件...");
                foreach (proto.PbItem item in rspObj.item_list)
                {
                    ItemdataInfo tempItem = new ItemdataInfo();
                    tempItem.ItemId = item.id;
                    tempItem.ItemCnt = item.count;
                    // A get_time above zero marks the item permanent; otherwise the remaining days
                    // come from the expiry.
                    if (item.get_time > 0)
                    {
                        //永久道具
                        tempItem.mIspermanent = true;
                    }
                    else
                    {
                        //有期限道具
                        tempItem.mIspermanent = false;
                        // Whole days left: for example, 172800 seconds between expiry and the
                        // current server time gives 2. An item that has already expired gives a
                        // negative count and logs an error.
                        tempItem.mCanUseDayCnt = (item.expire_time - DataManager.Instance.GlobalData.CurServerTime) / (24 * 3600);   //（总秒数-当前秒数）/（24小时*3600）
                        if (tempItem.mCanUseDayCnt < 0)
                        {
                            Debug.LogError("ID号为:" + item.id + "的物品的使用天数异常");
                        }
                    }
                    // Each converted item is appended to the shared list in TreasureBoxDatas
                    // before the receive-tips panel is shown.
                    TreasureBoxDatas.Instance.mItemdataInfo.Add(tempItem);
                }

                PanelReceiveTreasureBoxTips _ReceivePanel = UIPanelManager.ShowPanelByCanvas2("PanelReceiveTreasureBoxTips" , null) as PanelReceiveTreasureBoxTips;

                // The buy areas stay hidden after an opening until the view-open event shows them
                // again.
                __GoldBoxButtonBg.SetActive(false);
                __DiamonBoxButtonBg.SetActive(false);
            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(rspObj.ret.GetErrorNoteStringById());
            }

        }

        /// <summary>
        /// Gold box click: with enough gold the request is sent. Otherwise a tips dialog with
        /// strings 62008 and 43 appears, and its button callback only logs.
        /// </summary>
        private bool BuyGoldBoxEvent(GameObject obj, PointerEventData data)
        {
            Debug.Log("购买黄金宝箱事件");
            if (TryOpenBox(100001))
            {
                OpenBoxReq(100001);
            }
            else
            {
                string title = ExtensionMethods.GetStringById(62008);
                string button = ExtensionMethods.GetStringById(43);
                PanelTipsWithBtn.TipParams panelParams = new PanelTipsWithBtn.TipParams();
                PanelTipsWithBtn tiDialog = UIPanelManager.ShowTipsWithBtn(title, null, button);
                if (tiDialog != null)
                {
                    tiDialog.BtnCallback = mConfirmButtonDown;
                    tiDialog.BtnCloseCallBack = null;
                    tiDialog.ShowEffect();
                }
            }
            return true;
        }

        /// <summary>
        /// The diamond box request is sent only when the player can afford it; no tip appears when
        /// the balance is short.
        /// </summary>
        private bool BuyDiamondBoxEvent(GameObject obj, PointerEventData data)
        {
            Debug.Log("购买钻石宝箱事件");
            if (TryOpenBox(100002))
            {
                OpenBoxReq(100002);
            }
            return true;
        }
        //领取宝箱奖励事件
        private bool ReceiveBoxRewardEvent(GameObject obj , PointerEventData data)
        {
            Debug.Log("领取宝箱礼品事件");

            // Closes the item display and brings both buy areas back.
            _PanelItemShow.SetActive(false);
            __GoldBoxButtonBg.SetActive(true);
            __DiamonBoxButtonBg.SetActive(true);

            return true;
        }

        /// <summary>
        /// True when the player's balance for the box's currency is at least the box price; for
        /// example, 500 gold against a price of 300 passes. Box ids other than the two known ones
        /// give a balance of 0.
        /// </summary>
        private bool TryOpenBox(int _BoxId)
        {
            bool canOpen = false;

            Debug.Log("检查ID号为:" + _BoxId.ToString() + "的宝箱是否能够开启");

            if (GetPlayerGameCurrencyWealthById(_BoxId) >= GetOpenBoxPriceByID(_BoxId))
            {
                canOpen = true;
            }

            return canOpen;
        }

        /// <summary>
        /// Reads the price column of the treasure chest row for the given id.
        /// </summary>
        private int GetOpenBoxPriceByID(int BoxID)
        {
            TBL.X_TreasureChest.Data.Values data;
            TBL.X_TreasureChest.Data.map.TryGetValue(BoxID, out data);
            return data.price;
        }

        /// <summary>
        /// Maps a box id to a balance: 100001 parses the player's gold string, 100002 the diamond
        /// string, and any other id returns 0. int.Parse throws if the string is not an integer.
        /// </summary>
        private int GetPlayerGameCurrencyWealthById(int BoxTypeId)
        {
            DataPlayerInfo playerInfo = DataManager.Instance.PlayerInfo;
            //1金币、2点券、3军团战贡献花费

            int price = 0;
            if (BoxTypeId == 100001)
            {
               price = int.Parse(playerInfo.GetGoldStr()); 
            }
            else if (BoxTypeId == 100002)
            {
               price = int.Parse(playerInfo.GetDiaMondStr());  
            }
            
            return price;
        }

        private void mConfirmButtonDown()
        {
            Debug.Log("点券不足，确认购买按钮按下");
        }

        /// <summary>
        /// Picks a rune icon by rune type: id 0 and type 3 give the blue icon, type 1 gives red,
        /// and any other type gives green.
        /// </summary>
        private Sprite getSpriteById(int id)
        {
            if (id == 0)
            {
                return UIGlobalFunction.Instance.GetItemSpriteByIconName("Rune_icon_blue1");
            }

            TBL.X_Rune.Data.Values runeData = UIGlobalFunction.Instance.GetRuneById(id);
            if (runeData.type == 1)
            {
                return UIGlobalFunction.Instance.GetItemSpriteByIconName("Rune_icon_red1");
            }
            else if (runeData.type == 3)
            {
                return UIGlobalFunction.Instance.GetItemSpriteByIconName("Rune_icon_blue1");
            }
            else
            {
                return UIGlobalFunction.Instance.GetItemSpriteByIconName("Rune_icon_green1");
            }
        }

        /// <summary>
        /// Runs once: after base.Dispose and event removal, the UI references are released through
        /// TryDispose.
        /// </summary>
        public override void Dispose()
        {
            if(mDisposed == false)
                mDisposed = true;
            else
                return;

            base.Dispose();

            RemoveEvents();
            _GoldBoxItem = _GoldBoxItem.TryDispose();
            _GoldBoxDescTips = _GoldBoxDescTips.TryDispose();
            __GoldBoxButtonBg = __GoldBoxButtonBg.TryDispose();
            _BuyGoldBoxButton = _BuyGoldBoxButton.TryDispose();
            _GoldItemSprite = _GoldItemSprite.TryDispose();
            _GoldBoxPrice.TryDispose();
            _DiamondBoxItem = _DiamondBoxItem.TryDispose();
            _DiamondBoxDescTips = _DiamondBoxDescTips.TryDispose();
            __DiamonBoxButtonBg = __DiamonBoxButtonBg.TryDispose();
            _BuyDiamondBoxButton = _BuyDiamondBoxButton.TryDispose();
            _DiamondItemSprite = _DiamondItemSprite.TryDispose();
            _DiamondBoxPrice = _DiamondBoxPrice.TryDispose();
            _PanelItemShow = _PanelItemShow.TryDispose();
            _ReceiveTreasureBoxButton = _ReceiveTreasureBoxButton.TryDispose();
        }

    }
}
