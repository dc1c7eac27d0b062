/*
 * Shows a confirmation panel for refreshing a chest. The pooled RefreshChestParam passed as the
 * first show parameter supplies the item, cost, mall entry and refresh counts. UpdateChestView
 * uses it with the item and mall tables to fill in the icon, name, cost, weekday tip and
 * remaining-times text. Confirming hides the panel and passes the same values to the buy-tips
 * panel as a BuyItemTipsParm; closing only hides it. Init must run before InitEvent, because the
 * click handlers attach to buttons that Init looks up.
 */
using UnityEngine;	
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DRALEBEX;
using DG.Tweening;
using dataconfig;

public class RefreshChestParam{
	public int ItemId;
	public int ReFreshTimes;
	public int TotalTimes;
	public int CostCount;
	public int CostType;
	public int MallId;
	public RefreshChestParam(){}

	/// <summary>
	/// Returns this object to the shared static pool, and Get may hand the same instance out again
	/// later, so callers should drop their reference after releasing it.
	/// </summary>
	public void Release()
	{
		x_Pool.Put(this);
	}

	public static RefreshChestParam Get()
	{
		return x_Pool.Get();
	}
	
	public static XPool<RefreshChestParam> x_Pool = new XPool<RefreshChestParam>();
}

namespace DRALEBEX{
	public class PanelRefreshChestView : BasePanel
	{
		RefreshChestParam Param;
		Image mChestImage;
		Text mChestName;
		Text mTipsText;
		Text mWeekText;
		Text mTittle;
		
		Image mCostImg;
		Text mCost;
		Text mBuyText;
		GameObject mBtnSure;
		GameObject mBtnClose;
		GameObject weekOgj;

		public PanelRefreshChestView ()
		{
			panelType = EPanelType.Content;
			SetPanelPrefabPath (UIPanelPrefabPathConfig.UI_PANEL_REFRESHCHEST_PATH);
		}

		public override void Init ()
		{			
			mChestImage = this.GetChildUIScript<Image> ("RuneChestItem/GiftImage");
			mChestName = this.GetChildUIScript<Text>   ("RuneChestItem/NameBg/GiftName");
			mTipsText  = this.GetChildUIScript<Text>   ("Tips");
			mWeekText  = this.GetChildUIScript<Text>   ("RuneChestItem/WeekTips/Text");
			weekOgj    = FindChildObj("RuneChestItem/WeekTips");
			mTittle    = this.GetChildUIScript<Text>   ("Bg/root/ItemTittle");
			
			mCostImg   = this.GetChildUIScript<Image>  ("BtnSure/MoneyImg");
			mCost      = this.GetChildUIScript<Text>   ("BtnSure/MoneyNum");
			mBuyText   = this.GetChildUIScript<Text>   ("BtnSure/Text");
			mBtnSure   = FindChildObj       ("BtnSure");
			mBtnClose  = FindChildObj       ("Bg/BtnClose");
			
			mBuyText.SetTextById(79);
			mTittle.SetTextById(30329);
		}

		public override void InitEvent ()
		{
			UGUIClickHandler.Get(mBtnSure).onPointerClick += OnRefreshClick;
			UGUIClickHandler.Get(mBtnClose).onPointerClick += OnClickHidePanel;
		}
		
		public override void OnBack ()
		{

		}
		
		public override void OnDestroy ()
		{
			
		}
		
		public override void OnHide ()
		{
			
		}
		public override void OnShow ()
		{
			// Only the first show parameter is read; without any parameters the panel keeps
			// whatever it showed last.
			if (m_params != null && m_params.Length > 0) {
				Param = m_params[0] as RefreshChestParam;
				UpdateChestView();
			}
			
		}
		
		public override void Update ()
		{

		}

		void  UpdateChestView(){
			TBL.X_Item.Data.Values item;
			// If the item id is missing from the table, every widget is left unchanged.
			if (TBL.X_Item.Data.map.TryGetValue (Param.ItemId, out item)) {
				UIGlobalFunction utilInstance = UIGlobalFunction.Instance;
				mChestImage.sprite = utilInstance.GetItemSpriteByIconName(item.icon);
				mChestName.SetTextById(item.name);

				// The cost icon is found by using the cost type number as an icon name, so cost
				// type 3 looks up the icon "3".
				mCostImg.sprite = utilInstance.GetItemSpriteByIconName(Param.CostType.ToString ());
				mCost.SetText (Param.CostCount);

				x_mall_conf mallConfig = utilInstance.GetMallItemById(Param.MallId);
				
				// The weekday tip is shown only when the mall entry has an open weekday above
				// zero.
				weekOgj.SetActive2 (mallConfig.open_weekday > 0);
				mWeekText.SetText(utilInstance.GetWeekString(mallConfig.open_weekday));
				// The subtraction happens before the concatenation, so TotalTimes 5 and
				// ReFreshTimes 2 give the string "3", not "52".
				string remainTime = Param.TotalTimes - Param.ReFreshTimes + string.Empty;
				mTipsText.SetText(string.Format (ExtensionMethods.GetStringById(30390),remainTime,Param.CostCount));

			}
		}

		bool  OnRefreshClick(GameObject obj, PointerEventData data){
			// Param stays assigned after the panel is hidden, so its values can still be copied
			// below.
			UIPanelManager.HidePanelByTypeFromStack(this, true);
			
			BuyItemTipsParm buyitem = BuyItemTipsParm.Get();
			buyitem.BuyType = Param.CostType;
			buyitem.MallId = Param.MallId;
			buyitem.Price = Param.CostCount;
			buyitem.ItemId = Param.ItemId;
			buyitem.ItemType = PanelBuyItemTipsView.ItemType.REFRESHCHEST;
			UIPanelManager.ShowBuyItemTips(buyitem);
			
			return false;
		}

		bool  OnClickHidePanel(GameObject obj, PointerEventData data){
			UIPanelManager.HidePanelByTypeFromStack(this, true);
			return false;
		}
	}
}
