/*
 * Shows a pop-up for one rune from the rune table. From it the player either sells one copy for
 * rune chips or opens a quantity view to buy several. OnShow takes a BuyRunePopParam from the
 * first show parameter and hands it to ShowBuyPanel. ShowBuyPanel fills the labels, stores the
 * rune id and both prices, and greys out buy or sell when the player cannot afford one or owns
 * none. The add, remove and max buttons keep mBuyNum and mBuyCost in step, and each confirm action
 * sends a request and hides the panel. OnHide resets the selection and count, and Dispose releases
 * the widgets and returns the parameter to its pool.
 */
using proto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelBuyRunePop : BasePanel
    {
        /// <summary>
        /// Only sets the panel type and prefab path; widgets are looked up later in Init.
        /// </summary>
        public PanelBuyRunePop()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BUY_RUNEPOP);
        }

        /// <summary>
        /// Caches widgets by hierarchy path under BuyRuneTip and sets the fixed label texts once
        /// from string ids. The quantity-view buttons and labels are searched under mBuyRuneView,
        /// and the total and pay icon under mBtnBuyRune, so those two lookups must come first.
        /// </summary>
        public override void Init()
        {
            mBtnBuy = FindChildObj("BuyRuneTip/SelectBuyOrSell/BtnBuy");
            mBtnBuy.GetChildUIScript<Text>("Text").SetTextByUpperChar(79, false);
            mBtnSell = FindChildObj("BuyRuneTip/SelectBuyOrSell/BtnSell");
            mBtnSell.GetChildUIScript<Text>("Text").SetTextByUpperChar(179, false);
            mBuyGrayImg = FindChildObj("BuyRuneTip/SelectBuyOrSell/BtnBuy/Image");
            mSellGrayImg = FindChildObj("BuyRuneTip/SelectBuyOrSell/BtnSell/Image");
            mBtnClose = FindChildObj("BuyRuneTip/mBtnClose");
            mTittle = this.GetChildUIScript<Text>("BuyRuneTip/root/TipsTittle");
            mTipRuneName = this.GetChildUIScript<Text>("BuyRuneTip/RuenName");
            mTipRuneNum = this.GetChildUIScript<Text>("BuyRuneTip/RuneHaveNum");
            mTipRuneAttributeDesc = this.GetChildUIScript<Text>("BuyRuneTip/RuneAttribute");
            mTipRuneAttribute = this.GetChildUIScript<Text>("BuyRuneTip/RuneAttributeDesc");
            mTipRuneValue = this.GetChildUIScript<Text>("BuyRuneTip/RuneAttributeValue");
            mTipBuyTip = this.GetChildUIScript<Text>("BuyRuneTip/BuyTips");
            mTipSellTip = this.GetChildUIScript<Text>("BuyRuneTip/SellTips");
            mTipBuyPrice = this.GetChildUIScript<Text>("BuyRuneTip/SelectBuyOrSell/PriceText");
            mTipSellPrice = this.GetChildUIScript<Text>("BuyRuneTip/SelectBuyOrSell/PriceText (1)");
            mTipRuneIcon = this.GetChildUIScript<Image>("BuyRuneTip/RuneIcon");
            BuyTypeImg = this.GetChildUIScript<Image>("BuyRuneTip/SelectBuyOrSell/MoneyIcon");
            BuyTypeImg1 = this.GetChildUIScript<Image>("BuyRuneTip/SelectBuyOrSell/MoneyIcon1");
            mBuyRuneView = FindChildObj("BuyRuneTip/BuyRuneView");
            mSellOrBuyView = FindChildObj("BuyRuneTip/SelectBuyOrSell");
            mBtnAdd = mBuyRuneView.FindChildObj("BtnAdd");
            mBtnDel = mBuyRuneView.FindChildObj("BtnDel");
            mBtnMax = mBuyRuneView.FindChildObj("BtnMax");
            mBtnBuyRune = mBuyRuneView.FindChildObj("BtnBuyItem");
            mTotalNum = mBuyRuneView.GetChildUIScript<Text>("TextNum");
            mPayIcon = mBtnBuyRune.GetChildUIScript<Image>("PointImg");
            mTotalPrice = mBtnBuyRune.GetChildUIScript<Text>("SumNum");
            mBtnMax.GetChildUIScript<Text>("Text").SetTextByUpperChar(3035, false);
            mBtnBuyRune.GetChildUIScript<Text>("Text").SetTextByUpperChar(79, false);
        }

        /// <summary>
        /// Wires the close, sell, confirm-buy and buy buttons, and gives the two currency images
        /// and the pay icon the same icon id when an icon loader exists. The add, remove and max
        /// buttons are cleared before their handler is added, so each keeps exactly one handler
        /// even if this runs again.
        /// </summary>
        public override void InitEvent()
        {
            //添加事件监听
            UGUIClickHandler.Get(mBtnClose).onPointerClick += OnClickCloseRuneTip;
            UGUIClickHandler.Get(mBtnSell).onPointerClick += OnSellRuneClick;
            UGUIClickHandler.Get(mBtnBuyRune).onPointerClick += OnSenBuyRune;
            UGUIClickHandler.Get(mBtnBuy).onPointerClick += OnBuyRuneClick;
            if (mIconLoader != null)
            {
                mIconLoader.AddLoadIcon(BuyTypeImg, 9004);
                mIconLoader.AddLoadIcon(BuyTypeImg1, 9004);
                mIconLoader.AddLoadIcon(mPayIcon, 9004);
            }
            UGUIClickHandler.Get(mBtnDel).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnDel).onPointerClick += OnDelBtnClick;
            UGUIClickHandler.Get(mBtnAdd).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnAdd).onPointerClick += OnAddBtnClick;
            UGUIClickHandler.Get(mBtnMax).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnMax).onPointerClick += OnMaxBtnClick;
        }

        public override void OnBack()
        {
            return;
        }

        public override void OnDestroy()
        {
            return;
        }

        public override void OnHide()
        {
            // Resetting mBuyNum to 1 matters because ShowBuyPanel sets the total to one unit's
            // price and displays mBuyNum without resetting it, so the next show relies on this
            // reset to start from a count of one.
            CurSelectRuneId = 0;
            CurSellPrice = 0;
            CurBuyPrice = 0;
            mBuyCost = 0;
            mBuyNum = 1;
        }

        /// <summary>
        /// Clears every handler on the seven buttons; Dispose calls it after base.Dispose.
        /// </summary>
        private void RemoveEvent()
        {
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnSell).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnBuy).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnDel).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnAdd).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnMax).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnBuyRune).RemoveAllHandler();
        }

        /// <summary>
        /// Confirm handler of the quantity view. It rechecks the player's rune chips against
        /// mBuyCost at click time. When the balance is short, it shows a tip and leaves the panel
        /// open; otherwise it sends the rune id, count and total cost and hides the panel. It
        /// returns true in both cases.
        /// </summary>
        private bool OnSenBuyRune(GameObject obj, PointerEventData data)
        {
            //花石莲数
            int playerRune = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.rune_chip;
            if (playerRune < mBuyCost)
            {
                UIPanelManager.ShowTipsWithText(30434.GetStringById());
                return true;
            }
            //发送购买请求
            RuneBuyReq buyItemReq = new RuneBuyReq();
            buyItemReq.rune_conf_id = (uint)this.CurSelectRuneId;
            buyItemReq.rune_count = mBuyNum;
            buyItemReq.cost_rune_chip = mBuyCost;
            NetworkManagerSend.Instance.SendCmd(0u, 0u, buyItemReq);
            UIPanelManager.HidePanelByType(this);
            return true;
        }

        /// <summary>
        /// 卖掉符石
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnSellRuneClick(GameObject obj, PointerEventData data)
        {
            // Builds a confirmation dialog with a cancel button, whose text is the sell prompt
            // formatted with the rune's name; OnSellRune runs as its button callback. If the
            // selected id is not in the rune table, no dialog appears and the click does nothing.
            var tipParam = new PanelTipsWithBtn.TipParams();
            tipParam.PanelType = 0;
            tipParam.BtnTips = 43.GetStringById();
            tipParam.ShowCancelBtn = true;
            TBL.X_Rune.Data.Values runeConfig;
            string notestr = 30463.GetStringById();
            if (TBL.X_Rune.Data.map.TryGetValue(CurSelectRuneId, out runeConfig))
            {
                notestr = string.Format(notestr,runeConfig.name.GetStringById());
                tipParam.NoteContent = notestr;
                PanelTipsWithBtn panel = UIPanelManager.ShowTipsWithBtn(tipParam);
                panel.BtnCallback = OnSellRune;
            }
            return true;
        }

        private void OnSellRune()
        {
            // Sells exactly one rune, reporting the sell price stored by ShowBuyPanel as the chips
            // gained, then hides the panel.
            RuneSellReq sellItemReq = new RuneSellReq();
            sellItemReq.rune_conf_id = (uint)this.CurSelectRuneId;
            sellItemReq.rune_count = 1;
            sellItemReq.gain_rune_chip = CurSellPrice;
            NetworkManagerSend.Instance.SendCmd(0u, 0u, sellItemReq);
            UIPanelManager.HidePanelByType(this);
        }

        /// <summary>
        /// 关闭符石购买面板
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnClickCloseRuneTip(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this);
            return true;
        }

        private bool OnBuyRuneClick(GameObject obj, PointerEventData data)
        {
            // Swaps the buy/sell choice for the quantity view; the count and total shown there
            // were already set by ShowBuyPanel.
            mBuyRuneView.SetActive2(true);
            mSellOrBuyView.SetActive2(false);
          
            return true;
        }

        /// <summary>
        /// 减少按钮事件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnDelBtnClick(GameObject obj, PointerEventData data)
        {
            // The count never drops below 1; at 1 the click is ignored and returns false. Example:
            // at price 30, count 3 becomes 2 and the total becomes 60.
            if (mBuyNum > 1)
            {
                mBuyNum -= 1;
                mBuyCost = mBuyNum * CurBuyPrice;
                mTotalNum.SetText(mBuyNum.ToString());
                mTotalPrice.SetText(mBuyCost.ToString());
                return true;
            }
            return false;
        }

        /// <summary>
        /// 最大购买数量
        /// </summary>
        /// <returns></returns>
        private int mMaxNum
        {
            get
            {
                var playerRune = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.rune_chip;
                // Integer division rounds down to the whole runes the current balance pays for,
                // read fresh on each access; 100 chips at price 30 gives 3.
                return playerRune / CurBuyPrice;
            }
        }

        /// <summary>
        /// 增加按钮事件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnAddBtnClick(GameObject obj, PointerEventData data)
        {
            // The limit is recomputed from the live balance on every click, so with 100 chips at
            // price 30 the count stops at 3 and further clicks return false.
            if (mBuyNum < mMaxNum)
            {
                mBuyNum += 1;
                mBuyCost = mBuyNum * CurBuyPrice;
                mTotalNum.SetText(mBuyNum.ToString());
                mTotalPrice.SetText(mBuyCost.ToString());
                return true;
            }
            return false;
        }

        /// <summary>
        /// 最大按钮
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool OnMaxBtnClick(GameObject obj, PointerEventData data)
        {
            // Jumps straight to the affordable maximum; 100 chips at price 30 sets the count to 3
            // and the total to 90.
            mBuyNum = mMaxNum;
            mBuyCost = this.mBuyNum * CurBuyPrice;
            mTotalNum.SetText(mBuyNum.ToString());
            mTotalPrice.SetText(mBuyCost.ToString());
            return true;
        }

        /// <summary>
        /// 点击符石查看符石
        /// </summary>
        /// <param name="param"></param>
        private void ShowBuyPanel(BuyRunePopParam param)
        {
            int runeId = param.RuneId;
            int haveRune = param.HaveNum;
            // Each show starts on the buy/sell choice with the quantity view hidden.
            mBuyRuneView.SetActive2(false);
            mSellOrBuyView.SetActive2(true);
            TBL.X_Rune.Data.Values runeConfig;
            // For an id missing from the rune table nothing below runs, so the stored id and
            // prices from the previous show stay as they were.
            if (TBL.X_Rune.Data.map.TryGetValue(runeId, out runeConfig))
            {
                CurSelectRuneId = runeId;
                // price2 is the sell price and price1 the buy price; the total starts at one
                // unit's price to match a count of 1.
                CurSellPrice = runeConfig.price2;
                CurBuyPrice = runeConfig.price1;
                mBuyCost = CurBuyPrice;
                mTotalNum.SetText(mBuyNum);
                mTotalPrice.SetText(mBuyCost);
                mTittle.SetTextById(30427);
                mTipRuneName.SetTextById(runeConfig.name);
                mTipRuneNum.SetText(string.Format(30454.GetStringById(),haveRune));
                mTipRuneAttributeDesc.SetTextById(30418);
                mTipBuyPrice.SetText(runeConfig.price1.ToString());
                int playerRune = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.rune_chip;
                // When one rune costs more than the player's chips, the buy price switches colour,
                // the grey overlay appears and all buy handlers are removed, so the quantity view
                // cannot be opened. Otherwise the buy handler is added.
                if (playerRune < CurBuyPrice)
                {
                    mTipBuyPrice.SetColor(0xf43205ff);
                    mBuyGrayImg.SetActive(true);
                    UGUIClickHandler.Get(mBtnBuy).RemoveAllHandler();
                }
                else
                {
                    mBuyGrayImg.SetActive(false);
                    mTipBuyPrice.SetColor(0xd1fcffff);
                    UGUIClickHandler.Get(mBtnBuy).onPointerClick += OnBuyRuneClick;
                }
                mTipSellPrice.SetText(runeConfig.price2.ToString());
                mTipBuyTip.SetTextByUpperChar(30420, false);
                mTipSellTip.SetTextByUpperChar(30421, false);
                // With none owned the sell button is greyed and its handlers cleared. With some
                // owned the handlers are cleared before re-adding, so only one sell handler
                // remains across repeated shows.
                if (haveRune == 0)
                {
                    mSellGrayImg.SetActive(true);
                    UGUIClickHandler.Get(mBtnSell).RemoveAllHandler();
                }
                else
                {
                    mSellGrayImg.SetActive(false);
                    UGUIClickHandler.Get(mBtnSell).RemoveAllHandler();
                    UGUIClickHandler.Get(mBtnSell).onPointerClick += OnSellRuneClick;

                }
                // Index i maps to the rows RuneAttributeDesc(i+1) and RuneAttributeValue(i+1), so
                // index 0 uses RuneAttributeDesc1. fn_value_type, fn_type and fn_desciption must
                // be at least as long as fn_value. The loop reassigns mTipRuneAttribute and
                // mTipRuneValue, so afterwards they refer to the last row visited.
                int i = 0;
                for (; i < runeConfig.fn_value.Length; i++)
                {
                    mTipRuneAttribute = this.GetChildUIScript<Text>("BuyRuneTip/RuneAttributeDesc" + (i + 1));
                    mTipRuneValue = this.GetChildUIScript<Text>("BuyRuneTip/RuneAttributeValue" + (i + 1));

                    float fn_value_type = runeConfig.fn_value_type[i];//符石属性类型
                    float fn_value = runeConfig.fn_value[i];//符石属性值
                    float fn_type = runeConfig.fn_type[i];
                    // A value type of 0 hides that row. Any other type shows the description and a
                    // value string built from the type, kind and amount.
                    if (fn_value_type != 0)
                    {
                        mTipRuneAttribute.gameObject.SetActive(true);
                        mTipRuneValue.gameObject.SetActive(true);
                        mTipRuneAttribute.SetTextById(runeConfig.fn_desciption[i]);
                        var strValue = UIGlobalFunction.Instance.GetRuneAttruibuteStr((int)fn_value_type,(int)fn_type,fn_value);

                      
                        mTipRuneValue.SetText(strValue);
                    }
                    else
                    {
                        mTipRuneAttribute.gameObject.SetActive2(false);
                        mTipRuneValue.gameObject.SetActive2(false);
                    }
                }
                if (mIconLoader != null)
                {
                    // The rune id doubles as the icon id for the rune image.
                    mIconLoader.AddLoadIcon(mTipRuneIcon, runeId);
                }
                mBuyTipPanel.SetActive2(true);
            }
        }

        public override void OnShow()
        {
            // Only the first parameter is read; if it is missing or not a BuyRunePopParam, the
            // panel keeps whatever content it showed before.
            if (this.m_params != null && this.m_params.Length > 0)
            {
                Param = this.m_params[0] as BuyRunePopParam;
                if (Param != null)
                {
                    ShowBuyPanel(Param);
                }
            }
        }

        public override void Update()
        {

         }

        #region 销毁相关

        public override void Dispose()
        {
            // The flag turns repeated calls into no-ops, so widgets are released and the parameter
            // is returned to its pool at most once.
            if (mDisPosed)
            {
                return;
            }
            else
            {
                mDisPosed = true;
            }
            base.Dispose();
            RemoveEvent();
            mBuyTipPanel = mBuyTipPanel.TryDispose();
            mTittle = mTittle.TryDispose();
            mTipRuneName = mTipRuneName.TryDispose();
            mTipRuneNum = mTipRuneNum.TryDispose();
            mTipRuneAttributeDesc = mTipRuneAttributeDesc.TryDispose();
            mTipRuneAttribute = mTipRuneAttribute.TryDispose();
            mTipRuneValue = mTipRuneValue.TryDispose();
            mTipBuyTip = mTipBuyTip.TryDispose();
            mTipSellTip = mTipSellTip.TryDispose();
            mTipBuyPrice = mTipBuyPrice.TryDispose();
            mTipSellPrice = mTipSellPrice.TryDispose();
            mBtnBuy = mBtnBuy.TryDispose();
            mBtnSell = mBtnSell.TryDispose();
            mSellGrayImg = mSellGrayImg.TryDispose();
            mBuyGrayImg = mBuyGrayImg.TryDispose();
            mBtnClose = mBtnClose.TryDispose();
            mTipRuneIcon = mTipRuneIcon.TryDispose();
            BuyTypeImg = BuyTypeImg.TryDispose();
            BuyTypeImg1 = BuyTypeImg1.TryDispose();
            mBtnAdd = mBtnAdd.TryDispose();
            mBtnDel = mBtnDel.TryDispose();
            mBtnMax = mBtnMax.TryDispose();
            mBtnBuyRune = mBtnBuyRune.TryDispose();
            mBuyRuneView = mBuyRuneView.TryDispose();
            mSellOrBuyView = mSellOrBuyView.TryDispose();
            // The parameter goes back to the pool here rather than in OnHide, so it stays usable
            // while the panel is only hidden.
            if (Param != null)
            {
                Param.Release();
            }
        }
        #endregion

        private Transform mRightTopIcon;
        private GameObject mBuyTipPanel;
        private Text mTittle;
        private Text mTipRuneName;
        private Text mTipRuneNum;
        private Text mTipRuneAttributeDesc;
        private Text mTipRuneAttribute;
        private Text mTipRuneValue;
        private Text mTipBuyTip;
        private Text mTipSellTip;
        private Text mTipBuyPrice;
        private Text mTipSellPrice;
        private GameObject mBtnBuy;
        private GameObject mBtnSell;
        private GameObject mBtnClose;
        private GameObject mBuyGrayImg;
        private GameObject mSellGrayImg;
        private Image mTipRuneIcon;
        private UnityEngine.UI.Image BuyTypeImg;
        private UnityEngine.UI.Image BuyTypeImg1;
        private BuyRunePopParam Param;
        //底部购买
        private GameObject mBtnAdd;
        private GameObject mBtnDel;
        private GameObject mBtnMax;
        private GameObject mBtnBuyRune;
        private Text mTotalNum;
        private Image mPayIcon;
        private Text mTotalPrice;
        private int mBuyNum = 1;
        private int mBuyCost;
        private GameObject mBuyRuneView;
        private GameObject mSellOrBuyView;

        private int CurSelectRuneId; //购买符石id
        private int CurBuyPrice; //买价
        private int CurSellPrice; //卖价
        private bool mDisPosed;
    }

    /// <summary>
    /// 传参
    /// </summary>
    public class BuyRunePopParam
    {
        /// <summary>
        /// ShowBuyPanel reads these as the rune table id and the owned count. Instances come from a
        /// shared pool, so both fields should be set after Get.
        /// </summary>
        public int RuneId;
        public int HaveNum;
        /// <summary>
        /// The pool behind Get and Release; in this panel, Dispose is the caller of Release.
        /// </summary>
        public static XPool<BuyRunePopParam> s_Pool = new XPool<BuyRunePopParam>();

        public BuyRunePopParam()
        {
        }

        public void Release()
        {
            s_Pool.Put(this);
        }

        public static BuyRunePopParam Get()
        {
            return s_Pool.Get();
        }
    }
}
