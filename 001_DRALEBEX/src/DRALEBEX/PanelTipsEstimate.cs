/*
 * Asks the player to rate the app. Init finds the close, later and rate buttons plus four texts,
 * and fills the texts from string ids once, so they stay the same between shows. The close and
 * later buttons only pop this panel from the panel stack. The rate button starts the SDK rating
 * request, pops the panel and then informs RateAppMgr. Dispose unregisters click handlers on the
 * root and on all three buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	/// <summary>
	/// 提示界面，用户触发评价
	/// </summary>
	public class PanelTipsEstimate : BasePanel
	{
		private Text mHeadline;
		private Text mDetails;
		private Text mNextTime;
		private Text mGO;

		private GameObject mBtnClose;
		private GameObject mBtnNextTime;
		private GameObject mBtnGO;
		
		
		public PanelTipsEstimate()
		{
			SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_ESTIMATE_TIP_PATH);
		}

		public override void Init()
		{
			mBtnClose = FindChildObj("BtnClose");
			// The button suffixed (2) is the later button and (1) is the rate button; the text
			// paths below follow the same pairing.
			this.mBtnNextTime = FindChildObj("Image/ImageBG/textbox/BtnRuneOk (2)");
			this.mBtnGO = FindChildObj("Image/ImageBG/textbox/BtnRuneOk (1)");
			mHeadline = GetChildUIScript<Text>("Image/ImageBG/mHeadline_Text");
			mDetails = GetChildUIScript<Text>("Image/ImageBG/textbox/mDetails_Text");
			mNextTime = GetChildUIScript<Text>("Image/ImageBG/textbox/BtnRuneOk (2)/Text");
			mGO = GetChildUIScript<Text>("Image/ImageBG/textbox/BtnRuneOk (1)/Text");
			// Called at the end of Init because the four Text references must be found first.
			this.InitComponentText();
		}
		private void InitComponentText()
		{
			mHeadline.SetTextById(64063);
			mDetails.SetTextById(64064);
			mNextTime.SetTextById(64065);
			mGO.SetTextById(64066);
		}

		
		public override void InitEvent()
        {
			UGUIClickHandler.Get(mBtnNextTime).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(OnNextTime);
			UGUIClickHandler.Get(mBtnGO).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(OnBtnGO);
			UGUIClickHandler.Get(mBtnClose).onPointerClick += new UGUIClickHandler.PointerEvetCallBackFunc(Close);
        }

		private bool OnNextTime(GameObject obj, PointerEventData data)
        {
			UIPanelManager.HidePanelByTypeFromStack(this, true);
            return true;
        }

		/// <summary>
		/// 去评价
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		private bool OnBtnGO(GameObject obj, PointerEventData data)
		{
			// The rating request goes out before the panel is hidden, and RateAppMgr is notified
			// only after the hide.
			SdkMgr.Ins.RateApp(string.Empty);

			UIPanelManager.HidePanelByTypeFromStack(this, true);
			
			RateAppMgr.Ins.PopUpCareerIsOver();
			return true;
		}

		private bool Close(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByTypeFromStack(this, true);

            return true;
        }

        public override void OnShow()
		{
			
		}

        public override void OnHide()
        {

        }

        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {

        }

		public override void Update()
		{
		}

		private bool mDisposed;
        public override void Dispose()
        {
			// The flag makes repeated calls return at once, so the handlers are removed and
			// base.Dispose runs a single time.
			if(this.mDisposed)
			{
				return;
			}
			this.mDisposed = true;
			// Handlers are removed before base.Dispose, while the root and button references are
			// still held.
			UGUIClickHandler.Get(m_go).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnNextTime).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnGO).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);
			base.Dispose();
			mHeadline = mHeadline.TryDispose();
			mDetails = mDetails.TryDispose();
			mNextTime = mNextTime.TryDispose();
			mGO = mGO.TryDispose();
        }
	}
}
