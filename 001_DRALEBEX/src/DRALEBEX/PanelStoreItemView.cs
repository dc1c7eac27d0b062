/*
 * Drives the item list of a store sub-page, with four category tabs that filter one shared list of
 * mall entries fetched through GetItemList(6). On the first UpdateItemList after a show, a
 * MultplyItem creates one frame per entry through the CreateItemFrame callback. Later refreshes
 * (tab clicks, purchases) reuse those frames by index and re-run SetItemFrameInfo.
 * SetItemFrameInfo stores Type/ID/LimitNum/BuyNum on each frame; OnItemClick reads them back to
 * either show a limit tip or dispatch the buy-panel command. OnHide destroys the frames and clears
 * mMultplyItem, so the next OnShow rebuilds them.
 */
using System.Collections.Generic;
using UnityEngine;
using DRALEBEX;
using System;
using dataconfig;
using UnityEngine.EventSystems;
using static TBL.X_Item.Data;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class PanelStoreItemView : BasePanelSubPageView
	{
        /// <summary>
        /// Values are compared with each entry's storesmalltype in IsItemCanShow; ALL skips that
        /// comparison and shows every entry.
        /// </summary>
        public enum mEItemType  // 商品大类
        {
            ALL = 0,   // 全部
            HOT =3,   // 热门
            DAILY = 1,   // 每日
            ROOKIE = 2,   // 新手
        }

        private GameObject mBtnAll;
        private GameObject mBtnHot;
		private GameObject mBtnDaily;
		private GameObject mBtnRookie;

		private Text mAllText;
		private Text mHotText;
		private Text mDailyText;
		private Text mRookieText;

        private mEItemType mCurType = mEItemType.ALL;       // 商品类型
		private MultplyItem mMultplyItem;

		/// <summary>
		/// Frames are kept in creation order, so a frame's position matches its index into
		/// mItemInfo on later refreshes.
		/// </summary>
		private List<GameObject> mItemFrameList ;
		private List<x_mall_conf> mItemInfo;
		private PanelStoreView mParentView;

        bool mDisposed;

        /// <summary>
        /// Maps each tab button to its category so one click handler can serve all four tabs.
        /// </summary>
        private Dictionary<GameObject,mEItemType> mDicBtnType = new Dictionary<GameObject, mEItemType>();
        /// <summary>
        /// Holds each tab's state controller; SetBtnState walks it to show which tab is pressed.
        /// </summary>
        private XDictionary<GameObject, BtnStateController> mDicBtnControll = new XDictionary<GameObject, BtnStateController>();

		public PanelStoreItemView (GameObject obj, PanelStoreView parentView)
		{
			RootObj = obj;
			mParentView = parentView;
			// Both lists must exist before Init runs, because Init clears mItemInfo.
			mItemFrameList = new List<GameObject>();
			mItemInfo = new List<x_mall_conf>();
			Init ();
		}

		public override void Init ()
		{
			mBtnAll = RootObj.FindChildObj ("TopView/BtnAll");
			mBtnDaily = RootObj.FindChildObj ("TopView/BtnDaily");
			mBtnHot = RootObj.FindChildObj ("TopView/BtnHot");
			mBtnRookie = RootObj.FindChildObj ("TopView/BtnRookie");

			mAllText = RootObj.GetChildUIScript<Text> ("TopView/BtnAll/TextAll");
			mDailyText = RootObj.GetChildUIScript<Text> ("TopView/BtnDaily/TextAttack");
			mHotText = RootObj.GetChildUIScript<Text> ("TopView/BtnHot/TextAll");
			mRookieText = RootObj.GetChildUIScript<Text> ("TopView/BtnRookie/TextDefend");

            // Dictionary.Add throws on a null or repeated key, so each of the four child lookups
            // above must return a distinct object.
            mDicBtnType.Add(mBtnAll, mEItemType.ALL);
            mDicBtnType.Add(mBtnDaily, mEItemType.DAILY);
            mDicBtnType.Add(mBtnHot, mEItemType.HOT);
            mDicBtnType.Add(mBtnRookie, mEItemType.ROOKIE);

            mDicBtnControll.Add(mBtnAll, mBtnAll.GetComponent<BtnStateController>());
            mDicBtnControll.Add(mBtnDaily, mBtnDaily.GetComponent<BtnStateController>());
            mDicBtnControll.Add(mBtnHot, mBtnHot.GetComponent<BtnStateController>());
            mDicBtnControll.Add(mBtnRookie, mBtnRookie.GetComponent<BtnStateController>());

            mItemInfo.Clear();
            // The list is fetched with a fixed argument of 6 whatever tab is active; tabs only
            // change which frames are visible.
            mItemInfo = GetItemList(6);
            InitText ();
			InitEvent ();
		}

		private void InitText()
		{
			mAllText.SetTextById (30306);
			mHotText.SetTextById (30307);
			mDailyText.SetTextById (30308);
			mRookieText.SetTextById (30309);
		}

		public override void InitEvent ()
		{
			UGUIClickHandler.Get (mBtnAll).onPointerClick += OnChangeTypeClick;
			UGUIClickHandler.Get (mBtnDaily).onPointerClick += OnChangeTypeClick;
			UGUIClickHandler.Get (mBtnHot).onPointerClick += OnChangeTypeClick;
			UGUIClickHandler.Get (mBtnRookie).onPointerClick += OnChangeTypeClick;
		}

		/// <summary>
		/// Tear-down order: detach tab handlers and dispose tab controllers, drop references,
		/// detach frame handlers, then call the base last.
		/// </summary>
		public override void OnDestroy ()
		{
			UGUIClickHandler.Get (mBtnAll).RemoveAllHandler(true);
			UGUIClickHandler.Get (mBtnDaily).RemoveAllHandler(true);
			UGUIClickHandler.Get (mBtnHot).RemoveAllHandler(true);
			UGUIClickHandler.Get (mBtnRookie).RemoveAllHandler(true);

            var list = mDicBtnControll.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (null != item.Value)
                {
                    item.Value.Dispose();
                }
            }
            mDicBtnControll.Clear();
            mDicBtnControll = null;
			mBtnAll = null;
			mBtnHot = null;
			mBtnDaily = null;
			mBtnRookie = null;

			mAllText = null;
			mHotText = null;
			mDailyText = null;
			mRookieText = null;
			mMultplyItem = null;

			// Only click handlers are removed here; frames are destroyed in OnHide.
			for (int i = 0, max = mItemFrameList.Count; i < max; i++) 
			{
				UGUIClickHandler.Get (mItemFrameList [i]).RemoveAllHandler (true);
			}
		    mItemFrameList.Clear ();
		    mItemFrameList = null;

			mItemInfo.Clear ();
			mItemInfo = null;
            mDicBtnType.Clear();
            mDicBtnType = null;
		    base.OnDestroy();
		}

		/// <summary>
		/// Clearing mMultplyItem makes the next UpdateItemList rebuild the frames, since the
		/// destroyed ones cannot be reused.
		/// </summary>
		public override void OnHide ()
		{
			mMultplyItem = null;
			for (int i = 0, max = mItemFrameList.Count; i < max; i++) 
			{
				if (mItemFrameList [i] != null) 
				{
					UGUIClickHandler.Get (mItemFrameList [i]).RemoveAllHandler (true);
					MonoBehaviour.Destroy (mItemFrameList [i]);
				}
			}
			mItemFrameList.Clear ();

			RootObj.SetActive (false);
		}

		public override void OnShow ()
		{
			// Each show resets the page to the ALL tab.
			mCurType = mEItemType.ALL;
			RootObj.SetActive (true);
            // Data must be reloaded before UpdateItemList, because the frame count passed to
            // MultplyItem is taken from mItemInfo.Count.
            mItemInfo = GetItemList(6);
            UpdateItemList ();
            SetBtnState(mBtnAll);
        }

		public override void Update ()
		{
			base.Update ();
		}

		public override void UpdateRedPointer ()
		{
			base.UpdateRedPointer();
		}

		bool OnChangeTypeClick (GameObject obj, PointerEventData data)
		{
            // A sender that is not a known tab falls back to ALL.
            mCurType = mDicBtnType.ContainsKey(obj) ? mDicBtnType[obj] : mEItemType.ALL;
            UpdateItemList ();
            SetBtnState(obj);
            return true;
		}

        /// <summary>
        /// Re-running frame setup re-reads purchase counts from PlayerInfo, so limit text and the
        /// gray mask change after a buy.
        /// </summary>
        public void OnBuyItemSuccess()
        {
            UpdateItemList();
        }

        /// <summary>
        /// Exactly one tab ends up PRESSED when obj is a key; if it is not, every tab is set to
        /// NORMAL.
        /// </summary>
        void SetBtnState(GameObject obj)
        {
            var list = mDicBtnControll.GetList();
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if(item.Key.Equals(obj))
                {
                    mDicBtnControll[item.Key].SetState(BtnStateController.E_BtnState.PRESSED);
                }
                else
                {
                    mDicBtnControll[item.Key].SetState(BtnStateController.E_BtnState.NORMAL);
                }
            }
        }

        List<x_mall_conf> GetItemList(int type)
        {
            return UIGlobalFunction.Instance.GetItemListByType((int)type);
        }

		/// <summary>
		/// The first call creates frames; every later call refreshes existing frames in place,
		/// indexing mItemInfo by frame position.
		/// </summary>
		void UpdateItemList()
		{
			if (null == mMultplyItem) 
			{			
				mItemFrameList.Clear ();
				// SetAndExeOnInit receives the entry count and calls CreateItemFrame once for each
				// index.
				mMultplyItem = RootObj.GetChildUIScript<MultplyItem> ("ItemListPanel/ItemContains");
				mMultplyItem.SetAndExeOnInit (mItemInfo.Count, new UnityEngine.Events.UnityAction<Transform,int>(CreateItemFrame));
			} 
			else 
			{
				for (int i = 0; i < mItemFrameList.Count; i++) {
					SetItemFrameInfo (mItemFrameList [i].transform, i);
				}
			}
		}

		void CreateItemFrame (Transform trans, int index)
		{
			// Recording the frame lets later refreshes and tear-down reach it.
			mItemFrameList.Add (trans.gameObject);
			SetItemFrameInfo (trans, index);
		}

		void SetItemFrameInfo(Transform trans, int index)
		{
			var data = mItemInfo [index];
			if (data != null && data.active == 1) 
			{
				// Existing handlers are cleared first so that repeated refreshes do not stack
				// OnItemClick. A frame that later returns early in the time-window branch is left
				// with no click handler.
				UGUIClickHandler.Get (trans.gameObject).RemoveAllHandler (true);

				// Only the first element of the discount and initial price arrays is used, and the
				// price icon comes from the first initialbuy_type.
				int discount = data.discountbuy_cnt[0];
				int initialbuy = data.initialbuy_cnt[0];

				UIGlobalFunction.Instance.AddObj2IdData (trans.gameObject, "Type", data.storebigtype);
				UIGlobalFunction.Instance.AddObj2IdData (trans.gameObject, "ID", data.id);
				// Limit values are reset to 0 on each setup so an entry without a buy limit does
				// not keep counts from an earlier pass.
				UIGlobalFunction.Instance.AddObj2IdData (trans.gameObject, "LimitNum", 0);
				UIGlobalFunction.Instance.AddObj2IdData (trans.gameObject, "BuyNum", 0);

				bool bDiscount = false;
				bool bDayLimit = false;
				int limitDay = 0;

				int limitTime = data.time_limit;
				string discountStr = string.Empty;
				bool bLimitTimeGoods = false;

				StoreItemDesc desc = trans.gameObject.GetComponent<StoreItemDesc> ();
				desc.mPriceImg.sprite = UIGlobalFunction.Instance.GetIconByItemId (data.initialbuy_type[0]);

				string itemDesc = string.Empty;             //item描述
				var item = UIGlobalFunction.Instance.GetItemInfoById(data.itemid);
				RectTransform trans2 = desc.mItemImg.gameObject.GetComponent<RectTransform> ();
				// The icon size depends only on features_type: 110x110 when it equals 15, 138x138
				// otherwise.
				var vec = item.features_type == 15 ? new Vector2(110,110) : new Vector2(138,138);
				trans2.sizeDelta = vec;
				if (mParentView != null && mParentView.mIconLoader != null) 
				{
					mParentView.mIconLoader.AddLoadIcon (desc.mItemImg, data.itemid);
				}
				
				itemDesc = item.name.GetStringById ();
				desc.mItemName.SetText (itemDesc);
				if (limitTime == 0) 
				{
					trans.gameObject.SetActive (true);
				} 
				else 
				{
					// A timed entry is shown only inside [sell_time_dt, sell_time_dt + time_limit
					// days]. Example: sellTime 1000000, limitTime 2 gives totalTime 1172800; at
					// now 1100000, tmpDT 72800 / 86400 = 0 days, which is raised to 1.
					int currTimestamp = (int)SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
					int sellTime = (int)data.sell_time_dt;
					int totalTime = sellTime + limitTime * 24 * 60 * 60; 
					if (currTimestamp <= totalTime && currTimestamp >= sellTime) 
					{
						int tmpDT = (totalTime - currTimestamp);
						limitDay = tmpDT / 60 / 60 / 24;	
						limitDay = limitDay > 0 ? limitDay : 1;
						bDayLimit = true;
					} 
					else 
					{
						// Outside the window the frame is hidden and the remaining setup is
						// skipped.
						trans.gameObject.SetActive (false);
						return;
					}
				}

				// tagging 1 and 2 select the corner badge sprite; any other value hides it.
				if (data.tagging == 1) 
				{
					desc.mNewTips.gameObject.SetActive (true);
					desc.mNewTips.sprite = UIGlobalFunction.Instance.GetItemSpriteByIconName("shop_yeqian_new");
				} 
				else if(data.tagging == 2)
				{
					desc.mNewTips.gameObject.SetActive (true);
					desc.mNewTips.sprite = UIGlobalFunction.Instance.GetItemSpriteByIconName("shop_yeqian_hot");
				}
				else
				{
					desc.mNewTips.gameObject.SetActive (false);
				}

				//折扣信息
				if (discount != 0 && discount > 0 && discount < initialbuy) {
					desc.mPriceText.SetText (discount.ToString ());
					desc.mInitPriceText.SetText (initialbuy.ToString ());
					desc.mInitPriceText.gameObject.SetActive (true);
					float discountRatio = ((float)discount / (float)initialbuy);
					int disCountInt = Mathf.FloorToInt (discountRatio * 100);
					disCountInt = 100 - disCountInt;
					discountStr = string.Format (30326.GetStringById (), disCountInt.ToString ());
					bDiscount = true;
				} else {
					desc.mPriceText.SetText (initialbuy.ToString ());
					desc.mInitPriceText.gameObject.SetActive (false);
				}

				// This default text stays unless the entry has a buy limit, which overwrites it
				// below.
				desc.mTimeLimitText.SetTextById (79);

				//限购
				if (data.buy_limit_type != 0) {
					string timeLimitStr = GetLimitTimeTextByType (data.refresh_time_type);
					int hadBuyNum = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetLimitGoodsNum (data.id);
					int limitBuyNum = data.buy_limit_num;
					string limitStr = string.Format (timeLimitStr, hadBuyNum + "/" + limitBuyNum);
					desc.mTimeLimitText.SetText (limitStr);

					UIGlobalFunction.Instance.AddObj2IdData (trans.gameObject, "LimitNum", limitBuyNum);
					UIGlobalFunction.Instance.AddObj2IdData (trans.gameObject, "BuyNum", hadBuyNum);

					bLimitTimeGoods = limitBuyNum == hadBuyNum;
				}

				desc.mDayTips.gameObject.SetActive (true);
				desc.mDayText.gameObject.SetActive (true);
				//限时
				if (bDayLimit) {
					desc.mDayText.SetText(string.Format(30325.GetStringById(), limitDay));
					desc.mDayTips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName("day");
				}
				else if(data.tagging == 1)
				{
					desc.mDayText.SetTextById(30324);
					desc.mDayTips.sprite = UIGlobalFunction.Instance.GetItemSpriteByIconName("new");
				}else if (bDiscount) {
					desc.mDayText.SetText(discountStr);
					desc.mDayTips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName("discount");
				}
				else if(data.tagging == 2)
				{
					desc.mDayText.SetTextById(30307);
					desc.mDayTips.sprite = UIGlobalFunction.Instance.GetResourceCommonSpriteByName("hot");
				}
				else {
					desc.mDayTips.gameObject.SetActive (false);
					desc.mDayText.gameObject.SetActive (false);
				}

				GrayUtils.SetObjAndChildsGrayForMask (desc.mTimeLimitText.transform.parent.gameObject, bLimitTimeGoods);
				// The category filter runs last and overrides the earlier SetActive(true) for
				// entries outside the current tab.
				trans.gameObject.SetActive (IsItemCanShow (data.storesmalltype));
				UGUIClickHandler.Get (trans.gameObject).onPointerClick += OnItemClick;
			} 
			else 
			{
				// Null entries and entries whose active is not 1 are hidden and get no click
				// handler.
				trans.gameObject.SetActive2 (false);
			}
		}

		/// <summary>
		/// refresh_time_type 0 to 3 select a format string. Any other value yields an empty format,
		/// so the limit text comes out empty.
		/// </summary>
		string GetLimitTimeTextByType(int type)
		{
			switch (type) 
			{
			case 0:
				return 30321.GetStringById ();
			case 1:
				return 30318.GetStringById ();
			case 2:
				return 30319.GetStringById ();
			case 3:
				return 30320.GetStringById ();
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// All four values come from what SetItemFrameInfo stored on this frame, so a click
		/// reflects the counts of the last refresh.
		/// </summary>
		bool OnItemClick (GameObject obj, PointerEventData data)
		{
			//检查是否有限购
			int curType = UIGlobalFunction.Instance.GetDataByObj(obj, "Type");
			int itemID = UIGlobalFunction.Instance.GetDataByObj(obj, "ID");
			int hadBuyNum = UIGlobalFunction.Instance.GetDataByObj(obj, "BuyNum");
			int limitNum = UIGlobalFunction.Instance.GetDataByObj(obj, "LimitNum");

			// The purchase is blocked only when a limit exists and the recorded count has reached
			// it; otherwise the buy panel opens for the item ID.
			if (limitNum != 0 && hadBuyNum != 0 && hadBuyNum >= limitNum)
			{
				UIPanelManager.ShowTipsWithText (30322.GetStringById());//达到购买上限
				return false;
			}

			PanelEvents.notifier.DispatchCmd ("PANEL_BUY_ITEM_OPEN", new int[]{ itemID });
			return true;
		}

		bool IsItemCanShow(int type)
		{
            if (mCurType == mEItemType.ALL)
			{
				return true;
			}
			// Entries match a tab when their storesmalltype equals the enum's numeric value, e.g.
			// DAILY matches 1.
			return type == ((int)mCurType) ? true : false;
		}

		void RemoveEvents()
		{
			UGUIClickHandler.Get (mBtnAll).RemoveAllHandler(true);
			UGUIClickHandler.Get (mBtnDaily).RemoveAllHandler(true);
			UGUIClickHandler.Get (mBtnHot).RemoveAllHandler(true);
			UGUIClickHandler.Get (mBtnRookie).RemoveAllHandler(true);
			// A null check is made because OnDestroy may already have nulled the frame list.
			if (mItemFrameList != null)
			{
				for (int i = 0, max = mItemFrameList.Count; i < max; i++) 
				{
					UGUIClickHandler.Get (mItemFrameList [i]).RemoveAllHandler (true);
				}
			}
		}

        public override void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing. The base is disposed first, then
            // handlers are detached, then each field is replaced by the result of its TryDispose.
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            RemoveEvents();
            mDicBtnControll = mDicBtnControll.TryDispose();
            mBtnAll = mBtnAll.TryDispose();
            mBtnHot = mBtnHot.TryDispose();
            mBtnDaily = mBtnDaily.TryDispose();
            mBtnRookie = mBtnRookie.TryDispose();
            mAllText = mAllText.TryDispose();
            mHotText = mHotText.TryDispose();
            mDailyText = mDailyText.TryDispose();
            mRookieText = mRookieText.TryDispose();
            mMultplyItem = mMultplyItem.TryDispose();
            mItemFrameList = mItemFrameList.TryDispose();
            mItemInfo = mItemInfo.TryDispose();
            mDicBtnType = mDicBtnType.TryDispose();
            mParentView = null;
        }
	}
}
