/*
 * Drives a popup under a given root object that asks whether to use a backpack item, with a
 * message chosen by item type. Show stores the item id, count and type, picks which buttons are
 * visible and then runs Init. Init looks up the child objects, hooks the click handlers once and
 * rebuilds the message for the stored type. OK passes the id and count to the parent backpack
 * view's UseItem, while No, Cancel and the single not-owned button just hide the root. OnHide
 * zeroes the id and count, so these are valid only between Show and a click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class PanelHeroExistNotify : IDisposable
	{
		GameObject mRoot;
		GameObject mBtnOk;
		GameObject mBtnNo;
		GameObject mBtnCancel;
		GameObject mBtnOkNotHave;
		Transform mRigtTopIcon;
		Text mHeroTip;
		Text mHeroDesc;
		Text mHeroNotHave;
		/// <summary>
		/// Set by Show and read by InitText and ClickOkBtn; OnHide zeroes mItemId and mCount but
		/// leaves type as it was.
		/// </summary>
		int mItemId = 0;
		int mCount = 0;
		int type = 0;
		PanelBackpackView mParentView;

		public PanelHeroExistNotify(GameObject trans, PanelBackpackView parentView)
		{
			mRoot = trans;
			mParentView = parentView;
		}
		/// <summary>
		/// Runs on every Show: the child lookups are repeated, InitEvent is guarded, and InitText
		/// rebuilds the message from the current count and type, which is why Show sets those
		/// fields before calling this.
		/// </summary>
		public void Init()
		{
			mBtnOk = mRoot.FindChildObj ("BtnOk");
			mBtnNo = mRoot.FindChildObj ("BtnNo");
			mBtnCancel = mRoot.FindChildObj("BtnCancel");
			mBtnOkNotHave = mRoot.FindChildObj("BtnOkNotHave");
			mRigtTopIcon = mRoot.FindChildObj ("Bg/RightTopView").transform;
			mHeroTip = mRoot.GetChildUIScript<Text>("Bg/Title");
			mHeroDesc = mRoot.GetChildUIScript<Text> ("TxtNotify");
			mHeroNotHave = mRoot.GetChildUIScript<Text>("BtnOkNotHave/Text");
			InitEvent ();
			InitText();
		}

        bool mAddedEvents = false;
		void InitEvent()
		{
            // The flag keeps repeated Init calls from stacking handlers; RemoveEvents clears it.
            if(mAddedEvents) { return; }
            mAddedEvents = true;

			UGUIClickHandler.Get (mBtnOk).onPointerClick += ClickOkBtn;
			UGUIClickHandler.Get (mBtnNo).onPointerClick += ClosePanel;
			UGUIClickHandler.Get (mBtnCancel).onPointerClick += ClosePanel;
			UGUIClickHandler.Get(mBtnOkNotHave).onPointerClick += ClosePanel;
		}

        void RemoveEvents()
        {
            if(!mAddedEvents) { return; }
            mAddedEvents = false;

            UGUIClickHandler.Get(mBtnOk).onPointerClick -= ClickOkBtn;
            UGUIClickHandler.Get(mBtnNo).onPointerClick -= ClosePanel;
            UGUIClickHandler.Get(mBtnCancel).onPointerClick -= ClosePanel;
            UGUIClickHandler.Get(mBtnOkNotHave).onPointerClick -= ClosePanel;
        }

		void InitText()
		{
			mHeroTip.SetTextByUpperChar (375);
			UIGlobalFunction.Instance.SetTitleIconSize (mHeroTip, mRigtTopIcon,40f);
			mHeroNotHave.SetTextById(43);

			// The message starts with a run of spaces. A hero appends text 30218 with mCount
			// filled in, so a count of 500 puts "500" into it; skin and card types use 30207 and
			// 30215, and any other type uses 30217.
			string tipStr = "              ";
			switch ((proto.EItemType)type) 
			{
				case proto.EItemType.E_ITEM_TYPE_HERO:
					string addexperience = 30218.GetStringById(new string[]{mCount.ToString()});
                    tipStr += addexperience;
                    break;
				case proto.EItemType.E_ITEM_TYPE_SKIN:
                    tipStr += 30207.GetStringById();
                    break;
				case proto.EItemType.E_ITEM_TYPE_CARD:
                    tipStr += 30215.GetStringById();
                    break;
				default:
                    tipStr += 30217.GetStringById();
                    break;
			}
			mHeroDesc.SetText (tipStr);

			#region 根据文字大小修改背景大小
			Vector2 old = mHeroDesc.rectTransform.sizeDelta;
			// The width is capped at 1040 and the height kept: a preferred width of 1200 becomes
			// 1040, and 800 stays 800.
			float width = mHeroDesc.preferredWidth > 1040 ? 1040 : mHeroDesc.preferredWidth;
			Vector2 newSize = new Vector2 (width, old.y);
			mHeroDesc.rectTransform.sizeDelta = newSize;
			#endregion
		}

        /// <summary>
        /// Sets the base data.
        /// </summary>
        /// <param name="id">道具id.</param>
        /// <param name="count">道具经验.</param>
        /// <param name="featuresType">道具功能.</param>
        public void Show(int id, int count, int featuresType, int NotHavetype = 0)
        {          
            if (!mRoot.activeSelf)
                mRoot.SetActive2(true);

            mItemId = id;
            mCount = count;
            type = featuresType;

            // A NotHavetype of 1 leaves only BtnOkNotHave visible, so the popup can only be
            // closed. Any other value shows OK and No. BtnCancel is not toggled here.
            if (NotHavetype == 1)
            {
                mBtnOk.SetActive2(false);
                mBtnNo.SetActive2(false);
                mBtnOkNotHave.SetActive2(true);
            }
            else
            {
                mBtnOk.SetActive2(true);
                mBtnNo.SetActive2(true);
                mBtnOkNotHave.SetActive2(false);
            }
            Init();            
        }              
        
		bool ClickOkBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{			
			// UseItem must run before OnHide, because OnHide zeroes mItemId and mCount.
			mParentView.UseItem ((uint)mItemId, mCount);
			OnHide ();
			return true;
		}

		bool ClosePanel(GameObject obj = null, UnityEngine.EventSystems.PointerEventData data = null)
		{		
			OnHide ();
			return true;
		}

		public void OnHide()
		{				
			mCount = 0;
			mItemId = 0;		
			mRoot.SetActive2 (false);
		}

        bool mDisposed = false;
        /// <summary>
        /// The guard makes repeat calls no-ops. Handlers are removed while the button references
        /// are still set, and then each reference is replaced with what TryDispose returns.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            RemoveEvents();

            mRoot = DisposeExt.TryDispose(mRoot);
            mBtnOk = DisposeExt.TryDispose(mBtnOk);
            mBtnNo = DisposeExt.TryDispose(mBtnNo);
            mBtnCancel = DisposeExt.TryDispose(mBtnCancel);
            mBtnOkNotHave = DisposeExt.TryDispose(mBtnOkNotHave);
            mHeroTip = DisposeExt.TryDispose(mHeroTip);
            mHeroDesc = DisposeExt.TryDispose(mHeroDesc);
            mHeroNotHave = DisposeExt.TryDispose(mHeroNotHave);
            mParentView = DisposeExt.TryDispose(mParentView);
        }
	}
}
