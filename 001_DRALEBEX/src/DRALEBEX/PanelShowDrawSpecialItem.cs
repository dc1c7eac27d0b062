/*
 * Plays a short pick animation between two items. OnShow takes a list of item ids and the drawn
 * id, fills the left and right cards, and registers UpdateEffect with the global timer. Every 0.2
 * seconds of real time the effect object hops to the other card. Once it has hopped enough times
 * and lands on the card whose stored id equals the drawn id, the timer handler is removed and the
 * OK and close buttons reappear. Either button then hides the panel and runs the optional
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using dataconfig;
using System;

namespace DRALEBEX{
	public class PanelShowDrawSpecialItem : BasePanelAdapter, IDisposable  {
		const int Hero_Type = 18;
		const int Skin_Type = 11;
		GameObject mBtnClose;
		GameObject mBtnOk;
		Text mTittle;
		GameObject mLeftItem;
		GameObject mRightItem;

		Image mLeftItemImage;
		Text mLeftItemName;
		Text mLeftAttrubute;

		Image mRightItemImage;
		Text mRightItemName;
		Text mRightAttrubute;
		
		float UpdateTime = 0.2f;

		List<int> ShowItemIdList;
		int CurDrawId;

		Action mBtnCallback;
		float CurCdTime;
		GameObject mLastEffectParent;
		
		GameObject mEffectObj;

		/// <summary>
		/// 转圈次数
		/// </summary>
		int EffectShowTimes;
		
		bool mIsDisposed = false;

		Func<float, bool> mUpdateEffect;

		public PanelShowDrawSpecialItem() {
			SetPanelPrefabPath (UIPanelPrefabPathConfig.UI_PANEL_SPECIALSHOW_PATH);
		}
		public Action BtnCallback{
			set{mBtnCallback = value;}
		}

		public override void Init () 
		{
			base.Init ();
			mBtnClose = this.FindChildObj ("PopView/BtnClose");
			mBtnOk = this.FindChildObj ("OKBtn");
			mBtnOk.GetChildUIScript<Text> ("Text").SetTextById (11010);
			mLeftItem = this.FindChildObj ("LeftItem");
			mRightItem = this.FindChildObj ("RightItem");
			mTittle = this.GetChildUIScript<Text> ("PopView/Title");
			mEffectObj = FindChildObj("Effect");
			mTittle.SetTextById (30344);
			mLeftItemImage = mLeftItem.GetChildUIScript<Image>("ItemImage");
			mLeftItemName = mLeftItem.GetChildUIScript<Text>("ItemName");
			mLeftAttrubute = mLeftItem.GetChildUIScript<Text>("ItemAttruibute");
			mRightItemImage = mRightItem.GetChildUIScript<Image>("ItemImage");
			mRightItemName = mRightItem.GetChildUIScript<Text>("ItemName");
			mRightAttrubute = mRightItem.GetChildUIScript<Text>("ItemAttruibute");

			InitEvent ();
		}
		public override void InitEvent () {
			base.InitEvent ();
			UGUIClickHandler.Get (mBtnOk).onPointerClick += OnCloseClick;
			UGUIClickHandler.Get (mBtnClose).onPointerClick += OnCloseClick;
		}
		public override void OnHide () {
			SetUpdate_mUpdateEffect (false);
			base.OnHide ();
		}
		public override void OnDestroy () {
			Dispose ();
			base.OnDestroy ();
		}

		public override void OnShow () {
			base.OnShow ();
			// m_params[0] is expected to be the id list, and m_params[1] the drawn id as a boxed
			// int.
			if (m_params.Length > 0) {
				ShowItemIdList = m_params [0] as List<int>;
				CurDrawId = (int)m_params [1];
			}
			if (ShowItemIdList.Count > 0) {
				SetItemView ();
				SetEffectParent (mLeftItem);
				mLastEffectParent = mLeftItem;
				SetUpdate_mUpdateEffect (true);
				// Both buttons stay hidden while the effect runs, so the panel cannot be closed in
				// the middle of the animation.
				mBtnOk.SetActive2 (false);
				mBtnClose.SetActive2 (false);
			}
		}
		public override void Dispose () {
			// The flag makes repeated calls do nothing, for example when OnDestroy follows an
			// explicit Dispose.
			if(mIsDisposed) {
				return;
			}
			mIsDisposed = true;
			base.Dispose ();
			// The handlers are detached while the button references still exist, because the
			// TryDispose lines below replace those fields.
			if (mBtnOk != null) {
				UGUIClickHandler.Get (mBtnOk).onPointerClick -= OnCloseClick;
			}
			if (mBtnClose != null) {
				UGUIClickHandler.Get (mBtnClose).onPointerClick -= OnCloseClick;
			}
			mBtnClose = mBtnClose.TryDispose ();
			mBtnOk = mBtnOk.TryDispose ();
			mTittle = mTittle.TryDispose ();
			mLeftItem = mLeftItem.TryDispose ();
			mRightItem = mRightItem.TryDispose ();
			mLeftItemImage = mLeftItemImage.TryDispose ();
			mLeftItemName = mLeftItemName.TryDispose ();
			mLeftAttrubute = mLeftAttrubute.TryDispose ();

			mRightItemImage = mRightItemImage.TryDispose ();
			mRightItemName = mRightItemName.TryDispose ();
			mRightAttrubute = mRightAttrubute.TryDispose ();
			// Stops the timer handler so it no longer runs against this panel.
			SetUpdate_mUpdateEffect (false);
		}

		void SetItemView () {
			// Index 0 fills the left card and every later index fills the right one, so with three
			// ids the third overwrites the second.
			for (int i = 0, length = ShowItemIdList.Count; i < length; i++) {
				int curId = ShowItemIdList [i];
				SetItemDetailInfo (curId, i == 0);
			}
		}

		void SetItemDetailInfo(int ID, bool IsLeft) {
			TBL.X_Item.Data.Values ItemInfo;
			if (TBL.X_Item.Data.map.TryGetValue (ID, out ItemInfo)) {
				Sprite ir_itemIcon;
				string ir_itemName, ir_attrubute = string.Empty;
				bool isSkinType = false;
				int type = ItemInfo.features_type;
				UIGlobalFunction UtilInstance = UIGlobalFunction.Instance;
				// Only type 18 takes the hero path; every other type, not just 11, is handled as a
				// skin.
				if(type == Hero_Type) {
					ir_itemIcon = UtilInstance.GetHeroNormalSpriteById(ID);
					TBL.X_Hero.Data.Values hero_config = UtilInstance.GetHeroConfigurationDataById(ID);
					ir_itemName = hero_config.hero_name_e.GetStringById();
				} else {
					var skinConfig = UtilInstance.GetSkinInfoById(ID);
					// A missing skin entry gives hero id 0 and empty name and description texts.
					int HeroId = skinConfig!=null?skinConfig.heroId:0;
					ir_itemName = skinConfig != null ? skinConfig.name.GetStringById() : string.Empty;
					ir_attrubute = skinConfig != null ? skinConfig.description.GetStringById() : string.Empty;
					ir_itemIcon = UtilInstance.GetHeroSpriteById (HeroId, ID);
					isSkinType = true;
				}
				if (IsLeft) {
					mLeftItemImage.sprite = ir_itemIcon;
					mLeftItemName.SetText (ir_itemName);
					mLeftAttrubute.SetText (ir_attrubute);
					// The description line is visible only for skins.
					mLeftAttrubute.gameObject.SetActive2(isSkinType);
					// Storing the id on the card lets StartEffectRotation compare it with
					// CurDrawId later.
					UtilInstance.AddObj2IdData (mLeftItem, "ItemId", ID);
				} else {
					mRightItemImage.sprite = ir_itemIcon;
					mRightItemName.SetText (ir_itemName);
					mRightAttrubute.SetText (ir_attrubute);
					mRightAttrubute.gameObject.SetActive2(isSkinType);
					UtilInstance.AddObj2IdData (mRightItem, "ItemId", ID);
				}
			}
		}


		bool OnCloseClick (GameObject obj, PointerEventData data) {
			// The panel is hidden before the callback runs.
			HidePanel(true);
			if (mBtnCallback != null) {
				mBtnCallback ();
			}
			return true;
		}
		/// <summary>
		/// 主要转圈逻辑 > 一秒钟转5次
		/// </summary>
		bool UpdateEffect(float t) {
			// realtimeSinceStartup ignores Time.timeScale, so the interval does not change when
			// the game is slowed or paused.
			float deltaTime = Time.realtimeSinceStartup - CurCdTime;
			if (deltaTime >= UpdateTime) {
				StartEffectRotation ();
				EffectShowTimes++;
				CurCdTime = Time.realtimeSinceStartup;
			}
			return false;
		}

		void SetUpdate_mUpdateEffect (bool add) {
			if(add) {
				// Caching the delegate means the same instance is passed to both AddUpdateHandler
				// and RemoveUpdateHandler.
				if (mUpdateEffect == null) {
					mUpdateEffect = UpdateEffect;
				}
				GlobalLogic.gTimer.AddUpdateHandler(mUpdateEffect);
			}else {
				GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateEffect);
			}
		}

		void StartEffectRotation () {
			var target = mLastEffectParent == mLeftItem ? mRightItem : mLeftItem;
			mLastEffectParent = target;
			int ID = UIGlobalFunction.Instance.GetDataByObj (target, "ItemId");
			SetEffectParent (target);
			// The count is checked before UpdateEffect increments it. The effect starts on the
			// left card and the first hop goes right, so hop k (counted from 0) lands on the right
			// card when k is even. Stopping needs k of at least 15, so a drawn left item stops at
			// k 15 (the 16th hop, about 3.2 s) and a drawn right item at k 16 (about 3.4 s).
			if (EffectShowTimes >= 15 && ID == CurDrawId) {
				SetUpdate_mUpdateEffect (false);
				mBtnOk.SetActive2 (true);
				mBtnClose.SetActive2 (true);
			}
		}

		void SetEffectParent (GameObject obj) {
			// Local X and Y are zeroed to centre the effect on the card, and Z is left unchanged.
			mEffectObj.transform.SetParent (obj.transform);
			mEffectObj.transform.SetLocalPositionX (0);
			mEffectObj.transform.SetLocalPositionY (0);
		}
	}
}
