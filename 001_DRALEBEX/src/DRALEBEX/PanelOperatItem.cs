/*
 * Drives a quantity dialog for one backpack item, used either to sell or to use it. The caller
 * builds it around a root GameObject and the parent backpack view, calls Init once to find child
 * widgets and attach click handlers, then calls Show with an operation type and item id each time
 * the dialog opens. The minus, plus and max buttons keep the chosen count between 1 and the number
 * of that item the player owns, and UpdateView redraws the count label and the total income after
 * each change. Confirming passes the item id and count to the parent view's SellItem or UseItem
 * and then hides the dialog. Hiding resets the count, and Dispose detaches the handlers and
 * releases the references.
 */
namespace DRALEBEX
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class PanelOperatItem : IDisposable
    {
        private GameObject mRoot;
        private GameObject mClosePanelBg;
        private Image mIcon;
        private Image mFrame;
        private Image mPriceImg;
        private Text mName;
        private Text PriceNote;
        private Text mTxtPrice;
        private Text mCountText;
        private Text mOwner;
        private Text mInputCount;
        private Text mDesNote;
        private Text mTotalIncome;
        private Image mIncomeImg;
        private GameObject mBtnReduce;
        private GameObject mBtnAdd;
        private GameObject mBtnMax;
        private Text mBtnMaxText;
        private Text mBtnOkText;
        private GameObject mBtnOk;
        private GameObject mBtnCancel;
        private GameObject mPanelSellItem;
        private PanelBackpackView mParentView;
        private GameObject mPanelGetgiftitems;
        /// <summary>
        /// The chosen quantity. It starts at 1, ReduceCount never lowers it below 1, and OnHide
        /// resets it to 1; Show does not reset it, so a fresh start depends on OnHide having run
        /// since the last Show.
        /// </summary>
        private int mCurCount = 1;
        private int mItemId;
        /// <summary>
        /// 0 means sell and 1 means use, matching the OperatType constants; any other value leaves
        /// the title unchanged, and OK only hides the dialog.
        /// </summary>
        private int mOpType;
        /// <summary>
        /// How many of the item the player owns, read in Show; it is the upper bound for AddCount
        /// and SetMaxCount.
        /// </summary>
        private int mMaxCount;
        /// <summary>
        /// Unit price from the item table, multiplied by mCurCount for the total income label.
        /// </summary>
        private int mPrice;
        /// <summary>
        /// Keeps InitEvent and RemoveEvents from subscribing or unsubscribing the handlers twice.
        /// </summary>
        private bool mAddedEvents;
        /// <summary>
        /// Makes Dispose run its body once, even if it is called repeatedly.
        /// </summary>
        private bool mDisposed;

        /// <summary>
        /// Only stores references here; Init must run before Show, because Show uses the widgets
        /// that Init resolves.
        /// </summary>
        public PanelOperatItem(GameObject trans, PanelBackpackView parentView)
        {
            this.mRoot = trans;
            this.mParentView = parentView;
        }

        public void Init()
        {
            // Every lookup path is relative to mRoot, so the prefab hierarchy must contain these
            // exact child names.
            this.mIcon = this.mRoot.GetChildUIScript<Image>("Icon");
            this.mFrame = this.mRoot.GetChildUIScript<Image>("Icon/Frame");
            this.mPriceImg = this.mRoot.GetChildUIScript<Image>("SellState/PriceTypeIcon");
            this.mName = this.mRoot.GetChildUIScript<Text>("Name");
            this.PriceNote = this.mRoot.GetChildUIScript<Text>("SellState/PriceNote");
            this.mTxtPrice = this.mRoot.GetChildUIScript<Text>("SellState/Price");
            this.mCountText = this.mRoot.GetChildUIScript<Text>("Count");
            this.mOwner = this.mRoot.GetChildUIScript<Text>("Owner");
            this.mInputCount = this.mRoot.GetChildUIScript<Text>("InputCount");
            this.mDesNote = this.mRoot.GetChildUIScript<Text>("SellState/IncomeNote");
            this.mTotalIncome = this.mRoot.GetChildUIScript<Text>("SellState/Income");
            this.mIncomeImg = this.mRoot.GetChildUIScript<Image>("SellState/Image");
            this.mClosePanelBg = this.mRoot.FindChildObj("PanelBg");
            this.mBtnReduce = this.mRoot.FindChildObj("Reduce");
            this.mBtnAdd = this.mRoot.FindChildObj("Rise");
            this.mBtnMax = this.mRoot.FindChildObj("BtnMaxCount");
            this.mBtnMaxText = this.mRoot.GetChildUIScript<Text>("BtnMaxCount/Text");
            this.mBtnOk = this.mRoot.FindChildObj("BtnOk");
            this.mBtnOkText = this.mRoot.GetChildUIScript<Text>("BtnOk/Text");
            this.mBtnCancel = this.mRoot.FindChildObj("BtnCancel");
            this.mPanelSellItem = this.mRoot.FindChildObj("SellState");
            this.InitEvent();
            this.InitComponentText();
            // The OK label's font size is fixed here, after its text has been set.
            this.mBtnOkText.fontSize = 40;
        }

        private void InitComponentText()
        {
            // Both button labels are filled from text ids through SetTextById.
            this.mBtnOk.GetComponentInChildren<Text>().SetTextById(43);
            this.mBtnMaxText.SetTextById(0x0bdb);
        }

        private void InitEvent()
        {
            if (!this.mAddedEvents)
            {
                this.mAddedEvents = true;
                UGUIClickHandler.Get(this.mBtnReduce).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.ReduceCount);
                UGUIClickHandler.Get(this.mBtnAdd).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.AddCount);
                UGUIClickHandler.Get(this.mBtnMax).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.SetMaxCount);
                UGUIClickHandler.Get(this.mBtnOk).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.ClickOkBtn);
                // The background and the Cancel button share ClosePanel, so tapping outside the
                // dialog works the same as cancelling.
                UGUIClickHandler.Get(this.mClosePanelBg).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.ClosePanel);
                UGUIClickHandler.Get(this.mBtnCancel).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(this.ClosePanel);
            }
        }

        private void RemoveEvents()
        {
            if (this.mAddedEvents)
            {
                this.mAddedEvents = false;
                // A newly built delegate still removes the earlier one, because delegate equality
                // compares the target and the method.
                UGUIClickHandler.Get(this.mBtnReduce).onPointerClick -= new UGUIClickHandler.PointerEvetCallBackFunc(this.ReduceCount);
                UGUIClickHandler.Get(this.mBtnAdd).onPointerClick -= new UGUIClickHandler.PointerEvetCallBackFunc(this.AddCount);
                UGUIClickHandler.Get(this.mBtnMax).onPointerClick -= new UGUIClickHandler.PointerEvetCallBackFunc(this.SetMaxCount);
                UGUIClickHandler.Get(this.mBtnOk).onPointerClick -= new UGUIClickHandler.PointerEvetCallBackFunc(this.ClickOkBtn);
                UGUIClickHandler.Get(this.mClosePanelBg).onPointerClick -= new UGUIClickHandler.PointerEvetCallBackFunc(this.ClosePanel);
                UGUIClickHandler.Get(this.mBtnCancel).onPointerClick -= new UGUIClickHandler.PointerEvetCallBackFunc(this.ClosePanel);
            }
        }

        public void Show(int type, int id)
        {
            // The root is activated only when it is not already active in itself.
            if (!this.mRoot.activeSelf)
            {
                this.mRoot.SetActive2(true);
            }
            // SellState is hidden first and shown again only for type 0, so the use dialog has no
            // price or income rows.
            this.mPanelSellItem.SetActive2(false);
            if (type == 0)
            {
                this.mPanelSellItem.SetActive2(true);
            }
            this.mItemId = id;
            this.mOpType = type;
            // The owned count becomes the maximum; if the player owns none, it is 0.
            this.mMaxCount = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetBackPackItemCountById(this.mItemId);
            this.mOwner.gameObject.GetComponent<Text>().SetTextById(0x7600);
            if (this.mOpType == 0)
            {
                this.mRoot.FindChildObj("Title").GetComponent<Text>().SetTextById(0xb3);
            }
            else if (this.mOpType == 1)
            {
                this.mRoot.FindChildObj("Title").GetComponent<Text>().SetTextById(0xb2);
            }
            // For example, owning 5 of the item shows "X5".
            this.mCountText.SetText("X" + this.mMaxCount);
            TBL.X_Item.Data.Values values;
            if (TBL.X_Item.Data.map.TryGetValue(this.mItemId, out values))
            {
                this.mPrice = values.price;
                this.mName.SetTextById(values.name);
                this.mTxtPrice.SetText(values.price.ToString());
                // The currency icons are set only when the sell rows are visible, that is, for
                // type 0; the income icon reuses the price icon's sprite.
                if (this.mPanelSellItem.activeSelf)
                {
                    this.mPriceImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(values.price_type);
                    this.mIncomeImg.sprite = this.mPriceImg.sprite;
                }
                // Loading the icon and the quality frame is skipped when there is no parent view
                // or it has no icon loader.
                if ((this.mParentView != null) && (this.mParentView.mIconLoader != null))
                {
                    this.mParentView.mIconLoader.AddLoadIcon(this.mIcon, this.mItemId, new Color());
                    this.mParentView.mIconLoader.AddLoadQuality(this.mFrame, values.quality);
                }
            }
            // Runs even when the item is missing from the table, so the labels still show the
            // current count and price.
            this.UpdateView();
        }

        private void UpdateView()
        {
            // For example, with count 3, max 5 and price 20, this shows "3/5" and an income of
            // "60".
            this.mInputCount.SetText(this.mCurCount + "/" + this.mMaxCount);
            this.mTotalIncome.SetText((this.mPrice * this.mCurCount) + string.Empty);
        }

        private bool ReduceCount(GameObject obj, PointerEventData data)
        {
            if (this.mCurCount > 1)
            {
                this.mCurCount--;
                this.UpdateView();
            }
            return true;
        }

        private bool AddCount(GameObject obj, PointerEventData data)
        {
            // When max is 0 this check fails, so the count stays at 1 and the plus button does
            // nothing.
            if (this.mCurCount < this.mMaxCount)
            {
                this.mCurCount++;
                this.UpdateView();
            }
            return true;
        }

        private bool SetMaxCount(GameObject obj, PointerEventData data)
        {
            // Does nothing when the count is already at or above the maximum, so no redraw is
            // wasted.
            if (this.mCurCount < this.mMaxCount)
            {
                this.mCurCount = this.mMaxCount;
                this.UpdateView();
            }
            return true;
        }

        private bool ClickOkBtn(GameObject obj, PointerEventData data)
        {
            TBL.X_Item.Data.Values values;
            // If the id is not in the table, the dialog hides and returns false without calling
            // the parent view.
            if (!TBL.X_Item.Data.map.TryGetValue(this.mItemId, out values))
            {
                this.OnHide();
                return false;
            }
            if (this.mOpType == 1)
            {
                // The id is cast to uint for the parent view's API; the count is passed unchanged.
                this.mParentView.UseItem((uint) this.mItemId, this.mCurCount);
            }
            else if (this.mOpType == 0)
            {
                this.mParentView.SellItem((uint) this.mItemId, this.mCurCount);
            }
            // Hiding after the call resets the count and the id for the next Show.
            this.OnHide();
            return true;
        }

        private bool ClosePanel(GameObject obj, PointerEventData data)
        {
            this.OnHide();
            return true;
        }

        private void InputOperatCount(string str)
        {
        }

        public void OnHide()
        {
            this.mCurCount = 1;
            this.mItemId = 0;
            // Only deactivates the root; the handlers stay attached, so showing the dialog again
            // needs no new Init.
            this.mRoot.SetActive2(false);
        }

        public virtual void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            // This must come before the fields are cleared, because RemoveEvents looks up each
            // button's handler through those fields.
            this.RemoveEvents();
            // Each field is replaced with the result of TryDispose, including the parent view
            // reference.
            this.mRoot = this.mRoot.TryDispose<GameObject>();
            this.mClosePanelBg = this.mClosePanelBg.TryDispose<GameObject>();
            this.mIcon = this.mIcon.TryDispose<Image>();
            this.mFrame = this.mFrame.TryDispose<Image>();
            this.mPriceImg = this.mPriceImg.TryDispose<Image>();
            this.mName = this.mName.TryDispose<Text>();
            this.PriceNote = this.PriceNote.TryDispose<Text>();
            this.mTxtPrice = this.mTxtPrice.TryDispose<Text>();
            this.mCountText = this.mCountText.TryDispose<Text>();
            this.mOwner = this.mOwner.TryDispose<Text>();
            this.mInputCount = this.mInputCount.TryDispose<Text>();
            this.mDesNote = this.mDesNote.TryDispose<Text>();
            this.mTotalIncome = this.mTotalIncome.TryDispose<Text>();
            this.mIncomeImg = this.mIncomeImg.TryDispose<Image>();
            this.mBtnReduce = this.mBtnReduce.TryDispose<GameObject>();
            this.mBtnAdd = this.mBtnAdd.TryDispose<GameObject>();
            this.mBtnMax = this.mBtnMax.TryDispose<GameObject>();
            this.mBtnMaxText = this.mBtnMaxText.TryDispose<Text>();
            this.mBtnOkText = this.mBtnOkText.TryDispose<Text>();
            this.mBtnOk = this.mBtnOk.TryDispose<GameObject>();
            this.mBtnCancel = this.mBtnCancel.TryDispose<GameObject>();
            this.mPanelSellItem = this.mPanelSellItem.TryDispose<GameObject>();
            this.mParentView = this.mParentView.TryDispose<PanelBackpackView>();
            this.mPanelGetgiftitems = this.mPanelGetgiftitems.TryDispose<GameObject>();
        }

        /// <summary>
        /// Names for the two values of mOpType.
        /// </summary>
        public class OperatType
        {
            public const int SELL = 0;
            public const int USE = 1;
        }
    }
}
