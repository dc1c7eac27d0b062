/*
 * Drives the skin carousel on the hero detail screen. It loads the selected hero's skin ids, sorts
 * them by the skin table's order field, and builds one item per skin through a MultplyItem. Each
 * item gets its price, lock, tags and bonus text. Selection is held in mSelectedIndex, and clicks,
 * drags and the previous/next calls all change it. ChangeSkin then writes the chosen id into the
 * shared GlobalData.CurSkinID and asks the parent view to refresh its model and buy area. Init
 * must run before OnShow or UpdateView, and OnHide resets the state so the next show starts from
 * the hero's stored or equipped skin.
 */
namespace DRALEBEX
{
using System;
using System.Collections.Generic;
using UnityEngine;
	using UnityEngine.UI;
	using TBL;
using proto;
	using dataconfig;
	using UnityEngine.EventSystems;

	/// <summary>
	/// DESC：Hero详细界面皮肤相关界面逻辑
	/// </summary>
	public class PanelHeroDetailSkinView :
	 System.IDisposable
	{
        private PanelHeroDetailView mParentView = null;
        private float mOffsetPosX = 180; //Skill初始位置相对屏幕中心的偏移量
        private HeroSkinItemsController mSkinItemController;

        private GameObject itemPrefab;
		//英雄技能容器
        private GameObject mHeroSkillsContainer;
        /// <summary>
        /// Item objects in index order, filled by SetSkinItem as MultplyItem builds them, so
        /// position i matches mSkinList[i].
        /// </summary>
        private List<GameObject> mListSkinItems = new List<GameObject>();
        private List<uint> mActiveSkins;
        /// <summary>
        /// After LoadCurHeroSkinsId this field and mSkinIdList refer to the same list object, so
        /// indices taken from either agree.
        /// </summary>
        private List<int> mSkinList;//英雄皮肤数据容器
        private List<int> mSkinIdList;//英雄皮肤数据容器
        /// <summary>
        /// Maps each built item to its description component; SetSelectedTag walks its pairs by
        /// position and treats position i as skin index i.
        /// </summary>
        private XDictionary<GameObject, HeroSkinListItemDesc> mDicItemDescs;
        private MultplyItem multplyItem;

        private bool mIsCurHeroActive = true;
        /// <summary>
        /// Index into mSkinList of the centred skin; -1 means no skin is selected.
        /// </summary>
        private int mSelectedIndex = -1;
		private int mCurHeroSkinId;
        private proto.PbHero mCurHeroData = null;
        private GameObject mHeroUnActiveNoteObj;
        private Text mHeroUnActiveNote;
        private BtnStateController mHeroActiveNoteStateController;
        /// <summary>
        /// Hero id last seen by UpdateView; 0 forces FlushData on the next UpdateView, which OnHide
        /// relies on.
        /// </summary>
        private int mCurHeroId = 0;
        public PanelHeroDetailSkinView(PanelHeroDetailView view)
        {
            mParentView = view;
            mDicItemDescs = new XDictionary<GameObject, HeroSkinListItemDesc>();
            mSkinIdList = new List<int>();
            // The controller gets a back reference to this view and receives the built item list
            // in ShowSkinItems.
            mSkinItemController = new HeroSkinItemsController(this);
        }
        public int SelectedIndex
        {
            get { return this.mSelectedIndex; }
        }
        #region 初始化
        public void Init()
        {
            // Child lookups are by fixed path under the parent view, so every later method depends
            // on these fields being set here first.
            mHeroSkillsContainer = mParentView.FindChildObj("SkinView/SkinList");
            itemPrefab = mParentView.FindChildObj("SkinView/DescInfo/SkinList/container/HeroSkillItem");
            mHeroUnActiveNoteObj = mParentView.FindChildObj("SkinView/HeroUnActiveNote");
            mHeroUnActiveNote = mParentView.GetChildUIScript<Text>("SkinView/HeroUnActiveNote/Note");
            mHeroActiveNoteStateController = mHeroUnActiveNoteObj.GetComponent<BtnStateController>();
            // On iPhone X layouts the whole skin panel is shifted left by the configured offset.
            if (GameConfig.IsIphonex)
            {
                RectTransform skinViewRT = ExtensionMethods.GetRectTransform(mParentView.FindChildObj("SkinView"));
                skinViewRT.SetAnchoredPosX(skinViewRT.anchoredPosition.x - GameConfig.IphonexOffsetX);
            }
            InitComponentText();
            InitEvent();
        }

        public void LoadHeroSkinID()
        {
            mSkinIdList.Clear();
            int heroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            // Replaces the list reference with the one returned for the hero; the Clear above
            // empties the previous list before the swap.
            mSkinIdList = UIGlobalFunction.Instance.GetHeroSkinIdsOnSelect(heroId, false, false, true);
            SortSkinList();
        }

        private void SortSkinList()
        {
            // Sorts ascending by the skin table's order value, e.g. orders 3 and 1 place the
            // order-1 skin first.
            mSkinIdList.Sort((int item1, int item2) =>
            {
                TBL.X_Skin.Data.Values x_SkinData1 = GetSkinData(item1);
                TBL.X_Skin.Data.Values x_SkinData2 = GetSkinData(item2);
                return x_SkinData1.order - x_SkinData2.order;
            });
        }

        private TBL.X_Skin.Data.Values GetSkinData(int id)
        {
            TBL.X_Skin.Data.Values x_SkinData = null;
            // Leaves the result null when the id is not in the skin table.
            TBL.X_Skin.Data.map.TryGetValue(id, out x_SkinData);
            return x_SkinData;
        }

        protected void InitComponentText()
        {
        }

        public void InitEvent()
        {
            // Drag events come from the list container as a whole, not from individual items.
            UGUIDragHandler.Get(mHeroSkillsContainer).onBeginDrag += OnBeginDragSkinItem;
            UGUIDragHandler.Get(mHeroSkillsContainer).onDrag += OnDragSkinItem;
            UGUIDragHandler.Get(mHeroSkillsContainer).onEndDrag += OnEndDragSkinItem;
        }
        private void SetCurSelectedSkinID()
        {
            // The index is looked up from mCurHeroSkinId; if that id is not in the list, the
            // shared CurSkinID is reset to 0.
            mSelectedIndex = GettedOnHeroSkinIndex();
            if (mSelectedIndex == -1)
            {
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID = 0;
            }
            else
            {
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID = mSkinList[mSelectedIndex];
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 开始拖拽英雄皮肤选择项事件处理
        /// </summary>
        private void OnBeginDragSkinItem(GameObject obj, PointerEventData data)
        {
            // With no selection there is nothing to drag from, so the controller is not told that
            // a drag has begun.
            if (mSelectedIndex < 0)
            {
                return;
            }
            mSkinItemController.OnBeginDragSkinItem();
        }

        /// <summary>
        /// 拖拽英雄皮肤选择项事件处理
        /// </summary>
        private void OnDragSkinItem(GameObject obj, PointerEventData data)
        {
            mSkinItemController.OnDragSkinItem(data);
        }

        /// <summary>
        /// 结束拖拽英雄皮肤选择项事件处理
        /// </summary>
        private void OnEndDragSkinItem(GameObject obj, PointerEventData data)
        {
            if (mSelectedIndex < 0)
            {
                return;
            }
            mSkinItemController.OnEndDragSkinItem();
        }

        //获取前一个皮肤
        public void SelectPreSkin()
        {
            // No bounds check is done here; ChangeSkin only applies an index inside the list.
            this.mSelectedIndex--;
            ChangeSkin();
        }

        //获取后一个皮肤
        public void SelectNextSkin()
        {
            this.mSelectedIndex++;
            ChangeSkin();
        }

        private void SetUnShowSkinItemUnActive()
        {
            for (int i = 0; i < mListSkinItems.Count; i++)
            {
                GameObject gbj = mListSkinItems[i];
                if (null == gbj) continue;
                // Only the selected item and up to two neighbours on each side stay active. For
                // example, selected 5 keeps items 3 to 7, and selected -1 keeps items 0 and 1.
                if (i < mSelectedIndex - 2 || i > mSelectedIndex + 2)
                {
                    //不控制位置
                    gbj.SetActive2(false);
                }
                else
                {
                    gbj.SetActive2(true);
                }
            }
        }
        #endregion
        #region 数据
        protected void FlushData()
		{
			// Runs only when the hero changes. It takes the skin id already held in GlobalData, or
			// the hero's equipped skin when that id is 0.
			uint heroId = (uint)SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
			mCurHeroSkinId = SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID;
			// 默认返回该英雄已穿戴皮肤
			mCurHeroSkinId = (mCurHeroSkinId != 0) ? mCurHeroSkinId : 
                SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId((int)heroId);
		}

        private void LoadCurHeroSkinsId()
        {
            LoadHeroSkinID();
            //mSkinList得到当前英雄的皮肤ID
            mSkinList = mSkinIdList;
            // Must run after the lists are reloaded, because the index is searched in the fresh
            // list.
            SetCurSelectedSkinID();
        }
        #endregion


        #region 界面操作
        public void OnShow()
        {
            // Order matters: UpdateView rebuilds items and selection, the end-drag call lets the
            // controller settle on that selection, then draw order and visibility are updated.
            UpdateView();
            OnEndDragSkinItem(null, null);
            UpdateAllItemsOrder();
            SetUnShowSkinItemUnActive();
        }

        public int GettedOnHeroSkinIndex()
        {
            int selectedIndex = -1;
            int heroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            int curHeroSkinId = mCurHeroSkinId;
            // Stops at the first match and returns -1 when the current skin id is absent.
            for (int i = 0; i < mSkinIdList.Count; i++)
            {
                if (mSkinIdList[i] == curHeroSkinId)
                {
                    selectedIndex = i;
                    break;
                }
            }
            return selectedIndex;
        }

        /// <summary>
        /// 设置选择的当前锁定item
        /// id是itemId
        /// </summary>
        public void SetIndexById(int id)
        {      
            int selectedIndex = -1;
            int heroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            int curHeroSkinId = id;
            // With no break, a repeated id resolves to its last position; an unknown id leaves the
            // selection at -1.
            for (int i = 0; i < mSkinIdList.Count; i++)
            {
                if (mSkinIdList[i] == curHeroSkinId)
                {
                    selectedIndex = i;
                }
            }
            mSelectedIndex = selectedIndex;
            // Repeats the OnShow tail so the controller, draw order and visible window follow the
            // new index.
            OnEndDragSkinItem(null, null);
            UpdateAllItemsOrder();
            SetUnShowSkinItemUnActive();
        }

        /// <summary>
        /// 更新界面时触发
        /// </summary>
        public void UpdateView()
        {
            // FlushData runs only on a hero switch, so a skin chosen earlier for the same hero is
            // kept across refreshes.
            if (mCurHeroId != SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID)
            {
                mCurHeroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
                FlushData();
            }
            LoadCurHeroSkinsId();
            //刷新皮肤界面
            ShowSkinItems();
            // ShowSkinItems must run first, because ChangeSkin tags and describes items through
            // mDicItemDescs.
            ChangeSkin();
        }
		/// <summary>
		/// 显示所有皮肤
		/// </summary>
        private void ShowSkinItems()
        {
            if (null == multplyItem)
            {
                multplyItem = mHeroSkillsContainer.GetComponent<MultplyItem>();
            }
            // Called with a count of zero before the lists are cleared, then again below with the
            // real count and SetSkinItem as the per-item callback.
            multplyItem.SetAndExeOnInit(0, null);

            uint heroId = (uint)SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            mIsCurHeroActive = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive(heroId);
            // For a hero the player has not activated, the note starts in the pressed state with
            // text id 86; SetSkinStateNote may replace it when ChangeSkin runs.
            if (!mIsCurHeroActive)
            {
                mHeroActiveNoteStateController.SetState(BtnStateController.E_BtnState.PRESSED);
                mHeroUnActiveNote.SetTextById(86);
            }
            mDicItemDescs.Clear();
            mListSkinItems.Clear();

            // With no skins the item lists stay empty and the controller is not given a new list.
            if (mSkinIdList.Count == 0)
            {
                return;
            }
            multplyItem.SetAndExeOnInit(mSkinList.Count, SetSkinItem);
            UpdateAllItemsOrder();
            SetUnShowSkinItemUnActive();

            // The controller receives the list only after SetSkinItem has filled it for every
            // index.
            mSkinItemController.SetItems(mListSkinItems);
        }

        /// <summary>
		/// 设置皮肤Item
		/// </summary>
        protected void SetSkinItem(Transform obj, int index)
        {
            // Places the item left, centre or right of the selection by the 180 offset, e.g. with
            // selected 2, item 0 goes to x=-180, item 2 to 0 and item 4 to 180.
            if (index == mSelectedIndex)
            {
                obj.SetAnchoridPositionX(0);
            }
            else if (index < mSelectedIndex)
            {
                obj.SetAnchoridPositionX(-mOffsetPosX);
            }
            else
            {
                obj.SetAnchoridPositionX(mOffsetPosX);
            }

            mListSkinItems.Add(obj.gameObject);
            SetSkinItemData(obj, index);
            // Handlers are removed first because MultplyItem may hand back the same transforms on
            // a rebuild; without this, clicks would stack.
            UGUIClickHandler.Get(obj).RemoveAllHandler();
            UGUIClickHandler.Get(obj).onPointerClick += ClickSkinItem;
        }

        private bool ClickSkinItem(GameObject obj, PointerEventData data)
        { 
            // Reads the "Index" value stored on the object by SetSkinItemData.
            uint skinIndex= (uint)UIGlobalFunction.Instance.GetDataByObj(obj, "Index");
            // Clicking the already centred item does nothing; with mSelectedIndex at -1 the values
            // never match.
            if(skinIndex == mSelectedIndex)
            {
                return true;
            }
            mSelectedIndex = (int)skinIndex;
            mSkinItemController.ClickSkinItem(obj);
            ChangeSkin();
            return true;
        }

        private void UpdateAllItemsOrder()
        {
            for (int i = 0; i < mListSkinItems.Count; i++)
            {
                Transform t = mListSkinItems[i].transform;
                // The sibling index falls with distance from the selection, so the selected item
                // is drawn last and sits on top. For example, with 5 skins and selected 2, items 0
                // to 4 get 3, 4, 5, 4 and 3.
                t.SetSiblingIndex(mSkinList.Count - Mathf.Abs(mSelectedIndex - i));
            }
        }

        public void ChangeSkin()
        {
            // Only an index inside the list updates the shared skin id and the tags; the note and
            // the parent view refresh either way, using the last valid mCurHeroSkinId.
            if (null != mSkinList && mSkinList.Count > mSelectedIndex && mSelectedIndex >= 0)
            {
                SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID = mSkinList[mSelectedIndex];
                mCurHeroSkinId = mSkinList[mSelectedIndex];
                SetSelectedTag();            
            }
            
            SetSkinStateNote();
            mParentView.ShowSpecailSkinMode(mCurHeroSkinId);
            mParentView.SetBuyView();
        }

        private void SetSkinStateNote()
        {
            // Starts hidden and is shown with one of three texts: the equipped owned skin shows
            // text 115. An owned skin that is not equipped on an inactive hero shows 87. A skin
            // that is not owned on an inactive hero shows 30311.
            mHeroUnActiveNoteObj.SetActive2(false);
            int heroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            bool ishaveSkin = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin(heroId, mCurHeroSkinId);
            if (ishaveSkin)
            {
                // The note's state is set back to normal only for owned skins; otherwise the state
                // set in ShowSkinItems stays.
                mHeroActiveNoteStateController.SetState(BtnStateController.E_BtnState.NORMAL);
                int curGettedSkinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(heroId);
                if(curGettedSkinId == mCurHeroSkinId)
                {
                    mHeroUnActiveNoteObj.SetActive2(true);
                    mHeroUnActiveNote.SetTextById(115);
                }
                else if (!mIsCurHeroActive)
                {
                    mHeroUnActiveNoteObj.SetActive2(true);
                    mHeroUnActiveNote.SetTextById(87);
                }
            }
            else
            {
                if (!mIsCurHeroActive)
                {
                    mHeroUnActiveNoteObj.SetActive2(true);
                    mHeroUnActiveNote.SetTextById(30311);
                }
            }
        }
        
        private void SetSelectedTag()
        {
            List<KeyValuePair<GameObject, HeroSkinListItemDesc>> pairs = mDicItemDescs.GetList();
            for (int i = 0; i < pairs.Count; i++)
            {
                HeroSkinListItemDesc desc = pairs[i].Value;
                if (null != desc)
                {
                    // The SelectedTag object is shown on every item except the selected one.
                    bool active = !(i == mSelectedIndex);
                    desc.SelectedTag.SetActive2(active);
                    if(active)
                    {
                        // On the other items the two bonus lines are hidden; the selected item has
                        // them rebuilt from its table row.
                        desc.Discription.gameObject.SetActive2(!active);
                        desc.Discription1.gameObject.SetActive2(!active);
                    }
                    else
                    {
                        TBL.X_Skin.Data.Values skinData;
                        if (TBL.X_Skin.Data.map.TryGetValue(mSkinList[i], out skinData))
                        {
                            CreateDescriptionItems(skinData, desc);
                        }
                    }
                    //Limited Note
                    UpdateLimitedTimeNote(i, desc);
                }
            }
        }

        private void UpdateLimitedTimeNote(int index, HeroSkinListItemDesc desc)
        {
            // Skips indices past the skin list and missing descriptions.
            if (mSkinIdList.Count <= index || null == desc)
            {
                return;
            }
            if (index != mSelectedIndex)
            {
                desc.LimitedTimeNoteObj.SetActive2(false);
            }
            else
            {
                // Also syncs mCurHeroSkinId to the selected skin's id.
                mCurHeroSkinId = mSkinList[index];
                ShowLimitedTimeNote(mCurHeroSkinId, desc);
            }
        }

        private void SetSkinItemData(Transform obj, int index)
        {
            TBL.X_Skin.Data.Values skinData;
            // Skins missing from the table get no data, no dictionary entry and no stored "ID" or
            // "Index".
            if (TBL.X_Skin.Data.map.TryGetValue(mSkinList[index], out skinData))
            {
                HeroSkinListItemDesc skinDesc = obj.GetComponent<HeroSkinListItemDesc>();

                // The check stops a second Add when the same object is filled again.
                if (!mDicItemDescs.ContainsKey(obj.gameObject))
                {
                    mDicItemDescs.Add(obj.gameObject, skinDesc);
                }
                TBL.X_Hero.Data.Values heroData = UIGlobalFunction.Instance.GetHeroConfigurationDataById(skinData.heroId);
                //Price
                SetSkinPriceView(skinData.id, skinDesc);

                skinDesc.Name.SetTextById(skinData.name);
                bool ishaveSkin = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetIsHaveSkin(heroData.id, skinData.id);
                skinDesc.LockIcon.SetActive2(!ishaveSkin);
                CreateDescriptionItems(skinData, skinDesc);
                ShowLimitedTimeNote(skinData.id, skinDesc);
                SetHeroTag(skinData, skinDesc);
                // The skin's icon field is parsed with int.Parse, so it must hold integer text or
                // a FormatException is thrown.
                mParentView.mIconLoader.AddLoadSkin(skinDesc.mSkinImage, skinData.heroId, int.Parse(skinData.icon),0);

                // These values are read back by object; ClickSkinItem uses "Index" to map a click
                // to a position.
                UIGlobalFunction.Instance.AddObj2IdData(obj.gameObject, "ID", skinData.id);
                UIGlobalFunction.Instance.AddObj2IdData(obj.gameObject, "Index", index);
            }
        }

        private void SetSkinPriceView(int Id, HeroSkinListItemDesc itemDesc)
        {
            if (null == itemDesc)
            {
                return;
            }
            int heroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            bool isHaveSkin = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsSkinGet((uint)heroId, (uint)Id);
            // Owned skins show no price at all.
            if (isHaveSkin)
            {
                itemDesc.PriceZone.SetActive2(false);
                return;
            }
            // Without a mall entry the price zone is left as it was.
            dataconfig.x_mall_conf mMallInfo = UIGlobalFunction.Instance.GetMallInfoByItemId(Id, -1);
            if (null != mMallInfo)
            {
                //限时购买
                int defaultCostId = mMallInfo.initialbuy_type[0];
                // When the first cost type is OtherType or Gifts, the skin is shown as not buyable
                // and the price is hidden.
                if (null != mMallInfo && (CostType.OtherType == defaultCostId || CostType.Gifts == defaultCostId))
                {
                    ///不可购买
                    itemDesc.PriceZone.SetActive2(false);
                }
                else
                {
                    //价格
                    SetPriceView(mMallInfo, itemDesc);
                }
            }
        }

        private void SetPriceView(dataconfig.x_mall_conf mMallData, HeroSkinListItemDesc Desc)
        {
            if (null == mMallData)
            {
                return;
            }
            Desc.PriceZone.SetActive2(true);
            float leftPrice = 0;
            float rightPrice = 0;

            int leftPriceType = 0;
            int rightPriceType = 0;
            // Each of the two price slots uses its discounted count when non-zero, else its
            // initial count; a zero initial count leaves the slot at price 0 and type 0. For
            // example, initial counts 100 and 0 with discount counts 80 and 0 give left 80 and an
            // empty right slot.
            if (mMallData.initialbuy_cnt[0] != 0)
            {
                if (mMallData.discountbuy_cnt[0] != 0)
                {
                    leftPrice = mMallData.discountbuy_cnt[0];
                }
                else
                {
                    leftPrice = mMallData.initialbuy_cnt[0];
                }
                leftPriceType = mMallData.initialbuy_type[0];
            }
            if (mMallData.initialbuy_cnt[1] != 0)
            {
                if (mMallData.discountbuy_cnt[1] != 0)
                {
                    rightPrice = mMallData.discountbuy_cnt[1];
                }
                else
                {
                    rightPrice = mMallData.initialbuy_cnt[1];
                }
                rightPriceType = mMallData.initialbuy_type[1];
            }
            Desc.LeftPriceImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(leftPriceType);
            Desc.RightPriceImg.sprite = UIGlobalFunction.Instance.GetIconByItemId(rightPriceType);
            Desc.LeftPriceText.SetText(leftPrice.ToString());
            Desc.RightPriceText.SetText(rightPrice.ToString());
            // A type of 0 means no second currency, so the right price is hidden and the left one
            // moves to x=26; otherwise both show, with the left at x=-50.
            if(rightPriceType == 0)
            {
                Desc.mRightPrice.SetActive2(false);
                Desc.mLeftPrice.transform.SetLocalPositionX(26);
            }
            else
            {
                Desc.mRightPrice.SetActive2(true);
                Desc.mLeftPrice.transform.SetLocalPositionX(-50);
            }
            
        }

        private void ShowLimitedTimeNote(int id, HeroSkinListItemDesc itemDesc)
        {
            if(null == itemDesc)
            {
                return;
            }
            int heroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            bool isHaveSkin = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsSkinGet((uint)heroId, (uint)id);
            // Owned skins never show the limited-time note.
            if (isHaveSkin)
            {
                itemDesc.LimitedTimeNoteObj.SetActive2(false);
                return;
            }
            dataconfig.x_mall_conf mMallInfo = UIGlobalFunction.Instance.GetMallInfoByItemId(id, -1);
            if (null != mMallInfo)
            {
                // Shown only when the mall entry is inside its limited period, its display type is
                // 0 and the player owns the hero.
                bool isLimitItem = UIGlobalFunction.Instance.IsMallDataInLimiteTime(mMallInfo, false) && 0 == mMallInfo.displaytype
                    && SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroGet((uint)heroId);

                itemDesc.LimitedTimeNoteObj.SetActive2(isLimitItem);
                itemDesc.LimitedTimeNote.SetTextById(30331);
            }
        }
        

        private void CreateDescriptionItems(TBL.X_Skin.Data.Values data, HeroSkinListItemDesc itemDesc)
        {
            string addDes = data.description.GetStringById();
            if (null != itemDesc && null != data)
            {
                // Bonus values are stored in hundredths and shown with integer division, so 250 is
                // shown as 2 through format string 7010.
                int talentValue = data.rune_addition;
                if (talentValue > 0)
                {
                    itemDesc.Discription.gameObject.SetActive2(true);
                    string value = 7010.GetStringById(new string[] { (talentValue / 100).ToString() });
                    // The bonus name and the value are wrapped in separate rich-text colour tags;
                    // each line is shown only when its bonus is above zero.
                    itemDesc.Discription.SetText("<color=#b2f9fd>" + 1011.GetStringById() + "</color><color=#ffae00>+" + value + "</color>");
                }
                else
                {
                    itemDesc.Discription.gameObject.SetActive2(false);
                }

                talentValue = data.silver_key_addition;
                if (talentValue > 0)
                {
                    string mulValue = 7010.GetStringById(new string[] { (talentValue / 100).ToString() });
                    itemDesc.Discription1.gameObject.SetActive2(true);
                    itemDesc.Discription1.SetText("<color=#b2f9fd>" + 1014.GetStringById() + "</color><color=#ffae00>+" + mulValue + "</color>");
                }
                else
                {
                    itemDesc.Discription1.gameObject.SetActive2(false);
                }
            }
        }

        private void SetHeroTag(TBL.X_Skin.Data.Values skinData, HeroSkinListItemDesc itemDesc)
        {
            bool isNew = (skinData.new_hero > 0);
            bool isTrial = false;
            //获取对应英雄Id的onwerSkins数据
            proto.PbSkin skinData2 = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetSkinDataById(skinData.heroId, skinData.id);
            if (null != skinData2)
            {
                isTrial =SimpleSingleton<DataManager>.Instance.PlayerInfo.IsTrailSkin((uint)skinData.heroId, skinData.id);
            }
            StateEnum.ItemValidPeriodParam validPeriodParam = new StateEnum.ItemValidPeriodParam();
            validPeriodParam.IsNew = isNew;
            validPeriodParam.IsTrial = isTrial;
            UIGlobalFunction.Instance.SetHeroStateNote(validPeriodParam, itemDesc.HeroState, itemDesc.HeroStateNote);
            // The state badge is shown when the skin is new, on trial, or both.
            itemDesc.HeroState.gameObject.SetActive2(isNew||isTrial);
            SetHeroDiscountTag(skinData.id, itemDesc);
        }

        private void SetHeroDiscountTag(int skinId, HeroSkinListItemDesc itemDesc)
        {
            if(null == itemDesc)
            {
                return;
            }
            //Discount
            itemDesc.PriceDiscountObj.SetActive2(false);
            dataconfig.x_mall_conf mMallInfo = UIGlobalFunction.Instance.GetMallInfoByItemId(skinId, -1);
            if (null == mMallInfo)
            {
                return;
            }
            int initialbuyCount = mMallInfo.initialbuy_cnt[0];
            int discountCount = mMallInfo.discountbuy_cnt[0];
            if (initialbuyCount != 0 && discountCount != 0)
            {
                //折扣
                itemDesc.PriceDiscountObj.SetActive2(true);
                // The discount is a percentage of the first slot's initial price. For example,
                // discount 80 and initial 100 give 80, shown as "+80"; any ratio of 1 or less gets
                // a "-" prefix instead.
                float discount = 100f * discountCount / initialbuyCount;
                string discountStr = discount.ToString("0");
                string noteText = (discount>1f) ? "+" : "-";
                noteText += discountStr;
                noteText = 7010.GetStringById(new string[] { noteText });
                itemDesc.PriceDiscountNote.SetText(noteText);
            }
            
        }
        #endregion

        #region 释放资源
        public void OnDestroy()
        {
            // Drag handlers come off the container and click handlers off each built item before
            // the references are dropped.
            UGUIDragHandler.Get(mHeroSkillsContainer).RemoveAllHandler();
            UGUIDragHandler.Get(mHeroSkillsContainer).RemoveAllHandler();
            //Click
            for (int i = 0; i < mListSkinItems.Count; i++)
            {
                GameObject gbj = mListSkinItems[i];
                if (null != gbj)
                {
                    UGUIClickHandler.Get(gbj).RemoveAllHandler();
                }
            }
            mParentView = null;
            itemPrefab = null;
            mHeroSkillsContainer = null;
            mSkinList = null;
            mSkinIdList = null;
            mDicItemDescs = null;
            mListSkinItems = null;
            multplyItem = null;
            mCurHeroData = null;
            mHeroUnActiveNote = null;
        }

        public void OnHide()
        {
            mDicItemDescs.Clear();
            // Clearing the shared skin id, the selection and mCurHeroId makes the next UpdateView
            // run FlushData and reload the stored or equipped skin.
            SimpleSingleton<DataManager>.Instance.GlobalData.CurSkinID = 0;
            mSelectedIndex = -1;
            mCurHeroId = 0;
        }

        private bool mDisposed;

        public virtual void Dispose()
        {
            // The flag makes a second Dispose call do nothing.
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            UGUIDragHandler.Get(mHeroSkillsContainer).RemoveAllHandler();
            //Click
            for (int i = 0; i < mListSkinItems.Count; i++)
            {
                GameObject gbj = mListSkinItems[i];
                if (null != gbj)
                {
                    UGUIClickHandler.Get(gbj).RemoveAllHandler();
                }
            }
            // Each held object is passed through TryDispose and the field takes the returned
            // value; the plain lists are only set to null.
            mParentView = mParentView.TryDispose();
            itemPrefab = itemPrefab.TryDispose();
            mHeroSkillsContainer = mHeroSkillsContainer.TryDispose();
            mSkinItemController = mSkinItemController.TryDispose();
            mSkinList = null;
            mSkinIdList = null;
            mDicItemDescs = mDicItemDescs.TryDispose();
            mListSkinItems = mListSkinItems.TryDispose();
            multplyItem = multplyItem.TryDispose();
            mCurHeroData = null;
            mHeroUnActiveNote = mHeroUnActiveNote.TryDispose();
        }
        #endregion
    }
}
