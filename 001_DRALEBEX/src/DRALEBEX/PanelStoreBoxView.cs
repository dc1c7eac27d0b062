/*
 * Runs a lucky-box sub-page. It lays out one slot per config row of the current group, and lets
 * the player mark exactly four slots for removal and send that list to the server. It then plays a
 * rotating highlight that steps over undrawn slots until it lands on the slot the server chose,
 * and finally shows the reward. CurDrawType is read from player draw data and picks the tip and
 * button layout and the draw-button handler. Server results come in through OnDrawSuccess,
 * OnRemoveSeccuss and OnSpecialBuy. The rotation runs as a timer update handler, and OnRotationEnd
 * hands off to the reward display, whose confirm callback starts a second rotation when a double
 * draw is pending.
 */
using System;
using dataconfig;
using proto;
using TBL;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using X_Item = TBL.X_Item;

namespace DRALEBEX
{
    /// <summary>
    /// Sub-page owned by a PanelLuckyBoxView. It asks that parent for slot positions, tip positions
    /// and canvas order, and tells it to refresh its red point after draws.
    /// </summary>
    public class PanelStoreBoxView : BasePanelSubPageView
    {
        /// <summary>
        /// The root object and parent are stored before Init runs, because Init resolves every
        /// child widget from RootObj.
        /// </summary>
        public PanelStoreBoxView(GameObject obj, PanelLuckyBoxView View)
        {
            this.RootObj = obj;
            this.mParentView = View;
            this.Init();
        }

        /// <summary>
        /// True from a draw-button click until the purchase dialog is left (OnCancelRecharge), the
        /// rotation ends, or the page is hidden. OnDrawBtnClick uses it to avoid opening a second
        /// dialog.
        /// </summary>
        public bool IsInDraw
        {
            get { return this.isInDarw;}
        }

        /// <summary>
        /// Caches child widgets by hierarchy path and reads the draw mode, group id, undrawn list
        /// and server-removed list from player data. CurGroupId is assigned only here, so the slot
        /// group stays the one read at construction. base.Init runs before InitEvent. The layout
        /// call comes last because it needs the buttons cached above.
        /// </summary>
        public override void Init()
        {
            this.mHeroTipsView = this.RootObj.FindChildObj("HeroClick");
            this.mItemTipsView = this.RootObj.FindChildObj("DrawItemContains/ItemClick");
            this.mBoxItemContain = this.RootObj.FindChildObj("DrawItemContains");
            this.mHeroPreView = this.RootObj.FindChildObj("HeroClick/PreViewBtn");
            this.mHeroRemove = this.RootObj.FindChildObj("HeroClick/ExcludeBtn");
            this.mItemRemove = this.RootObj.FindChildObj("DrawItemContains/ItemClick/ExcludeBtn");
            this.mItemName = this.RootObj.GetChildUIScript<Text>("DrawItemContains/ItemClick/ItemName");
            this.mItemDesc = this.RootObj.GetChildUIScript<Text>("DrawItemContains/ItemClick/ItemDesc");
            this.mHeroPreView.GetChildUIScript<Text>("Text").SetTextById(30341);
            this.mHeroRemove.GetChildUIScript<Text>("Text").SetTextById(30407);
            this.mItemRemove.GetChildUIScript<Text>("Text").SetTextById(30407);

            // Snapshots of player data. Later code edits mUnUseDrawItemList locally as draws
            // finish, so it can run ahead of the server copy until it is reloaded.
            var playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            this.CurDrawType = playerInfo.GetCurDrawDataByType((uint)DataPlayerInfo.eDrawDataType.BoxType);
            this.CurGroupId = (int) playerInfo.GetCurDrawDataByType((uint)DataPlayerInfo.eDrawDataType.Box_curr_groupId);
            this.mUnUseDrawItemList = playerInfo.GetUnDrawItemList();
            this.mServerRemoveItemList = playerInfo.GetRemoveItemList();
            this.mTipsBg = this.RootObj.GetChildUIScript<Image>("DrawTipsView/TipsImage");
            string path = UIPanelPrefabPathConfig.UI_ITEM_ICON+ "Store/"+ "White";
            this.mDrawPriceTypeImage = this.RootObj.GetChildUIScript<Image>("DrawTipsView/RemoveTipsView/DrawBtn/PriceImage");
            this.mTipText = this.RootObj.GetChildUIScript<Text>("DrawTipsView/RemoveTipsView/TipsText");
            this.mDoubleText = this.RootObj.GetChildUIScript<Text>("DrawTipsView/RemoveTipsView/DoubleText");
            this.mDoubleText.SetTextById(30335);
            this.mRemoveBtn = this.RootObj.FindChildObj("DrawTipsView/RemoveTipsView/RemoveBtn");
            this.RemoveTips= this.RootObj.GetChildUIScript<Text>("DrawTipsView/RemoveTipsView/RemoveBtn/RemoveTips");
            this.mDrawBtn = this.RootObj.FindChildObj("DrawTipsView/RemoveTipsView/DrawBtn");
            this.mRemoveText = this.mRemoveBtn.GetChildUIScript<Text>("Text");
            this.mRemoveText.SetTextById(30407);
            this.mDrawText = this.mDrawBtn.GetChildUIScript<Text>("Text");
            this.mRotationEffect = this.RootObj.FindChildObj("DrawItemContains/RotationEffect");
            this.mTimesText = this.RootObj.GetChildUIScript<Text>("DrawTipsView/TimesTips/Times");
            this.mTimesDesc = this.RootObj.GetChildUIScript<Text>("DrawTipsView/TimesTips/TimesText");
            this.mTimesDesc.SetTextById(30345);

            // The highlight frame stays hidden until a rotation places it on a slot.
            mRotationEffect.SetActive(false);
            base.Init();
            this.InitEvent();
            this.SetDrawTipsViewByType(CurDrawType);
        }

        /// <summary>
        /// Converts the stored next-group time with TimeUtil.GetUtcDate and formats it as
        /// "yyyy-MM-dd HH:mm:ss". The result is passed as the argument of text 30345.
        /// </summary>
        private void SetEndTimeText()
        {
            var time = TimeUtil.GetUtcDate(SimpleSingleton<DataManager>.Instance.PlayerInfo.GetCurDrawDataByType((uint)DataPlayerInfo.eDrawDataType.Box_next_group_time));
            var timeStr = time.ToString("yyyy-MM-dd HH:mm:ss");
             this.mTimesDesc.SetTextById(30345,new string[]{timeStr});
        }

        /// <summary>
        /// Stores method delegates in fields, so the same Action instances are handed to popups and
        /// compared later. The draw button is cleared with RemoveAllHandler before binding, so it
        /// gets the lucky-buy handler in LUCKY_BUY mode and the normal draw handler otherwise,
        /// never both. A click anywhere on the root hides the open tip.
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();
            this.mSendRemoveCallBack=this.SendRemoveItemReq;
            this.mCheckDoubleRowCallBack = this.CheckIsNeedDoubleRow;
            this.mSpecialCallBack = this.OnSpecialCallBack;
            UGUIClickHandler.Get(this.mDrawBtn).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.RootObj).onPointerClick += OnClickNone;
            //抽奖按钮
            if (CurDrawType == (uint)PanelStoreBoxView.EMysterBoxType.LUCKY_BUY)
            {
                UGUIClickHandler.Get(this.mDrawBtn).onPointerClick += this.OnDrawLuckyBuyClick;
            }
            else
            {
                UGUIClickHandler.Get(this.mDrawBtn).onPointerClick += this.OnDrawBtnClick;
            }
            UGUIClickHandler.Get(this.mHeroPreView).onPointerClick += this.OnClickPreview;
            UGUIClickHandler.Get(this.mHeroRemove).onPointerClick += this.OnClickTipsRemoveBtn;
            UGUIClickHandler.Get(this.mItemRemove).onPointerClick += this.OnClickTipsRemoveBtn;
        }

        /// <summary>
        /// Re-reads the draw mode on every show, then repaints the slots, raises the tip canvases,
        /// and refreshes the layout and the end-time text.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            this.CurDrawType = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetCurDrawDataByType((uint)DataPlayerInfo.eDrawDataType.BoxType);
            this.InitItemList();
            this.SetTipsUp();
            this.SetDrawTipsViewByType(CurDrawType);
            this.SetEndTimeText();
        }

        /// <summary>
        /// Both tip views override sorting at the parent order plus 4. Gold and silver slots get
        /// their own canvas at the parent order, so the tips draw above them.
        /// </summary>
        private void SetTipsUp()
        {
            var Canvas = this.mItemTipsView.GetComponent<Canvas>();
            Canvas.overrideSorting = true;
            Canvas.sortingOrder = this.mParentView.GetCanvasOrder()+4;
            Canvas = this.mHeroTipsView.GetComponent<Canvas>();
            Canvas.overrideSorting = true;
            Canvas.sortingOrder = this.mParentView.GetCanvasOrder()+4;
        }

        /// <summary>
        /// Stops the rotation handler and any pending end timeout, then clears effects and resets
        /// the step count and interval to their start values (0 and 0.03 s). The undrawn list is
        /// reloaded from player data only when no reward display is open (isInShowItem). While one
        /// is open, the locally trimmed list is kept for the confirm callback.
        /// </summary>
        public override void OnHide()
        {
            this.SetUpdate_mUpdateRotationItem(false);
            GlobalLogic.gTimer.RemoveTimeout(this.OnRotationEnd);
            this.mRotationEffect.SetActive2(false);
            if (!this.isInShowItem)
            {
                this.mUnUseDrawItemList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetUnDrawItemList();
            }

            this.isInRotation = false;
            SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(this.mTipsBg.transform, eUIEffectType.BoxSpecialBigEffect);
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(this.mBoxItemContain.transform, eUIEffectType.BoxDoubleEffect);
            if (this.CurHitEffectObj != null)
            {
                SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(this.CurHitEffectObj.transform, eUIEffectType.BoxDrawItemEffect);
            }

            this.RotationTimes = 0;
            this.RotationInitTime = 0.03f;
            this.HideTipsView();
            this.isInDarw = false;

          
            base.OnHide();
        }
        private bool mIsDisposed = false;
        /// <summary>
        /// Guarded by mIsDisposed, so a second call returns at once. The rotation handler and
        /// timeout are removed last, so no pending callback reaches the released widgets.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed) return;
            mIsDisposed = true;
            base.Dispose();
            mParentView = mParentView.TryDispose();
            mTipsBg = mTipsBg.TryDispose();
            mDrawPriceTypeImage = mDrawPriceTypeImage.TryDispose();
            mTipText = mTipText.TryDispose();
            mDoubleText = mDoubleText.TryDispose();
            mRemoveBtn = mRemoveBtn.TryDispose();
            mDrawBtn = mDrawBtn.TryDispose();
            mRemoveText = mRemoveText.TryDispose();
            mDrawText = mDrawText.TryDispose();
            mRotationEffect = mRotationEffect.TryDispose();
            mItemList = mItemList.TryDispose();
            mItemIdObjDic = mItemIdObjDic.TryDispose();
            mLastRotationObj = mLastRotationObj.TryDispose();
            mTimesDesc = mTimesDesc.TryDispose();
            mTimesText = mTimesText.TryDispose();
            this.SetUpdate_mUpdateRotationItem(false);
            GlobalLogic.gTimer.RemoveTimeout(this.OnRotationEnd);
        }

        public void OnDrawClick()
        {
        }

        #region Draw按钮
        /// <summary>
        /// Maps an EMysterBoxType value to a tip and button layout. NONE, and any value outside the
        /// enum, leaves the current layout as it is.
        /// </summary>
        private void SetDrawTipsViewByType(uint Type)
        {
            switch (Type)
            {
                case (uint) EMysterBoxType.REMOVE:
                    this.SetTipsViewOnInit();
                    break;
                case (uint) EMysterBoxType.LUCKY_BUY:
                    this.SetTipsViewOnBuy();
                    break;
                case (uint) EMysterBoxType.LUCKY_DRAW:
                    this.SetTipsViewOnDraw();
                    break;
                case (uint) EMysterBoxType.OVER:
                    this.SetTipsViewOnOver();
                    break;
                case (uint) EMysterBoxType.NONE:
                    break;
            }
        }

        /// <summary>
        /// Remove-mode layout: the remove button and tip text are shown and the draw button is
        /// hidden. SetRemoveBtnState(true, 0) greys the remove button, strips its handlers and
        /// shows the counter as 0/4.
        /// </summary>
        private void SetTipsViewOnInit()
        {
            this.mTipText.SetTextById(30397);
            this.SetButtonState(true);
            this.SetRemoveBtnState(true, 0);
        }

        /// <summary>
        /// Buy-mode layout: the draw button is shown with the price, and the price icon comes from
        /// the item id stored as BoxQualityType. The tip text, hidden by SetButtonState(false), is
        /// shown again only when BoxFreeType is a key in the X_Item table. The draw button is
        /// rebound to the lucky-buy handler here whatever InitEvent chose.
        /// </summary>
        private void SetTipsViewOnBuy()
        {
            this.SetButtonState(false);
            var data = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            this.price = (int)data.GetCurDrawDataByType((uint)DataPlayerInfo.eDrawDataType.BoxPrice);
            this.PriceType = (int)data.GetCurDrawDataByType((uint) DataPlayerInfo.eDrawDataType.BoxQualityType);
            var type = (int) data.GetCurDrawDataByType((uint) DataPlayerInfo.eDrawDataType.BoxFreeType);

            this.mDrawText.SetText(this.price.ToString());

            var priceDesc = string.Format(30334.GetStringById(), this.price);
            this.mTipText.SetTextById(30397);

            this.mDrawPriceTypeImage.sprite = UIGlobalFunction.Instance.GetIconByItemId(PriceType);
            X_Item.Data.Values xType;
            if (X_Item.Data.map.TryGetValue(type, out xType))
            {
                this.mTipText.gameObject.SetActive(true);
            }

            UGUIClickHandler.Get(this.mDrawBtn).RemoveAllHandler(true);
            UGUIClickHandler.Get(this.mDrawBtn).onPointerClick += this.OnDrawLuckyBuyClick;
        }

        /// <summary>
        /// Refreshes only the price and price-type fields. UpdateDrawBtn applies them to the
        /// button.
        /// </summary>
        private void UpdatePrice()
        {
            var data = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            this.price = (int)data.GetCurDrawDataByType((uint)DataPlayerInfo.eDrawDataType.BoxPrice);
            this.PriceType = (int)data.GetCurDrawDataByType((uint) DataPlayerInfo.eDrawDataType.BoxQualityType);
        }

        /// <summary>
        /// Draw-mode layout. The undrawn list is reloaded from player data only when no double or
        /// special sequence is pending, because those sequences rely on the local list already
        /// trimmed for the first result.
        /// </summary>
        private void SetTipsViewOnDraw()
        {
            this.SetButtonState(false);
            if (!this.isDoubleRow && !this.IsSpecial)
            {
                this.mUnUseDrawItemList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetUnDrawItemList();
            }

            this.mTipText.SetTextById(30397);
            this.mTipText.gameObject.SetActive2(true);
            this.UpdatePrice();
            this.UpdateDrawBtn();
        }

        /// <summary>
        /// A price of 0 shows text 30342 instead of a number. For example, price 0 gives the text
        /// from 30342, while price 120 shows "120".
        /// </summary>
        private void UpdateDrawBtn()
        {
            var text = this.price == 0 ? 30342.GetStringById() : this.price.ToString();
            this.mDrawText.SetText(text);
            this.mDrawPriceTypeImage.sprite = UIGlobalFunction.Instance.GetIconByItemId(PriceType);
        }


        /// <summary>
        /// Over-mode layout: both buttons are hidden and only the tip text remains.
        /// </summary>
        private void SetTipsViewOnOver()
        {
            this.mRemoveBtn.SetActive2(false);
            this.mDrawBtn.SetActive2(false);
            this.mTipText.SetTextById(30397);
            this.mTipText.gameObject.SetActive2(true);
        }

        /// <summary>
        /// Shows the remove button and tip text when isShow is true and the draw button otherwise,
        /// so exactly one of the two buttons is visible.
        /// </summary>
        private void SetButtonState(bool isShow)
        {
            this.mRemoveBtn.SetActive2(isShow);
            this.mDrawBtn.SetActive2(!isShow);
            this.mTipText.gameObject.SetActive2(isShow);
        }
        #endregion

        #region 顶部道具显示

        /// <summary>
        /// Creation callback for MultplyItem. Slots are appended in creation order, so an index in
        /// mItemList equals the index of its row in CurMysteryBoxList.
        /// </summary>
        private void CreateItem(Transform trans,int index)
        {
            mItemList.Add(trans.gameObject);
            this.SetItemInfo(trans, index);
        }

        /// <summary>
        /// Paints one slot from CurMysteryBoxList[index]. A slot counts as in draw when its config
        /// id is still in the server's undrawn list and has not been marked locally for removal.
        /// Gold (101) and silver (102) slots that are in draw get a looping effect and their own
        /// canvas at the parent order. Every other slot loses its Canvas and GraphicRaycaster, so
        /// it renders in the shared canvas.
        /// </summary>
        private void SetItemInfo(Transform trans, int index)
        {
            if (CurMysteryBoxList==null)
            {
                return;
            }
            var boxData = this.CurMysteryBoxList[index];
            var itemId = boxData.item_id1;
            var itemId1 = boxData.item_id2;
            var background = boxData.background;
            var position= this.mParentView.GetDrawItemPosition(index);
            var script = trans.GetComponent<StoreDrawItemDesc>();
            X_Item.Data.Values xItemData;
            // Only gold rows get the gold name colour. The title background goes gold, then
            // silver, then normal, chosen by the background code.
            Color ItemNameColor = background == Gold_Type ? this.GoldColor : this.NormalColor;
            string titleBg = background == Gold_Type ? this.GoldBg : background == Silver_Type ? this.SilverBg : this.NormalBg;
            bool isInDraw = this.mUnUseDrawItemList.Contains((uint)boxData.id)&&!this.mRemoveItemIdList.Contains(boxData.id);
            bool BigOrSmallDraw = background == Gold_Type || background == Silver_Type;
            #region 标题金银文字局物品特效
            if (BigOrSmallDraw)//是否是大小抽
            {
                eUIEffectType continerBigOrSmallAddType = background == Gold_Type ? eUIEffectType.BoxGoldEffect : eUIEffectType.BoxSilverEffect;
                if (isInDraw)
                {
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(continerBigOrSmallAddType, trans,new Vector3(0,25),default(Vector3),default(Vector3),string.Empty,true,false);
                    Canvas ItemCanvas = script.mCanvasItem.gameObject.GetComponent<Canvas>();
                    ItemCanvas.overrideSorting = true;
                    ItemCanvas.sortingOrder = this.mParentView.GetCanvasOrder();

                }
                else
                {
                    SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(trans);
                    GameObject.Destroy(script.mCanvasItem.gameObject.GetComponent<GraphicRaycaster>());
                    GameObject.Destroy(script.mCanvasItem.gameObject.GetComponent<Canvas>());

                }

            }
            else
            {
                GameObject.Destroy(script.mCanvasItem.gameObject.GetComponent<GraphicRaycaster>());
                GameObject.Destroy(script.mCanvasItem.gameObject.GetComponent<Canvas>());
            }

            #endregion
            script.ItemName.color = ItemNameColor;
            Sprite titleIcon = UIGlobalFunction.Instance.GetResourceCommonSpriteByName(titleBg);
            script.ItemLeftBg.sprite = titleIcon;
            script.ItemRightBg.sprite = titleIcon;
          
            bool isDraw = mServerRemoveItemList.Contains((uint) boxData.id);
            // A slot that is not in draw is darkened and tagged as removed.
            script.BlackBg.SetActive2(!isInDraw);
            script.RemoveTag.SetActive2(!isInDraw);
            script.mNumberView.SetActive2(false);
            // The count badge appears only for counts above 1. A count of 1 leaves it hidden.
            if (boxData.item_count1>1 )
            {
                script.mNumberView.SetActive2(true);
                script.NumText.SetText(boxData.item_count1.ToString());
            }
           
            if (X_Item.Data.map.TryGetValue(itemId, out xItemData))
            {
                // Any special_icon other than "0" is used as an icon name in place of the item's
                // own icon.
                if (boxData.special_icon!="0")
                {
                    script.ItemIcon.sprite = UIGlobalFunction.Instance.GetItemSpriteByIconName(boxData.special_icon);
                }
                else
                {
                    script.ItemIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(itemId);

                }

                var ItemName = xItemData.name.GetStringById();
                // Adds a suffix for features types 18, 11 and 19. The values 18 and 11 are the
                // same as Hero_Type and Skin_Type below.
                if (xItemData.features_type==18)
                {
                    ItemName = ItemName + "(" + 30302.GetStringById() + ")";
                }
                else if (xItemData.features_type==11)
                {
                    ItemName = ItemName + "(" + 30303.GetStringById() + ")";
                }
                else if (xItemData.features_type == 19)
                {
                    ItemName = ItemName + "(" +297.GetStringById() + ")";
                }

                script.ItemName.SetText(ItemName);

            }

            // Maps the config row id to the slot, and tags the slot with its draw id and both item
            // ids. The click handler and the rotation read these tags back with GetDataByObj.
            mItemIdObjDic.Add(boxData.id,trans.gameObject);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "DrawId", boxData.id);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "DrawItemId", itemId);
            UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "DrawItemId1", itemId1);
            UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);
            UGUIClickHandler.Get(trans.gameObject).onPointerClick += this.OnClickDrawItem;
            // The parent supplies the anchored position for each index, so slots are placed by
            // index rather than by a layout group.
            trans.SetAnchoridPosition(position);
        }

        /// <summary>
        /// Loads the rows for CurGroupId. On the first call MultplyItem builds one slot per row and
        /// each goes through CreateItem. Later calls repaint the existing slots in index order. A
        /// null config returns early and leaves the old slots untouched.
        /// </summary>
        private void InitItemList()
        {
            this.CurMysteryBoxList = MysteryBoxConfigExt.GetMysterBoxByGroupId(this.CurGroupId);
            
            if (this.CurMysteryBoxList==null)
            {
                return;
            }

            if (mItemMult== null)
            {
                mItemList.Clear();
                this.mItemMult = RootObj.GetChildUIScript<MultplyItem>("DrawItemContains");
                this.mItemMult.SetAndExeOnInit(this.CurMysteryBoxList.Count,this.CreateItem);
            }
            else
            {
                for (int i=0,imax= mItemList.Count;i<imax;i++)
                {
                    SetItemInfo(mItemList[i].transform,i);
                }

            }
        }

        /// <summary>
        /// Marks the slot whose config id equals ItemId as drawn. It scans the dictionary entries
        /// linearly. For gold or silver rows it also drops the slot's own canvas and stops the
        /// looping effect, so the darkened slot falls back into the shared canvas.
        /// </summary>
        private void SetDrawItemBlack(int  ItemId)
        {
            var xmysteryconfData = MysteryBoxConfigExt.GetMysterBoxData(ItemId);
            bool isBigOrSmall = false;
            var dictionayList = this.mItemIdObjDic.GetList();
            for (int i=0,max= dictionayList.Count; i<max;i++)
            {
                var itemPair = dictionayList[i];
                if (itemPair.Key==ItemId)
                {
                    isBigOrSmall = xmysteryconfData.background == Gold_Type || xmysteryconfData.background == Silver_Type;
                    eUIEffectType continerBigOrSmallAddType = xmysteryconfData.background == Gold_Type ? eUIEffectType.BoxGoldEffect : eUIEffectType.BoxSilverEffect;
                    GameObject itemObj = itemPair.Value;
                    var script = itemObj.GetComponent<StoreDrawItemDesc>();
                    script.BlackBg.SetActive2(true);
                    script.RemoveTag.SetActive2(true);
                    if (isBigOrSmall)//是否是大小抽
                    {
                        GameObject.Destroy(script.mCanvasItem.gameObject.GetComponent<GraphicRaycaster>());
                        GameObject.Destroy(script.mCanvasItem.gameObject.GetComponent<Canvas>());
                        SimpleSingleton<UIEffectManager>.Instance.StopEffect(itemObj.transform,continerBigOrSmallAddType);
                    }

                   

                }

            }

        }

        /// <summary>
        /// Marks one slot for removal. A fifth mark is refused with text 30337. The config row is
        /// looked up by item id, and only rows with if_can_remove == 1 are accepted. Any other
        /// value shows text 30336. After a successful mark the button is enabled only when the
        /// count reaches 4. For example, a count of 3 passes true and leaves it greyed, while a
        /// count of 4 passes false and enables it.
        /// </summary>
        private void OnRemoveDrawItem(int DrawId, int itemID)
        {
            GameObject itemObj;
            if (this.mItemIdObjDic.TryGetValue(DrawId, out itemObj))
            {
                bool isSuccess = false;
                if (this.mRemoveItemIdList.Count >= 4)//满了
                {
                    UIPanelManager.ShowTipsWithText(30337.GetStringById());
                    return ;
                }

                var xmysteryconfData = MysteryBoxConfigExt.GetMysteryBoxDataByItemId(itemID);
                
                if (xmysteryconfData!=null)
                {
                    if (xmysteryconfData.if_can_remove==1)
                    {
                        this.SetDrawItemBlack(itemObj, true, DrawId);
                        this.mRemoveItemIdList.Add(DrawId);
                        this.mRemoveItemList.Add(itemID);
                        isSuccess = true;
                    }
                    else
                    {
                        UIPanelManager.ShowTipsWithText(30336.GetStringById());
                        //不能删除
                    }
                }

                if (isSuccess)
                {
                    var count = this.mRemoveItemIdList.Count;
                    var Grey = count >= 4;
                    this.SetRemoveBtnState(!Grey, count);
                }
            }
        }
        /// <summary>
        /// Places the item tip using the slot's index in mItemList, with the parent turning that
        /// index into a position. The tip's remove button is shown only in REMOVE mode.
        /// </summary>
        private void SetItemTipsViewDesc(GameObject obj, X_Item.Data.Values itemData, bool isInRemove,x_mysterybox_conf boxData)
        {
            var position = mParentView.GetItemTipViewByIndex(this.GetObjIndex(obj));
            
            this.mHeroTipsView.SetActive2(false);
            this.mItemTipsView.SetActive2(true);
            this.mItemName.SetTextById(itemData.name);
            this.mItemDesc.SetTextById(boxData.description);
            this.mItemTipsView.transform.SetAnchoridPosition(position);
            this.mItemRemove.SetActive2(isInRemove);

        }
        /// <summary>
        /// Linear search by reference. It returns -1 when obj is not one of the slots.
        /// </summary>
        private int GetObjIndex(GameObject obj)
        {
            for (int i=0,max= this.mItemList.Count;i<max;i++)
            {
                if (this.mItemList[i]==obj)
                {
                    return i;
                }
            }

            return - 1;
        }

        /// <summary>
        /// In REMOVE mode the hero tip is reparented under the clicked slot and centred on it,
        /// offering preview and exclude. In other modes the click goes straight to the hero
        /// preview.
        /// </summary>
        private void SetHeroTipsView(GameObject obj,bool isInRemove)
        {
            if (isInRemove)
            {
                this.mHeroTipsView.SetActive2(true);
                this.mItemTipsView.SetActive2(false);
                this.mHeroTipsView.transform.SetParent(obj.transform);
                this.mHeroTipsView.transform.SetAnchoridPosition(new Vector3(0,0));
            }
            else
            {
                this.ShowPreViewHeroOrSkin();
            }
        }

        private void HideTipsView()
        {
            mHeroTipsView.SetActive2(false);
            mItemTipsView.SetActive2(false);
        }

        /// <summary>
        /// Records CurDrawId and CurItemId, which the preview and the tip's remove button use
        /// later. In REMOVE mode, clicking a slot that is already marked unmarks it and returns
        /// before any tip opens. Types 18 and 11 open the hero tip, and other items open the item
        /// tip with the config description. An item id missing from X_Item opens nothing.
        /// </summary>
        private bool OnClickDrawItem(GameObject obj, PointerEventData data)
        {
            var drawId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawId");
            var drawItemId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawItemId");
            this.CurDrawId = drawId;
            this.CurItemId = drawItemId;
            bool isInRemove = CurDrawType == (uint)PanelStoreBoxView.EMysterBoxType.REMOVE;
            if (isInRemove)
            {
                // Unmarking updates both parallel lists and the counter. For example, marks A, B,
                // C and D enable the button; clicking D drops the count to 3, and
                // SetRemoveBtnState(true, 3) greys the button again and strips its handler.
                if (this.mRemoveItemIdList.Contains(drawId))//已经添加则移出
                {
                    this.mRemoveItemIdList.Remove(drawId);
                    this.mRemoveItemList.Remove(drawItemId);
                    this.SetDrawItemBlack(obj,false, drawId);
                    var count1 = this.mRemoveItemIdList.Count;
                    var Grey1 = count1 >= 4;	
                    this.SetRemoveBtnState(!Grey1, count1);
                    return false;
                }
            }
            X_Item.Data.Values xItemData;
            if (X_Item.Data.map.TryGetValue(drawItemId, out xItemData))
            {
                if (xItemData.features_type==18||xItemData.features_type==11)
                {
                    this.SetHeroTipsView(obj, isInRemove);
                }
                else
                {
                   var boxData= MysteryBoxConfigExt.GetMysterBoxData(drawId);

                    this.SetItemTipsViewDesc(obj, xItemData, isInRemove,boxData);
                }

            
            }
            

            return false;

        }



        /// <summary>
        /// IsGray false ungreys the button and attaches OnRemoveBtnClick. IsGray true greys it and
        /// removes every handler. The label is text 30343 with "count/4" inserted, for example
        /// "3/4".
        /// </summary>
        private void SetRemoveBtnState(bool IsGray, int count)
        {
            if (!IsGray)
            {
                this.mRemoveBtn.SetObjAndChildsGray(IsGray);
                UGUIClickHandler.Get(this.mRemoveBtn).onPointerClick += this.OnRemoveBtnClick;
            }
            else
            {
                this.mRemoveBtn.SetObjAndChildsGray(IsGray);
                UGUIClickHandler.Get(this.mRemoveBtn).RemoveAllHandler(true);
            }

            this.RemoveTips.SetText(string.Format(30343.GetStringById(), count + "/4"));
        }

        /// <summary>
        /// Opens the confirmation only when at least four slots are marked.
        /// </summary>
        private bool OnRemoveBtnClick(GameObject obj, PointerEventData data)
        {
            if (this.mRemoveItemIdList.Count >= 4)
            {
                this.OnClickRemoveBtn();
            }

            return true;
        }
        #endregion

        #region 底部按钮
        /// <summary>
        /// Ignored while the rotation runs. isInDarw blocks a second dialog until OnCancelRecharge
        /// clears it. The close callback and the dialog's close and sure buttons all point to
        /// OnCancelRecharge, so every way out of the dialog clears the flag and re-enables
        /// PanelTopView clicks.
        /// </summary>
        private bool OnDrawBtnClick(GameObject obj, PointerEventData data)
        {
            if (this.isInRotation)
            {
                return false;
            }
            if (this.isInDarw==false)
            {
                this.isInDarw = true;
                this.HideTipsView();
                var bProtos = BuyItemTipsParm.Get();
                bProtos.BuyNum = 1;
                bProtos.BuyType = PriceType;
                bProtos.Price = price;
                bProtos.MallId = 0;
                bProtos.GroupId = this.CurGroupId;
                bProtos.ItemType = PanelBuyItemTipsView.ItemType.DRAWBOX;
                bProtos.CloseCallBack = this.OnCancelRecharge;
                var parm = UIPanelManager.ShowBuyItemTips(bProtos);
                parm.CloseBtnCallBack = this.OnCancelRecharge;
                parm.SureBtnCallBack =this.OnCancelRecharge;
            }

            return true;
        }

        private void OnCancelRecharge()
        {
            this.isInDarw = false;
            UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView",true);
        }
        /// <summary>
        /// Lucky-buy purchase. Unlike OnDrawBtnClick, it checks neither isInRotation nor isInDarw
        /// and sets no close callbacks. It sends item type DRAWBUY with the cached price and price
        /// type.
        /// </summary>
        private bool OnDrawLuckyBuyClick(GameObject obj, PointerEventData data)
        {
            this.HideTipsView();
            var bProtos = BuyItemTipsParm.Get();
            bProtos.BuyNum = 1;
            bProtos.BuyType = PriceType;
            bProtos.Price = price;
            bProtos.MallId = 0;
            bProtos.GroupId = this.CurGroupId;
            bProtos.ItemType = PanelBuyItemTipsView.ItemType.DRAWBUY;
            var parm= UIPanelManager.ShowBuyItemTips(bProtos);
            return true;
        }

        /// <summary>
        /// Sends the marked config ids (not the item ids) together with the group id. The ids are
        /// cast from int to uint for the request.
        /// </summary>
        private void SendRemoveItemReq()
        {
            var req = new RemoveMysteryBoxItemReq();
            for (int i = 0, max = this.mRemoveItemIdList.Count; i < max; i++)
            {
                req.id_remove_list.Add((uint)this.mRemoveItemIdList[i]);

            }
            req.group_id = (uint) this.CurGroupId;
            SimpleSingleton<NetworkManager>.Instance.SendCmd((uint) CMD.MainSvrCmd.MYSTERYBOX_REMOVE_ITEM_REQ,
                                                             req);
        }


        /// <summary>
        /// Values start at 1. CurDrawType holds them as uint, so every comparison casts the enum to
        /// uint.
        /// </summary>
        public enum EMysterBoxType
        {
            NONE = 1,
            REMOVE = 2,
            LUCKY_DRAW = 3,
            LUCKY_BUY = 4,
            OVER = 5
        }

        /// <summary>
        /// Builds the confirmation list from the marked item ids, each with item_count1 from the
        /// config row found by item id. The popup's button runs SendRemoveItemReq through the
        /// cached mSendRemoveCallBack.
        /// </summary>
        private void OnClickRemoveBtn()
        {
            var tParam = new PanelTipsWithBtn.TipParams();
            var list = new List<ItemdataInfo>();
            for (int i=0,max= mRemoveItemList.Count;i<max;i++)
            {
                ItemdataInfo info = new ItemdataInfo();
                
                info.ItemId=(uint)this.mRemoveItemList[i];
                x_mysterybox_conf boxData= MysteryBoxConfigExt.GetMysteryBoxDataByItemId((int)info.ItemId);
                info.ItemCnt = boxData.item_count1;
                list.Add(info);
            }

            tParam.Items = list;
            tParam.PanelType = 2;
            tParam.NoteContent = 30340.GetStringById();
            var panel= UIPanelManager.ShowTipsWithBtnInTopCanvas(tParam);
            if (panel != null)
            {
                panel.BtnCallback = this.mSendRemoveCallBack;
            }
           
        }
        #endregion

        #region Update Actions
        //取出开始的ID和Index
        private void SetBeginIdAndBeginIndex()
        {
            // Finds the smallest undrawn id below BeginId and stores its position in
            // mUnUseDrawItemList as CurEffectIndex. BeginId starts at 100 and is only ever lowered
            // here, so CurEffectIndex changes only when an id below every earlier minimum appears.
            for (int i = 0; i < mUnUseDrawItemList.Count; i++)
            {
                var curId = mUnUseDrawItemList[i];
                if (BeginId > curId)
                {
                    BeginId = (int)curId;
                    CurEffectIndex = i;
                }
            }
        }

        //取出开始到成功的剩余数量
        private int GetIndexLenth(int CurIndex, int SuccessIndex)
        {
            // Counts the undrawn slots the highlight still has to cross before the target. When
            // CurIndex is below SuccessIndex it counts [CurIndex, SuccessIndex). Otherwise it
            // wraps, counting [CurIndex, end) plus indexes SuccessIndex down to 1. For example,
            // with 8 slots all undrawn, CurIndex 6 and SuccessIndex 2 give 2 (slots 6 and 7) plus
            // 2 (slots 2 and 1), which is 4.
            int undrawnCount = 0;
            if (CurIndex < SuccessIndex)
            {
                undrawnCount = GetUnDrawNum(CurIndex, SuccessIndex);
            }
            else
            {

                undrawnCount = GetUnDrawNum(CurIndex, mItemList.Count);
                for (int s = SuccessIndex; s > 0; s--)//从眼前的选着到头一个
                {
                    GameObject obj = mItemList[s];
                    var curDrawId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawId");
                    if (!mUnUseDrawItemList.Contains((uint)curDrawId))
                    {
                        continue;
                    }
                    undrawnCount++;
                }
            }
            return undrawnCount;

        }
        /// <summary>
        /// Counts undrawn slots in the half-open range [start, end).
        /// </summary>
        private int GetUnDrawNum(int start, int end)
        {
            // start and end are indexes into mItemList. A slot counts only while its DrawId tag is
            // in mUnUseDrawItemList, and start >= end returns 0.
            int undrawnCount = 0;
            for (int s = start; s < end; s++)//从眼前的选着到尾一个
            {
                GameObject obj = mItemList[s];
                var curDrawId = UIGlobalFunction.Instance.GetDataByObj(obj, "DrawId");
                if (!mUnUseDrawItemList.Contains((uint)curDrawId))
                {
                    continue;
                }
                undrawnCount++;

            }
            return undrawnCount;
        }

        /// <summary>
        /// Moves the highlight one undrawn slot forward per call. It scans from CurEffectIndex + 1
        /// and skips drawn slots. Reaching the last slot sets CurEffectIndex to -1, so the next
        /// scan starts at 0. Each pass over the target slot adds one to RotationTimes. The break
        /// after the first undrawn slot limits a call to one step. A call that finds no undrawn
        /// slot before the end moves nothing.
        /// </summary>
        private void StartEffectRotation()
        {
            for (var i = CurEffectIndex + 1; i < mItemList.Count; i++)
            {

                var slotObj = mItemList[i];
                var curDrawId = UIGlobalFunction.Instance.GetDataByObj(slotObj, "DrawId");
                var curItemId = UIGlobalFunction.Instance.GetDataByObj(slotObj, "DrawItemId");
                var curItemId1 = UIGlobalFunction.Instance.GetDataByObj(slotObj, "DrawItemId1");
                this.CurEffectIndex = i;

                if (CurEffectIndex == mItemList.Count - 1)//最后一个
                {
                    CurEffectIndex = -1;
                }
                if (!mUnUseDrawItemList.Contains((uint)curDrawId))
                {
                    continue;
                }

                if (curDrawId == CurSuccessId)
                {
                    CurSuccessIndex = i;
                    this.RotationTimes++;
                }

                // Remaining steps are counted from the slot after the current one, with -1 + 1
                // wrapping to 0 after the last slot.
                int length = GetIndexLenth(CurEffectIndex + 1, CurSuccessIndex);//剩余数量

                // From the third pass on, each step within 6 slots of the target adds (6 - length)
                // * 0.02 s to the interval, so the highlight slows as it nears the target. For
                // example, remaining counts of 5, 3 and 1 add 0.02, 0.06 and 0.10, which take the
                // interval from 0.03 to 0.21 s.
                if (this.RotationTimes >= 3 && length <= 6 && length > 0)
                {
                    this.RotationInitTime += (6 - length) * 0.02f;
                }

                this.mRotationEffect.transform.SetParent(slotObj.transform);
                this.mRotationEffect.transform.SetLocalPositionX(0);
                this.mRotationEffect.transform.SetLocalPositionY(0);
                this.mRotationEffect.SetActive2(true);

                // On the fourth pass the highlight stops on the target. The update handler is
                // removed, a hit effect plays on the slot, and OnRotationEnd runs 3 s later.
                if (this.RotationTimes >= 4)
                {
                    if (curDrawId == CurSuccessId || curDrawId == CurSuccessId)
                    {
                        this.SetUpdate_mUpdateRotationItem(false);
                        this.mRotationEffect.SetActive2(false);
                        SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BoxDrawItemEffect, slotObj.transform,default(Vector3),default(Vector3),default(Vector3),String.Empty,true,false);
                        this.CurHitEffectObj = slotObj;
                        GlobalLogic.gTimer.SetTimeout(this.OnRotationEnd, 3f);
                    }
                }
                break;
            }

        }

        /// <summary>
        /// Cached delegate, so AddUpdateHandler and RemoveUpdateHandler receive the same instance.
        /// </summary>
        private Func<float, bool> mUpdateRotationItem;
        /// <summary>
        /// Removing also resets the step interval to 0.03 s for the next rotation. A remove before
        /// the first add does nothing.
        /// </summary>
        private void SetUpdate_mUpdateRotationItem( bool add)
        {
            if (add)
            {
                if (this.mUpdateRotationItem == null)
                {
                    this.mUpdateRotationItem = this.UpdateRotationItem;
                }

                GlobalLogic.gTimer.AddUpdateHandler(this.mUpdateRotationItem);
            }
            else if (mUpdateRotationItem != null)
            {
                this.RotationInitTime = 0.03f;
                GlobalLogic.gTimer.RemoveUpdateHandler(this.mUpdateRotationItem);
            }
        }

        /// <summary>
        /// Takes one rotation step whenever the real time since the last step reaches
        /// RotationInitTime. Real time keeps the pace independent of Time.timeScale.
        /// </summary>
        private bool UpdateRotationItem(float t)
        {
            float dt = Time.realtimeSinceStartup - this.CurCdTime;
            if (dt >= this.RotationInitTime)
            {
                this.StartEffectRotation();
                this.CurCdTime = Time.realtimeSinceStartup;
            }
            return false;
        }
        #endregion

        #region 展示物品
        /// <summary>
        /// Darkens the slot for drawId, drops the config row found by DrawId as an item id from the
        /// local undrawn list, and stops the double-draw effect. Hero and skin rewards (types 18
        /// and 11) dispatch PANEL_TRIAL_HERO_SHOW with a one-id list and two zeros, and set
        /// isInShowItem until the confirm callback clears it. Other rewards open a tip showing the
        /// item and count, whose button runs CheckIsNeedDoubleRow.
        /// </summary>
        private void ShowDrawItem(int itemId, int RealId, int drawId, int Count = 1)
        {
            this.SetDrawItemBlack(drawId);
            X_Item.Data.Values xItemData;
            var xData = MysteryBoxConfigExt.GetMysteryBoxDataByItemId(this.DrawId);
            if (xData!=null)
            {
                mUnUseDrawItemList.Remove((uint)xData.id);
            }
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(this.mBoxItemContain.transform,eUIEffectType.BoxDoubleEffect);
            if (X_Item.Data.map.TryGetValue(RealId, out xItemData))
            {
                var tyep = xItemData.features_type;
                if (tyep==18 ||tyep==11)
                {
                    this.isInShowItem = true;
                    List<int> heroOrSkinList=new List<int>();
                    heroOrSkinList.Add(RealId);
                    object[] val = new object[]
                                   {
                                       heroOrSkinList,
                                       0,
                                       0
                                   };
                    PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", val);
                    this.SetCallBack();
                }
                else
                {
                    var param = new PanelTipsWithBtn.TipParams();
                    var itemInfo = new ItemdataInfo();
                    itemInfo.ItemId = (uint)RealId;
                    itemInfo.ItemCnt = Count;
                    param.Items = new List<ItemdataInfo>();
                    param.Items.Add(itemInfo);
                    param.NoteContent = 30216.GetStringById();
                    param.PanelType= 2;
                    var panel = UIPanelManager.ShowTipsWithBtnInTopCanvas(param);
                    if (panel != null)
                    {
                        panel.BtnCallback =this.mCheckDoubleRowCallBack;
                    }
                   
                }
            }
           
          
        }
        #endregion

        #region Recive Events

        /// <summary>
        /// Runs when the reward display is confirmed. It re-reads the draw mode and refreshes the
        /// layout before clearing isDoubleRow and IsSpecial, so SetTipsViewOnDraw still sees a
        /// pending sequence and keeps the trimmed local list.
        /// </summary>
        private void CheckIsNeedDoubleRow()
        {
            this.isInShowItem = false;
            this.RemoveCallBack();
            CurDrawType = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetCurDrawDataByType((uint) DataPlayerInfo.eDrawDataType.BoxType);
            SetDrawTipsViewByType(CurDrawType);
            // Double draw: isDoubleRow is cleared first, so OnRotationEnd after this second
            // rotation releases PanelTopView input and does not loop. Entry 1 of each reply list
            // then drives a new rotation toward mCurConfigIdList[1], with top-panel clicks blocked
            // again.
            if (this.isDoubleRow)
            {
                this.isDoubleRow = false;
                if (this.mCurDrawItemList.Count>0)
                {
                    var item = this.mCurDrawItemList[1];
                    var RealId = this.mCurRealDrawItemList[1]; 
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BoxDoubleEffect,this.mBoxItemContain.transform);
                    this.DrawId = (int)item.id;
                    this.RealDrawID = (int)RealId.id;
                    this.DrawCount = RealId.count;
                    this.CurSuccessId = this.mCurConfigIdList[1];
                    this.SetBeginIdAndBeginIndex();
                    this.isInRotation = true;
                    UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", false);
                    this.SetUpdate_mUpdateRotationItem(true);
                    this.mParentView.SetRedPoint();
                }
              
            }

            // Special draw: each undrawn row whose item_id1 is a key in mItemIdObjDic gets a small
            // effect on that slot, and the tip background gets the big effect. OnHide and
            // OnSpecialBuy remove the big effect.
            if (this.IsSpecial)
            {
                this.IsSpecial = false;
                if (mUnUseDrawItemList.Count > 0)
                {
                    for (int i = 0,imax= mUnUseDrawItemList.Count; i < imax; i++)
                    {
                        var item = mUnUseDrawItemList[i];
                        var xData = MysteryBoxConfigExt.GetMysterBoxData((int) item);
                        GameObject CbUnDraw;
                        if (xData != null && this.mItemIdObjDic.TryGetValue(xData.item_id1, out CbUnDraw))
                        {
                            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BoxSpecialSmallEffect,CbUnDraw.transform);
                        }

                    }
                }
                SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.BoxSpecialBigEffect,this.mTipsBg.transform);
            }
        }

        /// <summary>
        /// Toggles the darkened background and remove tag on one slot. Only silver rows (102) touch
        /// the canvas. Unmarking adds a Canvas at the parent order, a GraphicRaycaster and the
        /// looping effect, and marking destroys them and stops the effect. Gold rows and a DrawId
        /// with no config row change only the darkening.
        /// </summary>
        private void SetDrawItemBlack(GameObject obj, bool IsBlack = false, int DrawId = 0)
        {
            var script = obj.GetComponent<StoreDrawItemDesc>();
            script.BlackBg.SetActive2(IsBlack);
            script.RemoveTag.SetActive2(IsBlack);
            var xmysteryconfData = MysteryBoxConfigExt.GetMysterBoxData(DrawId);
            if (xmysteryconfData != null && xmysteryconfData.background == Silver_Type)//是否是大小抽
            {
                eUIEffectType continerBigOrSmallAddType = eUIEffectType.BoxSilverEffect;
                if (!IsBlack)
                {
                    GameObject ItemCanvasObj = script.mCanvasItem.gameObject;
                    Canvas ItemCanvas = ItemCanvasObj.AddComponent<Canvas>();
                    ItemCanvas.overrideSorting = true;
                    ItemCanvas.sortingOrder = this.mParentView.GetCanvasOrder();
                    ItemCanvasObj.AddComponent<GraphicRaycaster>();
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(continerBigOrSmallAddType, obj.transform,default(Vector3),default(Vector3),default(Vector3),String.Empty,true,false);
                }
                else
                {
                    GameObject.Destroy(script.mCanvasItem.gameObject.GetComponent<GraphicRaycaster>());
                    GameObject.Destroy(script.mCanvasItem.gameObject.GetComponent<Canvas>());
                    SimpleSingleton<UIEffectManager>.Instance.StopEffect(obj.transform,continerBigOrSmallAddType);

                }
            }
        }
        private Func<float, bool> mUpdateNextFreeTime;
        /// <summary>
        /// Applied after the server accepts a removal. It reloads the mode and both server lists,
        /// then repaints every slot. A slot is darkened when no longer undrawn, and tagged only
        /// when the server lists it as removed. It ends in the draw layout.
        /// </summary>
        public void OnRemoveSeccuss()
        {
            this.SetButtonState(false);
            var data = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            this.CurDrawType = data.GetCurDrawDataByType((uint) DataPlayerInfo.eDrawDataType.BoxType);
            mServerRemoveItemList = data.GetRemoveItemList();
            this.mUnUseDrawItemList = data.GetUnDrawItemList();
            for (int i=0,max= this.mItemList.Count;i<max;i++)
            {
                GameObject itemObj = mItemList[i];
                var script = itemObj.GetComponent<StoreDrawItemDesc>();
                var drawId= UIGlobalFunction.Instance.GetDataByObj(itemObj, "DrawId");
                bool isInDraw = this.mUnUseDrawItemList.Contains((uint)drawId);
                bool isBlack = mServerRemoveItemList.Contains((uint) drawId);
                script.BlackBg.SetActive2(!isInDraw);
                script.RemoveTag.SetActive2(isBlack);
            }
            

            this.SetTipsViewOnDraw();
        }

        /// <summary>
        /// Fires 3 s after the highlight lands. It refreshes the price, drops DrawId from the local
        /// undrawn list and resets the pass counter. PanelTopView input is released only when no
        /// second rotation follows. With a special result, the draw button is rebound to lucky-buy
        /// and the special panel offers both item ids of the row, with OnSpecialCallBack as its
        /// confirm. Otherwise the reward is shown directly.
        /// </summary>
        private void OnRotationEnd(TimeoutInfo t)
        {
            UpdatePrice();
            mUnUseDrawItemList.Remove((uint)DrawId);
            this.mParentView.SetRedPoint();
            UpdateDrawBtn();
            this.RotationTimes = 0;
            SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(this.CurHitEffectObj.transform, eUIEffectType.BoxDrawItemEffect);
            if (isInRotation && !isDoubleRow)
            {
                this.isInRotation = false;
                UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", true);
            }
            this.isInDarw = false;
            if (mCurDrawItemList.Count > 0)
            {
                if (this.IsSpecial)
                {
                    UGUIClickHandler.Get(this.mDrawBtn).RemoveAllHandler(true);
                    UGUIClickHandler.Get(this.mDrawBtn).onPointerClick += this.OnDrawLuckyBuyClick;
                    var xmysteryData = MysteryBoxConfigExt.GetMysteryBoxDataByItemId(this.DrawId);
                    if (xmysteryData!=null)
                    {
                        var parm=UIPanelManager.ShowSpecialDrawPanel(new List<int>(){xmysteryData.item_id1,xmysteryData.item_id2},this.DrawId);
                        if (parm != null)
                        {
                            parm.BtnCallback = this.mSpecialCallBack;
                        }
                    }
                    
                }
                else
                {
                    this.ShowDrawItem(DrawId, RealDrawID, CurSuccessId, this.DrawCount);
                }
            }}

        /// <summary>
        /// Entry point for a draw result. Entry 0 of each list drives the first rotation toward
        /// configIdList[0], so all lists need at least one entry. Two or more draw entries set
        /// isDoubleRow, and CheckIsNeedDoubleRow later uses entry 1. Top-panel clicks stay blocked
        /// until OnRotationEnd releases them.
        /// </summary>
        public void OnDrawSuccess(List<PbItem> IdList,List<PbItem> RealIdList,bool isSpecial,List<int> configIdList)
        {
            this.SetBeginIdAndBeginIndex();
            this.isInRotation = true;
            UIGlobalFunction.Instance.SetPanelReceiveClickEvent("PanelTopView", false);
            this.SetUpdate_mUpdateRotationItem(true);
            this.mCurDrawItemList = IdList;
            this.mCurRealDrawItemList = RealIdList;
            this.mCurConfigIdList = configIdList;
            this.IsSpecial = isSpecial;
            var item = this.mCurDrawItemList[0];
            var RealId = this.mCurRealDrawItemList[0];
         
            this.isDoubleRow = this.mCurDrawItemList.Count >= 2;
            this.DrawId = (int) item.id;
            this.CurSuccessId = configIdList[0];
            this.RealDrawID = (int) RealId.id;
            this.DrawCount = RealId.count;
        }

        /// <summary>
        /// Applied after a special purchase. It switches to the over layout, repaints the slots,
        /// shows the first real item with its count and removes the big special effect. Both
        /// realId[0] and the reply list need at least one entry.
        /// </summary>
        public void OnSpecialBuy(List<PbItem> realId)
        {
            this.SetTipsViewOnOver();
            this.CurDrawType = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetCurDrawDataByType((uint) DataPlayerInfo.eDrawDataType.BoxType);

            this.InitItemList();
            int oldid = (int) SimpleSingleton<DataManager>.Instance.PlayerInfo.GetCurDrawDataByType((uint) DataPlayerInfo.eDrawDataType.Box_old_groupId);
            this.ShowDrawItem(oldid, (int) (realId[0].id), this.CurSuccessId, realId[0].count);
            SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(this.mTipsBg.transform,eUIEffectType.BoxSpecialBigEffect);
        }

        /// <summary>
        /// After the special panel's confirm, shows the stored reward and then switches to the buy
        /// layout.
        /// </summary>
        private void OnSpecialCallBack()
        {
            this.ShowDrawItem(this.DrawId,this.RealDrawID,this.CurSuccessId,this.DrawCount);
            this.SetTipsViewOnBuy();
        }
        #endregion

        #region Btn Event
        private bool OnClickPreview(GameObject obj, PointerEventData data)
        {
            this.HideTipsView();
            this.ShowPreViewHeroOrSkin();
            return true;
        }

        /// <summary>
        /// When CurItemId is a skin id, the preview selects the skin's hero. Otherwise the item id
        /// is used directly as the hero id. The parent is hidden before the detail panel opens.
        /// </summary>
        private void ShowPreViewHeroOrSkin()
        {
            var skinCfg = UIGlobalFunction.Instance.GetSkinInfoById(CurItemId);
            SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID = skinCfg != null ? skinCfg.heroId : CurItemId;

            this.mParentView.HidePanel(true); // 隐藏Lucky界面TopView

            PanelEvents.notifier.DispatchCmd("PANEL_HERO_DETAILINFO_OPEN", null);
        }

        /// <summary>
        /// Uses the ids recorded by the last slot click, so it acts on whichever slot opened the
        /// tip.
        /// </summary>
        private bool OnClickTipsRemoveBtn(GameObject obj, PointerEventData data)
        {
            this.HideTipsView();
            this.OnRemoveDrawItem(CurDrawId, CurItemId);
            return false;
        }

        /// <summary>
        /// Moves upObj to the larger of the two sibling indexes and downObj to the smaller, so
        /// upObj renders later and on top. For example, up at 2 and down at 5 end as up 5 and down
        /// 2. If up is already the higher one, neither moves.
        /// </summary>
        public void ExChangePanelIndex(Transform upObj, Transform downObj)
        {
            var upSibIndex = upObj.GetSiblingIndex();
            var downSibIndex = downObj.GetSiblingIndex();
            var maxSibIndex = upSibIndex > downSibIndex ? upSibIndex : downSibIndex;
            var minSibIndex = upSibIndex > downSibIndex ? downSibIndex : upSibIndex;
            upObj.SetSiblingIndex(maxSibIndex);
            downObj.SetSiblingIndex(minSibIndex);
        }

        /// <summary>
        /// Points the trial-hero view's button at CheckIsNeedDoubleRow, so closing the hero display
        /// continues a double or special sequence. RemoveCallBack clears it again.
        /// </summary>
        private void SetCallBack()
        {
            var instance = GameLogic.Instance.mUILogic.mTrialHeroShow;
            var view = instance.mView as PanelTrialHeroShow;
            if (view != null)
            {
                view.BtnCallback = this.mCheckDoubleRowCallBack;
            }
        }

        private void RemoveCallBack()
        {
            var instance = GameLogic.Instance.mUILogic.mTrialHeroShow;
            var view = instance.mView as PanelTrialHeroShow;
            if (view != null)
            {
                view.BtnCallback = null;
            }
        }

        private bool OnClickNone(GameObject obj, PointerEventData data)
        {
            this.HideTipsView();
            return true;
        }


        #endregion

        #region NextTIime
        /// <summary>
        /// Computes the seconds until the next whole multiple of 86400 in server time and starts
        /// the countdown. For example, now = 90000 gives (1 + 1) * 86400 = 172800, so the countdown
        /// is 82800 s.
        /// </summary>
        private void SetUpdateTime()
        {
            var now = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            const uint day = 24 * 60 * 60;
            var NowTime = (now /day + 1) * day;
           
            if (NowTime > now)
            {
                this.CurNextFreeCdTime = NowTime - now;

                this.SetUpdate_mUpdateNextFreeTime(true);
            }

        }

        /// <summary>
        /// Ticks once per real second, decrements the countdown and shows it through
        /// TimeUtil.FormatTime with text 30345. Reaching 0 removes the handler and computes the
        /// next boundary.
        /// </summary>
        private bool UpdateNextFreeCd(float t)
        {
            float dt = Time.realtimeSinceStartup - this.SecondTime;
            if (dt >= 1f)
            {
    
                --this.CurNextFreeCdTime;
                var timeStr = TimeUtil.FormatTime(this.CurNextFreeCdTime, 3);
                this.mTimesDesc.SetText(string.Format(30345.GetStringById(), timeStr));
                this.SecondTime = Time.realtimeSinceStartup;
                if (this.CurNextFreeCdTime <= 0)
                {
                    this.SetUpdate_mUpdateNextFreeTime(false);
                    this.SetUpdateTime();
                }

            }
            return false;
        }

        /// <summary>
        /// Same cached-delegate pattern as the rotation handler, so removal matches the instance
        /// that was added.
        /// </summary>
        private  void SetUpdate_mUpdateNextFreeTime(bool add)
        {
            if (add)
            {
                if (this.mUpdateNextFreeTime == null)
                {
                    this.mUpdateNextFreeTime = UpdateNextFreeCd;
                }
                GlobalLogic.gTimer.AddUpdateHandler(this.mUpdateNextFreeTime);
            }
            else if (this.mUpdateNextFreeTime != null)
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(this.mUpdateNextFreeTime);
            }
           
        }
        #endregion

        /// <summary>
        /// Item features types and slot background codes. The branches above use the literals 18
        /// and 11 directly, and 101 and 102 through Gold_Type and Silver_Type.
        /// </summary>
        private const int Hero_Type = 18;
        private const int Skin_Type = 11;
        private const int Normal_Type = 103;
        private const int Silver_Type = 102;
        private const int Gold_Type = 101;

        private PanelLuckyBoxView mParentView;

        private Image mTipsBg;
        private Image mDrawPriceTypeImage;
        private Text mTipText;
        private Text mDoubleText;
        private GameObject mRemoveBtn;
        private GameObject mDrawBtn;
        private Text mRemoveText;
        private Text mDrawText;
        private GameObject mRotationEffect;
        private GameObject CurHitEffectObj;
        private Text RemoveTips;
   
        private GameObject mHeroTipsView;
        private GameObject mItemTipsView;
        private GameObject mHeroPreView;
        private GameObject mHeroRemove;
        private GameObject mItemRemove;
        private GameObject mBoxItemContain;
        private Text mItemName;
        private Text mItemDesc;

        private GameObject mLastRotationObj;


        private List<GameObject> mItemList = new List<GameObject>();
        /// <summary>
        /// Keyed by config row id (boxData.id), and filled by SetItemInfo.
        /// </summary>
        private XDictionary<int,GameObject> mItemIdObjDic=new XDictionary<int, GameObject>();
        private List<x_mysterybox_conf> CurMysteryBoxList =new  List<x_mysterybox_conf>();        
        /// <summary>
        /// Config ids the player has marked for removal, at most four. The next list holds the
        /// matching item ids in the same order. Both are unmarked by value.
        /// </summary>
        private List<int> mRemoveItemIdList = new List<int>();
        private List<int> mRemoveItemList = new List<int>();
        /// <summary>
        /// Config ids the server reports as still undrawn, trimmed locally as each rotation ends
        /// until the next reload.
        /// </summary>
        private List<uint> mUnUseDrawItemList = new List<uint>();
        private List<uint> mServerRemoveItemList=new List<uint>();
        /// <summary>
        /// Lists from the latest draw reply. Entry 0 drives the first rotation and entry 1 the
        /// second.
        /// </summary>
        private List<PbItem> mCurDrawItemList=new List<PbItem>();
        private List<PbItem> mCurRealDrawItemList=new List<PbItem>();
        private List<int> mCurConfigIdList=new List<int>();
        private List<uint> mClientRemoveItemList=new List<uint>();

        private IconLoader mIconLoad = new IconLoader();
        

             
        private float RotationSpeed = 1f;
        /// <summary>
        /// Seconds between highlight steps. It grows near the target and is reset to 0.03 when the
        /// handler is removed or the page hides.
        /// </summary>
        private float RotationInitTime = 0.030f;
        private int BeginId = 100;
        private Text mTimesText;
        private Text mTimesDesc;
        private bool isInRotation = false;
        private int CurGroupId;
        private MultplyItem mItemMult;
        private Action mSendRemoveCallBack; 
        private Action mCheckDoubleRowCallBack;
        private Action mSpecialCallBack;  
        private string NormalBg = "BoxNormalBg";
        private string SilverBg = "BoxSpecialBg";
        private string GoldBg = "BoxSpecialBg1";
        private Color NormalColor = new Color(0, 0.16862746f, 0.2f);
        private Color GoldColor = new Color(0.5921569f, 0.32156864f, 0.003921569f);
      
        private int CurCanvasOrder;
        /// <summary>
        /// Index in mItemList of the highlighted slot. -1 means the next step starts from slot 0.
        /// </summary>
        private int CurEffectIndex;
        private float CurCdTime;
        /// <summary>
        /// Passes the highlight has made over the target slot. The slowdown starts at 3 and the
        /// stop at 4.
        /// </summary>
        private int RotationTimes;
        private int DrawId;
        private int RealDrawID;
        private int DrawCount;
        private bool IsSpecial;
        private bool isDoubleRow;
        private int price;
        private int PriceType;
        private bool isInShowItem;
        private int CurItemId;
        private int CurDrawId;
        /// <summary>
        /// Config id the rotation must land on, taken from the reply's config id list.
        /// </summary>
        private int CurSuccessId;
        private int CurSuccessIndex;
        private uint CurDrawType;
        private int CurDrawItemId;
        private uint CurNextFreeCdTime;
        private float SecondTime;
        /// <summary>
        /// Backing flag for IsInDraw.
        /// </summary>
        private bool isInDarw;
    }
}
