/*
 * Shows a purchase panel for one mall item, either a hero or a skin, with up to two price buttons.
 * OnShow reads a view type and an item id from m_params, looks up the mall row, and fills the four
 * price fields in SetPrice. ShowBuyHeroView or ShowBuySkinView then fills the name, icon, title
 * and buttons, and hides any button whose cost is zero. Clicking a price button sends that
 * button's price type, the mall id and the item id to the buy-tips panel and pops this panel from
 * the stack; the back button only pops it. Init binds children by path and must precede InitEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using dataconfig;
using TBL;
using X_Hero = TBL.X_Hero;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
	public class PanelBuyView : BasePanelAdapter
	{
		private GameObject mBtnLeft;                        // 左边按钮
		private GameObject mBtnRight;                       // 右边按钮
		private Image mLeftPriceIcon;                       // 左边按钮价格的ICON
		private Image mRightPriceIcon;                       // 右边按钮价格的ICON
		private Text mLeftPriceCost;                        // 左边按钮的价格
		private Text mRightPriceCost;                       // 右边按钮的价格
		private Transform mRightTopIcon;                   // 钻石图片
	
		private int mViewType;                               // 显示类型
		private int itemID;                                  // 商品ID
		private int mallId;
		/// <summary>
		/// Cleared each time a skin is shown and read by index in OnCreateItem.
		/// </summary>
		private List<string> mListDesc = new List<string>();

		private Text mName;
		private Image mIcon;
		private Text mAttributeDescNote;
		private Text mAttributeDesc;

		private Text mAttributeDescNote1;
		private Text mAttributeDesc1;

		private GameObject AttributeObj;

		private Text mTitle;                // 左上角标题
		private GameObject mBtnBack;        // 左上角关闭按钮

		private int mLeftBtnPriceType = 0;                  // 左边按钮原始金额类型
		private int mRightBtnPriceType = 0;                 // 右边按钮原始金额类型
		private int mLeftBtnPriceCost = 0;                  // 左边按钮原始金额
		private int mRightBtnPriceCost = 0;                 // 右边按钮原始金额
		private X_Hero.Data.Values mHeroData;
		/// <summary>
		/// The mall row found by OnShow; it supplies the prices and the item id sent with a
		/// purchase, and is null until OnShow finds one.
		/// </summary>
		private x_mall_conf mMallHeroData;

		private bool		mDisposed;

		public PanelBuyView()
		{
			// Only sets the panel type and prefab path; child objects are bound later, in Init.
			panelType = EPanelType.Content;

			SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BUY_PATH);
		}
		
		public override void Init()
		{
			mName 					= GetChildUIScript<Text>("Name");
			mIcon 					= GetChildUIScript<Image>("Icon");
			mLeftPriceCost 			= GetChildUIScript<Text>("Btns/BtnLeft/Cost");
			mRightPriceCost 		= GetChildUIScript<Text>("Btns/BtnRight/Cost");
			mLeftPriceIcon 			= GetChildUIScript<Image>("Btns/BtnLeft/Cost/Image");
			mRightPriceIcon 		= GetChildUIScript<Image>("Btns/BtnRight/Cost/Image");

			mBtnLeft 				= FindChildObj("Btns/BtnLeft");
			mBtnRight 				= FindChildObj("Btns/BtnRight");

			mTitle 					= GetChildUIScript<Text>("BackImg/root/Title");
			mBtnBack 				= FindChildObj("BtnBack");

			mAttributeDescNote 		= GetChildUIScript<Text>("AttruiBute/AttruibuteValue");
			mAttributeDesc 			= GetChildUIScript<Text>("AttruiBute/AttruiButeName");

			mAttributeDescNote1 	= GetChildUIScript<Text>("AttruiBute/AttruibuteValue1");
			mAttributeDesc1 		= GetChildUIScript<Text>("AttruiBute/AttruiButeName1");

			AttributeObj 			= FindChildObj("AttruiBute");

			InitComponentText();
		}

		/// <summary>
		/// 初始化组件文本
		/// </summary>
		private void InitComponentText()
		{
			// Both buttons get the same label text 79; the amount goes into the separate Cost
			// children.
			mBtnLeft.GetChildUIScript<Text>("Text").SetTextById (79);
			mBtnRight.GetChildUIScript<Text>("Text").SetTextById (79);
		}

		public override void InitEvent()
		{
			// Uses the button objects that Init assigns, so Init has to run before this.
			UGUIClickHandler.Get(mBtnLeft).onPointerClick += OnClickLeftBtn;
			UGUIClickHandler.Get(mBtnRight).onPointerClick += OnClickRightBtn;
			UGUIClickHandler.Get(mBtnBack).onPointerClick 	+= OnClickCloseBtn;
		}

		/// <summary>
		/// 使用金额或者货币购买
		/// </summary>
		private bool OnClickLeftBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			// The left and right handlers differ only in the price type they send; both read
			// mMallHeroData.itemid, so OnShow must have found a mall row first.
			BuyItemTipsParm parm 	= BuyItemTipsParm.Get();
			parm.BuyNum 			= 1;													// 一次购买数量
			parm.BuyType 			= mLeftBtnPriceType;									// 购买方式
			parm.MallId 			= mallId;												// 商城表ID，英雄就是x_hero表id，皮肤就是x_skin表的id
			parm.ItemId 			= mMallHeroData.itemid;									// 表ID
			parm.ItemType 			= PanelBuyItemTipsView.ItemType.MALL;                   // 显示提示来自商城

			UIPanelManager.ShowBuyItemTips(parm);                                           // 显示购物提示
			UIPanelManager.HidePanelByTypeFromStack(this, true);							// 隐藏当前购物界面

			return true;
		}

		/// <summary>
		/// 使用钻石购买
		/// </summary>
		private bool OnClickRightBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			BuyItemTipsParm parm 	= BuyItemTipsParm.Get();
			parm.BuyNum 			= 1;													// 一次购买数量
			parm.BuyType 			= mRightBtnPriceType;									// 购买方式
			parm.MallId 			= mallId;												// 商城表ID，英雄就是x_hero表id
			parm.ItemId 			= mMallHeroData.itemid;                                 // 表ID
			parm.ItemType 			= PanelBuyItemTipsView.ItemType.MALL;                   // 显示提示来自商城

			UIPanelManager.ShowBuyItemTips(parm);                                           // 显示购物提示
			UIPanelManager.HidePanelByTypeFromStack(this, true);							// 隐藏当前购物界面

			return true;
		}

		/// <summary>
		/// 关闭按钮
		/// </summary>
		private bool OnClickCloseBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			UIPanelManager.HidePanelByTypeFromStack(this, true);				// 隐藏当前购物界面

			return true;
		}

		public override void OnShow()
		{
			// With fewer than two parameters nothing is updated, and the panel keeps whatever it
			// showed before.
			if (null == m_params || m_params.Length < 2)
			{
				return;
			}

			// These casts unbox, so each parameter must be a boxed int; any other boxed type
			// throws InvalidCastException.
			mViewType = (int)m_params[0];		// 查看类型
			itemID = (int)m_params[1];			// 商品ID

			// Types 1 and 2 run the same lookup and pricing and differ only in the view they fill;
			// any other value leaves the panel unchanged.
			if (mViewType == 1)                 // 购买英雄
			{
				mMallHeroData = UIGlobalFunction.Instance.GetMallInfoByItemId(itemID);
                // If no mall row matches, the method returns before SetPrice, so the price fields
                // and buttons keep their earlier values.
                if (mMallHeroData == null)
                {
                    return;
                }
				mallId = mMallHeroData.id;
				SetPrice();
				ShowBuyHeroView();
			}
			else if (mViewType == 2)			// 购买皮肤
			{
				mMallHeroData = UIGlobalFunction.Instance.GetMallInfoByItemId(itemID);
                if (mMallHeroData == null)
                {
                    return;
                }
				mallId = mMallHeroData.id;
				SetPrice();
				ShowBuySkinView();
			}
		}

		private void SetPrice()
		{
			// The reset means a slot with a zero initial count leaves its cost at 0, which later
			// hides that button.
			mLeftBtnPriceType = 0;
			mRightBtnPriceType = 0;
			mLeftBtnPriceCost = 0;
			mRightBtnPriceCost = 0;
			// Slot 0 feeds the left button: initialbuy_cnt {100, 0} with discountbuy_cnt {80, 0}
			// gives a left cost of 80 and a right cost of 0, so the right button is hidden.
			if (mMallHeroData.initialbuy_cnt[0] != 0)
			{
				if (mMallHeroData.discountbuy_cnt[0] != 0)
				{
					mLeftBtnPriceCost = mMallHeroData.discountbuy_cnt[0];
				}
				else
				{
					mLeftBtnPriceCost = mMallHeroData.initialbuy_cnt[0];
				}

				// The price type always comes from initialbuy_type, even when the discounted count
				// is used.
				mLeftBtnPriceType = mMallHeroData.initialbuy_type[0];
			}

			// Slot 1 feeds the right button by the same rule.
			if (mMallHeroData.initialbuy_cnt[1] != 0)
			{
				if (mMallHeroData.discountbuy_cnt[1] != 0)
				{
					mRightBtnPriceCost = mMallHeroData.discountbuy_cnt[1];
				}
				else
				{
					mRightBtnPriceCost = mMallHeroData.initialbuy_cnt[1];
				}

				mRightBtnPriceType = mMallHeroData.initialbuy_type[1];
			}
		}

		/// <summary>
		/// 显示购物界面
		/// </summary>
		private void ShowBuyHeroView()
		{
			// A hero purchase shows no bonus rows, so the attribute block is hidden.
			mAttributeDescNote.gameObject.SetActive2(false);
			AttributeObj.SetActive2(false);

			string sName 		= 79.GetStringById();

			// The hero is looked up by the mall item id; if it is missing, the name, icon and
			// buttons are not updated, but the title is still set.
			if (X_Hero.Data.map.TryGetValue(mMallHeroData.itemid, out mHeroData))
			{
				int nheroId 	= mHeroData.id;
				mName.SetText(UIGlobalFunction.Instance.GetHeroName(nheroId));
				// The skin id comes from the player info for this hero and goes to the icon loader
				// together with the hero id.
				int nSkinID 	= SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(nheroId);
				mIconLoader.AddLoadSkin(mIcon, nheroId, nSkinID, 6);
				SetLeftBtnData();
				SetRightBtnData();
			}
			
			mTitle.SetTextById(113);
		}

		/// <summary>
		/// 显示购物界面
		/// </summary>
		private void ShowBuySkinView()
		{
			string sName = string.Empty;
			mListDesc.Clear();
			
			X_Skin.Data.Values data;
			// If the skin is missing, data stays null, so the button setup and the bonus rows are
			// skipped.
			if (X_Skin.Data.map.TryGetValue(mMallHeroData.itemid, out data))
			{
				mName.SetTextById(data.name);
				// The icon field is parsed as an integer skin id; int.Parse throws FormatException
				// if the text is not an integer.
				mIconLoader.AddLoadSkin(mIcon, data.heroId, int.Parse(data.icon), 6);
				
				SetLeftBtnData();
				SetRightBtnData();
			}
			
			if (data != null)
			{
				CreateDescriptionItems(data);
			}
			
			mTitle.SetTextById(90);
		}
		
		/// <summary>
		/// 设置左边按钮上的价格和图标
		/// </summary>
		private void SetLeftBtnData()
		{
			// A zero cost hides the button and returns before the amount and icon are written, so
			// the hidden button keeps its old values.
			if (mLeftBtnPriceCost == 0)
			{
				mBtnLeft.SetActive2(false);
				return;
			}
			
			string sText = string.Empty;
			mBtnLeft.SetActive2(true);
			if (mLeftBtnPriceType == CostType.GoldType)
			{
				sText = 82.GetStringById();// 金币
			}
			else if (mLeftBtnPriceType == CostType.CeelType)
			{
				sText = 83.GetStringById();//钻石
			}
            else
            {
                sText = 85.GetStringById();//抵用券
            }

            mLeftPriceCost.SetText(mLeftBtnPriceCost.ToString());
            // The price type is passed as an item id to look up the currency icon.
            mLeftPriceIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(mLeftBtnPriceType);


		}

		/// <summary>
		/// 设置右边按钮上的价格和图标
		/// </summary>
		private void SetRightBtnData()
		{
			// The right button follows the same rules as SetLeftBtnData, using the right-hand
			// fields.
			if (mRightBtnPriceCost == 0)
			{
				mBtnRight.SetActive2(false);
				return;
			}
			
			string sText = string.Empty;
			mBtnRight.SetActive2(true);
			if (mRightBtnPriceType == CostType.GoldType)
			{
				sText = 82.GetStringById(); // 金币
			}
			else if (mRightBtnPriceType == CostType.CeelType)
			{
				sText = 83.GetStringById(); //钻石
			}
            else
            {
                sText = 85.GetStringById();//抵用券
            }

            mRightPriceCost.SetText(mRightBtnPriceCost.ToString());
            mRightPriceIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(mRightBtnPriceType);
		}
		
		private void SetBtnText(GameObject obj, int priceType)
		{
			// The label is chosen by price type: gold gives 82, CeelType gives 83, and any other
			// type gives 85. Nothing is written if obj and its active children have no Text.
			Text component = obj.GetComponentInChildren<Text>();
			int nTextId = 0;
			if (priceType == CostType.GoldType)
			{
				nTextId = 82;        // 金币
			}
			else if (priceType == CostType.CeelType)
			{
				nTextId = 83;      //钻石
			}
            else
            {
                nTextId = 85;      // 抵用券
            }

            if (null != component)
			{
				string sText = nTextId.GetStringById();
				component.SetText(sText);
			}
		}

		/// <summary>
		/// 创建途径介绍内容
		/// </summary>
		/// <param name="data"></param>
		private void CreateDescriptionItems(X_Skin.Data.Values data)
		{
			// The attribute block is shown when at least one bonus is positive; only the rows of
			// positive bonuses are active inside it.
			int skinAddition = data.rune_addition;
			int skinShaderAddition = data.silver_key_addition;

			if (skinAddition > 0)
			{
				mAttributeDescNote.gameObject.SetActive2(true);
				mAttributeDesc.gameObject.SetActive2(true);

				mAttributeDesc.SetTextById(1011);

				// The bonus is divided by 100 with integer division, so 1250 becomes 12; the
				// result fills string 7010 and is prefixed with "+".
				string note = "+" + 7010.GetStringById(new string[] { (skinAddition / 100).ToString() });

				mAttributeDescNote.SetText(note);
			}
			else
			{
				mAttributeDescNote.gameObject.SetActive2(false);
				mAttributeDesc.gameObject.SetActive2(false);
			}

			if (skinShaderAddition > 0)
			{
				mAttributeDescNote1.gameObject.SetActive2(true);
				mAttributeDesc1.gameObject.SetActive2(true);
				string note = "+" + 7010.GetStringById(new string[] { (skinShaderAddition / 100).ToString() });
				mAttributeDesc1.SetTextById(1014);
				mAttributeDescNote1.SetText(note);
			}
			else
			{
				mAttributeDescNote1.gameObject.SetActive2(false);
				mAttributeDesc1.gameObject.SetActive2(false);
			}

			AttributeObj.SetActive2(skinAddition > 0 || skinShaderAddition > 0);
		}

		/// <summary>
		/// 创建途径介绍内容
		/// </summary>
		/// <param name="trans"></param>
		/// <param name="index"></param>
		private void OnCreateItem(Transform trans, int index)
		{
			// index must lie within mListDesc, which ShowBuySkinView clears.
			Text text = trans.GetComponent<Text>();
			text.SetText(mListDesc[index]);
		}
		
		public override void OnDestroy()
		{
			// Only detaches the three click handlers; the references stay in place.
			UGUIClickHandler.Get(mBtnLeft).RemoveAllHandler();
			UGUIClickHandler.Get(mBtnRight).RemoveAllHandler();
			UGUIClickHandler.Get(mBtnBack).RemoveAllHandler();
		}

		public override void Dispose()
		{
			// The flag makes repeated calls no-ops.
			if (mDisposed)
			{
				return;
			}
			
			mDisposed = true;
			
			// The base panel is disposed first, then the handlers are detached and the UI
			// references are released.
			base.Dispose();
			
			UGUIClickHandler.Get(mBtnLeft).RemoveAllHandler();
			UGUIClickHandler.Get(mBtnRight).RemoveAllHandler();
			UGUIClickHandler.Get(mBtnBack)	.RemoveAllHandler();
			
			mBtnLeft 							= mBtnLeft.TryDispose();	
			mBtnRight 							= mBtnRight.TryDispose();
			mLeftPriceIcon 						= mLeftPriceIcon.TryDispose();
			mRightPriceIcon 					= mRightPriceIcon .TryDispose();
			mLeftPriceCost 						= mLeftPriceCost.TryDispose();
			mRightPriceCost 					= mRightPriceCost .TryDispose();
			mName 								= mName.TryDispose();
			mIcon 								= mIcon.TryDispose();
			mTitle 								= mTitle.TryDispose();
			mBtnBack 							= mBtnBack.TryDispose();
																
			// Plain data references are simply nulled rather than passed to TryDispose.
			mListDesc 							= null;
			mHeroData 							= null;
			mMallHeroData 						= null;
		}

		public class BuyType
		{
			public static int HERO = 0;
			public static int SKIN = 1;
		}
	}
}
