/*
 * Drives a panel where the player picks how many battle card levels to buy and then sends the
 * purchase. OnShow reads the current level, the cap on extra levels and the price item from
 * BattleCardModel, resets the chosen count to 1 and fills the labels through InitInfo. The add and
 * remove buttons step mCurAddLv up to mMaxAddLv or down to 1, the max button jumps to mMaxAddLv,
 * and each redraws count, target level and total price. Buy sends the request and hides the panel.
 * Init must run before InitEvent, because the handlers attach to the objects Init finds.
 */
using TBL;
using proto;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class BattleCardUpdgradingView : BasePanel
    {
        private GameObject mBtnClose;
        private GameObject mBtnAdd;
        private GameObject mBtnDel;
        private GameObject mBtnMax;
        private GameObject mBtnBuy;
        private Text mTxtNowLv;
        private Text mTxtNextLv;
        private Text mTxtNum;
        private Text mTxtTitle;
        private Text mTxtInfo;
        private Text mTxtPrice;
        private Text mTxtBtnMax;
        private Image mImgPrice;

        /// <summary>
        /// Player's battle card level at the time the panel was shown; the base for the target
        /// level shown in mTxtNextLv.
        /// </summary>
        private int mCurLv = 0;
        /// <summary>
        /// Number of levels chosen for purchase; reset to 1 on every OnShow and kept at 1 or more
        /// by the remove button.
        /// </summary>
        private int mCurAddLv = 1;
        /// <summary>
        /// Upper bound for mCurAddLv, taken from BattleCardModel.GetLvUpLeave each time the panel
        /// is shown.
        /// </summary>
        private int mMaxAddLv = 1;
        /// <summary>
        /// Cost of one level in units of the item mPriceId; every total shown or sent is this times
        /// mCurAddLv.
        /// </summary>
        private int mCurPrice = 0;
        private int mPriceId = 0;


        public BattleCardUpdgradingView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLECARDUPGRADING_PATH);
        }
        /// <summary>
        /// Looks up the buttons and labels by path under the panel root; every field stays null
        /// until this runs.
        /// </summary>
        public override void Init()
        {
            mBtnClose = FindChildObj("BtnClose");
            mBtnAdd = FindChildObj("Content/BtnAdd");
            mBtnDel = FindChildObj("Content/BtnDel");
            mBtnMax = FindChildObj("Content/BtnMax");
            mBtnBuy = FindChildObj("Content/BtnBuyItem");
            mTxtTitle = GetChildUIScript<Text>("Bg/root/ItemTittle");
            mTxtNowLv = GetChildUIScript<Text>("Content/TxtNowLv");
            mTxtNextLv = GetChildUIScript<Text>("Content/TxtNextLv ");
            mTxtNum = GetChildUIScript<Text>("Content/TextNum");
            mTxtInfo = GetChildUIScript<Text>("Content/TxtInfo");
            mTxtPrice = GetChildUIScript<Text>("Content/BtnBuyItem/root/TxtNum");
            mImgPrice = GetChildUIScript<Image>("Content/BtnBuyItem/root/left/PointImg");
            mTxtBtnMax = GetChildUIScript<Text>("Content/BtnMax/Text");
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnClose).onPointerClick += OnClickClose;
            UGUIClickHandler.Get(mBtnAdd).onPointerClick += OnClickAdd;
            UGUIClickHandler.Get(mBtnDel).onPointerClick += OnClickDel;
            UGUIClickHandler.Get(mBtnMax).onPointerClick += OnClickMax;
            UGUIClickHandler.Get(mBtnBuy).onPointerClick += OnClickBuy;
        }
        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
        }

        public override void OnHide()
        {
        }

        public override void OnShow()
        {
            mCurAddLv = 1;

            // Level, cap and price are read again on each showing, so a change since the last
            // showing is reflected.
            mCurLv = SimpleSingleton<BattleCardModel>.Instance.Level;
            mMaxAddLv = SimpleSingleton<BattleCardModel>.Instance.GetLvUpLeave();
            // The current battle pass config supplies both the per-level price and the item that
            // pays for it.
            var cfg = SimpleSingleton<BattleCardModel>.Instance.GetCurBattlePass();
            mCurPrice = cfg.Buy_item_Count;
            mPriceId = cfg.Buy_item_ID;
            InitInfo();
        }
        public override void Update()
        {
            
        }
        /// <summary>
        /// Handlers are removed while the button fields are still set, since UGUIClickHandler.Get
        /// needs the objects; only afterwards are the references disposed and cleared.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnAdd).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnDel).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnMax).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnBuy).RemoveAllHandler(true);

            mBtnClose.TryDispose();
            mBtnAdd.TryDispose();
            mBtnDel.TryDispose();
            mBtnMax.TryDispose();
            mBtnBuy.TryDispose();
            mTxtNowLv.TryDispose();
            mTxtNextLv.TryDispose();
            mTxtNum.TryDispose();
            mTxtTitle.TryDispose();
            mTxtInfo.TryDispose();
            mTxtPrice.TryDispose();
            mTxtBtnMax.TryDispose();
            mImgPrice.TryDispose();
            mBtnClose = null;
            mBtnAdd = null;
            mBtnDel = null;
            mBtnMax = null;
            mBtnBuy = null;
            mTxtNowLv = null;
            mTxtNextLv = null;
            mTxtNum = null;
            mTxtTitle= null;
            mTxtInfo = null;
            mTxtPrice = null;
            mTxtBtnMax = null;
            mImgPrice = null;
        }

        /// <summary>
        /// Fills every label from the current state; the three numeric labels use the same formulas
        /// as the click handlers.
        /// </summary>
        void InitInfo()
        {
            mTxtTitle.SetTextByUpperChar(250119, false);
            mTxtInfo.SetTextById(250120);
            mTxtBtnMax.SetTextById(3035);
            mTxtNowLv.text = mCurLv.ToString();
            mTxtNum.text = mCurAddLv.ToString();
            mTxtNextLv.text = GetNextLv().ToString();
            // Total price, e.g. 50 per level with 3 levels chosen shows 150.
            mTxtPrice.text = (mCurPrice * mCurAddLv).ToString();
            mImgPrice.sprite = UIGlobalFunction.Instance.GetIconByItemId(mPriceId);
        }

        private bool OnClickClose(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelBattleCardUpgrading", true);
            return true;
        }
        private bool OnClickAdd(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Clicks at the cap change nothing, so the labels only redraw when the count actually
            // moves.
            if(mCurAddLv < mMaxAddLv)
            {
                mCurAddLv++;
                mTxtNum.text = mCurAddLv.ToString();
                mTxtNextLv.text = GetNextLv().ToString();
                mTxtPrice.text = (mCurPrice * mCurAddLv).ToString();
            }
            return true;
        }
        private bool OnClickDel(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // The count never drops below 1 through this button.
            if (mCurAddLv > 1)
            {
                mCurAddLv--;
                mTxtNum.text = mCurAddLv.ToString();
                mTxtNextLv.text = GetNextLv().ToString();
                mTxtPrice.text = (mCurPrice * mCurAddLv).ToString();
            }
            return true;
        }
        private bool OnClickMax(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Jumps straight to the cap and redraws the same three labels as add and remove.
            mCurAddLv = mMaxAddLv;
            mTxtNum.text = mCurAddLv.ToString();
            mTxtNextLv.text = GetNextLv().ToString();
            mTxtPrice.text = (mCurPrice * mCurAddLv).ToString();
            return true;
        }

        private bool OnClickBuy(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // The cost sent with the request is the price item with the full total, e.g. 3 levels
            // at 50 each gives count 150.
            PbItem item = new PbItem();
            item.id = (uint)mPriceId;
            item.count = mCurPrice * mCurAddLv;
            // Sends the chosen number of levels together with that cost; the panel is hidden
            // straight after the call.
            GameLogic.Instance.mUILogic.mBattleCardLogic.SendBuyBattleExpReq(mCurAddLv, item);
            UIPanelManager.HidePanelByNameFromStack("PanelBattleCardUpgrading", true);
            
            return true;
        }

        /// <summary>
        /// Level reached after the purchase, e.g. level 10 with 3 levels chosen gives 13.
        /// </summary>
        int GetNextLv()
        {
            return mCurLv + mCurAddLv;
        }
      }
}
