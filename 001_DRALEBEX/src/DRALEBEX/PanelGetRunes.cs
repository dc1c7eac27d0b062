/*
 * Shows the items obtained from a rune chest in two stages: first a chest-opening view, then a
 * paged grid of the items. OnShow splits the items from the GetRuneParam into pages of twelve,
 * starts the chest stage and builds the page buttons and the page list. Two chained timeouts drive
 * the stages: OnOpenEnd swaps the opening effect after one second and picks a delay from the
 * chest's quality, then ShowRuneList switches to the grid. The page list is filled through
 * callbacks (SetPageInfo for each page, SetRuneInfo and InitItemData for each slot), and CurIndex
 * together with the page buttons tracks which page is showing.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    /// <summary>
    /// 抽到符文显示的界面
    /// </summary>
    public class PanelGetRunes : BasePanel
    {
        private MultplyItem mRuneMult;
        private MultplyItem mBtnItem;
        private MultplyItem3D mPageMult;
        private Text mTittle;
        private GameObject mBtnSure;

        private Image mRuneChestImg;

        private GameObject mShowRunePanel;//符文页面
        private GameObject mOpenChestPanel;//宝盒开箱页面
        //翻页列表相关-----------------------------------------
        private LayoutElement mPageItemLayout;
        private HorizontalLayoutGroup mPageItemContainer;

        /// <summary>
        /// Index of the page currently shown; OnShow and OnHide reset it to 0.
        /// </summary>
        private int CurIndex;
        /// <summary>
        /// The page whose slots are being filled; SetPageInfo sets it before InitItemData reads it.
        /// </summary>
        private List<proto.PbItem> mCurRuneList;
        //翻页列表相关-----------------------------------------

        XDictionary<int, List<proto.PbItem>> mItemDic = new XDictionary<int, List<proto.PbItem>>();

        /// <summary>
        /// Each page button mapped to its state controller, so SetBtnState can highlight one button
        /// and clear the rest.
        /// </summary>
        XDictionary<GameObject, BtnStateController> mPageBtnList = new XDictionary<GameObject, BtnStateController>();

        private List<GameObject> mRuneListObj = new List<GameObject>();
        private List<GameObject> mRuneBtn = new List<GameObject>();

        private GameObject mRuneContains;
        /// <summary>
        /// Id of the chest item that was opened; OnOpenEnd looks up its quality.
        /// </summary>
        private int CurItemid;
        public PanelGetRunes()
        {
            panelType = EPanelType.Content;

            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SHOW_RUNE_LIST);
        }

        public override void Init()
        {
            mPageItemLayout = this.GetChildUIScript<LayoutElement>("ShowGetRunes/ItemContains/RunesContains");
            // Each page is as wide as the panel, so one page fills the view; UpdateRuneList uses
            // this width as the paging step.
            mPageItemLayout.preferredWidth = GetRectTransform().rect.width;
            mPageItemContainer = this.GetChildUIScript<HorizontalLayoutGroup>("ShowGetRunes/ItemContains");
            mPageItemContainer.enabled = true;


            mTittle = this.GetChildUIScript<Text>("ShowGetRunes/Tittle");
            mBtnSure = FindChildObj("ShowGetRunes/BtnSure");
            mRuneChestImg = this.GetChildUIScript<Image>("OpenRuneChest/ChestImg");
            mShowRunePanel = FindChildObj("ShowGetRunes");
            mOpenChestPanel = FindChildObj("OpenRuneChest");


            mRuneContains = FindChildObj("ShowGetRunes/RunesContains");

            mBtnSure.GetChildUIScript<Text>("Text").SetTextById(11010);
            mTittle.SetTextById(9563);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnSure).onPointerClick += OnSureClick;
        }

        /// <summary>
        /// A drag to the right moves to the previous page and a drag to the left to the next,
        /// clamped to the first and last page. For example, on page 2 of 3, a drag to the left
        /// changes nothing. With a single page both limits are 0, so nothing is rebuilt.
        /// </summary>
        private void OnDragBegin(GameObject obj, PointerEventData data)
        {
            float deltaX = data.delta.x;
            int maxpageCount = mItemDic.Count - 1;
            int curPage = 0;
            if (deltaX > (float)0)
            {
                curPage = CurIndex - 1;
                curPage = curPage < 0 ? 0 : curPage;
            }
            else
            {
                curPage = CurIndex + 1;
                curPage = curPage > maxpageCount ? maxpageCount : curPage;
            }

            if (curPage != CurIndex)
            {
                CurIndex = curPage;
                UpdateRuneList();
                SetBtnState(mRuneBtn[CurIndex]);
            }
        }

        private void OnDrag(GameObject obj, PointerEventData data)
        {

        }

        private void OnDragEnd(GameObject obj, PointerEventData data)
        {

        }
        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {

        }

        public override void OnHide()
        {
            // mCurRuneList points at one of mItemDic's lists, so clearing it empties that page
            // before the whole map is cleared.
            CurIndex = 0;
            if (mCurRuneList != null)
            {
                mCurRuneList.Clear();
            } 
            if (mItemDic != null)
            {
                mItemDic.Clear();
            }
            mRuneMult = null;
        }

        public override void OnShow()
        {
            GetRuneParam param;
            // Nothing is built when m_params[0] is not a GetRuneParam.
            param = m_params[0] as GetRuneParam;
            if (param != null)
            {

                List<proto.PbItem> items = param.items;

                for (int i = 0, len = items.Count; i < len; i++)
                {

                    // Items 0 to 11 go on page 0 and 12 to 23 on page 1; for example, 25 items
                    // make three pages, the last holding one item.
                    int pageIndex = i / 12;
                    if (mItemDic.ContainsKey(pageIndex) == false)
                    {
                        mItemDic[pageIndex] = new List<proto.PbItem>();
                    }
                    mItemDic[pageIndex].Add(items[i]);
                }

                CurIndex = 0;
                CurItemid = param.ItemId;
                OpenRuneChest(CurItemid);

                UodateRuneBtn();

                UpdateRuneList();
            }
        }

        public override void Update()
        {

        }
        
        /// <summary>
        /// 打开符文宝盒
        /// </summary>
        /// <param name="ItemID"></param>
        private void OpenRuneChest(int ItemID)
        {
            // The chest view is shown first and the item grid stays hidden until ShowRuneList
            // runs.
            mOpenChestPanel.SetActive2(true);
            mShowRunePanel.SetActive2(false);

            mIconLoader.AddLoadIcon(mRuneChestImg, ItemID);

            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.ShowRuneBgEffect, this.mOpenChestPanel.transform, Vector3.zero);//创建特效

            // Any earlier timeout held in mOnOpenEnd is removed before a new one is set for one
            // second.
            GlobalLogic.gTimer.RemoveTimeout(mOnOpenEnd);
            this.mOnOpenEnd = OnOpenEnd;
            GlobalLogic.gTimer.SetTimeout(this.mOnOpenEnd, 1.0f);
        }
        Action<TimeoutInfo> mOnOpenEnd;
        private void OnOpenEnd(TimeoutInfo t)
        {
            // A chest of quality 5 gets the legend effect and a 1.5 s delay; any other quality, or
            // an id missing from the item table, gets the normal effect and 1.2 s.
            SimpleSingleton<UIEffectManager>.Instance.StopEffect(mOpenChestPanel.transform, eUIEffectType.ShowRuneBgEffect);

            TBL.X_Item.Data.Values itemConfig;
            eUIEffectType effectType = eUIEffectType.RuneOpenEffext;
            float showDelay = 1.2f;
            if (TBL.X_Item.Data.map.TryGetValue(CurItemid, out itemConfig))
            {
                effectType = itemConfig.quality == 5 ? eUIEffectType.RuneOpenEffextLegend : effectType;
                showDelay = itemConfig.quality == 5 ? 1.5f : 1.2f;
            }
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(effectType, this.mOpenChestPanel.transform, Vector3.zero);

            // The delay chosen above decides when the grid replaces the chest view.
            GlobalLogic.gTimer.RemoveTimeout(mShowRuneList);
            this.mShowRuneList = ShowRuneList;
            GlobalLogic.gTimer.SetTimeout(this.mShowRuneList, showDelay);
        }
        Action<TimeoutInfo> mShowRuneList;
        private void ShowRuneList(TimeoutInfo t)
        {
            // Swaps the chest view for the grid and highlights the first page button, if page
            // buttons exist.
            mOpenChestPanel.SetActive2(false);
            mShowRunePanel.SetActive2(true);

            SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(mOpenChestPanel.transform, eUIEffectType.RuneOpenEffext);

            if (mRuneBtn != null && mRuneBtn.Count > 0)
            {
                SetBtnState(mRuneBtn[0]);//设置按钮
            }
        }

        /// <summary>
        /// Called by the page list when it moves, so the highlighted button follows the visible
        /// page.
        /// </summary>
        private void OnPanelMove(int index)
        {
            if (mRuneBtn != null && mRuneBtn.Count > 0)
            {
                SetBtnState(mRuneBtn[index]);
            }
        }

        /// <summary>
        /// Page buttons appear only when there is more than one page; with a single page the button
        /// row is hidden.
        /// </summary>
        private void UodateRuneBtn()
        {
            if (mBtnItem == null)
            {
                mBtnItem = this.GetChildUIScript<MultplyItem>("ShowGetRunes/RuneBtnContains");
            }
            if (mItemDic.Count > 1)
            {
                mRuneBtn.Clear();
                mBtnItem.SetAndExeOnInit(mItemDic.Count, SetBtnInfo);
                mBtnItem.gameObject.SetActive2(true);
            }
            else
            {
                mBtnItem.gameObject.SetActive2(false);
            }



        }

        /// <summary>
        /// Stores the page index on the button for OnBtnClick and labels the button from 1. Its
        /// click handlers are cleared before one is added, so a reused button does not run
        /// OnBtnClick twice.
        /// </summary>
        private void SetBtnInfo(Transform trans, int index)
        {
            UIDescInfo info = trans.GetComponent<UIDescInfo>();
            mRuneBtn.Add(info.ActiveTag);
            UIGlobalFunction.Instance.AddObj2IdData(info.ActiveTag, "index", index);
            mPageBtnList.Add(info.ActiveTag, info.ActiveTag.GetComponent<BtnStateController>());
            info.Name.SetText(index + 1);
            UGUIClickHandler.Get(info.ActiveTag).RemoveAllHandler(true);
            UGUIClickHandler.Get(info.ActiveTag).onPointerClick += OnBtnClick;
        }

        private bool OnBtnClick(GameObject obj, PointerEventData data)
        {
            // Reads back the index that SetBtnInfo stored on this button.
            int mIndex = UIGlobalFunction.Instance.GetDataByObj(obj, "index");

            if (mIndex != CurIndex)
            {
                // A click on the page already shown does nothing.
                mPageMult.OnClick(mIndex);
                CurIndex = mIndex;
            }

            return true;
        }

        /// <summary>
        /// Works like a radio group: the given button is set to PRESSED and every other page button
        /// to NORMAL.
        /// </summary>
        private void SetBtnState(GameObject obj)
        {
            XList<KeyValuePair<GameObject, BtnStateController>> temComps = mPageBtnList.GetList();

            for (int i = 0, len = temComps.Count; i < len; i++)
            {
                KeyValuePair<GameObject, BtnStateController> pair = temComps[i];
                if (pair.Key == obj)
                {
                    pair.Value.SetState(BtnStateController.E_BtnState.PRESSED);
                }
                else
                {
                    pair.Value.SetState(BtnStateController.E_BtnState.NORMAL);
                }
            }
        }

        private void UpdateRuneList()
        {
            // The page list is fetched and set up only once; later calls reuse it.
            if (mPageMult == null)
            {
                mPageMult = this.GetChildUIScript<MultplyItem3D>("ShowGetRunes/ItemContains");
                mPageMult.MoveCallBack = OnPanelMove;
                mPageMult.deltaWidth = mPageItemLayout.preferredWidth;
            }
            // Rebuilds one page per dictionary entry and scrolls back to the first.
            mPageMult.CreatItems(mItemDic.Count, SetPageInfo);
            mPageMult.ResetPosition(0);

        }

        private void SetPageInfo(Transform trans, int index)
        {
            // mCurRuneList must be set before the slots are created, because InitItemData reads it
            // for each slot.
            mCurRuneList = mItemDic[index];
            MultplyItem mult = trans.GetComponent<MultplyItem>();
            mult.SetAndExeOnInit(mCurRuneList.Count, SetRuneInfo);
        }

        private void SetRuneInfo(Transform trans, int index)
        {
            InitItemData(trans, index);
            SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.ShowRuneBgEffect, trans, Vector3.zero);//创建特效
            mRuneListObj.Add(trans.gameObject);
        }

        private void InitItemData(Transform tran, int index)
        {
            // Slots beyond the number of items on the page are hidden.
            if (mCurRuneList.Count > index)
            {
                proto.PbItem item = mCurRuneList[index];
                UIDescInfo itemInfo = tran.GetComponent<UIDescInfo>();
                if (null != itemInfo)
                {
                    itemInfo.Count.SetText("x" + item.count);
                    TBL.X_Item.Data.Values value;
                    TBL.X_Hero.Data.Values hero;
                    Sprite spr = null;
                    string str = string.Empty;
                    // The frame quality stays 1 when the item is not in the item table, and the
                    // icon stays null.
                    int qulity = 1;
                    if (TBL.X_Item.Data.map.TryGetValue((int)item.id, out value))
                    {
                        spr = UIGlobalFunction.Instance.GetIconByItemId((int)item.id);
                        qulity = value.quality;

                    }

                    GetRuneParam param = this.m_params[0] as GetRuneParam;
                    // value is read here only when the item lookup above succeeds. features_cnt[0] is
                    // a hero id; when no hero matches, it is read as an occupation.
                    if (value != null && TBL.X_Hero.Data.map.TryGetValue(value.features_cnt[0], out hero))
                    {
                        if (param.mode == GetRuneParam.ShowMode.Runes)
                        {
                            str = hero.hero_name_e.GetStringById();
                        }
                        else if (param.mode == GetRuneParam.ShowMode.OpenChest)
                        {
                            // In OpenChest mode the hero's occupation, offset by 103, is used as a
                            // string id instead of the hero's name.
                            str = (hero.occupation+103).GetStringById();
                        }
                    }
                    else if (value != null)
                    {
                        int occupation = value.features_cnt[0];
                        int nameId = 0;
                        // Occupations outside the four listed leave nameId at 0, and the item's
                        // own name is shown instead.
                        switch (occupation)
                        {
                            case (int)StateEnum.EHeroStype.TANK:
                                nameId = 104;
                                break;
                            case (int)StateEnum.EHeroStype.HELP:
                                nameId = 105;
                                break;
                            case (int)StateEnum.EHeroStype.RADICAL:
                                nameId = 106;
                                break;
                            case (int)StateEnum.EHeroStype.ATTACK:
                                nameId = 107;
                                break;
                        }
                        if (nameId == 0)
                        {
                            str = value.name.GetStringById();
                        }
                        else
                        {
                            str = nameId.GetStringById();
                        }
                    }

                    itemInfo.Icon.sprite = spr;
                    itemInfo.Name.SetText(str);
                    mIconLoader.AddLoadQuality(itemInfo.Frame, qulity);

                    // Registers the small tip shown for this icon, using the same item id and
                    // sprite.
                    StateEnum.SmallTipsPanelParam prarams = new StateEnum.SmallTipsPanelParam();
                    prarams.obj = itemInfo.Icon.gameObject;
                    prarams.ItemId = (int)item.id;
                    prarams.IconSprite = itemInfo.Icon.sprite;
                    UIGlobalFunction.Instance.RegistShowSamllTipHandler(prarams);

                    tran.gameObject.SetActive2(true);
                }
            }
            else
            {
                tran.gameObject.SetActive2(false);
            }
        }

        /// <summary>
        /// Confirm button; returns true after hiding the panel.
        /// </summary>
        private bool OnSureClick(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this);
            return true;
        }

        bool mIsDisposed = false;
        /// <summary>
        /// The mIsDisposed flag makes repeat calls do nothing; both stage timeouts are removed so
        /// neither callback runs after disposal.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed) { return; }
            mIsDisposed = true;
            base.Dispose();

            //删除操作

            UGUIClickHandler.Get(mBtnSure).RemoveAllHandler(true);

            mRuneMult = mRuneMult.TryDispose();
            mBtnItem = mBtnItem.TryDispose();
            mTittle = mTittle.TryDispose();
            mBtnSure = mBtnSure.TryDispose();
            mRuneChestImg = mRuneChestImg.TryDispose();
            mShowRunePanel = mShowRunePanel.TryDispose();
            mOpenChestPanel = mOpenChestPanel.TryDispose();
            mPageBtnList = mPageBtnList.TryDispose();
            mRuneListObj = mRuneListObj.TryDispose();
            mRuneBtn = mRuneBtn.TryDispose();

            GlobalLogic.gTimer.RemoveTimeout(mOnOpenEnd);
            GlobalLogic.gTimer.RemoveTimeout(mShowRuneList);

        }


    }
}
