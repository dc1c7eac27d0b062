/*
 * Shows the player's battle effects as tabbed pages: there is one tab per effect type from the
 * effect table whose feature is open, and a grid of effect items for the selected type. The
 * constructor builds the tab buttons through the scroller, which fills mBtnPages, and only then
 * copies them into mBtnPagesList. InitEvent, tab resets and red-point refreshes all walk
 * mBtnPagesList. OnShow, and each Update while the page is open, reload the player's effect data
 * from DataManager, redraw the item grid and refresh tab red points. Clicking a tab recomputes
 * mCurPageData and redraws. Clicking an item sends a touch request, and clicking its OK button
 * sends a use-effect request to the server.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using proto;
using UnityEngine.Events;

namespace DRALEBEX
{


    public class PanelPlayerBattleConfig : BasePanelSubPageView
    {
        private PanelPlayerInfoView mPlayerInfoView;
        private MultplyItem mItemsCreater;
        private UIScroller mPageBtnsScroller;
        /// <summary>
        /// Starts at 1, so the first OnShow selects the type-1 tab if one exists; it is kept across
        /// hide and show, so reopening returns to the last chosen tab.
        /// </summary>
        private int mCurType = 1;
        /// <summary>
        /// Refers to the shared effect table list; this class only filters it with FindAll and
        /// never changes it.
        /// </summary>
        private List<TBL.X_Effect.Data.Values> mEffects = TBL.X_Effect.Data.list;
        /// <summary>
        /// Server state of the player's effects; it is null until OnShow or Update loads it, and
        /// while it is null IsEffectActive, ShowRedPointer and IsUsed all return false.
        /// </summary>
        private proto.PbRoleEffectInfo mCurEffectData;
        /// <summary>
        /// Effects of the current tab type in table order; entry i feeds item view i built by
        /// mItemsCreater.
        /// </summary>
        private List<TBL.X_Effect.Data.Values> mCurPageData = new List<TBL.X_Effect.Data.Values>();

        private XDictionary<GameObject, PageParam> mBtnPages = new XDictionary<GameObject, PageParam>();
        /// <summary>
        /// Keyed by each item's OK button; because item views are reused, each redraw overwrites
        /// the value with the effect now shown in that slot.
        /// </summary>
        private XDictionary<GameObject, TBL.X_Effect.Data.Values> mItemBtn2ItemData = new XDictionary<GameObject, TBL.X_Effect.Data.Values>();
        /// <summary>
        /// Filled only after the tabs exist, so InitEvent must run after Init, as the constructor
        /// does.
        /// </summary>
        private XList<KeyValuePair<GameObject, PageParam>> mBtnPagesList;

        /// <summary>
        /// Maps effect type to the feature id that gates its tab; every type in the effect table
        /// needs an entry, because SetPageBtnsData reads it with the indexer, which throws
        /// KeyNotFoundException for a missing key.
        /// </summary>
        private Dictionary<int, IntXY> PageBlockId = new Dictionary<int, IntXY>();
        
        private class PageParam
        {
            public GameObject BtnObj;
            public BtnStateController1 Btnstate;
            public GameObject RedPointer;
            public int Type;
        }

        private class BtnPageData
        {
            public int Type;
            public int Index;
        }

        /// <summary>
        /// Init must precede InitEvent because event registration walks the tab list that Init
        /// builds.
        /// </summary>
        public PanelPlayerBattleConfig(PanelPlayerInfoView parentView)
        {
            mPlayerInfoView = parentView;
            RootObj = parentView.FindChildObj("PlayerBattleShowView");
            Init();
            InitEvent();
        }

        public override void Init()
        {
            mItemsCreater = RootObj.GetChildUIScript<MultplyItem>("ViewZone");
            mPageBtnsScroller = RootObj.GetChildUIScript<UIScroller>("BtnPages");
            // These entries must exist before CreatePageBtns consults them.
            PageBlockId.Add(1, E_BlockFuncion.BATTLE_EFFECT_BORN_JIASHU);
            PageBlockId.Add(2, E_BlockFuncion.BATTLE_EFFECT_KILL_EFFECT);
            CreatePageBtns();
        }

        private void CreatePageBtns()
        {
            if(null != mPageBtnsScroller)
            {
                SetPageBtnsData();
                // InitPageBtn receives each created button with its index into mPageBtnType.
                mPageBtnsScroller.CreateScroll(mPageBtnType.Count, 5, InitPageBtn);
            }
            // Read after the scroll is built so it includes the tabs InitPageBtn added; without a
            // scroller it holds no tabs and no tab gets a click handler.
            mBtnPagesList = mBtnPages.GetList();
        }

        /// <summary>
        /// Distinct open effect types in order of first appearance; its indexes are the tab
        /// indexes. Example: table types 1,1,2,1 with both features open give [1,2].
        /// </summary>
        private List<int> mPageBtnType = new List<int>();
        private void SetPageBtnsData()
        {
            for(int index = 0, count = mEffects.Count; index < count; index ++)
            {
                TBL.X_Effect.Data.Values itemData = mEffects[index];
                // The Contains test runs first, so the feature check is done only once per new
                // type.
                if(!mPageBtnType.Contains(itemData.type) && FuncOpenUtils.IsOpen(PageBlockId[itemData.type]))
                {
                    mPageBtnType.Add(itemData.type);
                }
            }
        }

        private void InitPageBtn(UIScrollIndex trans, int index)
        {
            var btnData = new PageParam();
            // The button state sits on the scroll entry's own object, so the mBtnPages key is the
            // same GameObject that gets the click handler.
            var btnState = (trans as MonoBehaviour).transform.GetComponent<BtnStateController1>();
            btnData.BtnObj = (trans as MonoBehaviour).gameObject;
            btnData.Btnstate = btnState;
            btnData.Type = mPageBtnType[index];
            btnData.RedPointer = (trans as MonoBehaviour).gameObject.FindChildObj("RedPointer");
            mBtnPages.Add(btnState.gameObject, btnData);

            // The label comes from the first table row of this type; later rows of the same type
            // are not read.
            for (int itemIndex = 0, itemCount = TBL.X_Effect.Data.list.Count; itemIndex < itemCount; itemIndex ++)
            {
                var confItemData = TBL.X_Effect.Data.list[itemIndex];
                if(confItemData.type == btnData.Type)
                {
                    btnState.gameObject.GetChildUIScript<Text>("Label").SetTextByUpperChar(confItemData.typeName, false);
                    break;
                }
            }
        }

        public void SetPageBtsState()
        {
            for(int index = 0, count = mBtnPagesList.Count; index < count; index++)
            {
                var kvData = mBtnPagesList[index];
                var obj = kvData.Key;
                var value = kvData.Value;
                // A tab shows a red point when any effect of its type carries the server red-point
                // flag.
                value.RedPointer.SetActive2(HaveRedPointerInPage(value.Type));
            }
        }

        /// <summary>
        /// pageIndex is an effect type, not a tab position; the |= still calls ShowRedPointer for
        /// every matching effect.
        /// </summary>
        private bool HaveRedPointerInPage(int pageIndex)
        {
            bool retValue = false;
            var dataList = mEffects.FindAll((TBL.X_Effect.Data.Values item) =>
                {
                    return item.type == pageIndex;
                });
            if(dataList != null)
            {
                for(int index = 0, count = dataList.Count; index < count; index++)
                {
                    retValue |= ShowRedPointer(dataList[index].id);
                }
            }
            return retValue;
        }

        public override void InitEvent()
        {
            for(int index = 0, count = mBtnPagesList.Count; index < count; index ++)
            {
                UGUIClickHandler.Get(mBtnPagesList[index].Key).onPointerClick += ChangePage;
            }
        }

        /// <summary>
        /// Reached from clicks and from OnShow with null event data, which is never read. It resets
        /// every tab first so only the chosen one shows PRESSED, and it rebuilds mCurPageData
        /// before ShowPageView, which sizes the grid from its count.
        /// </summary>
        private bool ChangePage(GameObject obj, PointerEventData data)
        {
            PageParam btnParam = mBtnPages[obj];
            ResetAllPageBtns();
            if(btnParam != null)
            {
                btnParam.Btnstate.SetState(BtnStateController1.E_BtnState.PRESSED);
                mCurType = btnParam.Type;
                GetCurPageItemIds();
                ShowPageView();
            }
            return false;
        }

        private void GetCurPageItemIds()
        {
            // Clear then AddRange keeps the same list instance.
            mCurPageData.Clear();
            mCurPageData.AddRange(mEffects.FindAll((TBL.X_Effect.Data.Values item) =>
                {
                    return item.type == mCurType;
                }));
        }

        /// <summary>
        /// True when any effect on the current page carries the server red-point flag.
        /// </summary>
        private bool ShowRedInPageBtn()
        {
            bool retValue = false;
            for(int index = 0, count = mCurPageData.Count; index < count; index ++)
            {
                retValue |= ShowRedPointer(mCurPageData[index].id);
            }
            return retValue;
        }

        private void ShowPageView()
        {
            if(null != mItemsCreater)
            {
                // The count decides how many item views exist, and InitItemView fills view i from
                // mCurPageData[i].
                mItemsCreater.SetAndExeOnInit(mCurPageData.Count, InitItemView);
            }
        }

        private void InitItemView(Transform trans, int index)
        {
            Transform itemTrans = trans.transform;
            var item = itemTrans.GetComponent<UIdescForBattleConfig>();
            if(null != item)
            {
                // Together with the assignment below, this leaves one entry per OK button that
                // holds the latest effect.
                if(!mItemBtn2ItemData.ContainsKey(item.BtnOk.gameObject))
                {
                    mItemBtn2ItemData.Add(item.BtnOk.gameObject, mCurPageData[index]);
                }
                mItemBtn2ItemData[item.BtnOk.gameObject] = mCurPageData[index];
                int itemId = mCurPageData[index].id;
                // Without an active copy of the effect, the item is shown locked and masked.
                bool isGetted = IsEffectActive(itemId);
                item.Lock.SetActive2(!isGetted);
                item.Mask.SetActive2(!isGetted);

                string itemName = string.Empty;
                TBL.X_Item.Data.Values itemInfo;
                // An effect with no item-table row keeps the previous slot's text, icon, button
                // state and handlers; only the lock and mask are refreshed.
                if(TBL.X_Item.Data.map.TryGetValue(itemId, out itemInfo))
                {
                    itemName = itemInfo.name.GetStringById();
                    item.Name.SetText(itemName);
                    var itemIcon = UIGlobalFunction.Instance.GetItemSpriteByIconName(mCurPageData[index].IconName);
                    // When no sprite is found, the previous icon stays, but its size is reset
                    // either way.
                    if(null != itemIcon)
                    {
                        item.Icon.sprite = itemIcon;
                    }
                    item.Icon.SetNativeSize();
                    SetItemBtnState(item.BtnOk, itemId);
                    // Handlers are cleared before being added, since this runs on every Update and
                    // on each page change.
                    UGUIClickHandler.Get(item.BtnOk.gameObject).RemoveAllHandler(true);
                    UGUIClickHandler.Get(item.Icon.gameObject).RemoveAllHandler(true);
                    UGUIClickHandler.Get(item.Bg.gameObject).RemoveAllHandler(true);

                    UGUIClickHandler.Get(item.BtnOk.gameObject).onPointerClick += OnClickUseBtn;
                    UGUIClickHandler.Get(item.Bg.gameObject).onPointerClick += OnClickItem;
                    // The item red point shows only for a flagged effect that is not currently in
                    // use.
                    item.RedPointer.SetActive2(ShowRedPointer(itemId) && !IsUsed(itemId));

                    string des = string.Empty;
                    des = itemInfo.description.GetStringById();
                    StateEnum.SmallTipsPanelParam param = new StateEnum.SmallTipsPanelParam();
                    param.ContentStr = des;
                    param.Title = itemName;
                    param.obj = item.gameObject;
                    // Re-registers the tooltip with this item's name and description on each
                    // redraw.
                    UIGlobalFunction.Instance.RegistShowSamllTipHandler(param);
                }

            }
        }

        /// <summary>
        /// Active means the server lists the effect with a positive get_time, or with expire_time
        /// after the current server time. Example: get_time 0 and expire_time 1000 is active at
        /// server time 900 but not at 1000.
        /// </summary>
        private bool IsEffectActive(int itemID)
        {
            if(mCurEffectData == null)
            {
                return false;
            }
            return mCurEffectData.items.FindIndex((PbRoleEffectItem item) =>
                {
                    return item.id == itemID && (item.get_time > 0 ||
                        item.expire_time > (long)(ulong)DataManager.Instance.GlobalData.CurServerTime);
                }) >= 0;
        }

        /// <summary>
        /// Only the first server entry with this id is checked, and its red_point flag decides the
        /// result.
        /// </summary>
        private bool ShowRedPointer(int itemId)
        {
            if(mCurEffectData == null)
            {
                return false;
            }
            var itemInfo = mCurEffectData.items.Find((PbRoleEffectItem item) =>
                {
                    return item.id == itemId;
                });
            if(itemInfo != null && itemInfo.red_point)
            {
                return true;
            }
            return false;
        }

        private bool IsUsed(int itemId)
        {
            if(mCurEffectData == null)
            {
                return false;
            }
            return mCurEffectData.current_effect_id.Contains(itemId);
        }

        /// <summary>
        /// The use button is hidden for inactive effects; when visible, PRESSED marks an effect
        /// already in use. The activeSelf test reads the state SetActive2 has just applied.
        /// </summary>
        private void SetItemBtnState(BtnStateController btn, int itemId)
        {
            if(null == btn)
            {
                return;
            }
            var isSelected = IsUsed(itemId);
            bool isAvailable = IsEffectActive(itemId);
            btn.gameObject.SetActive2(isAvailable);
            if(btn.gameObject.activeSelf)
            {
                var targetState = (isSelected ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL);
                btn.SetState(targetState);
            }
        }

        /// <summary>
        /// The Bg object is not a key in mItemBtn2ItemData, so the effect is found through the OK
        /// button of the enclosing item. A touch request goes out only for an active effect whose
        /// red point is lit.
        /// </summary>
        private bool OnClickItem(GameObject obj, PointerEventData data)
        {
            var itemInfo = obj.GetComponentInParent<UIdescForBattleConfig>();
            var batterData = mItemBtn2ItemData[itemInfo.BtnOk.gameObject];
            if(IsEffectActive(batterData.id) && null != itemInfo && itemInfo.RedPointer.activeSelf)
            {
                var req = new TouchReq();
                req.item_id = (uint)batterData.id;
                req.system_id = 3;
                NetworkManager.Instance.SendCmd(E_NetZoneCmd.MAIN_TOUCH_REQ, req);
            }
            return true;
        }

        /// <summary>
        /// obj is the OK button, the same key InitItemView stored; an effect already in use only
        /// shows a tip, and any other effect sends a use request with oper_type 0.
        /// </summary>
        private bool OnClickUseBtn(GameObject obj, PointerEventData data)
        {
            var battleConfigData = mItemBtn2ItemData[obj];
            if(IsUsed(battleConfigData.id))
            {
                UIPanelManager.ShowTipsWithText(97.GetStringById());
                return false;
            }
            var utemInfo = obj.GetComponentInParent<UIdescForBattleConfig>();
            if(mItemBtn2ItemData.ContainsKey(obj) && battleConfigData != null)
            {
                var req = new MainUseEffectReq();
                req.effect_id = battleConfigData.id;
                req.oper_type = 0;
                NetworkManager.Instance.SendCmd(E_NetZoneCmd.MAIN_USE_EFFECT_REQ, req);
            }
            return true;
        }

        private void ResetAllPageBtns()
        {
            for(int index = 0, count = mBtnPagesList.Count; index < count; index ++)
            {
                mBtnPagesList[index].Value.Btnstate.SetState(BtnStateController1.E_BtnState.NORMAL);
            }
        }

        public override void OnShow()
        {
            base.OnShow();
            // Effect data must be loaded before the red-point and page draws, since all their
            // checks read mCurEffectData.
            mCurEffectData = DataManager.Instance.PlayerInfo.GeyPlayerBattleEffectData();
            SetPageBtsState();

            // If the remembered type has no tab because its feature is closed, nothing is drawn
            // until a tab is clicked.
            var index = mBtnPagesList.FindIndex((KeyValuePair<GameObject, PageParam> item) =>
                {
                    return item.Value.Type == mCurType;
                });
            if(index >= 0)
            {
                var targetbtnObj = mBtnPagesList[index].Key;
                ChangePage(targetbtnObj, null);
            }

        }

        public override void OnHide()
        {
            base.OnHide();
        }

        private bool mDisposed = false;
        /// <summary>
        /// mDisposed makes repeat calls return at once; tab click handlers are removed through
        /// mBtnPagesList while it is still intact.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed) {
                mDisposed = true;
            } else {
                return;
            }
            mPlayerInfoView = null;
            mItemsCreater = mItemsCreater.TryDispose();
            mBtnPages = mBtnPages.TryDispose();
            for(int index = 0, count = mBtnPagesList.Count; index < count; index ++)
            {
                UGUIClickHandler.Get(mBtnPagesList[index].Value.BtnObj).RemoveAllHandler(true);
            }
          
            mPageBtnsScroller = mPageBtnsScroller.TryDispose();
            mCurEffectData = null;
            mEffects = null;
            mCurPageData = mCurPageData.TryDispose();
            mBtnPages = mBtnPages.TryDispose();
            mBtnPagesList = mBtnPagesList.TryDispose();
            mItemBtn2ItemData = mItemBtn2ItemData.TryDispose();
            RootObj.TryDispose();
        }

        public override void OnDestroy()
        {

        }

        public override void UpdateRedPointer()
        {
        }

        /// <summary>
        /// Each call while the page is open reloads the effect data and redraws the whole page and
        /// the tab red points.
        /// </summary>
        public override void Update()
        {
            if(isOpen)
            {
                mCurEffectData = DataManager.Instance.PlayerInfo.GeyPlayerBattleEffectData();
                ShowPageView();
                SetPageBtsState();
            }
        }
    }
}
