using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// The main chat screen: the message list, the friends page, the emoticons and the player operations.
	/// </summary>
	public class PanelMainChat : BasePanel
	{
		public enum EChatPanel
		{
			E_CHAT_PANEL_WORLD,
			E_CHAT_PANEL_FRIEND,
		}

		public EChatPanel curPage = EChatPanel.E_CHAT_PANEL_WORLD;

		private ChatComplexPanel mComplexPanel;
		private ChatFriendsPanel mFriendsPanel;
		private ChatPhizsPanel mPhizsPanel;
		private PanelMainChatPlayerOprateView mOprateView;

		public PanelMainChat() : base()
		{
			this.SetPanelPrefabPath(UIPanelPrefabPathConfig.MAIN_CHAT);
		}

		public override void Init()
		{
			mComplexPanel = new ChatComplexPanel(this);
			mFriendsPanel = new ChatFriendsPanel(this);
			mPhizsPanel = new ChatPhizsPanel(FindChildObj("PhizsPanel"));
			mOprateView = new PanelMainChatPlayerOprateView(this);
			mOprateView.Init();
		}

		public override void OnShow()
		{
			mComplexPanel.OnShow();
			mFriendsPanel.OnShow();
			mFriendsPanel.SetActive(curPage == EChatPanel.E_CHAT_PANEL_FRIEND);
			mComplexPanel.SetActive(curPage != EChatPanel.E_CHAT_PANEL_FRIEND);
			ResetOperationPanel(false);
		}

		public override void OnHide()
		{
			mComplexPanel.OnHide();
			mFriendsPanel.OnHide();
			mOprateView.OnHide();
			HidePhizsView();
		}

		public void ResetOperationPanel(bool show)
		{
			mOprateView.ResetState();
			if (show)
				mOprateView.UpdateView();
		}

		public void ShowUnReadMsgCount(object param)
		{
			mFriendsPanel.UpdateRedPoint();
		}

		public void HidePhizsView()
		{
			mPhizsPanel.SetActive(false);
		}

		public override void Dispose()
		{
			if (mComplexPanel != null)
				mComplexPanel.OnDestory();
			if (mFriendsPanel != null)
				mFriendsPanel.OnDestory();
			if (mPhizsPanel != null)
				mPhizsPanel.OnDestroy();
			if (mOprateView != null)
				mOprateView.OnDestory();
			mComplexPanel = null;
			mFriendsPanel = null;
			mPhizsPanel = null;
			mOprateView = null;
			base.Dispose();
		}
	}
}
