/*
 * Shows a hero's talent panel of five rows, each with a left and a right description, two icons
 * and a level label. The constructor finds the panel under the given root, then Init binds the
 * children by path into flat arrays and labels the rows from promotion data. ShowTalentPanel
 * refreshes the rows from promotion property data for the hero selected in the global data, then
 * activates the container. The close button and HidePanel deactivate it; the button also resets
 * the parent's button state. OnDestroy drops references, while Dispose also calls TryDispose on
 * each and runs once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TBL;
using System;
using dataconfig;
using X_Promotion = TBL.X_Promotion;
using X_PromotionProperty = TBL.X_PromotionProperty;

namespace DRALEBEX
{
	public class HeroTalentDescpritionView : IDisposable
	{
		private GameObject 							mObjContainer;
		private GameObject							mBtnClose;

		private GameObject							mTalentView;
		private RectTransform						mTalentDescViewRect;
		private Text 								mTitle;
		private Text								mNote;

		/// <summary>
		/// Two slots per row: index 2i-2 is the left entry and 2i-1 the right one, for rows i =
		/// 1..5.
		/// </summary>
		private Text[] 								mTalentDescs 	= new Text[10];
		/// <summary>
		/// One level label per row, at index i-1.
		/// </summary>
		private Text[] 								mTalentLevel 	= new Text[5];
		private Image[]								mTalentProIcons = new Image[10];

		private PanelHeroDetailView					mParentView;

		private bool                                mDisposed;

		public HeroTalentDescpritionView(GameObject root, PanelHeroDetailView parent)
		{
			mObjContainer   	= root;
			mTalentView 		= mObjContainer.FindChildObj("TalentPanel");
			mParentView 		= parent;

			// Init must run first, because InitEvent registers on mBtnClose, which Init assigns.
			Init();
			InitEvent();
		}

		void Init()
		{
			mTitle 				= mTalentView.GetChildUIScript<Text>("Bg/root/Title");
			mTitle.SetTextById(601);
			mTalentDescViewRect = mTalentView.GetComponent<RectTransform>();

			mBtnClose 			= mTalentView.FindChildObj("Bg/BtnClose");

			mNote 				= mTalentView.GetChildUIScript<Text>("Bg/Note");
			mNote.SetTextById(616);

			for(int i = 1; i <= 5; i++)
			{
				string label 			= "TalentLevel" + i;
				// For i = 3 this fills slot 4 (left) and slot 5 (right).
				mTalentDescs[2 * i - 2] = mTalentView.GetChildUIScript<Text>(label + "/Left/Talent/Text");
				mTalentDescs[2 * i - 1] = mTalentView.GetChildUIScript<Text>(label + "/Right/Talent/Text");

				label 					= "TalentLevel" + i + "/LevelIcon";
				mTalentLevel[i - 1] 	= mTalentView.GetChildUIScript<Text>(label);

				label 					= "TalentLevel" + i;
				Image component 		= mTalentView.GetChildUIScript<Image>(label + "/Left/Icon");
				mTalentProIcons[2 * i - 2] = component;

				component 				= mTalentView.GetChildUIScript<Image>(label + "/Right/Icon");
				mTalentProIcons[2 * i - 1] = component;

				X_Promotion.Data.Values promotionData;
				// Row i reads promotion key i+1 and shows that entry's level minus one, so row 1
				// uses key 2; a missing key leaves the label untouched.
				if(X_Promotion.Data.map.TryGetValue(i + 1, out promotionData))
				{
					mTalentLevel[i - 1].SetTextById(30114, (promotionData.level - 1).ToString());
				}
			}
		}

		void InitEvent()
		{
			UGUIClickHandler.Get(mBtnClose).onPointerClick += HideTalentPanel;
		}

		public void UpdateView()
		{
			// Keeps only rows for the hero currently selected in the global data; with no match
			// the method returns and every row keeps its old content.
			List<X_PromotionProperty.Data.Values> promotionDatas = X_PromotionProperty.Data.list.FindAll((item) =>
			{
				return item.heroID == SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;
			});
			if(promotionDatas == null || promotionDatas.Count == 0)
			{
				return;
			}
			for(int i = 1; i < 6; i ++)
			{
				// Row i takes the entry at level i+1 (row 1 gets level 2); the first missing level
				// ends the refresh, so later rows keep what they showed before.
				X_PromotionProperty.Data.Values promotionData = promotionDatas.Find((item)=>{return item.level == i + 1;});
				if(promotionData == null)
				{
					return;
				}
				SetTalentDescription(promotionData, i);
				SetTalentIcon(promotionData, i);
			}
		}

		void SetTalentDescription(X_PromotionProperty.Data.Values data, int index)
		{
			Text desc 		= mTalentDescs[2 * index - 2];
			string text 	= data.description_1.GetStringById();

			desc.SetText(text);
			LayoutRebuilder.ForceRebuildLayoutImmediate(desc.rectTransform);
			float height = desc.preferredHeight;
			// Text taller than 130 stretches downward: a height of 180 gives offsetMin.y = -50,
			// moving the bottom edge 50 units down while offsetMax keeps the top at its anchor.
			if(height > 130f)
			{
				desc.rectTransform.offsetMin = new Vector2(0f, 130f - height);
				desc.rectTransform.offsetMax = new Vector2(0f, 0f);
			}

			desc 			= mTalentDescs[2 * index - 1];
			text 			= data.description_2.GetStringById();
			desc.SetText(text);
			height 			= desc.preferredHeight;
			LayoutRebuilder.ForceRebuildLayoutImmediate(desc.rectTransform);
			if(height > 130f)
			{
				desc.rectTransform.offsetMin = new Vector2(0f, 130f - height);
				desc.rectTransform.offsetMax = new Vector2(0f, 0f);
			}
		}

		void SetTalentIcon(X_PromotionProperty.Data.Values data, int index)
		{
			if(data != null)
			{
				Image 			img;
				UIGlobalFunction ins 	= UIGlobalFunction.Instance;
				// Each icon slot is replaced only when its field is Filled(); otherwise the
				// previous sprite stays.
				if(data.talent_icon_1.Filled())
				{
					img 		= mTalentProIcons[2 * index - 2];
					img.sprite	= ins.GetTalentIconByLevelAndIndex(data.talent_icon_1);
				}
				if(data.talent_icon_2.Filled())
				{
					img 		= mTalentProIcons[2 * index - 1];
					img.sprite	= ins.GetTalentIconByLevelAndIndex(data.talent_icon_2);
				}
			}
		}

		public void ShowTalentPanel()
		{
			// Rows are refreshed before the container is activated, so the panel opens with
			// current data.
			UpdateView();

			mObjContainer.SetActive2(true);
			UIPanelManager.ShowComponentGameObject(mTalentView);
		}

		public void HidePanel()
		{
			mObjContainer.SetActive2(false);
			UIPanelManager.HideComponentGameObject(mTalentView);
		}

		private bool HideTalentPanel(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			mObjContainer.SetActive2(false);
			UIPanelManager.HideComponentGameObject(mTalentView);
            // Unlike HidePanel, the close button also resets the parent view's button state and
            // reports the click as handled.
            mParentView.SetBtnState(null);
			return true;
		}

		/// <summary>
		/// Detaches the close handler and nulls the references without TryDispose and without
		/// setting mDisposed.
		/// </summary>
		public void OnDestroy()
		{
			UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
			mBtnClose 			= null;
			mTalentView 		= null;
			mTalentDescViewRect = null;
			mTitle 				= null;
			mTalentDescs 		= null;
			mTalentLevel 		= null;
			mTalentProIcons 	= null;
			mParentView 		= null;
		}

		public virtual void Dispose()
		{
			// The flag makes repeated calls no-ops.
			if (mDisposed)
			{
				return;
			}
			
			mDisposed = true;

			UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
			mBtnClose 			= mBtnClose.TryDispose();
			mTalentView 		= mTalentView.TryDispose();
			mTalentDescViewRect = mTalentDescViewRect.TryDispose();
			mTitle 				= mTitle.TryDispose();
			mTalentDescs 		= mTalentDescs.TryDispose();
			mTalentLevel 		= mTalentLevel.TryDispose();
			mTalentProIcons 	= mTalentProIcons.TryDispose();
			mParentView 		= mParentView.TryDispose();
		}
	}
}
