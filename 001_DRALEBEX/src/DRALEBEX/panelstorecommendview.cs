/*
 * Builds and runs the store's recommendation page, which has a rotating carousel of promotional
 * images with numbered page buttons, one featured item and a grid of hot items, all filled from
 * mall config lists loaded once in Init. OnShow is the entry point each time the page appears: it
 * fills the featured item, creates the carousel and its buttons the first time, refreshes the hot
 * items and resets the carousel to its first position. While the parent store view is open, a
 * handler registered with the global timer advances the carousel every 3 seconds, and a page
 * button click restarts that count. Clicks read the "ID" and "PriceType" values attached to each
 * object to choose between hero details, a purchase panel or another store section. OnHide,
 * OnDestroy and Dispose detach handlers and drop references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DataTable;
using dataconfig;


namespace DRALEBEX
{
	/// <summary>
	/// Lives inside a PanelStoreView, which supplies the icon loader, the open check, hiding and
	/// section navigation; RootObj is the page's root object.
	/// </summary>
	public class PanelStoreCommendView : BasePanelSubPageView
	{
		//页面排序
		private MultplyItem mHotItemMult;
		private MultplyItem mPublicBtnMult;
		private MultplyItem3D mPublicMult;
		
		private GameObject mHotItemContain;
		private GameObject mPublicImageContain;
		private GameObject mPublicBtnContain;
		private Image mFirstItemContain;

		/// <summary>
		/// Filled in Init: the hot items come from MallConfigExt, and the carousel list and the
		/// featured list come from GetCommendLittleListByType with a second argument of 0 and 1.
		/// </summary>
		private List<x_mall_conf> HotItemList;
		private List<x_mall_conf> mPulicList;
		private List<x_mall_conf> mFirstList;

		private List<GameObject> mHotItemList;
		/// <summary>
		/// Objects created through the helpers are kept so their click handlers can be removed at
		/// teardown; mPublicBtn also maps a carousel index to its button in OnPanelMove.
		/// </summary>
		private List<GameObject> mPublicImgList;
		private List<GameObject> mPublicBtn;
		/// <summary>
		/// Filled on the first hot item build and then reused, so later shows redraw these same
		/// cells by index.
		/// </summary>
		private List<GameObject> mHotItem;
		
		/// <summary>
		/// Maps each page button to its state controller; SetBtnState walks this map to press one
		/// button and set every other one to normal.
		/// </summary>
		private XDictionary<GameObject, BtnStateController> mPageBtnList = new XDictionary<GameObject, BtnStateController>();
		/// <summary>
		/// Maps a config id to the Image that shows it, so a finished download updates the right
		/// sprite.
		/// </summary>
		private XDictionary<int, Image> mPublicImageDic = new XDictionary<int, Image>();
		
		/// <summary>
		/// The realtime of the last carousel advance or page button click; CDtimerHandler measures
		/// the 3-second interval from this value.
		/// </summary>
		private float mCurCdTime;

		/// <summary>
		/// The delegate is cached once so that the same instance is both added to and removed from
		/// the global timer.
		/// </summary>
		private Func<float, bool> mCDtimerHandler;

		private PanelStoreView mParentView;

		/// <summary>
		/// Makes Dispose do its work only once.
		/// </summary>
		private bool mDisposed;
		/// <summary>
		/// 是否为第一次进入界面
		/// </summary>
		private bool isFirst=true;

		/// <summary>
		/// Init runs here, so the child objects and config lists are ready before any OnShow, and
		/// the timer delegate is cached before any registration.
		/// </summary>
		public PanelStoreCommendView(GameObject obj, PanelStoreView view)
		{
			RootObj = obj;
			mParentView = view;
			mCDtimerHandler = CDtimerHandler;
			Init();
		}

		/// <summary>
		/// The first call creates one cell per hot item through SetHotItem, which records each
		/// cell. Later calls only redraw the recorded cells, so the number of cells is fixed after
		/// the first build.
		/// </summary>
		public void UpdateHotItem()
		{
			if(null == mHotItemMult)
			{
				if(null == mHotItem)
				{
					mHotItem = new List<GameObject>();
				}
				mHotItem.Clear();
				
				mHotItemMult = mHotItemContain.GetComponent<MultplyItem>();
				mHotItemMult.SetAndExeOnInit(HotItemList.Count, SetHotItem);
			}
			else
			{
				for(int i = 0; i < mHotItem.Count; ++i)
				{
					CreateHotItem(mHotItem[i].transform, i);
				}
			}
		}

		/// <summary>
		/// Creates one numbered button per carousel entry, but only on the first call; later shows
		/// keep the existing buttons.
		/// </summary>
		private void UpdatePublicBtn()
		{
			if(null == mPublicBtnMult)
			{
				if(null == mPublicBtn)
				{
					mPublicBtn = new List<GameObject>();
				}
				mPublicBtn.Clear();
				mPublicBtnMult = mPublicBtnContain.GetComponent<MultplyItem>();
				mPublicBtnMult.SetAndExeOnInit(mPulicList.Count, CreateBtnItems);
			}
		}
		
		private void CreateBtnItems(Transform trans, int index)
		{
		
			SetBtnItems(trans, index);
		}
 

		//移动结束回调
		public void OnPanelMove(int index)
		{
			if( null != mPublicBtn && index < mPublicBtn.Count && null!= mPublicBtn[index])
			{ 
				SetBtnState(mPublicBtn[index]);
            }
		}

		/// <summary>
		/// Tags the button with its index so a click can find its page. The label is one-based, so
		/// index 0 shows "1".
		/// </summary>
		private void SetBtnItems(Transform trans, int index)
		{
			GameObject btnObj =trans.Find("BtnImg").gameObject;
			UIGlobalFunction.Instance.AddObj2IdData(btnObj, "Index", index);
			mPublicBtn.Add(btnObj);
			mPageBtnList.Add(btnObj, btnObj.GetComponent<BtnStateController>());
			trans.gameObject.GetChildUIScript<Text>("Text").SetText((index + 1).ToString());
			UGUIClickHandler.Get(btnObj).onPointerClick +=  OnPageChangeClick;
 
		}
		/// <summary>
		/// 底部按钮点击事件
		/// </summary>
		/// <returns><c>true</c>, if page change click was oned, <c>false</c> otherwise.</returns>
		/// <param name="obj">Object.</param>
		/// <param name="data">Data.</param>
		private bool OnPageChangeClick (GameObject obj, PointerEventData data)
		{
			int idx = UIGlobalFunction.Instance.GetDataByObj(obj, "Index");
			mPublicMult.OnClick(idx);
			//刷新时间
			mCurCdTime = Time.realtimeSinceStartup;
			return true;
		}

		/// <summary>
		/// Compares by object reference, so exactly the matching button is pressed; passing an
		/// object that is not in the map resets every button to normal.
		/// </summary>
		private void SetBtnState(GameObject obj)
		{
			XList<KeyValuePair<GameObject, BtnStateController>> list = mPageBtnList.GetList();
			for(int i = 0, max = list.Count; i < max; ++i)
			{
				var pageBtn = list[i];
				if(pageBtn.Key == obj)
				{
					pageBtn.Value.SetState(BtnStateController.E_BtnState.PRESSED);//按钮高亮
				}
				else
				{
					pageBtn.Value.SetState(BtnStateController.E_BtnState.NORMAL);
				}
			}
		}


		#region 活动
		
		/// <summary>
		/// Creates the carousel images once and sets OnPanelMove as the move callback, so the page
		/// buttons follow the carousel.
		/// </summary>
		private void UpdatePublicItem()
		{
			if(null == mPublicMult)
			{
				if(null == mPublicImgList)
				{
					mPublicImgList = new List<GameObject>();
				}

				mPublicImgList.Clear();
				
				mPublicMult = mPublicImageContain.GetComponent<MultplyItem3D>();
				mPublicMult.CreatItems(mPulicList.Count, CreatePublicImg);
				
				//页面排序的回调
				mPublicMult.MoveCallBack = OnPanelMove;
			}
		}
		
		private void CreatePublicImg(Transform trans, int index)
		{
			mPublicImgList.Add(trans.gameObject);
			SetPublicImg(trans, index);
		}
		
		/// <summary>
		/// Attaches the config's item id and type to the image for click handling. If a sprite is
		/// already available, it is applied and the ActiveTag marker is hidden. The Image is
		/// registered either way, so OnImageDownloadSuccess can fill it later.
		/// </summary>
		private void SetPublicImg(Transform trans, int index)
		{
			x_mall_conf config = mPulicList[index];

			UIDescInfo mInfo = trans.GetComponent<UIDescInfo>();
			UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "ID", config.itemid);
			UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "PriceType", config.itemtype);
			string iconUrl = UIPanelPrefabPathConfig.UI_ITEM_ICON + "Store/" + config.icon;
			mInfo.DescInfo.SetTextById(7009);
			UnityEngine.Sprite tempSprite = MallConfigExt.GetPublicImage(config.id);
			Image image = trans.GetComponent<Image>();
			if(tempSprite!=null){
				image.sprite = tempSprite;
				mInfo.ActiveTag.SetActive2(false);
			}
			AddPublicImage(config.id,image);
			
			
			// Handlers are cleared before one is added, so a repeated setup does not stack a
			// second handler.
			UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler();
			UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnPublicImageClick;
		}

		private bool OnPublicBtnClick(GameObject obj, PointerEventData data)
		{
			return true;
		}

		private void SetHotItemInfo()
		{
		}
		
		#endregion

		/// <summary>
		/// Resolves the child objects by path under RootObj and loads the three config lists. It
		/// runs from the constructor, before the first OnShow.
		/// </summary>
		public override void Init()
		{
			mHotItemContain = RootObj.FindChildObj("HotItemList/HotItemContainer");
			mPublicImageContain = RootObj.FindChildObj("StorePublicPanel/PublicImgContains");
			mPublicBtnContain = RootObj.FindChildObj("StorePublicPanel/PublicBtnContains");
			mFirstItemContain = RootObj.FindChildObj("FirstItem").GetComponent<Image>();

			HotItemList = MallConfigExt.GetMallHotItemList();
			mPulicList = UIGlobalFunction.Instance.GetCommendLittleListByType(0, 0);
			mFirstList = UIGlobalFunction.Instance.GetCommendLittleListByType(0, 1);
		}

		/// <summary>
		/// Writes each featured config onto the single FirstItem image. With several entries, each
		/// pass overwrites the ID, the type and the click handler, so the last entry is what stays.
		/// </summary>
		private void SetFirstItemInfo()
		{
			for(int i = 0, imax = mFirstList.Count; i < imax; ++i)
			{
				x_mall_conf config = mFirstList[i];
				UIDescInfo mInfo = mFirstItemContain.transform.GetComponent<UIDescInfo>();
				UIGlobalFunction.Instance.AddObj2IdData(mFirstItemContain.gameObject, "ID", config.itemid);
				UIGlobalFunction.Instance.AddObj2IdData(mFirstItemContain.gameObject, "PriceType", config.itemtype);
				string iconUrl = UIPanelPrefabPathConfig.UI_ITEM_ICON + "Store/" + config.icon;
				mInfo.DescInfo.SetTextById(7009);
				UnityEngine.Sprite tempSprite = MallConfigExt.GetPublicImage(config.id);
				Image image = mFirstItemContain;
				if(tempSprite!=null){
					image.sprite = tempSprite;
					mInfo.ActiveTag.SetActive2(false);
				}
				AddPublicImage(config.id,image);
				

				UGUIClickHandler.Get(mFirstItemContain.gameObject).RemoveAllHandler();
				UGUIClickHandler.Get(mFirstItemContain.gameObject).onPointerClick += OnItemClick;
			}
		}

		/// <summary>
		/// Used only during the first build; it records the cell so later UpdateHotItem calls can
		/// redraw it.
		/// </summary>
		private void SetHotItem(Transform trans, int index)
		{
			mHotItem.Add(trans.gameObject);

			CreateHotItem(trans, index);
		}

		/// <summary>
		/// Fills one hot cell from HotItemList at the same index. Each redraw resets handlers, grey
		/// state and the visibility of labels, so it can run again on the same cell.
		/// </summary>
		private void CreateHotItem(Transform trans, int index)
		{
			x_mall_conf config = HotItemList[index];
			if(null != config)
			{
				var tempInstance = UIGlobalFunction.Instance;
				DataPlayerInfo mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
				// The cell is hidden when IsMallDataInLimiteTime returns true, or when neither a
				// hero nor a skin with this item id is opened for the player.
				if(tempInstance.IsMallDataInLimiteTime(config, false) || (!mPlayerInfo.IsHeroOpened((uint)config.itemid) && !mPlayerInfo.isSkinOpend(config.itemid)))
				{
					trans.gameObject.SetActive(false);
					return;
				}
				trans.gameObject.SetActive(true);

				int goldId = config.initialbuy_type[0];//	特惠商品原价购买消耗资源类型	int	
				int diaId = config.initialbuy_type[1];//	特惠商品立即购买消耗资源类型	int	指未开启为0
				int goldDiscountCount = config.discountbuy_cnt[0];//	特惠商品原价折扣价格	int	指未开启为0
				int diaDiscountCount = config.discountbuy_cnt[1];//	特惠商品立即购买折扣价格 int	指未开启为0
				int goldInitCount = config.initialbuy_cnt[0];//	特惠商品原价打折前	int	指未开启为0
				int diaInitCount = config.initialbuy_cnt[1];//	特惠商品现在打折前	int	指未开启为0
				int itemType = config.itemtype;//商品类型
				int mLimitTime = config.time_limit;
				 
				bool isTimeShow = false;
				bool isDiscountShow = false;
				int day = 0;
				string disPercent = string.Empty;

				HotItemListDec info = trans.GetComponent<HotItemListDec>();
				// The first currency icon goes to both the two-price layout and the one-price
				// layout. The second icon is set only when its type is neither 0 nor 1.
				info.mGoldImg.sprite = tempInstance.GetIconByItemId(goldId);
                info.mOneImg.sprite = tempInstance.GetIconByItemId(goldId);
				if(diaId!=0&&diaId!=1){
					info.mDiaImg.sprite = tempInstance.GetIconByItemId(diaId);
				}

				tempInstance.AddObj2IdData(trans.gameObject, "ID", config.itemid);
				tempInstance.AddObj2IdData(trans.gameObject, "PriceType", config.itemtype);
				string itemName = string.Empty;
				// Clearing before adding keeps one handler per object across redraws on later
				// shows.
				UGUIClickHandler.Get(info.BuyButton).RemoveAllHandler();
				UGUIClickHandler.Get(info.BuyButton).onPointerClick += OnBuyItemClick;

				UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler();
				UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnItemClick;

				info.GetWay.SetTextByUpperChar(79);
				// The buy button starts ungreyed on each redraw; an owned hero or skin greys it
				// again below.
				GrayUtils.SetObjAndChildsGrayForMask(info.BuyButton, false);
				if(config.itemtype == 1) //英雄
				{
					//判断是否解锁 并设置置灰
					if(!GlobalFunction.Instance.IsUnBlocked((int)EPanelType.HERO_PANEL,config.itemid)){
						GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, true);
					}else{
						GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, false);
					}
					TBL.X_Hero.Data.Values heroInfo = tempInstance.GetHeroConfigurationDataById(config.itemid);
					info.mItemPic.sprite = UIGlobalFunction.Instance.GetHeroNormalSpriteById(config.itemid);
					itemName = heroInfo.hero_name_e.GetStringById();
					// For a hero the player already owns, the buy handler is removed, the label
					// changes to string 30312 and the button is greyed.
					if(mPlayerInfo.IsHeroGet((uint)config.itemid))
					{
						UGUIClickHandler.Get(info.BuyButton).RemoveAllHandler();
						info.GetWay.SetTextById(30312);
						GrayUtils.SetObjAndChildsGrayForMask(info.BuyButton, true);
					}
				}
				else if(config.itemtype == 2) //皮肤
				{
					TBL.X_Skin.Data.Values itemInfo = tempInstance.GetSkinInfoById(config.itemid);
					// If no skin row is found, hero id 0 is used for the unlock check and the icon
					// load.
					int heroId = itemInfo!=null?itemInfo.heroId:0;
					//判断是否解锁 并设置置灰
					if(!GlobalFunction.Instance.IsUnBlocked((int)EPanelType.HERO_PANEL,heroId)){
						GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, true);
					}else{
						GrayUtils.SetObjAndChildsGrayForMask(trans.gameObject, false);
					}
					mParentView.mIconLoader.AddLoadSkin(info.mItemPic, heroId, config.itemid);
                    itemName = itemInfo.name.GetStringById();
					if(mPlayerInfo.IsSkinGet((uint)heroId, (uint)config.itemid))
					{
						UGUIClickHandler.Get(info.BuyButton).RemoveAllHandler();
						info.GetWay.SetTextById(30312);
						GrayUtils.SetObjAndChildsGrayForMask(info.BuyButton, true);
					}
					else if(!mPlayerInfo.IsHeroActive((uint)heroId))
					{
						UGUIClickHandler.Get(info.BuyButton).RemoveAllHandler();
						info.GetWay.SetTextById(30311);
					}
				}
				else	//道具
				{
					TBL.X_Item.Data.Values itemInfo = tempInstance.GetItemInfoById(config.itemid);
					itemName = itemInfo.name.GetStringById();
					if(mParentView!=null&&mParentView.mIconLoader!=null){
						mParentView.mIconLoader.AddLoadIcon(info.mItemPic, config.itemid);
					}
				}
				info.mItemName.SetText(itemName);

				//设置限时活动状态和时间
				if(mLimitTime != 0) 
				{
					int curServerTime = (int)DataManager.Instance.GlobalData.CurServerTime;
					int timeBegin = (int)config.sell_time_dt;
					int timeEnd = timeBegin + mLimitTime * 24 * 60 * 60;
					
					if( (curServerTime >= timeBegin) && (curServerTime <= timeEnd))
					{
						info.mNewTag.sprite = tempInstance.GetItemSpriteByIconName("shop_yeqian_day");
						int timeYu = timeEnd - curServerTime;
						day = timeYu / 3600 / 24;
						day = day > 0 ? day : 1;
						isTimeShow = true;
					}
					else
					{

						trans.gameObject.SetActive(false);
					}
				}
				
				//折扣
				string goldInitText = goldInitCount.ToString();
				string goldDiscountText = goldDiscountCount.ToString();
				string diaInitText = diaInitCount.ToString();
				string diaDiscountText = diaDiscountCount.ToString();
				
				info.mInitDiamendText.gameObject.SetActive(false);
				info.mInitGoldText.gameObject.SetActive(false);
				info.mInitOneText.gameObject.SetActive(false);
				// A discount shows only when the discounted price is above zero and below a
				// nonzero original. For example, 80 against 100 gives a ratio of 0.8, which floors
				// to 80, so 20 percent off is formatted into string 30326.
				if((goldInitCount != 0) && (goldDiscountCount > 0 && goldDiscountCount < goldInitCount))
				{
					info.mGoldText.SetText(goldDiscountText);
					info.mOneText.SetText(goldDiscountText);
					info.mInitGoldText.SetText(goldInitText);
					info.mInitOneText.SetText(goldInitText);
					
					info.mInitGoldText.gameObject.SetActive(true);
					info.mInitOneText.gameObject.SetActive(true);
					
					float discount = (goldDiscountCount + 0.000f) / goldInitCount;
					int offPercent = Mathf.FloorToInt(discount * 100);
					offPercent = 100 - offPercent;
					disPercent = string.Format(30326.GetStringById(), offPercent.ToString());  //折                     	
					isDiscountShow = true;
				}
				 
				else
				{
					info.mGoldText.SetText(goldInitText);
					info.mOneText.SetText(goldInitText);
				}
				
				// A nonzero second original price switches to the two-price layout. When both
				// prices are discounted, the second percentage replaces the first in disPercent.
				if((diaInitCount != 0))
				{
					info.mTowObj.SetActive(true);
					info.mOneObj.SetActive(false);
					if((diaInitCount != 0) && (diaDiscountCount>0 && diaDiscountCount < diaInitCount))
					{
						info.mDiaText.SetText(diaDiscountText);
						info.mInitDiamendText.SetText(diaInitText);
						
						info.mInitDiamendText.gameObject.SetActive(true);
						
						float discount = (diaDiscountCount + 0.000f) / diaInitCount;
						int offPercent = Mathf.FloorToInt(discount * 100);
						offPercent = 100 - offPercent;
						disPercent = string.Format(30326.GetStringById(), offPercent.ToString());  //折
						isDiscountShow = true;
					}
					else
					{
						info.mDiaText.SetText(diaInitText);
					}
				}
				else
				{
					info.mTowObj.SetActive(false);
					info.mOneObj.SetActive(true);
				}
				// The tag priority is limited-time days, then NEW, then discount, then HOT. When
				// none of these applies, both the tag and its text are hidden.
				info.mNewTag.gameObject.SetActive(true);
				info.mDayText.gameObject.SetActive(true);
				if(isTimeShow)
				{
					info.mDayText.SetText(string.Format(30325.GetStringById(), day));
					info.mNewTag.sprite = tempInstance.GetResourceCommonSpriteByName("day");

				}
				else if(config.tagging == (int)Mall_Data.X_Mail_Tag.NEW)
				{
					info.mDayText.SetTextById(30324);
					info.mNewTag.sprite = tempInstance.GetResourceCommonSpriteByName("new");
				}
				else if(isDiscountShow == true)
				{
					info.mDayText.SetText(disPercent);
					info.mNewTag.sprite = tempInstance.GetResourceCommonSpriteByName("discount");
				}
				else if(config.tagging == (int)Mall_Data.X_Mail_Tag.HOT)
				{
					info.mDayText.SetTextById(30307);
					info.mNewTag.sprite = tempInstance.GetResourceCommonSpriteByName("hot");
				}
				else
				{
					info.mNewTag.gameObject.SetActive(false);
					info.mDayText.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// The ID and type are read from the button's parent, which is the cell that CreateHotItem
		/// tagged. If the id is in the skin table, the unlock check uses that skin's hero, and a
		/// locked hero shows tip 100001 and stops. Types 1 and 2 store the id as the selected hero
		/// or skin before opening their buy panels; any other type opens the item purchase panel
		/// with 9001 as the third value.
		/// </summary>
		private bool OnBuyItemClick(GameObject obj, PointerEventData data)
		{
			int itemType = UIGlobalFunction.Instance.GetDataByObj(obj.transform.parent.gameObject, "PriceType");
			int itemId = UIGlobalFunction.Instance.GetDataByObj(obj.transform.parent.gameObject, "ID");
			#region
			//判断是否解锁 并设置置灰
			int heroId = itemId;
			TBL.X_Skin.Data.Values tmpInfo;
			if (TBL.X_Skin.Data.map.TryGetValue(itemId, out tmpInfo)){
				heroId = tmpInfo.heroId;
			}
			if(!GlobalFunction.Instance.IsUnBlocked((int)EPanelType.HERO_PANEL,heroId)){
				string tips = 100001.GetStringById();
				UIPanelManager.ShowTipsWithText(tips);
				return false;
			}
			#endregion
			if(itemType == 1)
			{
				DataManager.Instance.GlobalData.CurHeroSystemSelectedHeroID = itemId;
				PanelEvents.notifier.DispatchCmd("PANEL_BUY_HERO_OPEN", new int[]{itemType, itemId});
			}
			else if(itemType == 2)
			{
				DataManager.Instance.GlobalData.CurSkinID = itemId;
				PanelEvents.notifier.DispatchCmd("PANEL_BUY_SKIN_OPEN", new int[]{itemType, itemId});
			}
			else
			{
				PanelEvents.notifier.DispatchCmd("PANEL_BUY_ITEM_OPEN", new int[]{itemType, itemId, 9001});

			}
			return true;
		}

		/// <summary>
		/// Looks up the image's stored item id in MallStoreIdItemList and moves the parent view to
		/// that config's storebigtype; an id not found there does nothing.
		/// </summary>
		private bool OnPublicImageClick (GameObject obj, PointerEventData data)
		{
			int id = UIGlobalFunction.Instance.GetDataByObj(obj, "ID");
			x_mall_conf configData;

			if (MallConfigExt.MallStoreIdItemList.TryGetValue(id,out configData)){
				mParentView.MoveToViewByType(configData.storebigtype);
			}
			return true;
		}

		/// <summary>
		/// Type 1 stores the item id and type 2 the skin's hero id as the selected hero id; both
		/// hide the store. Type 6 treats the id as a store section type. Any other type opens the
		/// item purchase panel.
		/// </summary>
		private bool OnItemClick(GameObject obj, PointerEventData data)
		{
			UIDescInfo info =  obj.GetComponent<UIDescInfo>();
			int itemType = UIGlobalFunction.Instance.GetDataByObj(obj, "PriceType");
			int itemId = UIGlobalFunction.Instance.GetDataByObj(obj, "ID");
			#region
			//判断是否解锁 并设置置灰
			int heroId = itemId;
			int linkType = 6;
			TBL.X_Skin.Data.Values tmpInfo;
			// Uses the same skin-to-hero lookup and lock check as OnBuyItemClick, so any id found
			// in the skin table is checked through its hero, whatever its type.
			if (TBL.X_Skin.Data.map.TryGetValue(itemId, out tmpInfo)){
				heroId = tmpInfo.heroId;
			}
			if(!GlobalFunction.Instance.IsUnBlocked((int)EPanelType.HERO_PANEL,heroId)){
				string tips = 100001.GetStringById();
				UIPanelManager.ShowTipsWithText(tips);
				return false;
			}
			#endregion
			if(itemType == 1 || itemType == 2)
			{
				DataManager.Instance.GlobalData.CurHeroSystemSelectedHeroID = itemType == 2 ? heroId : itemId;
				mParentView.HidePanel(true);
				PanelEvents.notifier.DispatchCmd("PANEL_HERO_DETAILINFO_OPEN", null);
			}
			else if(itemType == linkType)
			{
				mParentView.MoveToViewByType(itemId);
			}
			else
			{
				PanelEvents.notifier.DispatchCmd("PANEL_BUY_ITEM_OPEN", new int[]{itemType, itemId, 9001});
			}
			return true;
		}

		private void OnClick(GameObject obj, PointerEventData data)
		{
		}
		
		public override void InitEvent()
		{
			base.InitEvent();
		}
		
		/// <summary>
		/// Runs the carousel's own teardown, removes click handlers from every created object
		/// before calling TryDispose on the lists, and clears the config lists.
		/// </summary>
		public override void OnDestroy()
		{
			mHotItemMult = null;
			mPublicBtnMult = null;
			if (null != mPublicMult) {
				mPublicMult.OnDestory();
			}
			mPublicMult = null;
			mParentView = null;

			mHotItemContain = null;
			mPublicImageContain = null;
			mPublicBtnContain = null;
			mFirstItemContain = null;

			HotItemList.Clear();
			HotItemList = null;
			mPulicList.Clear();
			mPulicList = null;
			mFirstList.Clear();
			mFirstList = null;

			if (null != mPublicImgList) {
				for (int i = 0, max =mPublicImgList.Count; i < max ; i++) {
					 UGUIClickHandler.Get(mPublicImgList[i]).RemoveAllHandler();
				}
				mPublicImgList.TryDispose<GameObject>();
				mPublicImgList.Clear();
			}


			if (null != mPublicBtn) {
				for (int i = 0, max=mPublicBtn.Count; i < max; i++) {
					UGUIClickHandler.Get(mPublicBtn[i]).RemoveAllHandler();
				}
				mPublicBtn.TryDispose<GameObject>();
				mPublicBtn.Clear();
			}

			if (null != mHotItem) {
				for (int i = 0, max = mHotItem.Count; i < max; i++) {
					UGUIClickHandler.Get(mHotItem[i]).RemoveAllHandler();
				}
				mHotItem.TryDispose<GameObject>();
				mHotItem.Clear();
			}

			mCDtimerHandler = null;

			mPageBtnList.TryDispose<GameObject,BtnStateController>();
			mPageBtnList.Clear();

			base.OnDestroy();
		}
		
		/// <summary>
		/// Stops the auto-advance and sets isFirst again, so the next show starts a fresh 3-second
		/// count.
		/// </summary>
		public override void OnHide()
		{
			SetCDtimerHandler(false);
			isFirst=true;
			base.OnHide();
		}
		
		/// <summary>
		/// The root is reactivated first if it was turned off, so the items built below are
		/// visible.
		/// </summary>
		public override void OnShow()
		{
			//商城首页界面
			//优先判断下页面完整性
			if(RootObj != null && !RootObj.activeSelf){
				RootObj.SetActive2(true);
			}


			if(mFirstList.Count >= 1)
			{
				SetFirstItemInfo();
			}
			
			UpdatePublicItem();
			//只有一个的时候不显示
			if(mPulicList.Count > 1)
			{
				// The buttons and the auto-advance exist only with two or more entries;
				// OnPanelMove(0) then highlights the first button.
				UpdatePublicBtn();
				SetCDtimerHandler(true);
				OnPanelMove(0);
			}
			UpdateHotItem();
			
			// Returns the carousel to its start on each show. The zeroed mCurCdTime is then
			// replaced on the first timer tick, which sets it to the current time while isFirst is
			// true.
			mPublicMult.ResetPosition(0f);
			
			mCurCdTime = 0;
		}
		/// <summary>
		/// Adds the public image.优化图片资源
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="image">Image.</param>
		private void AddPublicImage(int id,Image image)
		{
			// Ids that are already known are overwritten, because SetFirstItemInfo runs on every
			// show and can add the same id again; the entry keeps pointing at the latest Image.
			if(mPublicImageDic.ContainsKey(id))
			{
				mPublicImageDic[id] = image;
			}
			else
			{
				mPublicImageDic.Add(id, image);
			}
		}

		/// <summary>
		/// Raises the image download success event.监听有更新图片的抛出
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void OnImageDownloadSuccess(int id)
		{
			if(mPublicImageDic!=null&&mPublicImageDic.ContainsKey(id))
			{
				Image image = mPublicImageDic[id];
				 UIDescInfo mInfo = image.gameObject.GetComponent<UIDescInfo>();
				mInfo.ActiveTag.SetActive2(false);
				mPublicImageDic[id].sprite = MallConfigExt.GetPublicImage(id);
			} 
		}

		#region timer 3秒滑动
		/// <summary>
		/// 商城CDTimer
		/// </summary>
		/// <param name="t">T.</param>
		private bool CDtimerHandler(float t)
		{	
			if( null != mParentView && mParentView.IsOpen()) 
			{
				//第一次进入需要重新设置倒计时
				if(isFirst){
					isFirst=false;
					 mCurCdTime = Time.realtimeSinceStartup;
				}

				float time = Time.realtimeSinceStartup - mCurCdTime;
				if (time >= 3) 
				{
					mCurCdTime = Time.realtimeSinceStartup;
					mPublicMult.OnThreeSeconds();		
				}
			}
			return false;
		}

		private  bool mCDtimerHandlerAdded = false;
		/// <summary>
		/// The flag keeps the handler registered at most once and turns removal into a no-op when
		/// it is not registered, so both OnHide and Dispose can call this.
		/// </summary>
		private void SetCDtimerHandler(bool add)
		{
			if (add) {
				if (!mCDtimerHandlerAdded) {
					mCDtimerHandlerAdded = true;
					GlobalLogic.gTimer.AddUpdateHandler (mCDtimerHandler);
				}
			} else {
				if (mCDtimerHandlerAdded) {
					mCDtimerHandlerAdded = false;
					GlobalLogic.gTimer.RemoveUpdateHandler (mCDtimerHandler);
				}
			}
			 
		}

		#endregion

		#region Handle Ref

		/// <summary>
		/// Replaces each held reference with the result of TryDispose and nulls the config lists.
		/// It runs after RemoveEvents in Dispose, which still needs the object lists.
		/// </summary>
		private void RemoveRef()
		{
			mHotItemMult = mHotItemMult.TryDispose<MultplyItem>();
			mPublicBtnMult = mPublicBtnMult.TryDispose<MultplyItem>();
			mPublicMult = mPublicMult.TryDispose<MultplyItem3D>();
			mParentView = null;
			
			
			mHotItemContain = mHotItemContain.TryDispose<GameObject>();
			mPublicImageContain = mPublicImageContain.TryDispose<GameObject>();
			mPublicBtnContain = mPublicBtnContain.TryDispose<GameObject>();
			mFirstItemContain = mFirstItemContain.TryDispose<Image>();
			
			HotItemList = null;
			mPulicList = null;
			mFirstList = null;
			mHotItem = mHotItem.TryDispose<GameObject>();
			mCDtimerHandler = mCDtimerHandler.TryDispose<Func<float, bool>>();
			mPageBtnList = mPageBtnList.TryDispose<GameObject,BtnStateController>();
		}
		
		#endregion


		public override void Update ()
		{
			base.Update ();
		}

		#region RedPoint

		public override void UpdateRedPointer()
		{
			base.UpdateRedPointer();
		}

		#endregion

		/// <summary>
		/// Detaches the click handlers from every created image, button and hot cell and
		/// unregisters the timer, leaving the lists themselves for RemoveRef.
		/// </summary>
		private void RemoveEvents()
		{
			if(null != mPublicImgList)
			{
				for(int i = 0, imax = mPublicImgList.Count; i < imax; ++i)
				{
					UGUIClickHandler.Get(mPublicImgList[i]).RemoveAllHandler();
				}
			}

			if(null != mPublicBtn)
			{
				for(int i = 0, imax = mPublicBtn.Count; i < imax; ++i)	
				{
					UGUIClickHandler.Get(mPublicBtn[i]).RemoveAllHandler();
				}
			}

			if(null != mHotItem)
			{
				for(int i = 0, imax = mHotItem.Count; i < imax; ++i)	
				{
					UGUIClickHandler.Get(mHotItem[i]).RemoveAllHandler();

				}
			}
			SetCDtimerHandler(false);
		}

		#region IDispose
		/// <summary>
		/// The base dispose runs first, then handlers and the timer are removed, then references
		/// are dropped; mDisposed makes repeat calls return early.
		/// </summary>
		public override void Dispose()
		{
			if(mDisposed)
			{
				return;
			}
			
			mDisposed = true;
			
			base.Dispose();
			
			RemoveEvents();
			
			RemoveRef();
		}
		#endregion 

	}
}
