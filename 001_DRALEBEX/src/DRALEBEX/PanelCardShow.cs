/*
 * Shows one card: it looks up the card table row for an id, fills in the card name, description,
 * attribute icon, owning hero name and portrait, and plays a show effect. OnShow reads its inputs
 * from the panel params (an id list in slot 0 and a repeat flag in slot 2), takes the entry at
 * mNowIndex and passes it to ShowCard. Clicking the OK object runs ClosePanel. ClosePanel resets
 * that state, steps back one panel and then calls the callback set through BtnCallback, so a
 * caller can chain the next reveal. A flag pairs handler registration in InitEvent with removal in
 * Dispose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using TBL;
using X_Card = TBL.X_Card;
using X_Hero = TBL.X_Hero;
using X_Item = TBL.X_Item;

namespace DRALEBEX
{
	public class PanelCardShow:BasePanelAdapter
	{
		/// <summary>
		/// Ids passed in params slot 0; only the entry at mNowIndex is shown.
		/// </summary>
		List<int> mId;
		/// <summary>
		/// Nothing here advances this index, and OnHide puts it back to 0, so each OnShow shows the
		/// first id in the list.
		/// </summary>
		int mNowIndex=0;
		GameObject mCardPanel;
		GameObject mClosePanelClickZone;
		Text mNote;
		HeroCardListItemDesc mCardDescs;
		GameObject mHeroMessage;
		Text mHeroName;
		Text mBelongHero;
		Image mHeroImage;
		GameObject mClickOk;
		Text mTextOk;
		int mCardId = 0;
		/// <summary>
		/// Nonzero marks the card as a duplicate; ShowCard then swaps the default note for the
		/// compensation message.
		/// </summary>
		int mRepetitionID = 0;

		public PanelCardShow()
		{
			this.panelType = EPanelType.Content;

			SetPanelPrefabPath (UIPanelPrefabPathConfig.PANEL_CARD_SHOW);
		}

		System.Action mBtnCallback;
		/// <summary>
		/// Write-only; ClosePanel calls it after BackPanel, and when it is null nothing is called.
		/// </summary>
		public System.Action BtnCallback
		{
			set { mBtnCallback = value; }
		}

		public override void Init()
		{
			mCardPanel = FindChildObj ("AllCards");
			mNote = GetChildUIScript<Text>("AllCards/Note");
			mCardDescs = GetChildUIScript<HeroCardListItemDesc> ("AllCards/CardItem");
			mHeroMessage = FindChildObj ("HeroMessage");
			mHeroName = GetChildUIScript<Text> ("HeroMessage/name");
			mBelongHero = GetChildUIScript<Text> ("HeroMessage/BelongHero");
			mHeroImage = GetChildUIScript<Image> ("HeroMessage/HeroImage");
			mClickOk = FindChildObj("ClickOK");
			mTextOk = GetChildUIScript<Text>("ClickOK/TextOk");
			InitComponentText ();
		}

		void InitComponentText()
		{
			// Unity's GetComponentInChildren checks the object itself before its children, so this
			// normally resolves to mTextOk.
			mTextOk.GetComponentInChildren<Text>().SetTextById(43);		
			mNote.SetTextById (3503);
			mBelongHero.SetTextById (3504);
		}
			
		bool mAddedEvent;
		/// <summary>
		/// The flag makes repeated InitEvent calls add the click handler only once; RemoveEvents
		/// clears it, so the handler can be registered again later.
		/// </summary>
		public override void InitEvent()
		{
            if(mAddedEvent)
            {
                return;
            }
            else
            {
                mAddedEvent = true;
            }

			UGUIClickHandler.Get (mClickOk).onPointerClick += ClosePanel;
		}

        void RemoveEvents()
        {
            if (mAddedEvent)
            {
                mAddedEvent = false;
            }
            else
            {
                return;
            }

            UGUIClickHandler.Get(mClickOk).onPointerClick -= ClosePanel;
        }

		/// <summary>
		/// Card table fields are only filled when the id is found. If it is missing, no card or
		/// hero text is set and the note shows the default text.
		/// </summary>
		public void ShowCard(int id)
		{
			// On a miss, TryGetValue leaves s at null, and the repeat check below relies on that
			// to skip the compensation text.
			X_Card.Data.Values s;
			if (X_Card.Data.map.TryGetValue (id, out s)) {

				UIGlobalFunction.Instance.SetCardDescriptionNote(s,mCardDescs.DescText);
				mCardDescs.CardName.SetTextById(UIGlobalFunction.Instance.GetCardTitleByItem(s.id));
				UIGlobalFunction.Instance.SetTextAttrByLine (mCardDescs.CardName);
				mIconLoader.AddLoadIcon (mCardDescs.AttributeIcon, id);

				X_Hero.Data.Values x_hero;

				// The hero name is set only when the hero row exists, and otherwise the previous
				// name text stays; the portrait is requested with s.hero_id either way.
				if(X_Hero.Data.map.TryGetValue(s.hero_id,out x_hero))
				{
					mHeroName.SetTextById (x_hero.hero_name_e);
				}
				mIconLoader.AddLoadIcon (mHeroImage, s.hero_id);

				SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.CardShowEffext, mCardDescs.transform);
			} 
			// Example: with mRepetitionID 1 and a card whose repeat_restore_item is in the item
			// table, the note becomes text 30317 filled with the lack text, repeat_restore_num and
			// the item's name. If that item id is not in the table, the note keeps whatever text
			// it had.
			if (mRepetitionID != 0 && s != null) 
			{
				X_Item.Data.Values x_item;
				if(X_Item.Data.map.TryGetValue(s.repeat_restore_item,out x_item))
				{
					string lackName = ExtensionMethods.GetStringById (30054);
					string getName = x_item.name.GetStringById ().ToString();
					mNote.SetTextById(30317, new string[]{lackName.ToString(),s.repeat_restore_num.ToString(),getName.ToString()});
				}
			}
			else
			{
				mNote.SetTextById (3503);
			}
		}

		public override void OnDestroy()
		{
			UGUIClickHandler.Get (mClickOk).RemoveAllHandler(true);
		}

		public override void OnHide()
		{
			// Zeroing mRepetitionID means the next card shows the default note unless OnShow
			// receives a nonzero flag.
			mNowIndex = 0;
			mCardId = 0;
			mRepetitionID = 0;

		}

		public override void OnShow()
		{
			// Slot 0 must be a List<int> with at least one element, and slot 2 must be a boxed
			// int. A wrong type gives null here and an exception on indexing, and the unboxing
			// cast throws on anything but an int.
			mId = m_params[0] as List<int>;
			mCardId = mId [mNowIndex];
			mRepetitionID = (int)m_params [2];
			ShowCard (mCardId);
		}
			
		bool ClosePanel(GameObject obj = null, UnityEngine.EventSystems.PointerEventData data = null)
		{
			
			// The state is reset and the panel is popped before the callback runs, so whatever the
			// callback opens comes after this panel has left.
			OnHide ();

			UIPanelManager.BackPanel ();

			if (null != mBtnCallback) {
				mBtnCallback ();
			}
			return true;
		}

		public override int GetPanelID()
		{
			return (int)(EPanelType.PANEL_CARDSHOW);
		}

        bool mDisposed;
        /// <summary>
        /// The guard makes repeat calls no-ops. The base is disposed first, then the click handler
        /// is removed, and then each reference is replaced with what TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            
            base.Dispose();

            RemoveEvents();

            this.mId = DisposeExt.TryDispose(this.mId);
            this.mCardPanel = DisposeExt.TryDispose(this.mCardPanel);
            this.mClosePanelClickZone = DisposeExt.TryDispose(this.mClosePanelClickZone);
            this.mNote = DisposeExt.TryDispose(this.mNote);
            this.mCardDescs = DisposeExt.TryDispose(this.mCardDescs);
            this.mHeroMessage = DisposeExt.TryDispose(this.mHeroMessage);
            this.mHeroName = DisposeExt.TryDispose(this.mHeroName);
            this.mBelongHero = DisposeExt.TryDispose(this.mBelongHero);
            this.mHeroImage = DisposeExt.TryDispose(this.mHeroImage);
            this.mClickOk = DisposeExt.TryDispose(this.mClickOk);
            this.mTextOk = DisposeExt.TryDispose(this.mTextOk);
        }
	}

}
