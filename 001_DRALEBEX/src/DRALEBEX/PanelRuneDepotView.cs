/*
 * Shows the rune depot as a scrolling grid of rune entries that can be filtered by type and by
 * level. `OnShow` loads every rune, resets both filters and rebuilds the grid through the
 * multi-scroller, which calls back once per visible item to fill it in. Type and level button
 * clicks update the shared filter state, rebuild the grid and change which button looks pressed.
 * Each entry stores its rune id and owned count on its GameObject so that a click can open the buy
 * popup. Purchase and sale callbacks either redraw one cached entry or rebuild the whole list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TBL;
using proto;
using X_Item = TBL.X_Item;
using X_Rune = TBL.X_Rune;

namespace DRALEBEX 
{
	public class PanelRuneDepotView : BasePanelSubPageView 
	{
		private int CurSelectRuneId;
		private int CurBuyPrice;
		private int CurSellPrice;

		// 种类
		public enum ERuneType
		{
			ALL = 0,
			ATTACK,
			DEFEND,
			HEAD,
			CURE,
			LIFE,
			MOVE,
			FUNCTION,
		}
		/// <summary>
		/// Current type filter, read by `CanshowByType`; `OnShow` sets it to ALL and type button
		/// clicks change it.
		/// </summary>
		private ERuneType mCurtype;

		//符文等级
		public enum ERuneLevel
		{
			ALL = 0,
			LEVEL1,
			LEVEL2,
			LEVEL3,
			LEVEL4,
			LEVEL5,
		}
		/// <summary>
		/// Current level filter, read by `CanshowByLevel`; ALL is set only by `OnShow`, since level
		/// buttons always pick a single level.
		/// </summary>
		private ERuneLevel mCurLevel;

		private UIMultiScroller mDepotMult;
		/// <summary>
		/// Scroll item objects created since the last rebuild, kept so their click handlers can be
		/// removed on teardown.
		/// </summary>
		private List<GameObject> mRuneObjList;

		//符文id对应的go和index
		private XDictionary<int, GameObject> RuneObjDic = new XDictionary<int, GameObject>();
		/// <summary>
		/// Last list index each rune id was drawn at; `OnBuyRuneSeccess` uses it together with
		/// `RuneObjDic` to redraw one entry.
		/// </summary>
		private XDictionary<int, int> RuneIdIndexDic = new XDictionary<int, int>();

		/// <summary>
		/// Full rune table from `GetAllRunes`, reloaded on every `OnShow`; `mCurShowRuneList` is
		/// the filtered subset that the scroller indexes into.
		/// </summary>
		private List<X_Rune.Data.Values> mAllRuneList;
		private List<X_Rune.Data.Values> mCurShowRuneList = new List<X_Rune.Data.Values>();

		/// <summary>
		/// Owned runes held by reference from the player data; `GetOwnerNumOfRune` scans it, and
		/// `ResetData` re-reads the reference.
		/// </summary>
		private List<PbRoleRune> mOwnerRuneList;

		private bool mDisposed;

		//左侧按钮
		private GameObject mBtnAll;
		private GameObject mBtnAttack;
		private GameObject mBtnLife;
		private GameObject mBtnDefenses;
		private GameObject mBtnHead;
		private GameObject mBtnCure;
		private GameObject mBtnLifeNum;
		private GameObject mBtnMove;

		//底部按钮
		private GameObject mBtnLev1;
		private GameObject mBtnLev2; 
		private GameObject mBtnLev3;
		private GameObject mBtnLev4;
		private GameObject mBtnLev5;
		private GameObject mSelecLevel;

		// 属性
		private Text mTipRuneAttribute;
		// 属性值
		private Text mTipRuneValue;

		private GameObject RuneBg;
		private GameObject DepotBg;

		private GameObject mListContain;

		/// <summary>
		/// Type and level buttons map to their filter values here, and to their visual state
		/// controllers in `mDicTypeBtn` and `mDicLevelBtn`.
		/// </summary>
		private Dictionary<GameObject, ERuneType> mDicRuneType = new Dictionary<GameObject, ERuneType>();
		private Dictionary<GameObject, ERuneLevel> mDicRuneLevel = new Dictionary<GameObject, ERuneLevel>();

		private XDictionary<GameObject, BtnStateController> mDicTypeBtn = new XDictionary<GameObject, BtnStateController>();
		private XDictionary<GameObject, BtnStateController> mDicLevelBtn = new XDictionary<GameObject, BtnStateController>();

		private PanelRuneMainView mParentView;

		//按RuneType筛选的List
		private Dictionary<int, List<int>> mDicRuneTypeList = new Dictionary<int, List<int>>();

		/// <summary>
		/// `Init` runs from the constructor, so the root object and parent view must be set before
		/// it looks up children.
		/// </summary>
		public PanelRuneDepotView(GameObject obj, PanelRuneMainView parentView)
		{
			RootObj = obj;
			mParentView = parentView;
			Init();
		}

		/// <summary>
		/// A rune passes a type filter when any of its first three `fn_type` values appears in that
		/// type's list. For example, HEAD (3) maps to {3,6}, so a rune with `fn_type` {6,0,0} is
		/// shown under HEAD.
		/// </summary>
		private void AddRuneTypeList()
		{
			mDicRuneTypeList.Clear();
			mDicRuneTypeList.Add(1, new List<int>{1});
			mDicRuneTypeList.Add(2, new List<int>{4});
			mDicRuneTypeList.Add(3, new List<int>{3,6});
			mDicRuneTypeList.Add(4, new List<int>{7, 8});
			mDicRuneTypeList.Add(5, new List<int>{5, 12});
			mDicRuneTypeList.Add(6, new List<int>{2});
			mDicRuneTypeList.Add(7, new List<int>{9, 10, 11});
		}


		/// <summary>
		/// Uses `Dictionary.Add` for the filter maps, so calling this a second time on the same
		/// instance would throw on duplicate keys.
		/// </summary>
		public override void Init() 
		{
			base.Init();
			mRuneObjList = new List<GameObject>();
			mOwnerRuneList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rune_info.rune_list;

			mBtnAll = RootObj.FindChildObj("TittleBg/BtnAll");
			mBtnAttack = RootObj.FindChildObj("TittleBg/BtnAttack");
			mBtnLife = RootObj.FindChildObj("TittleBg/BtnLife");
			mBtnDefenses = RootObj.FindChildObj("TittleBg/BtnDefense");
			mBtnHead = RootObj.FindChildObj("TittleBg/BtnHead");
			mBtnCure = RootObj.FindChildObj("TittleBg/BtnCure");
			mBtnLifeNum = RootObj.FindChildObj("TittleBg/BtnLifeNum");
			mBtnMove = RootObj.FindChildObj("TittleBg/BtnMove");

			mBtnLev1 = RootObj.FindChildObj("BottomBtnPanel/lv1Btn");
			mBtnLev2 = RootObj.FindChildObj("BottomBtnPanel/lv2Btn");
			mBtnLev3 = RootObj.FindChildObj("BottomBtnPanel/lv3Btn");
			mBtnLev4 = RootObj.FindChildObj("BottomBtnPanel/lv4Btn");
			mBtnLev5 = RootObj.FindChildObj("BottomBtnPanel/lv5Btn");

			mDepotMult = RootObj.GetChildUIScript<UIMultiScroller>("PanelRuneList");
			mListContain = RootObj.FindChildObj("PanelRuneList/RuneContains");

			mDicRuneType.Add(mBtnAll, ERuneType.ALL);
			// The "BtnLife" button filters FUNCTION, and "BtnLifeNum" below filters LIFE.
			mDicRuneType.Add(mBtnLife, ERuneType.FUNCTION);
			mDicRuneType.Add(mBtnAttack, ERuneType.ATTACK);
			mDicRuneType.Add(mBtnDefenses, ERuneType.DEFEND);
			mDicRuneType.Add(mBtnHead, ERuneType.HEAD);
			mDicRuneType.Add(mBtnCure, ERuneType.CURE);
			mDicRuneType.Add(mBtnLifeNum, ERuneType.LIFE);
			mDicRuneType.Add(mBtnMove, ERuneType.MOVE);
			mDicRuneLevel.Add(mBtnLev1, ERuneLevel.LEVEL1);
			mDicRuneLevel.Add(mBtnLev2, ERuneLevel.LEVEL2);
			mDicRuneLevel.Add(mBtnLev3, ERuneLevel.LEVEL3);
			mDicRuneLevel.Add(mBtnLev4, ERuneLevel.LEVEL4);
			mDicRuneLevel.Add(mBtnLev5, ERuneLevel.LEVEL5);
			mDicTypeBtn.Add(mBtnAll,mBtnAll.GetComponent<BtnStateController>());
			mDicTypeBtn.Add(mBtnLife,mBtnLife.GetComponent<BtnStateController>());
			mDicTypeBtn.Add(mBtnAttack, mBtnAttack.GetComponent<BtnStateController>());
			mDicTypeBtn.Add(mBtnDefenses, mBtnDefenses.GetComponent<BtnStateController>());
			mDicTypeBtn.Add(mBtnHead, mBtnHead.GetComponent<BtnStateController>());
			mDicTypeBtn.Add(mBtnCure, mBtnCure.GetComponent<BtnStateController>());
			mDicTypeBtn.Add(mBtnLifeNum, mBtnLifeNum.GetComponent<BtnStateController>());
			mDicTypeBtn.Add(mBtnMove, mBtnMove.GetComponent<BtnStateController>());
			mDicLevelBtn.Add(mBtnLev1, mBtnLev1.GetComponent<BtnStateController>());
			mDicLevelBtn.Add(mBtnLev2, mBtnLev2.GetComponent<BtnStateController>());
			mDicLevelBtn.Add(mBtnLev3, mBtnLev3.GetComponent<BtnStateController>());
			mDicLevelBtn.Add(mBtnLev4, mBtnLev4.GetComponent<BtnStateController>());
			mDicLevelBtn.Add(mBtnLev5, mBtnLev5.GetComponent<BtnStateController>());
			AddRuneTypeList();
			InitEvent();
			InitText();
		}

		/// <summary>
		/// Each button's label child is looked up by the name used in the prefab and filled from a
		/// localized text id.
		/// </summary>
		private void InitText()
		{
			mBtnAll.GetChildUIScript<Text>("BtnAllText").SetTextById(30412);
		    mBtnAttack.GetChildUIScript<Text>("BtnAttackText").SetTextById(30414);
		    mBtnLife.GetChildUIScript<Text>("BtnLifeText").SetTextById(30413);
		    mBtnDefenses.GetChildUIScript<Text>("BtnDefenseText").SetTextById(30415);
		    mBtnHead.GetChildUIScript<Text>("BtnAllText").SetTextById(30458);
		    mBtnCure.GetChildUIScript<Text>("BtnDefenseText").SetTextById(30459);
		    mBtnLifeNum.GetChildUIScript<Text>("BtnAttackText").SetTextById(30460);
		    mBtnMove.GetChildUIScript<Text>("BtnLifeText").SetTextById(30461);
		}

		/// <summary>
		/// Only refreshes the reference to the owned rune list; the grid shows new counts after the
		/// next redraw.
		/// </summary>
		public void ResetData()
		{
			mOwnerRuneList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.rune_info.rune_list;
		}

		/// <summary>
		/// All type buttons share `OnBtnClick` and all level buttons share `OnLevelBtnClick`; each
		/// handler tells buttons apart by their GameObject key.
		/// </summary>
		public override void InitEvent() 
		{
			base.InitEvent();
			UGUIClickHandler.Get(mBtnHead).onPointerClick += OnBtnClick;
			UGUIClickHandler.Get(mBtnCure).onPointerClick += OnBtnClick;
			UGUIClickHandler.Get(mBtnLifeNum).onPointerClick += OnBtnClick;
			UGUIClickHandler.Get(mBtnMove).onPointerClick += OnBtnClick;
			UGUIClickHandler.Get(mBtnAll).onPointerClick += OnBtnClick;
			UGUIClickHandler.Get(mBtnLife).onPointerClick += OnBtnClick;
			UGUIClickHandler.Get(mBtnAttack).onPointerClick += OnBtnClick;
			UGUIClickHandler.Get(mBtnDefenses).onPointerClick += OnBtnClick;

			UGUIClickHandler.Get(mBtnLev1).onPointerClick += OnLevelBtnClick;
			UGUIClickHandler.Get(mBtnLev2).onPointerClick += OnLevelBtnClick;
			UGUIClickHandler.Get(mBtnLev3).onPointerClick += OnLevelBtnClick;
			UGUIClickHandler.Get(mBtnLev4).onPointerClick += OnLevelBtnClick;
			UGUIClickHandler.Get(mBtnLev5).onPointerClick += OnLevelBtnClick;
		}

		/// <summary>
		/// Resets both filters before rebuilding, so the grid always opens on the unfiltered list.
		/// All level buttons are drawn unpressed because the level filter is ALL.
		/// </summary>
		public override void OnShow()
		{
			base.OnShow();
			mCurtype = ERuneType.ALL;
			mCurLevel = ERuneLevel.ALL;
			mAllRuneList = UIGlobalFunction.Instance.GetAllRunes();
			UpDateRuneList();
			SetBtnState(mBtnAll);
			SetLevelBtnNoemal();
		}

		/// <summary>
		/// Removes click handlers, disposes the button state controllers and drops references
		/// before the base teardown. After this, `RemoveEvents` skips the button section because
		/// `mBtnHead` is null.
		/// </summary>
		public override void OnDestroy()
		{
			UGUIClickHandler.Get(mBtnHead).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnCure).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnLifeNum).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnMove).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnAll).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnLife).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnAttack).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnDefenses).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnLev1).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnLev2).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnLev3).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnLev4).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnLev5).RemoveAllHandler(true);

			for(int i = 0, len = mRuneObjList.Count; i < len; ++ i)
			{
				UGUIClickHandler.Get(mRuneObjList[i]).RemoveAllHandler(true);
			}

			List<KeyValuePair<GameObject,BtnStateController>> list = mDicTypeBtn.GetList();
			for (int i = 0; i < list.Count; i++)
			{
				KeyValuePair<GameObject, BtnStateController> pair = list[i];
				if(null != pair.Value)
				{
					pair.Value.Dispose();
				}
			}
			mDicTypeBtn.Clear();
			mDicTypeBtn = null;
			list =  mDicLevelBtn.GetList();
			for (int i = 0; i < list.Count; i++)
			{		
				KeyValuePair<GameObject, BtnStateController> pair = list[i];
				if(null != pair.Value)
				{
					pair.Value.Dispose();
				}
			}
			mDicLevelBtn  = null;	
			mRuneObjList.Clear();
			mRuneObjList = null;
			mBtnAll  = null;
			mBtnAttack  = null;
			mBtnLife  = null;
			mBtnDefenses  = null;
			mBtnHead  = null;
			mBtnCure  = null;
			mBtnLifeNum  = null;
			mBtnMove  = null;
			mBtnLev1  = null;
			mBtnLev2  = null;
			mBtnLev3  = null;
			mBtnLev4  = null;
			mBtnLev5  = null;
			mSelecLevel  = null;
			mTipRuneAttribute  = null;
			mTipRuneValue  = null;
			RuneBg = null;
			DepotBg = null;
			mDicRuneType.Clear();
			mDicRuneType = null;
			mDicRuneLevel.Clear();
			mDicRuneLevel = null;            	
			mDicRuneTypeList.Clear();
			mDicRuneTypeList = null;
			mDepotMult = null;
			base.OnDestroy();
		}

		public override void Update()
		{
			base.Update();
		}

		public override void OnHide()
		{
			base.OnHide();
		}

		/// <summary>
		/// Scrolls the content back to the top, refilters, and clears the object caches before
		/// `CreateScroll` calls `CreateRunes` for each item. The filtered list must be rebuilt
		/// first because the item count passed in comes from it.
		/// </summary>
		private void UpDateRuneList()
		{
			mListContain.transform.SetLocalPositionY(0);
			UpdateRuneIdList();
			if(mDepotMult != null)
			{
				mRuneObjList.Clear();
				RuneObjDic.Clear();
				mDepotMult.CreateScroll(mCurShowRuneList.Count, 20, CreateRunes);
			}
		}


		/// <summary>
		/// Scroller callback: records the item object for later handler cleanup, then fills it in
		/// for the given index.
		/// </summary>
		private void CreateRunes(UIMultiScrollIndex trans, int index)
		{
			mRuneObjList.Add(trans.gameObject);
			SetRuneItemInfo(trans.transform, index);
		}

		/// <summary>
		/// Fills one grid entry from `mCurShowRuneList[index]`. Out-of-range indexes are ignored.
		/// It caches the object and index by rune id, stores "RuneId" and "Num" on the object for
		/// `OnClickDepotRune`, and then styles the entry as locked or unlocked by owned count.
		/// </summary>
		private void SetRuneItemInfo(Transform trans, int index)
		{
			if(trans == null || index < 0 || index >= mCurShowRuneList.Count)
			{
				return;
			}

			X_Rune.Data.Values values = mCurShowRuneList[index];

			// Renames the item after its rune id, so a reused scroll item takes the name of the
			// rune it now shows.
			trans.name = values.id.ToString();
			

			if(!RuneObjDic.ContainsKey(values.id))
			{
				RuneObjDic.Add(values.id, trans.gameObject);
			}
			else
			{
				RuneObjDic[values.id] = trans.gameObject;
			}

			if(!RuneIdIndexDic.ContainsKey(values.id))
			{
				RuneIdIndexDic.Add(values.id, index);
			}
			else
			{
				RuneIdIndexDic[values.id] = index;
			}

			UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "RuneId", values.id);

			DepotRuneUiDesc desc = trans.GetComponent<DepotRuneUiDesc>();
			int haveNum = GetOwnerNumOfRune(values.id);
			UIGlobalFunction.Instance.AddObj2IdData(trans.gameObject, "Num", haveNum);

			bool isUnLock = false;
			// A count of zero marks the rune as locked. The icon, name, attributes and click
			// handler are still filled in below.
			if(haveNum == 0)
			{
				desc.LockBg.SetActive(true);
				desc.UnLockBg.SetActive(false);
                desc.RuneHaveNum.SetTextById(99);
				//符文没解锁前 文字变偏蓝灰色
				
				desc.RuneName.color = new Color(0.6627451f, 0.8666667f, 0.8666667f);
				desc.RuneHaveNum.color = new Color(0.60784316f, 0.7176471f, 0.7176471f);
			}
			else
			{
				isUnLock = true;
				desc.LockBg.SetActive(false);
				desc.UnLockBg.SetActive(true);
				desc.RuneName.color = new Color(0.7294118f, 0.9411765f, 1f);
				desc.RuneHaveNum.color = new Color(0.5803922f, 0.85490197f, 0.9372549f);
				// The localized format receives the owned count; for example, with haveNum = 3 the
				// format's placeholder is filled with 3.
				string str = ExtensionMethods.GetStringById(30454);

				str = string.Format(str, haveNum);

                desc.RuneHaveNum.SetText(str);
			}

			desc.PriceText.SetText(values.price1);

			X_Item.Data.Values priceIconvalue = UIGlobalFunction.Instance.GetItemInfoById(9004);
            // If the price item lookup fails, the method returns here, leaving the icon,
            // attributes, visibility and click handler as they were on this object.
            if (priceIconvalue == null) return;
            mParentView.mIconLoader.AddLoadIcon(desc.PriceImg, priceIconvalue.id);

			desc.UnHaveImage.SetActive(!isUnLock);

			//符文图标
            if(mParentView != null && mParentView.mIconLoader != null)
            {
                mParentView.mIconLoader.AddLoadIcon(desc.RuneIcon, values.id);
            }
			//符文属性显示         
            desc.RuneName.SetTextById(values.name);
			
			
			// `fn_type`, `fn_value_type`, `fn_value` and `fn_desciption` are read as parallel
			// arrays by index. Row i uses the children "RuneAttribute{i+1}" and "RuneValue{i+1}",
			// so the prefab needs as many rows as the table has entries.
			for(int i = 0; i < values.fn_type.Length; ++i)
			{
				// These fields are overwritten on each row and end up pointing at the last row
				// handled.
				mTipRuneAttribute = trans.gameObject.GetChildUIScript<Text>("RuneAttribute" + (i + 1));
				mTipRuneValue = trans.gameObject.GetChildUIScript<Text>("RuneValue" + (i + 1));
				float type = values.fn_value_type[i];
				float value = values.fn_value[i];
				float type1 = values.fn_type[i];

				// A value type of 0 marks an empty slot, and its row is hidden.
				if(type != 0)
				{
					mTipRuneAttribute.gameObject.SetActive(true);
					mTipRuneValue.gameObject.SetActive(true);
					mTipRuneAttribute.SetTextById(values.fn_desciption[i]);
					string str = UIGlobalFunction.Instance.GetRuneAttruibuteStr((int)type, (int)type1, value);
					mTipRuneValue.SetText(str);
					if (isUnLock)
                    {
                        mTipRuneAttribute.color = new Color(0.5803922f, 0.85490197f, 0.9372549f);
                    }
                    else
                    {
                        mTipRuneAttribute.color = new Color(0.6039216f, 0.7176471f, 0.7176471f);
                    }

				}
				else
				{
					mTipRuneAttribute.gameObject.SetActive(false);
					mTipRuneValue.gameObject.SetActive(false);
				}
			}

			// Rechecks the current filters on the object itself. This reads `fn_type[0..2]`, so
			// every rune needs at least three type entries.
			trans.gameObject.SetActive(CanShow(values.fn_type[0], values.fn_type[1], values.fn_type[2], values.level));	

			//点击事件
			UGUIClickHandler.Get(trans.gameObject).RemoveAllHandler(true);
			UGUIClickHandler.Get(trans.gameObject).onPointerClick += OnClickDepotRune;
		}

		

		/// <summary>
		/// Rebuilds the filtered list in table order, keeping only runes that pass both the type
		/// and the level filter.
		/// </summary>
		private void UpdateRuneIdList()
		{
			mCurShowRuneList.Clear();
			for(int i = 0; i < mAllRuneList.Count; ++ i)
			{
				X_Rune.Data.Values values = mAllRuneList[i];
				if(CanShow(values.fn_type[0], values.fn_type[1], values.fn_type[2], values.level))
				{
					mCurShowRuneList.Add(values);
				}
			}
		}

		/// <summary>
		/// Linear scan that returns the count of the first matching owned entry, or 0 when the
		/// player has none.
		/// </summary>
		private int GetOwnerNumOfRune(int RuneId)
		{
			for(int i = 0, len = mOwnerRuneList.Count; i < len ; ++i)
			{
				PbRoleRune ownerRune = mOwnerRuneList[i];

				if(ownerRune.id == RuneId)
				{
					return ownerRune.count;
				}
			}
			return 0;
		}

		/// <summary>
		/// Reads back the id and count stored by `SetRuneItemInfo`, so the popup shows the count
		/// from the last time this entry was drawn.
		/// </summary>
		private bool OnClickDepotRune(GameObject obj, PointerEventData data)
		{

			int id = UIGlobalFunction.Instance.GetDataByObj(obj, "RuneId");
			int num = UIGlobalFunction.Instance.GetDataByObj(obj, "Num");

			// The param object is obtained through `Get()` rather than constructed, then handed to
			// the buy popup.
			BuyRunePopParam param = BuyRunePopParam.Get();
			param.RuneId = id;
			param.HaveNum = num;
			UIPanelManager.ShowBuyRunePop(param);
			return true;
		}

		/// <summary>
		/// The ALL type skips the lookup. A type with no entry in `mDicRuneTypeList` shows nothing,
		/// because the check falls through to false.
		/// </summary>
		private bool CanshowByType(int type1, int type2, int type3)
		{
			if(mCurtype == ERuneType.ALL)
			{
				return true;
			}

			// This new list is replaced by `TryGetValue`'s out value.
			List<int> list = new List<int>();
			if(mDicRuneTypeList.TryGetValue((int)mCurtype, out list))
			{
				//如果类型相等
				if(list.Contains(type1) || list.Contains(type2) || list.Contains(type3))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A rune is shown only when both filters pass; `UpdateRuneIdList` and `SetRuneItemInfo`
		/// each use this check.
		/// </summary>
		private bool CanShow(int type1, int type2, int type3, int Level)
		{
			if(CanshowByType(type1, type2, type3) && CanshowByLevel(Level))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Compares the table level with the enum's int value; LEVEL3 = 3, so only runes with level
		/// 3 pass.
		/// </summary>
		private bool CanshowByLevel(int Level)
		{
			if(mCurLevel == ERuneLevel.ALL)
			{
				return true;
			}

			if(Level == (int)mCurLevel)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Redraws only the entry already showing this rune, so its owned count and lock state
		/// update without rebuilding the scroll. Nothing happens unless both caches return an
		/// object and an index other than -1.
		/// </summary>
		public void OnBuyRuneSeccess(int id)
		{
			GameObject obj = null;
			int index = -1;

			RuneObjDic.TryGetValue(id, out obj);
			RuneIdIndexDic.TryGetValue(id, out index);

			if(obj != null && index != -1)
			{
				SetRuneItemInfo(obj.transform, index);
			}
		}

		/// <summary>
		/// A sale can change which runes are owned, so the whole list is rebuilt and the scroll
		/// position resets to the top.
		/// </summary>
		public void OnSellSuccess()
		{
			UpDateRuneList();
		}


		/// <summary>
		/// An unmapped object falls back to ALL. The level filter is kept, so the two filters
		/// combine.
		/// </summary>
		private bool OnBtnClick (GameObject gameObject, PointerEventData eventData)
		{
			mCurtype = mDicRuneType.ContainsKey(gameObject) ? mDicRuneType[gameObject] : ERuneType.ALL;
            UpDateRuneList();
            SetBtnState(gameObject);
			return true;
		}

		/// <summary>
		/// An unmapped object falls back to LEVEL1, so no level button leads back to the ALL level.
		/// </summary>
		private bool OnLevelBtnClick(GameObject gameObject, PointerEventData eventData)
		{

			mCurLevel = mDicRuneLevel.ContainsKey(gameObject) ? mDicRuneLevel[gameObject] : ERuneLevel.LEVEL1;
			UpDateRuneList();
			SetLevelBtnState(gameObject);
			
			return true;
		}

		/// <summary>
		/// Marks the clicked type button as pressed and every other type button as normal; null
		/// keys are skipped.
		/// </summary>
		private void SetBtnState(GameObject obj)
		{
			List<KeyValuePair<GameObject,BtnStateController>> list = mDicTypeBtn.GetList();
			for (int i = 0; i < list.Count; i++)
			{
				GameObject go = list[i].Key;
                if (null != go)
                {
                    if (go.Equals(obj))
                    {
                        mDicTypeBtn[go].SetState(BtnStateController.E_BtnState.PRESSED);
                    }
                    else
                    {
                        mDicTypeBtn[go].SetState(BtnStateController.E_BtnState.NORMAL);
                    }
                }
			}
		}

		/// <summary>
		/// Same as `SetBtnState` for the level buttons, and also records the pressed button in
		/// `mSelecLevel`.
		/// </summary>
		private void SetLevelBtnState(GameObject obj)
		{
			List<KeyValuePair<GameObject,BtnStateController>> list = mDicLevelBtn.GetList();
			
			for (int i = 0; i < list.Count; i++)
			{
				KeyValuePair<GameObject,BtnStateController> pair = list[i];
				if(null != pair.Key)
				{
					if(pair.Key.Equals(obj))
					{
						pair.Value.SetState(BtnStateController.E_BtnState.PRESSED);
						mSelecLevel = pair.Key;
					}
					else
					{
						pair.Value.SetState(BtnStateController.E_BtnState.NORMAL);
					}
				}

			}
		}

		/// <summary>
		/// Used by `OnShow` while the level filter is ALL, so no level button looks pressed.
		/// </summary>
		private void SetLevelBtnNoemal()
		{
			List<KeyValuePair<GameObject,BtnStateController>> list = mDicLevelBtn.GetList();

			for (int i = 0; i < list.Count; i++)
			{
				KeyValuePair<GameObject,BtnStateController> pair = list[i];
				mDicLevelBtn[pair.Key].SetState(BtnStateController.E_BtnState.NORMAL);
			}
		}

		/// <summary>
		/// Each section is guarded by a null check, so it can run after `OnDestroy` has cleared
		/// these fields.
		/// </summary>
		private void RemoveEvents()
		{
			if(mBtnHead != null)
			{
				UGUIClickHandler.Get(mBtnHead).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnCure).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnLifeNum).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnMove).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnAll).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnLife).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnAttack).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnDefenses).RemoveAllHandler(true);

				UGUIClickHandler.Get(mBtnLev1).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnLev2).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnLev3).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnLev4).RemoveAllHandler(true);
				UGUIClickHandler.Get(mBtnLev5).RemoveAllHandler(true);
			}

			if(mRuneObjList != null)
			{
				for(int i = 0, len = mRuneObjList.Count; i < len; ++ i)
				{
					UGUIClickHandler.Get(mRuneObjList[i]).RemoveAllHandler(true);
				}
			}
		}

		/// <summary>
		/// The `mDisposed` flag makes repeated calls return early. Each `TryDispose` result is
		/// assigned back to its field so the field takes whatever that helper returns. The parent
		/// view reference is dropped last.
		/// </summary>
		public override void Dispose()
		{
			if(mDisposed)
				return;

			mDisposed = true;

			base.Dispose();
			
			RemoveEvents();
			mDicTypeBtn = mDicTypeBtn.TryDispose();
			mDicLevelBtn = mDicLevelBtn.TryDispose();
			mRuneObjList = mRuneObjList.TryDispose();
			
			mBtnAll = mBtnAll.TryDispose();
			mBtnAttack = mBtnAttack.TryDispose();
			mBtnLife = mBtnLife.TryDispose();
			mBtnDefenses = mBtnDefenses.TryDispose();
			mBtnHead = mBtnHead.TryDispose();
			mBtnCure = mBtnCure.TryDispose();
			mBtnLifeNum = mBtnLifeNum.TryDispose();
			mBtnMove = mBtnMove.TryDispose();
			
			mBtnLev1 = mBtnLev1.TryDispose();
			mBtnLev2 = mBtnLev2.TryDispose();
			mBtnLev3 = mBtnLev3.TryDispose();
			mBtnLev4 = mBtnLev4.TryDispose();
			mBtnLev5 = mBtnLev5.TryDispose();
			mSelecLevel = mSelecLevel.TryDispose();
			
			mTipRuneAttribute = mTipRuneAttribute.TryDispose();
			mTipRuneValue = mTipRuneValue.TryDispose();
			RuneBg = RuneBg.TryDispose();
			DepotBg = DepotBg.TryDispose();
			
			mDicRuneType = mDicRuneType.TryDispose();
			mDicRuneLevel = mDicRuneLevel.TryDispose();
			
			mDicRuneTypeList = mDicRuneTypeList.TryDispose();
			mDepotMult = mDepotMult.TryDispose();

			mParentView = null;
		}
	}
}
