/*
 * Drives a popup where the player picks how many levels to add to the rune of one hero class and
 * colour, previews the resulting attribute bonus and costs, and sends the level-up request. OnShow
 * copies a RuneLevUpParam into CurOccupaTionType, CurColorType and CurLev, computes the affordable
 * cap MaxLev, then fills the five-gem strip and the value and cost view. The add, remove and max
 * buttons all go through OnLevelChange, which recomputes the preview and costs from the
 * X_RuneV3LevelUp table and records the choice in AddLevel. OnLevelUpClick checks tokens and gold
 * again against the same table, then either sends RUNE_V3_LEVEL_UP_REQ or opens a shortage prompt.
 * OnHide resets the level and colour fields, so each showing relies on the parameters passed to
 * OnShow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using proto;
using TBL;
using static DRALEBEX.StateEnum;
using UnityEngine.UI;
using TableUtils;
using X_RuneV3LevelUp = TBL.X_RuneV3LevelUp;

namespace DRALEBEX
{
    /// <summary>
    /// 简介    :控制符文升级页面
    /// </summary>
    public class PanelRuneLevelUp : BasePanel
    {
        /// <summary>
        /// Shows the summed attribute bonus at the current level CurLev; mNextValue below shows it
        /// at CurLev + AddLevel.
        /// </summary>
        private Text mCurValue;
        private Text mNextValue;
        private GameObject BtnDel;
        private GameObject BtnAdd;
        private GameObject BtnMax;
        private GameObject BtnUpLevel;
        private GameObject closeBtn;

        /// <summary>
        /// Shows the number of levels currently selected to add (AddLevel), written by
        /// OnLevelChange.
        /// </summary>
        private Text mMaxNum;
        /// <summary>
        /// Five gem slots built in Init from RuneImg1..RuneImg5; slot i shows entry i of
        /// GetRuneLevelList.
        /// </summary>
        private List<GameObject> mRuneList = new List<GameObject>();
        /// <summary>
        /// Number label under each gem, kept parallel to mRuneList by index.
        /// </summary>
        private List<Text> mRuneTextList = new List<Text>();

        private Image ColorLightBg;         //不同颜色的彩投第一层
        private Image ColorBg;              //不同颜色的彩投第二层
        private Image ColorBg1;             //不同颜色的彩投第二层

        private Text SelectTips;            //"选择强化等级"                                            ID9107
        private Text AttrName;

        private Text PriceTips;             //"价格："
        private Text OwnedPriceTips;        //"拥有金额："
        private Text Tittle;                //"强化"

        /// <summary>
        /// Despite the name, SetPriceView writes the owned colour-token count here and turns it red
        /// when the planned colour spend exceeds it; OwnedNormalCost holds the planned spend.
        /// </summary>
        private Text NormalCost;
        private Text UniversCost;
        private Image CurColorImg;              //当前符文的图片
        private Image AllColorImg;

        /// <summary>
        /// Planned spend of colour tokens (OwnedNormalCost) and of universal tokens
        /// (OwnedUniversCost), as split by SetCostView.
        /// </summary>
        private Text OwnedNormalCost;
        private Text OwnedUniversCost;
        private Image OwnedCurColorImg;
        private Image OwnedAllColorImg;
        /// <summary>
        /// Gold owned and gold needed; the currency item id comes from the first row of
        /// X_RuneV3LevelUp.
        /// </summary>
        private Text mTotalCurrencyText;
        private Text mCostCurrencyText;
        private Image mTotalCurrencyImage;
        private Image mCostCurrencyImage;

        /// <summary>
        /// Shadow colour of the gem number labels for red runes, picked in UpdateRuneByType; blue
        /// and green follow the same pattern.
        /// </summary>
        private Color redColor = new Color(0f, 0f, 0f, 0f);                  //红色符文Text中Shadow颜色的
        private Color blueColor = new Color(0f, 0f, 0f, 0f);
        private Color greenColor = new Color(0f, 0f, 0f, 0f);

        /// <summary>
        /// Upper bound of the level walk in GetMaxLevel, read once when the panel object is built.
        /// </summary>
        private int RUNE_MAX_LEVEL = E_ConstantValue.GetIntValue(E_ConstantString.RUNE_MAX_LEVEL);             //最大符文等级

        private RuneLevUpParam Param;                                       //上个页面传入的参数
        private int CurLev;                                                 //传进来的等级
        private EHeroStype CurOccupaTionType;                                 //传进来的符文职业类型
        private int CurColorType;                                           //传进来的符文颜色类型
        /// <summary>
        /// Set only by OnLevelChange (and zeroed in OnHide); sent to the server as added_level.
        /// </summary>
        private int AddLevel;                                               //待提升的等级
        /// <summary>
        /// Cap for the add and max buttons, computed with universal tokens counted; OnShow raises a
        /// 0 result to 1.
        /// </summary>
        private int MaxLev;                                                 //该英雄该颜色符文等级上限
        /// <summary>
        /// True when the rune's attr_add_type is 2; the bonus text is then wrapped with string
        /// 7010.
        /// </summary>
        private bool isPrecent;

        //符文的类型
        //0：符文碎钻   1：红色，2：绿色，3：蓝色
        private const int RUNE_RED_TYPE = 1;
        private const int RUNE_GREEN_TYPE = 2;
        private const int RUNE_BLUE_TYPE = 3;

        public PanelRuneLevelUp()
        {
            NeedShowPrePanel = true;
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_LEVELUP_RUNEPOP);
        }

        public override int GetPanelID()
        {
            return 44;
        }

        /// <summary>
        /// Collects every widget by child path; InitEvent, OnShow and the views all use the
        /// references gathered here.
        /// </summary>
        public override void Init()
        {
            mCurValue = this.GetChildUIScript<Text>("LevelUp/RuneView/CurAddValue");
            mNextValue = this.GetChildUIScript<Text>("LevelUp/RuneView/NextAddValue");
            mMaxNum = this.GetChildUIScript<Text>("LevelUp/BtnView/Num");
            BtnDel = FindChildObj("LevelUp/BtnView/BtnDel");
            BtnAdd = FindChildObj("LevelUp/BtnView/BtnAdd");
            BtnMax = FindChildObj("LevelUp/BtnView/BtnMax");
            BtnUpLevel = FindChildObj("LevelUp/BtnView/BtnUpLevel");

            closeBtn = FindChildObj("BtnBack");
            // On iPhone X layouts the back button is shifted horizontally by the configured
            // offset.
            if (GameConfig.IsIphonex)
            {
                RectTransform tmpR = ExtensionMethods.GetRectTransform(closeBtn);
                closeBtn.transform.SetAnchoridPositionX(tmpR.anchoredPosition.x + GameConfig.IphonexOffsetX);
            }

            Text tempT = BtnMax.GetChildUIScript<Text>("Text");
            tempT.SetTextById(3035);

            mRuneList.Clear();
            // Builds exactly five gem slots, matching the five entries GetRuneLevelList always
            // returns.
            for (int i = 1; i < 6; i++)
            {
                GameObject go = FindChildObj("LevelUp/RuneView/RuneImg" + i);
                mRuneList.Add(go);

                mRuneTextList.Add(go.GetChildUIScript<Text>("Text"));
            }

            ColorLightBg = this.GetChildUIScript<Image>("LevelUp/RuneView");
            ColorBg = this.GetChildUIScript<Image>("LevelUp/RuneView/LevelUpBg");
            ColorBg1 = this.GetChildUIScript<Image>("LevelUp/RuneView/LevelUpBg1");

            SelectTips = this.GetChildUIScript<Text>("LevelUp/BtnView/SelectTips");
            AttrName = this.GetChildUIScript<Text>("LevelUp/RuneView/AttrName");

            PriceTips = this.GetChildUIScript<Text>("LevelUp/PriceTips");
            OwnedPriceTips = this.GetChildUIScript<Text>("LevelUp/OwnedPriceTips");
            Tittle = this.GetChildUIScript<Text>("LevelUp/TipsTittle");

            NormalCost = this.GetChildUIScript<Text>("LevelUp/OwnerMoney");
            UniversCost = this.GetChildUIScript<Text>("LevelUp/UniVerseMoney");
            CurColorImg = this.GetChildUIScript<Image>("LevelUp/OwnerMoney/OwnerImg");
            AllColorImg = this.GetChildUIScript<Image>("LevelUp/UniVerseMoney/UniverseImg");

            OwnedNormalCost = this.GetChildUIScript<Text>("LevelUp/OwnedOwnerMoney");
            OwnedUniversCost = this.GetChildUIScript<Text>("LevelUp/OwnedUniVerseMoney");
            OwnedCurColorImg = this.GetChildUIScript<Image>("LevelUp/OwnedOwnerMoney/OwnerImg");
            OwnedAllColorImg = this.GetChildUIScript<Image>("LevelUp/OwnedUniVerseMoney/UniverseImg");

            mTotalCurrencyText = this.GetChildUIScript<Text>("LevelUp/OwnedGold");
            mCostCurrencyText = this.GetChildUIScript<Text>("LevelUp/CostGold");
            mTotalCurrencyImage = this.GetChildUIScript<Image>("LevelUp/OwnedGold/UniverseImg");
            mCostCurrencyImage = this.GetChildUIScript<Image>("LevelUp/CostGold/UniverseImg");

            Text UpLevelText = BtnUpLevel.GetChildUIScript<Text>("Text");
            UpLevelText.SetTextById(95);
            Tittle.SetTextById(95);
            SelectTips.SetTextById(9107);
            PriceTips.SetTextById(9108);
            OwnedPriceTips.SetTextById(9109);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(BtnDel).onPointerClick += OnDelLevClick;
            UGUIClickHandler.Get(BtnMax).onPointerClick += OnMaxLevClick;
            UGUIClickHandler.Get(BtnAdd).onPointerClick += OnAddLevClick;
            UGUIClickHandler.Get(BtnUpLevel).onPointerClick += OnLevelUpClick;
            UGUIClickHandler.Get(closeBtn).onPointerClick += OnCloseClick;
        }

        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {

        }

        /// <summary>
        /// Clears the per-show level state so a later OnShow starts from the new parameters only.
        /// </summary>
        public override void OnHide()
        {
            CurColorType = 0;
            CurLev = 0;
            AddLevel = 0;
            MaxLev = 0;
            isPrecent = false;
        }

        public override void OnShow()
        {
            // With no parameters nothing is recomputed and the panel keeps whatever it showed
            // before.
            if (m_params != null)
            {
                Param = (m_params[0] as RuneLevUpParam);
                CurOccupaTionType = Param.OccupationType;
                CurColorType = Param.Type;
                CurLev = Param.Level;

                // Counts universal tokens too. Forcing 0 up to 1 lets the max button still select
                // one level, so an unaffordable upgrade click reaches the shortage prompts instead
                // of doing nothing.
                MaxLev = GetMaxLevel();
                if (MaxLev == 0)
                {
                    MaxLev = 1;
                }

                //设置滚动条上的宝石图片
                UpdateRuneByType(CurColorType);
                //设置升级界面
                SetRuneLevelUpViewOnShow();
            }
        }

        public override void Update()
        {

        }

        private void RemoveEvent()
        {
            UGUIClickHandler.Get(BtnDel).onPointerClick -= OnDelLevClick;
            UGUIClickHandler.Get(BtnMax).onPointerClick -= OnMaxLevClick;
            UGUIClickHandler.Get(BtnAdd).onPointerClick -= OnAddLevClick;
            UGUIClickHandler.Get(BtnUpLevel).onPointerClick -= OnLevelUpClick;
            UGUIClickHandler.Get(closeBtn).onPointerClick -= OnCloseClick;
        }

        private bool mIsDisposed = false;

        /// <summary>
        /// Guarded by mIsDisposed so repeat calls return at once; base disposal runs first, then
        /// click handlers are removed before the widget references are released.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
                return;

            mIsDisposed = true;

            base.Dispose();

            RemoveEvent();

            mCurValue = mCurValue.TryDispose();
            mNextValue = mNextValue.TryDispose();
            BtnDel = BtnDel.TryDispose();
            BtnAdd = BtnAdd.TryDispose();
            BtnMax = BtnMax.TryDispose();
            BtnUpLevel = BtnUpLevel.TryDispose();
            closeBtn = closeBtn.TryDispose();
            mMaxNum = mMaxNum.TryDispose();
            mRuneList = mRuneList.TryDispose();
            mRuneTextList = mRuneTextList.TryDispose();

            ColorLightBg = ColorLightBg.TryDispose();
            ColorBg = ColorBg.TryDispose();
            ColorBg1 = ColorBg1.TryDispose();

            SelectTips = SelectTips.TryDispose();
            AttrName = AttrName.TryDispose();

            PriceTips = PriceTips.TryDispose();
            OwnedPriceTips = OwnedPriceTips.TryDispose();
            Tittle = Tittle.TryDispose();

            NormalCost = NormalCost.TryDispose();
            UniversCost = UniversCost.TryDispose();
            CurColorImg = CurColorImg.TryDispose();
            AllColorImg = AllColorImg.TryDispose();

            OwnedNormalCost = OwnedNormalCost.TryDispose();
            OwnedUniversCost = OwnedUniversCost.TryDispose();
            OwnedCurColorImg = OwnedCurColorImg.TryDispose();
            OwnedAllColorImg = OwnedAllColorImg.TryDispose();

            Param = Param.TryDispose();
        }

        /// <summary>
        /// 根据终点的等级，计算这个等级需要多少分解额度
        /// </summary>
        /// <param name="finalLevel"></param>
        /// <returns></returns>
        private int GetLevelUpCostByFainalLevel(int finalLevel)
        {
            var configList = X_RuneV3LevelUp.Data.list;

            int value = 0;
            for (int i = CurLev, len = configList.Count; i < len; i++)
            {
                if (i >= finalLevel)
                {
                    break;
                }
                var tempConfig = configList[i];
                value += tempConfig.level_up_cost;
            }
            return value;
        }

        /// <summary>
        /// 通过 当前等级，根据终点的等级，计算这个提升该等级需要多少升级消耗（金币）
        /// </summary>
        /// <param name="finalLevel"></param>
        /// <returns></returns>
        private int GetLevelUpCurrencyCostByFinallyLevel(int finalLevel)
        {
            var configList = X_RuneV3LevelUp.Data.list;

            int value = 0;
            for (int i = CurLev, len = configList.Count; i < len; i++)
            {
                if (i >= finalLevel)
                {
                    break;
                }
                var tempConfig = configList[i];
                value += tempConfig.level_up_cost_item_count;
            }
            return value;
        }

        /// <summary>
        /// 根据总等级返回各个符文等级数组
        /// </summary>
        /// <returns></returns>
        private List<int> GetRuneLevelList(int TotalLev)
        {
            List<int> NumList = new List<int>();
            int mid = TotalLev / 5;

            NumList.Add(mid);
            NumList.Add(mid);
            NumList.Add(mid);
            NumList.Add(mid);
            NumList.Add(mid);

            int remainder = TotalLev % 5;

            for (int i = 0; i < remainder; i++)
            {
                NumList[i]++;
            }

            return NumList;
        }

        /// <summary>
        /// 通过总等级获得对应的属性加成
        /// </summary>
        /// <param name="Level"></param>
        /// <returns></returns>
        private double GetRuneAddValueByLevel(int Level)
        {
            var levelList = GetRuneLevelList(Level);
            float value = 0;
            for (int i = 0, len = levelList.Count; i < len; i++)
            {
                var config = RuneConfigExt.GetRuneOccupationConfig(CurOccupaTionType, CurColorType, levelList[i]);
                if (config != null)
                {
                    value += config.attr_value;
                }
            }

            return value;
        }

        /// <summary>
        /// 通过检验的方式，获得最大等级
        /// </summary>
        /// <returns></returns>
        private int GetMaxLevel(bool isAddUniverseToken = true)
        {
            DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            int curTypeToken = playerInfo.GerRuneTokenByOccupationType(CurOccupaTionType, CurColorType);
            int maxCurColorRuneLevel = playerInfo.GetCurRuneMaxLevel((int)CurOccupaTionType, CurColorType);
            maxCurColorRuneLevel -= CurLev;
            int universeCurColorRuneLevel = playerInfo.GetUniverseToken();

            int totalToken = curTypeToken + universeCurColorRuneLevel;
            // With false only colour tokens count; SetRuneLevelUpViewOnShow uses this for the
            // starting selection.
            totalToken = isAddUniverseToken ? totalToken : curTypeToken;
            int curCost = 0;
            int value = 0;
            var runeUpConfigList = X_RuneV3LevelUp.Data.list;

            // The gold item id is taken from row 0 and compared against the cumulative gold cost
            // of every level.
            int costItem = playerInfo.GetNowMoney(runeUpConfigList[0].level_up_cost_item_id);
            int totalCurrencyCost = 0;
            for (int i = CurLev; i < RUNE_MAX_LEVEL; i++)
            {
                X_RuneV3LevelUp.Data.Values levelConfig = runeUpConfigList[i];
                curCost += levelConfig.level_up_cost;
                totalCurrencyCost += levelConfig.level_up_cost_item_count;

                // Totals only grow, so once either exceeds its holding no higher level can fit and
                // the loop stops.
                if (curCost <= totalToken && totalCurrencyCost <= costItem)
                {
                    value = i - CurLev + 1;
                }
                else
                {
                    break;
                }
            }
            return value > maxCurColorRuneLevel ? maxCurColorRuneLevel : value;

        }

        /// <summary>
        /// 设置需要额度的显示
        /// </summary>
        /// <param name="Cost"></param>
        private void SetCostView(int Cost, int currencyCost)
        {
            DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            int curTypeToken = playerInfo.GerRuneTokenByOccupationType(CurOccupaTionType, CurColorType);
            int universeCurColorRuneLevel = playerInfo.GetUniverseToken();
            int totalToken = curTypeToken + universeCurColorRuneLevel;

            if (Cost <= curTypeToken)
            {
                SetPriceView(Cost, 0, currencyCost);
            }
            else if (Cost <= totalToken)
            {
                SetPriceView(curTypeToken, Cost - curTypeToken, currencyCost);
            }
            else
            {
                SetPriceView(Cost - universeCurColorRuneLevel, universeCurColorRuneLevel, currencyCost);
            }

        }

        /// <summary>
        /// 根据传入的值，设置消耗/当前拥有的额度
        /// </summary>
        /// <param name="NormalNum"></param>
        /// <param name="UniverseNum"></param>
        private void SetPriceView(int NormalNum, int UniverseNum, int currencyCost)
        {
            DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            int curTypeToken = playerInfo.GerRuneTokenByOccupationType(CurOccupaTionType, CurColorType);
            int universeCurColorRuneLevel = playerInfo.GetUniverseToken();

            NormalCost.color = NormalNum > curTypeToken ? Color.red : Color.white;
            NormalCost.SetText(curTypeToken);

            UniversCost.color = UniverseNum > universeCurColorRuneLevel ? Color.red : Color.white;
            UniversCost.SetText(universeCurColorRuneLevel);

            OwnedNormalCost.SetText(NormalNum);
            OwnedUniversCost.SetText(UniverseNum);
            var configList = X_RuneV3LevelUp.Data.list;
            int id = configList[0].level_up_cost_item_id;
            int totalCurrency = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetNowMoney(id);

            mTotalCurrencyText.SetText(totalCurrency);
            //设置颜色
            mTotalCurrencyText.color = currencyCost > totalCurrency ? Color.red : Color.white;
            Sprite currencyIcon = UIGlobalFunction.Instance.GetIconByItemId(id);
            mTotalCurrencyImage.sprite = currencyIcon;
            mCostCurrencyImage.sprite = currencyIcon;
            mCostCurrencyText.SetText(currencyCost);
        }

        /// <summary>
        /// 设置当前符文属性  以及下一级符文加成
        /// </summary>
        private void SetRuneLevelUpViewOnShow()
        {
            // The level-1 row is read only for attr_add_type, desc and the attribute colour;
            // per-level values come from GetRuneAddValueByLevel.
            TBL.X_RuneV3_Occupation.Data.Values config = RuneConfigExt.GetRuneOccupationConfig(CurOccupaTionType, CurColorType, 1);

            string colorImgName = CurColorType == RUNE_RED_TYPE ? "rune_level_up_gem_red" :
               CurColorType == RUNE_BLUE_TYPE ? "rune_level_up_gem_blue" : "rune_level_up_gem_green";

            // Set before OnLevelChange runs below, so the next-value text uses the same percent
            // formatting as the current one.
            isPrecent = config.attr_add_type == 2;

            double AddValue = GetRuneAddValueByLevel(CurLev);
            string dispAttr = Math.Round(AddValue, 2).ToString();

            if (config.attr_add_type == 2)
                dispAttr = ExtensionMethods.GetStringById(7010, dispAttr);
            // The starting selection counts colour tokens only (at least 1), while MaxLev also
            // counts universal tokens, so add and max can go beyond the opening value.
            int MaxLevel = GetMaxLevel(false);
            if (MaxLevel == 0)
                MaxLevel = 1;

            mCurValue.SetText(dispAttr);
            // Colour types other than 1 to 3 leave AttrName's colour unchanged.
            if (CurColorType == RUNE_RED_TYPE)
            {
                AttrName.SetColor(4123906559u);
            }
            else if (CurColorType == RUNE_GREEN_TYPE)
            {
                AttrName.SetColor(3455445247u);
            }
            else if (CurColorType == RUNE_BLUE_TYPE)
            {
                AttrName.SetColor(3454465535u);
            }
            AttrName.SetTextById(config.desc);
            UIGlobalFunction.Instance.SetTextAttrByLine(AttrName);
            //设置消耗的图片
            Sprite RuneSprite = UIGlobalFunction.Instance.GetItemSpriteByIconName(colorImgName);
            CurColorImg.sprite = RuneSprite;
            OwnedCurColorImg.sprite = RuneSprite;

            //设置底框的颜色
            SetBgByColor(CurColorType);

            //刷新提升界面的符文等级上限显示
            OnLevelChange(MaxLevel);
        }

        /// <summary>
        /// 当提升额度改变时，调用此方法，改变提升后的符文属性加成的显示
        /// 并设置消耗的功能
        /// </summary>
        /// <param name="Level"></param>
        private void OnLevelChange(int Level)
        {
            double AddValue = GetRuneAddValueByLevel(Level + CurLev);
            string dispAttr = Math.Round(AddValue, 2).ToString();
            if (isPrecent)
                dispAttr = ExtensionMethods.GetStringById(7010, dispAttr);
            mNextValue.SetText(dispAttr);

            //计算额度并显示
            int totalLevel = Level + CurLev;
            int Cost = GetLevelUpCostByFainalLevel(totalLevel);
            int currencyCost = GetLevelUpCurrencyCostByFinallyLevel(totalLevel);
            SetCostView(Cost, currencyCost);

            //刷新当前提升等级显示
            mMaxNum.SetText(Level.ToString());

            AddLevel = Level;
        }

        /// <summary>
        ///当点击"最大"按钮时调用
        /// </summary>
        private bool OnMaxLevClick(GameObject obj, PointerEventData data)
        {
            // Jumps straight to MaxLev, the cap that includes universal tokens.
            OnLevelChange(MaxLev);
            return true;
        }

        /// <summary>
        /// 当点击"添加"按钮时调用
        /// </summary>
        private bool OnAddLevClick(GameObject obj, PointerEventData data)
        {
            // Stops at MaxLev, so the selection never passes the affordable cap.
            if (AddLevel < MaxLev)
            {
                OnLevelChange(AddLevel + 1);
            }
            return true;
        }

        /// <summary>
        /// 当点击"减少"按钮时调用
        /// </summary>
        private bool OnDelLevClick(GameObject obj, PointerEventData data)
        {
            // Stops at 1, so at least one level always stays selected.
            if (AddLevel > 1)
            {
                OnLevelChange(AddLevel - 1);
            }
            return true;
        }

        /// <summary>
        /// 当点击提升等级按钮后调用
        /// </summary>
        private bool OnLevelUpClick(GameObject obj, PointerEventData data)
        {
            DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
            int curTypeToken = playerInfo.GerRuneTokenByOccupationType(CurOccupaTionType, CurColorType);
            int universeCurColorRuneLevel = playerInfo.GetUniverseToken();
            int totalToken = curTypeToken + universeCurColorRuneLevel;
            int totalLevel = AddLevel + CurLev;
            int cost = GetLevelUpCostByFainalLevel(totalLevel);
            int currencyCost = GetLevelUpCurrencyCostByFinallyLevel(totalLevel);

            var configList = X_RuneV3LevelUp.Data.list;
            int id = configList[0].level_up_cost_item_id;

            int totalCurrency = playerInfo.GetNowMoney(id);

            if (totalLevel < 1) return false;//等级<1 不提升

            if (totalToken >= cost && totalCurrency >= currencyCost)
            {
                RuneV3LevelUpReq req = new RuneV3LevelUpReq();
                req.rune_color = (uint)CurColorType;
                req.profession = (uint)CurOccupaTionType;
                // The server receives the number of levels to add, not the target level.
                req.added_level = AddLevel;
                NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.RUNE_V3_LEVEL_UP_REQ, E_NetZoneCmd.RUNE_V3_LEVEL_UP_RSP, req);
            }
            else
            {
                // Tokens are checked first, so when both tokens and gold are short only the token
                // prompt appears.
                if (totalToken < cost)
                {
                    OnTokenUnEnough(universeCurColorRuneLevel, curTypeToken, cost);
                }
                else if (totalCurrency < currencyCost)
                {
                    BuyItemTipsParm buyItemParams = BuyItemTipsParm.Get();
                    buyItemParams.ItemType = PanelBuyItemTipsView.ItemType.LEVELUPRUNE;
                    buyItemParams.BuyType = 9001;
                    buyItemParams.ItemId = 9043;
                    UIPanelManager.ShowBuyItemTips(buyItemParams);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// 当点击关闭按钮时调用
        /// </summary>
        private bool OnCloseClick(GameObject obj, PointerEventData data)
        {
            // Hides this panel through the panel stack.
            UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

        /// <summary>
        /// 当玩家信息更新时调用
        /// </summary>
        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            if (IsOpen())
            {
                MaxLev = GetMaxLevel();
                SetRuneLevelUpViewOnShow();
            }
        }

        /// <summary>
        /// 设置滚动条宝石上的数字和Icon
        /// </summary>
        /// <param name="runeType">符文Icon对应的type</param>  符文碎钻的type是0  红色是1 绿色是2  蓝色是3
        private void UpdateRuneByType(int runeType)
        {
            List<int> gemLevels = GetRuneLevelList(CurLev);

            for (int i = 0, len = gemLevels.Count; i < len; i++)
            {
                int gemLevel = gemLevels[i];

                Image RuneImg = mRuneList[i].GetComponent<Image>();
                Text NumText = mRuneTextList[i];
                NumText.SetText(gemLevel);

                NumText.gameObject.SetActive2(gemLevel > 0);

                // Any type other than red or blue falls through to the green shadow colour.
                Color tempColor = runeType == RUNE_RED_TYPE ? redColor :
                    runeType == RUNE_BLUE_TYPE ? blueColor : greenColor;

                Shadow tempShadow = NumText.gameObject.GetComponent<Shadow>();
                tempShadow.effectColor = tempColor;

                string iconName = CurColorType == RUNE_RED_TYPE ? "rune_icon_red" :
                    CurColorType == RUNE_BLUE_TYPE ? "rune_icon_blue" : "rune_icon_green";

                if (gemLevel > 0)
                {
                    var row = RuneConfigExt.GetRuneOccupationConfig(CurOccupaTionType, runeType, gemLevel);
                    iconName = row.rune_icon;
                }

                RuneImg.sprite = UIGlobalFunction.Instance.GetRuneSpriteByIconId(iconName);
            }
        }

        /// <summary>
        /// 通过符文颜色类型设置背景底框样式
        /// </summary>
        /// <param name="color">符文颜色类型  此页面传入的是1--红色   2--绿色  3-蓝色</param>
        private void SetBgByColor(int color)
        {
            UIGlobalFunction UGFuncIns = UIGlobalFunction.Instance;

            string tempSt = color == RUNE_RED_TYPE ? "rune_mega_rune_bottom1" :
                color == RUNE_BLUE_TYPE ? "rune_mega_rune_bottom2" : "rune_mega_rune_bottom3";

            string colorImgName = color == RUNE_RED_TYPE ? "rune_background_red" :
                color == RUNE_BLUE_TYPE ? "rune_background_blue" : "rune_background_green";

            string path = string.Format(UIPanelPrefabPathConfig.UI_NEW_RUNE, tempSt);

            ColorLightBg.sprite = UGFuncIns.GetIconByPathAndName(path, tempSt);

            string path1 = string.Format(UIPanelPrefabPathConfig.UI_NEW_RUNE, colorImgName);

            ColorBg.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(path1, colorImgName);

            ColorBg1.sprite = ColorBg.sprite;
        }

        /// <summary>
        /// Shows a prompt with string 9143 formatted as cost, token name, colour tokens, token
        /// name, universal tokens, so the argument order must match that string's placeholders; the
        /// prompt's button leads to the chest screen.
        /// </summary>
        private void OnTokenUnEnough(int uniToken, int CurToken, int cost)
        {
            UIGlobalFunction UGFuncIns = UIGlobalFunction.Instance;
            PanelTipsWithBtn.TipParams tempParams = new PanelTipsWithBtn.TipParams();
            tempParams.PanelType = (int)PanelTipsType.RUNEDKETEEN;
            tempParams.BtnTips = ExtensionMethods.GetStringById(9144);
            tempParams.ShowSureBtn = false;
            tempParams.ShowRuneBtn = true;

            string Tips = ExtensionMethods.GetStringById(9143);
            string tempName = ExtensionMethods.GetStringById(UGFuncIns.GetRuneTokenNameByOccupationAndColor((int)CurOccupaTionType, CurColorType));

            Tips = string.Format(Tips, cost, tempName, CurToken, tempName, uniToken);
            tempParams.NoteContent = Tips;
            PanelTipsWithBtn tempPanel = UIPanelManager.ShowTipsWithBtn(tempParams);
            tempPanel.BtnCallback = OnClickBtnSure;
        }

        private void OnClickBtnSure()
        {
            //跳转到宝箱获得界面
            PanelEvents.notifier.DispatchCmd("PANEL_TREASURE_CHEST_OPEN", null);
        }
    }

    /// <summary>
    /// 符文升级的参数数据结构
    /// </summary>
    public class RuneLevUpParam
    {
        public int HeroId;
        /// <summary>
        /// Colour code matching RUNE_RED_TYPE, RUNE_GREEN_TYPE and RUNE_BLUE_TYPE.
        /// </summary>
        public int Type;                            //符文类型
        /// <summary>
        /// The rune's current total level, which becomes CurLev and is split across the five gems.
        /// </summary>
        public int Level;                           //选择的符文等级
        public EHeroStype OccupationType;             //符文种类 英雄职业 1：战士  2：游侠   3：法师
    }
}
