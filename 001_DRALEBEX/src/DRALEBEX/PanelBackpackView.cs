/*
 * Shows the player's backpack as a tabbed, scrolling grid with a detail pane for one selected
 * item. Each refresh copies the player's backpack items into mListItems, filtered by the active
 * tab: all items, items obtained within the last day, tools, or packs. The count and a per-row
 * callback are then handed to the list widget. The static mCurItemId links the grid to the detail
 * pane. ShowCurPageView keeps that id if it is still listed and otherwise picks the first row,
 * then UpdateItemDetailView fills the pane and chooses the sell and use buttons from the item
 * table. Init must run before InitEvent and OnShow, because those use the child objects and
 * dictionaries that Init fills; OnHide clears the selection and returns to the All tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using proto;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TBL;
using X_BatchUse = TBL.X_BatchUse;
using X_Item = TBL.X_Item;

namespace DRALEBEX
{
    /// <summary>
    /// A content panel that overrides the base panel's lifecycle hooks; OnBack replays OnShow, so
    /// coming back to it rebuilds the list exactly as a fresh show does.
    /// </summary>
    public class PanelBackpackView : BasePanel
    {
        /// <summary>
        /// 道具类型，基础类型
        /// </summary>
        private static class ItemType
        {
            public const int other = 0;
            public const int Tool = 1;
            public const int Pack = 2;
        }

        private static class UseType
        {
            public const int SINGLE = 0;
            public const int MULTIPLE = 1;
        }

        /// <summary>
        /// Tab ids stored per button in mDicBtnPageStates and switched on in SetItemListView; a
        /// value outside these four leaves mListItems as it was but still refreshes the detail
        /// pane.
        /// </summary>
        private static class PageState
        {
            public const int StateAll = 1;
            public const int StateNew = 2;
            public const int StateTool = 3;
            public const int StatePack = 4;
        }

        private GameObject mBtnAll = null;
        private GameObject mBtnNew = null;
        private GameObject mBtnTools = null;
        private GameObject mBtnPack = null;
        private GameObject mEmpytIcon = null;
        /// <summary>
        /// Kept across OnShow calls so the chosen tab survives OnBack, but OnHide sets it back to
        /// StateAll.
        /// </summary>
        private int mCurPageState = PageState.StateAll;

        private GameObject mItemDetailContent;
        private GameObject mObjDetailPrice;
        private GameObject mObjCantSellNote;
        private Text mCantSellText;
        private Image mItemDetailFrame;
        private Image mItemDetailIcon;
        private Image mItemDetaillabrl;
        private Image mItemDetailPriceIcon;
        private Text mItemDetailName;
        private Text mItemDetailPriceNote;
        private Text mItemDetailCount;
        private Text mItemDetailPrice;
        private Text mItemDetailDesc;
        private Text mCountNote;
        private Text mLevelOpen;
        private GameObject mBtnItemDetailUse = null;
        private GameObject mBtnItemDetailSell = null;
        private GameObject mBtnsForUse = null;
        private GameObject mBtnItemDetailUseSingle;
        private GameObject mBtnItemDetailUseMultiple;
        private GameObject mBtnItemDetailSellSingle;
        private GameObject mPanelOperatItem;
        private GameObject mPanelHeroExistNotify;
        private GameObject mPanelGetgiftitems;
        private GameObject mSelectedItemTag;
        private MultplyItem mListShower;

        /// <summary>
        /// Maps each tab button to its state controller so SetBtnState can press one button and
        /// release the others.
        /// </summary>
        private XDictionary<GameObject, BtnStateController1> mDicBtnStateController = new XDictionary<GameObject, BtnStateController1>();
        /// <summary>
        /// Caches each row's UIDescInfo by transform because the list widget reuses row objects,
        /// which saves a GetComponent call on every refresh; ClickItem also reads it to check that
        /// a row has been set up.
        /// </summary>
        private Dictionary<Transform, UIDescInfo> mDicUIDescInfo = new Dictionary<Transform, UIDescInfo>();
        /// <summary>
        /// Maps each tab button to its PageState value; OnClickBtn reads it on click and
        /// SetBtnsState searches it in reverse to find the button for a state.
        /// </summary>
        private XDictionary<GameObject, int> mDicBtnPageStates = new XDictionary<GameObject, int>();

        /// <summary>
        /// The rows of the current tab, rebuilt from scratch on every SetItemListView; the index
        /// that SetItemData receives points into this list.
        /// </summary>
        private List<PbItem> mListItems = new List<PbItem>();

        private XPool<GameObject> mItemSelectedPool;
        private PanelOperatItem mItemOperator;

        private int mCurSelectedItemCount = 0;
        private bool mAddedEvents = false;

        /// <summary>
        /// Id of the item in the detail pane, where 0 means nothing is selected; it is static and
        /// internal, so code outside this instance that reads it sees the last value set here.
        /// </summary>
        internal static int mCurItemId = 0;
        /// <summary>
        /// Sub-panel for showing gift contents, created in Init and hidden in OnHide; being static,
        /// the instance built by the latest Init replaces any earlier one.
        /// </summary>
        internal static PanelGetgiftitems mGetgiftitems = null;

        private bool mDisposed = false;
        /// <summary>
        /// Read once when the panel object is built; every backpack query goes through this
        /// reference until Dispose sets it to null.
        /// </summary>
        private DataPlayerInfo mPlayerInfo = DataManager.Instance.PlayerInfo;

        /// <summary>
        /// Sets the panel type and prefab, then registers a top bar and a bottom button bar as
        /// affiliated panels; their model ids and parameters are passed on exactly as written.
        /// </summary>
        public PanelBackpackView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_BACKPACK);
            PanelBackpackLogic.isUpdata = false;

            AffiliatedPanelParam topViewParam = new AffiliatedPanelParam();
            topViewParam.ModelId = 59;
            topViewParam.PanelName = "PanelTopView";
            OpenTopViewParam subParam = UIPanelManager.GetTopViewParam(135, 16);
            subParam.parentPanel = this;
            subParam.localUISibling = int.MaxValue;
            topViewParam.Params = subParam;
            subParam.parentPanel = this;
            subParam.localUISibling = int.MaxValue;
            AddAffiliatedPanel(topViewParam);

            AffiliatedPanelParam bottomBtnParam = new AffiliatedPanelParam();
            bottomBtnParam.ModelId = 18;
            bottomBtnParam.PanelName = "PanelMainSceneBottomBtnsView";
            bottomBtnParam.IntParam = 3;
            AddAffiliatedPanel(bottomBtnParam);
        }

        #region 初始化
        /// <summary>
        /// Resolves every child by its path in the prefab, so a renamed or moved child breaks the
        /// lookups here and the later calls that use the fields. It also builds the two sub-panels
        /// and fills the button dictionaries, then sets the labels and registers the entry
        /// animations.
        /// </summary>
        public override void Init()
        {
            //IphonX需要偏移
            if (GameConfig.IsIphonex)
            {
                // On iPhone X the list area is inset on both sides: with an offset of 40, the left
                // edge moves 40 to the right and, because offsetMax.x is reduced, the right edge
                // moves 40 to the left.
                RectTransform rect = FindChild("ViewZone") as RectTransform;
                Vector2 v = rect.offsetMin;
                Vector2 v2 = rect.offsetMax;
                rect.offsetMin = new Vector2(v.x + GameConfig.IphonexOffsetX, v.y);
                rect.offsetMax = new Vector2(v2.x - GameConfig.IphonexOffsetX, v2.y);
            }
            mSelectedItemTag = FindChildObj("ViewZone/SelectedTag");
            // The pool's factory is CreatItemSelectedTag, which clones the selection tag found
            // just above, so mSelectedItemTag must be assigned first.
            mItemSelectedPool = new XPool<GameObject>(CreatItemSelectedTag);
            mBtnAll = FindChildObj("BtsGrounp/BtnAll");
            mBtnNew = FindChildObj("BtsGrounp/BtnNewPack");
            mBtnTools = FindChildObj("BtsGrounp/BtnProps");
            mBtnPack = FindChildObj("BtsGrounp/BtnPack");
            mEmpytIcon = FindChildObj("EmptyIcon");
            mListShower = GetChildUIScript<MultplyItem>("ViewZone/Container");
            mItemDetailContent = FindChildObj("ItemDetailInfo");
            mObjDetailPrice = FindChildObj("ItemDetailInfo/Content/PriceNote");
            mObjCantSellNote = FindChildObj("ItemDetailInfo/Content/CantSellNote");
            mCantSellText = GetChildUIScript<Text>("ItemDetailInfo/Content/CantSellNote");
            mItemDetailFrame = GetChildUIScript<Image>("ItemDetailInfo/Content/Icon/Frame");
            mItemDetailIcon = GetChildUIScript<Image>("ItemDetailInfo/Content/Icon");
            mItemDetaillabrl = GetChildUIScript<Image>("ItemDetailInfo/Content/labrl");
            mItemDetailName = GetChildUIScript<Text>("ItemDetailInfo/Content/Name");
            mItemDetailPriceNote = GetChildUIScript<Text>("ItemDetailInfo/Content/PriceNote");
            mItemDetailCount = GetChildUIScript<Text>("ItemDetailInfo/Content/Count");
            mItemDetailPrice = GetChildUIScript<Text>("ItemDetailInfo/Content/PriceNote/Price");
            mItemDetailDesc = GetChildUIScript<Text>("ItemDetailInfo/Content/Desc");
            mCountNote = GetChildUIScript<Text>("ItemDetailInfo/Content/CountNote");
            mItemDetailPriceIcon = GetChildUIScript<Image>("ItemDetailInfo/Content/PriceNote/PriceIcon");
            mBtnItemDetailUse = FindChildObj("ItemDetailInfo/Content/BtnUse");
            mBtnItemDetailSell = FindChildObj("ItemDetailInfo/Content/BtnSell");
            mBtnsForUse = FindChildObj("ItemDetailInfo/Content/BtnsUse");
            mBtnItemDetailUseSingle = FindChildObj("ItemDetailInfo/Content/BtnsUse/BtnUseSingle");
            mBtnItemDetailUseMultiple = FindChildObj("ItemDetailInfo/Content/BtnsUse/BtnUseMultiple");
            mBtnItemDetailSellSingle = FindChildObj("ItemDetailInfo/Content/BtnSellSingle");
            mLevelOpen = GetChildUIScript<Text>("ItemDetailInfo/Content/LevelOpen");

            mPanelOperatItem = FindChildObj("PanelOperator");
            // Helper panel opened by OnSellItem when there is more than one item to sell, and
            // passed as the show callback in OnUseItem.
            mItemOperator = new PanelOperatItem(mPanelOperatItem, this);
            mItemOperator.Init();

            mPanelHeroExistNotify = FindChildObj("PanelHeroComfirm");
            mPanelGetgiftitems = FindChildObj("PanelGetgiftitems");
            mGetgiftitems = new PanelGetgiftitems(mPanelGetgiftitems, this);
            mGetgiftitems.Init();
            // One entry per tab button; the GetComponent calls expect each button to carry a
            // BtnStateController1.
            mDicBtnStateController.Add(mBtnAll, mBtnAll.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnNew, mBtnNew.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnTools, mBtnTools.GetComponent<BtnStateController1>());
            mDicBtnStateController.Add(mBtnPack, mBtnPack.GetComponent<BtnStateController1>());

            // Each button gets a distinct state, so SetBtnsState finds exactly one button for any
            // of these values.
            mDicBtnPageStates.Add(mBtnAll, PageState.StateAll);
            mDicBtnPageStates.Add(mBtnNew, PageState.StateNew);
            mDicBtnPageStates.Add(mBtnTools, PageState.StateTool);
            mDicBtnPageStates.Add(mBtnPack, PageState.StatePack);

            InitComponentText();
            InitAnimation();
        }

        /// <summary>
        /// Registers the entry animations that OnShow plays. The button group slides in from x =
        /// -278, each tab button fades from 0 to 1 after a 0.2 s delay, the detail pane fades in
        /// while sliding 300 units in from the right, and the list area fades in while rising 200
        /// units from below.
        /// </summary>
        private void InitAnimation()
        {
            Vector3 offectX = Vector3.zero;
            if (GameConfig.IsIphonex)
            {
                offectX = new Vector3(GameConfig.IphonexOffsetX, 0, 0);
            }
            //按钮组
            UIPanelAnimationPrama btnstrans = new UIPanelAnimationPrama();
            btnstrans.Obj = FindChildObj("BtsGrounp").transform;
            btnstrans.TRANSPOSITION = true;
            btnstrans.TransStartPos = new Vector3(-278, 0, 0);
            // On iPhone X the group ends at IphonexOffsetX instead of 0, the same inset that Init
            // applies to the list area.
            btnstrans.TransEndPos = offectX;
            btnstrans.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, btnstrans);
            List<string> mListPath = new List<string>();
            mListPath.Add("BtsGrounp/BtnPack");
            mListPath.Add("BtsGrounp/BtnProps");
            mListPath.Add("BtsGrounp/BtnNewPack");
            mListPath.Add("BtsGrounp/BtnAll");
            for (int i = 0; i < mListPath.Count; i++)
            {
                Transform btntrans = FindChildObj(mListPath[i]).transform;
                UIPanelAnimationPrama param = new UIPanelAnimationPrama();
                param.Obj = btntrans;
                param.ALPHA = true;
                param.StartAlpha = 0;
                param.EndAlpha = 1;
                param.AlphaCostTime = 0.2f;
                param.AlphaDelayTime = 0.2f;
                SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, param);
            }

            //详情框
            Vector3 startpos = mItemDetailContent.transform.GetAnchoridPosition();
            if (GameConfig.IsIphonex)
            {
                startpos = new Vector3(startpos.x - GameConfig.IphonexOffsetX, startpos.y);
            }
            UIPanelAnimationPrama btndetial = new UIPanelAnimationPrama();
            btndetial.Obj = mItemDetailContent.transform;
            btndetial.ALPHA = true;
            btndetial.StartAlpha = 0;
            btndetial.EndAlpha = 1;
            btndetial.AlphaCostTime = 0.4f;
            btndetial.TRANSPOSITION = true;
            btndetial.TransStartPos = new Vector3(startpos.x + 300, startpos.y, startpos.z);
            btndetial.TransEndPos = startpos;
            btndetial.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, btndetial);
            //列表
            UIPanelAnimationPrama btnsList = new UIPanelAnimationPrama();
            Transform trans = FindChildObj("ViewZone").transform;
            btnsList.Obj = trans;
            btnsList.ALPHA = true;
            btnsList.StartAlpha = 0;
            btnsList.EndAlpha = 1;
            btnsList.AlphaCostTime = 0.4f;
            btnsList.TRANSPOSITION = true;
            // The start position is reused here for the list area, which ends at its own prefab
            // position and starts 200 units lower.
            startpos = trans.GetAnchoridPosition();
            btnsList.TransStartPos = new Vector3(startpos.x, startpos.y - 200, startpos.z);
            btnsList.TransEndPos = startpos;
            btnsList.TransCostTime = 0.4f;
            SimpleSingleton<UIPanelAnimation>.Instance.AddAnimation(this, btnsList);

        }

        /// <summary>
        /// Sets the fixed labels from text ids once, in Init, so they do not change while the panel
        /// is shown.
        /// </summary>
        private void InitComponentText()
        {
            mBtnAll.GetComponentInChildren<Text>().SetTextById(91);
            mBtnNew.GetComponentInChildren<Text>().SetTextById(30201);
            mBtnTools.GetComponentInChildren<Text>().SetTextById(30202);
            mBtnPack.GetComponentInChildren<Text>().SetTextById(30203);
            mEmpytIcon.GetComponentInChildren<Text>().SetTextById(30204);
            mCountNote.SetTextById(30208);
            mItemDetailPriceNote.SetTextById(384);
            mBtnItemDetailUse.GetComponentInChildren<Text>().SetTextById(178);
            mBtnItemDetailSell.GetComponentInChildren<Text>().SetTextById(179);
            mBtnItemDetailUseSingle.GetComponentInChildren<Text>().SetTextById(178);
            mBtnItemDetailUseMultiple.GetComponentInChildren<Text>().SetTextById(182);
            mBtnItemDetailSellSingle.GetComponentInChildren<Text>().SetTextById(179);
        }
        #endregion

        #region 事件
        /// <summary>
        /// 初始化事件
        /// </summary>
        public override void InitEvent()
        {
            // Guards against subscribing twice; without it a second InitEvent call would make
            // every button run its handler twice per click.
            if (mAddedEvents)
            {
                return;
            }
            mAddedEvents = true;
            UGUIClickHandler.Get(mBtnAll).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnNew).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnTools).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnPack).onPointerClick += OnClickBtn;
            UGUIClickHandler.Get(mBtnItemDetailSell).onPointerClick += OnSellItem;
            UGUIClickHandler.Get(mBtnItemDetailUse).onPointerClick += OnUseItem;
            UGUIClickHandler.Get(mBtnItemDetailSellSingle).onPointerClick += OnSellItem;
            UGUIClickHandler.Get(mBtnItemDetailUseSingle).onPointerClick += OnUseItem;
            UGUIClickHandler.Get(mBtnItemDetailUseMultiple).onPointerClick += OnUseItemMultiple;
        }

        /// <summary>
        /// Undoes InitEvent and clears the flag so events can be added again; Dispose calls it
        /// while the button references are still set.
        /// </summary>
        private void RemoveEvents()
        {
            if (!mAddedEvents)
            {
                return;
            }
            mAddedEvents = false;
            UGUIClickHandler.Get(mBtnAll).onPointerClick -= OnClickBtn;
            UGUIClickHandler.Get(mBtnNew).onPointerClick -= OnClickBtn;
            UGUIClickHandler.Get(mBtnTools).onPointerClick -= OnClickBtn;
            UGUIClickHandler.Get(mBtnPack).onPointerClick -= OnClickBtn;
            UGUIClickHandler.Get(mBtnItemDetailSell).onPointerClick -= OnSellItem;
            UGUIClickHandler.Get(mBtnItemDetailUse).onPointerClick -= OnUseItem;
            UGUIClickHandler.Get(mBtnItemDetailSellSingle).onPointerClick -= OnSellItem;
            UGUIClickHandler.Get(mBtnItemDetailUseSingle).onPointerClick -= OnUseItem;
            UGUIClickHandler.Get(mBtnItemDetailUseMultiple).onPointerClick -= OnUseItemMultiple;
        }

        /// <summary>
        /// Plays the registered animations, records the backpack as the current login-scene state,
        /// presses the button of the remembered tab, and rebuilds the list and the details.
        /// </summary>
        public override void OnShow()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.Play(this);
            DataManager.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.BACK_PACK;
            SetBtnsState(mCurPageState);
            SetItemListView();
            PanelBackpackLogic.isUpdata = false;
        }

        /// <summary>
        /// Public entry point that rebuilds the current tab's list and the detail pane without
        /// touching animations or button states.
        /// </summary>
        public void UpdateBackPack()
        {
            SetItemListView();
        }

        /// <summary>
        /// obj must be one of the four tab buttons, since the dictionary is indexed by it directly;
        /// the new tab's list is built right away.
        /// </summary>
        private bool OnClickBtn(GameObject obj, PointerEventData data)
        {
            SetBtnState(obj);
            mCurPageState = mDicBtnPageStates[obj];
            SetItemListView();
            return true;
        }

        /// <summary>
        /// Presses every button whose page value equals pageIndex; with distinct values that is one
        /// button, and an unknown value changes none.
        /// </summary>
        private void SetBtnsState(int pageIndex)
        {
            List<KeyValuePair<GameObject, int>> list = mDicBtnPageStates.GetList();
            for (int i = 0, max = list.Count; i < max; ++i)
            {
                KeyValuePair<GameObject, int> pair = list[i];
                if (null != pair.Key && pair.Value == pageIndex)
                {
                    SetBtnState(pair.Key);
                }
            }
        }

        /// <summary>
        /// The list must be built before the details, because ShowCurPageView may change
        /// mCurItemId, and UpdateItemDetailView then reads it.
        /// </summary>
        private void SetItemListView()
        {
            switch (mCurPageState)
            {
                case PageState.StateAll:
                    ShowAllItem();
                    break;
                case PageState.StateNew:
                    ShowNewItems();
                    break;
                case PageState.StateTool:
                    ShowToolItems();
                    break;
                case PageState.StatePack:
                    ShowPacks();
                    break;
                default:
                    break;
            }
            UpdateItemDetailView();
        }

        /// <summary>
        /// Copies the whole backpack with no filtering.
        /// </summary>
        private void ShowAllItem()
        {
            mListItems.Clear();
            mListItems.AddRangeNoAlloc(mPlayerInfo.GetBackPackItems());
            ShowCurPageView();
        }

        private void ShowNewItems()
        {
            mListItems.Clear();
            List<PbItem> list = mPlayerInfo.GetBackPackItems();
            for (int i = 0; i < list.Count; i++)
            {
                // An item is new if it was obtained less than 86400 seconds, one day, before the
                // current server time. Example: get_time 1000 and server time 87399 give 86399, which
                // is new; server time 87400 gives exactly 86400, which is not. Both values must be
                // in seconds on the server clock.
                bool isNewItem = (DataManager.Instance.GlobalData.CurServerTime - list[i].get_time < (1 * 24 * 60 * 60));
                if (isNewItem)
                {
                    mListItems.Add(list[i]);
                }
            }
            ShowCurPageView();
        }

        /// <summary>
        /// Items missing from the item table are left out, as are items whose type is not Tool.
        /// </summary>
        private void ShowToolItems()
        {
            mListItems.Clear();
            List<PbItem> list = mPlayerInfo.GetBackPackItems();
            for (int i = 0; i < list.Count; i++)
            {
                X_Item.Data.Values values;
                if (X_Item.Data.map.TryGetValue((int)list[i].id, out values) && values.type == ItemType.Tool)
                {
                    mListItems.Add(list[i]);
                }
            }
            ShowCurPageView();
        }

        /// <summary>
        /// Same filter as ShowToolItems but keeps items whose type is Pack.
        /// </summary>
        private void ShowPacks()
        {
            mListItems.Clear();
            List<PbItem> list = mPlayerInfo.GetBackPackItems();
            for (int i = 0; i < list.Count; i++)
            {
                X_Item.Data.Values values;
                if (X_Item.Data.map.TryGetValue((int)list[i].id, out values) && values.type == ItemType.Pack)
                {
                    mListItems.Add(list[i]);
                }
            }
            ShowCurPageView();
        }

        /// <summary>
        /// Hands the row count and the SetItemData callback to the list widget, then fixes the
        /// selection. With listed ids [5, 9], a selection of 9 stays and a selection of 3 becomes
        /// 5; an empty list sets the selection to 0 and shows the empty icon.
        /// </summary>
        private void ShowCurPageView()
        {
            if (null != mListShower)
            {
                mListShower.SetAndExeOnInit(mListItems.Count, SetItemData);
            }
            if (mListItems.Count == 0)
            {
                mCurItemId = 0;
                mEmpytIcon.SetActive2(true);
            }
            else
            {
                bool isIdExist = false;
                for (int i = 0; i < mListItems.Count; i++)
                {
                    if (mListItems[i].id == mCurItemId)
                    {
                        isIdExist = true;
                        break;
                    }
                }
                if (!isIdExist)
                {
                    // Falls back to the first row whenever the old selection is not on this tab,
                    // so a tab that has rows always has a selection.
                    mCurItemId = (int)mListItems[0].id;
                }
                mEmpytIcon.SetActive2(false);

            }
        }

        /// <summary>
        /// Id 0 hides both the pane and the selection tag. Otherwise the tag is switched on before
        /// the count check, so it stays visible even when a count of zero or less hides the pane.
        /// </summary>
        private void UpdateItemDetailView()
        {
            if (mCurItemId == 0)
            {
                mItemDetailContent.SetActive2(false);
                mSelectedItemTag.SetActive2(false);
            }
            else
            {
                mSelectedItemTag.SetActive2(true);
                mSelectedItemTag.SetActive2(true);
                int count = mPlayerInfo.GetBackPackItemCountById(mCurItemId);
                if (count <= 0)
                {
                    mItemDetailContent.SetActive2(false);
                }
                else
                {
                    // Finds the grid row tagged with this id by SetItemData and moves the
                    // selection tag under it at child index 3, centred, so the tag follows the
                    // row; if no row is found the tag stays under its previous parent.
                    GameObject itemObj = UIGlobalFunction.Instance.GetItemObjByData("ID", mCurItemId);
                    if (null != itemObj)
                    {
                        if (!mSelectedItemTag.gameObject.activeSelf)
                        {
                            ExtensionMethods.SetActive2(mSelectedItemTag.gameObject, false);
                        }
                        mSelectedItemTag.transform.SetParent(itemObj.transform);
                        mSelectedItemTag.transform.SetSiblingIndex(3);
                        mSelectedItemTag.transform.localPosition = Vector3.zero;
                    }
                    mItemDetailContent.SetActive2(true);

                    // If the id is missing from the item table, the pane is shown but none of its
                    // fields are refreshed.
                    X_Item.Data.Values cur;
                    if (X_Item.Data.map.TryGetValue(mCurItemId, out cur))
                    {
                        mIconLoader.AddLoadQuality(mItemDetailFrame, cur.quality);
                        mIconLoader.AddLoadIcon(mItemDetailIcon, mCurItemId, default(Color));
                        // Feature types 7 and 16 each show the label image, with the hero and skin
                        // sprites respectively; any other type hides it.
                        if (cur.features_type == 7)
                        {
                            mItemDetaillabrl.gameObject.SetActive(true);
                            mItemDetaillabrl.sprite = UIGlobalFunction.Instance.GetSpriteBackPack("bag_icon_hero");
                        }
                        else if (cur.features_type == 16)
                        {
                            mItemDetaillabrl.gameObject.SetActive(true);
                            mItemDetaillabrl.sprite = UIGlobalFunction.Instance.GetSpriteBackPack("bag_icon_skin");
                        }
                        else
                        {
                            mItemDetaillabrl.gameObject.SetActive(false);
                        }

                        mItemDetailName.SetTextById(cur.name);
                        mItemDetailCount.SetText("x " + mPlayerInfo.GetBackPackItemCountById(mCurItemId).ToString());
                        mItemDetailPrice.SetText(cur.price.ToString());
                        mItemDetailDesc.SetText(cur.description.GetStringById());
                        mItemDetailPriceIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(cur.price_type);
                        // A level limit of 0 or less hides the level line. Otherwise text 30219 is
                        // used while the player is below the limit and 30220 once reached: with a
                        // limit of 10, a level-8 player gets 30219 and a level-12 player gets
                        // 30220.
                        if (cur.limit_lv > 0)
                        {
                            mLevelOpen.gameObject.SetActive2(true);
                            int playerLvl = (int)mPlayerInfo.GetPlayerCurLevel();
                            if (cur.limit_lv > playerLvl)
                            {
                                mLevelOpen.SetTextById(30219, cur.limit_lv.ToString());
                            }
                            else
                            {
                                mLevelOpen.SetTextById(30220, cur.limit_lv.ToString());
                            }
                        }
                        else
                        {
                            mLevelOpen.gameObject.SetActive2(false);
                        }

                        // Hides every action button first so that only the ones chosen by function
                        // show. Function 1 shows the use buttons, 2 shows the single sell button
                        // with its price, and 3 shows both sell and use; any other value leaves
                        // all hidden.
                        mBtnsForUse.SetActive2(false);
                        mBtnItemDetailSell.SetActive2(false);
                        mBtnItemDetailSellSingle.SetActive2(false);
                        mBtnItemDetailUse.SetActive2(false);
                        mCantSellText.SetTextById(391);

                        if (cur.function == 1)
                        {
                            ShowUseItemView();

                        }
                        else if (cur.function == 2)
                        {
                            mBtnItemDetailSellSingle.SetActive2(true);
                            mObjDetailPrice.SetActive2(true);
                            mObjCantSellNote.SetActive2(false);
                        }
                        else if (cur.function == 3)
                        {
                            mBtnItemDetailSell.SetActive2(true);
                            mBtnItemDetailUse.SetActive2(true);

                            mObjDetailPrice.SetActive2(true);
                            mObjCantSellNote.SetActive2(false);
                        }
                        else if (cur.function == 0)
                        {
                            // Function 0 hides the price line.
                            mItemDetailPriceNote.gameObject.SetActive2(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the use-button group with the single-use button, hides the price and shows the
        /// cannot-sell note. The batch-use button appears only when more than one is owned and the
        /// batch table row for the item's feature type has can_batch_use equal to 1. For example, 3
        /// owned with can_batch_use 1 shows it, while 1 owned or no batch row hides it.
        /// </summary>
        private void ShowUseItemView()
        {
            X_Item.Data.Values itemValues;
            if (X_Item.Data.map.TryGetValue(mCurItemId, out itemValues))
            {
                X_BatchUse.Data.Values values;
                int itemCount = mPlayerInfo.GetBackPackItemCountById(mCurItemId);
                bool isShowMultipleBtn = false;
                if (X_BatchUse.Data.map.TryGetValue(itemValues.features_type, out values))
                {
                    isShowMultipleBtn = itemCount > 1 && values.can_batch_use == 1;
                }
                mBtnItemDetailUseMultiple.SetActive2(isShowMultipleBtn);
                mBtnsForUse.SetActive2(true);
                mBtnItemDetailUseSingle.SetActive2(true);
                mObjDetailPrice.SetActive2(false);
                mObjCantSellNote.SetActive2(true);
            }
        }


        /// <summary>
        /// Row callback from the list widget; because rows are reused for different indices, every
        /// field is written on each call. The click handler is added only when the row has no
        /// UGUIClickHandler component yet, so a reused row never gets a second subscription.
        /// </summary>
        private void SetItemData(Transform trans, int index)
        {
            if (null == trans.GetComponent<UGUIClickHandler>())
            {
                UGUIClickHandler.Get(trans.gameObject).onPointerClick += ClickItem;
            }

            UIDescInfo curUIDescInfo = null;
            if (!mDicUIDescInfo.ContainsKey(trans))
            {
                curUIDescInfo = trans.GetComponent<UIDescInfo>();
                mDicUIDescInfo.Add(trans, curUIDescInfo);
            }
            // Rows without a UIDescInfo component are cached as null and skipped by the null check
            // below.
            curUIDescInfo = mDicUIDescInfo[trans];
            int curDataId = (int)mListItems[index].id;
            X_Item.Data.Values cur;
            if (X_Item.Data.map.TryGetValue(curDataId, out cur) && null != curUIDescInfo)
            {
                mIconLoader.AddLoadIcon(curUIDescInfo.Icon, curDataId, default(Color));
                switch ((EItemType)cur.features_type)
                {
                    case EItemType.E_ITEM_TYPE_HERO:
                        curUIDescInfo.labrl.gameObject.SetActive2(true);
                        curUIDescInfo.labrl.sprite = UIGlobalFunction.Instance.GetSpriteBackPack("bag_icon_hero");
                        break;
                    case EItemType.E_ITEM_TYPE_SKIN:
                        curUIDescInfo.labrl.gameObject.SetActive2(true);
                        curUIDescInfo.labrl.sprite = UIGlobalFunction.Instance.GetSpriteBackPack("bag_icon_skin");
                        break;
                    default:
                        curUIDescInfo.labrl.gameObject.SetActive2(false);
                        break;
                }
                curUIDescInfo.Count.SetText(mListItems[index].count.ToString());
                // Tags the row with the item id; ClickItem reads it back, and UpdateItemDetailView
                // finds the row by it.
                UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "ID", cur.id);
                mIconLoader.AddLoadQuality(curUIDescInfo.Frame, cur.quality);
            }
        }

        /// <summary>
        /// Makes the clicked row's tagged id current and redraws the details. The row must have
        /// passed through SetItemData first, because the Dictionary indexer throws for a missing
        /// key.
        /// </summary>
        private bool ClickItem(GameObject obj, PointerEventData data)
        {
            mItemDetailContent.SetActive2(true);
            UIDescInfo uIDescInfo = mDicUIDescInfo[obj.transform];
            if (null != uIDescInfo)
            {
                int dataId = UIGlobalFunction.Instance.GetDataByObj(obj, "ID");
                mCurItemId = dataId;
                UpdateItemDetailView();
            }
            return true;
        }

        /// <summary>
        /// With more than one owned, the operator panel opens in sell mode to choose a count; with
        /// exactly one, it is sold at once; with none, nothing happens.
        /// </summary>
        private bool OnSellItem(GameObject obj, PointerEventData data)
        {
            int count = mPlayerInfo.GetBackPackItemCountById(mCurItemId);
            if (count > 1)
            {
                mItemOperator.Show(PanelOperatItem.OperatType.SELL, mCurItemId);
            }
            else if (count == 1)
            {
                SellItem((uint)mCurItemId, 1);
            }
            return true;
        }

        /// <summary>
        /// Sends the sale request and names INVENTORY_SALE_RSP as its response; the panel itself is
        /// not refreshed here.
        /// </summary>
        public void SellItem(uint item_id, int item_cnt)
        {
            proto.InventorySaleReq req = new proto.InventorySaleReq();
            req.item_id = item_id;
            req.item_count = item_cnt;
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.INVENTORY_SALE_REQ, E_NetZoneCmd.INVENTORY_SALE_RSP, req);
        }

        /// <summary>
        /// Uses one of the selected item through the shared helper, passing the operator panel's
        /// Show as the callback argument, and returns the helper's result.
        /// </summary>
        private bool OnUseItem(GameObject obj, PointerEventData data)
        {
            return UIGlobalFunction.Instance.UseItem(mCurItemId, 1, mItemOperator.Show);
        }

        /// <summary>
        /// 使用多个物品打开面板
        /// </summary>
        private bool OnUseItemMultiple(GameObject obj, PointerEventData data)
        {
            // Opens the buy-item panel in its use-item mode for the selected id, rather than using
            // items directly.
            PanelEvents.notifier.DispatchCmd("PANEL_BUY_ITEM_OPEN", mCurItemId, PanelBuyItemView.UsageCategory.USE_ITEM);
            return true;
        }

        private void UsetItem()
        {
            UseItem((uint)mCurItemId, mCurSelectedItemCount);
        }

        /// <summary>
        /// Acts only when the given id exists in the item table with feature type 17, and then
        /// opens the gift sub-panel.
        /// </summary>
        public void ShowAllItem(uint itemId)
        {
            X_Item.Data.Values useItem;
            if (X_Item.Data.map.TryGetValue((int)itemId, out useItem) && useItem.features_type == 17)
            {
                mGetgiftitems.ShowAllItem(mCurItemId, null, null, null, false);
            }
        }

        /// <summary>
        /// Sends an inventory use request with count cnt and names INVENTORY_USE_RSP as its
        /// response.
        /// </summary>
        public void UseItem(uint item_id, int cnt)
        {
            proto.InventoryUseReq req = new proto.InventoryUseReq();
            req.item_id = (uint)mCurItemId;
            req.item_count = cnt;
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.INVENTORY_USE_REQ, E_NetZoneCmd.INVENTORY_USE_RSP, req);
        }

        /// <summary>
        /// Gives radio-button behaviour: obj is set to pressed and every other tab button to
        /// normal, comparing GameObject references.
        /// </summary>
        private void SetBtnState(GameObject obj)
        {
            XList<KeyValuePair<GameObject, BtnStateController1>> list = mDicBtnStateController.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                var pair = list[i];
                if (pair.Key.Equals(obj))
                {
                    mDicBtnStateController[pair.Key].SetState(BtnStateController1.E_BtnState.PRESSED);
                }
                else
                {
                    mDicBtnStateController[pair.Key].SetState(BtnStateController1.E_BtnState.NORMAL);
                }
            }
        }

        /// <summary>
        /// Pool factory: clones the selection tag and returns the copy inactive.
        /// </summary>
        private GameObject CreatItemSelectedTag()
        {
            GameObject go = null;
            try
            {
                go = GameObject.Instantiate(mSelectedItemTag);
            }
            catch
            {
            }
            ExtensionMethods.SetActive2(go.gameObject, false);

            return go;
        }
        #endregion

        public override int GetPanelID()
        {
            return 16;
        }

        /// <summary>
        /// Returning to this panel repeats OnShow: animations, button highlight and a full list
        /// rebuild for the remembered tab.
        /// </summary>
        public override void OnBack()
        {
            OnShow();
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Strips the click handlers from the tab and detail buttons and releases the
        /// button-controller map.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnAll).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnNew).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnTools).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnPack).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnItemDetailSell).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnItemDetailUse).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnItemDetailSellSingle).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnItemDetailUseSingle).RemoveAllHandler(true);

            mDicBtnStateController = mDicBtnStateController.TryDispose();
        }

        /// <summary>
        /// Clears the selection to 0 so the next show selects the first row of the All tab, and
        /// hides both sub-panels.
        /// </summary>
        public override void OnHide()
        {
            SimpleSingleton<UIPanelAnimation>.Instance.StopAnimation(this);
            mCurItemId = 0;
            mItemOperator.OnHide();
            mGetgiftitems.OnHide();
            mCurPageState = PageState.StateAll;
        }

        /// <summary>
        /// Runs only once because of mDisposed. RemoveEvents comes before the button fields are
        /// released because it needs those references to unsubscribe, and each field then takes the
        /// value returned by TryDispose.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            RemoveEvents();
            mBtnAll = mBtnAll.TryDispose();
            mBtnNew = mBtnNew.TryDispose();
            mBtnTools = mBtnTools.TryDispose();
            mBtnPack = mBtnPack.TryDispose();
            mEmpytIcon = mEmpytIcon.TryDispose();

            mItemDetailContent = mItemDetailContent.TryDispose();
            mObjDetailPrice = mObjDetailPrice.TryDispose();
            mObjCantSellNote = mObjCantSellNote.TryDispose();
            mCantSellText = mCantSellText.TryDispose();
            mItemDetailFrame = mItemDetailFrame.TryDispose();
            mItemDetailIcon = mItemDetailIcon.TryDispose();
            mItemDetaillabrl = mItemDetaillabrl.TryDispose();
            mItemDetailPriceIcon = mItemDetailPriceIcon.TryDispose();
            mItemDetailName = mItemDetailName.TryDispose();
            mItemDetailPriceNote = mItemDetailPriceNote.TryDispose();
            mItemDetailCount = mItemDetailCount.TryDispose();
            mItemDetailPrice = mItemDetailPrice.TryDispose();
            mItemDetailDesc = mItemDetailDesc.TryDispose();
            mCountNote = mCountNote.TryDispose();
            mLevelOpen = mLevelOpen.TryDispose();
            mBtnItemDetailUse = mBtnItemDetailUse.TryDispose();
            mBtnItemDetailSell = mBtnItemDetailSell.TryDispose();
            mBtnItemDetailUseSingle = mBtnItemDetailUseSingle.TryDispose();
            mBtnItemDetailSellSingle = mBtnItemDetailSellSingle.TryDispose();
            mPanelOperatItem = mPanelOperatItem.TryDispose();
            mPanelHeroExistNotify = mPanelHeroExistNotify.TryDispose();
            mPanelGetgiftitems = mPanelGetgiftitems.TryDispose();
            mSelectedItemTag = mSelectedItemTag.TryDispose();
            mListShower = mListShower.TryDispose();
            mListItems = mListItems.TryDispose();
            mDicBtnStateController = mDicBtnStateController.TryDispose();
            mDicUIDescInfo = mDicUIDescInfo.TryDispose();
            mDicBtnPageStates = mDicBtnPageStates.TryDispose();
            mItemOperator = mItemOperator.TryDispose();

            mPlayerInfo = null;
        }
    }
}
