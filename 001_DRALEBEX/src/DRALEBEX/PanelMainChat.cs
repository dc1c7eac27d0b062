using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using proto;

namespace DRALEBEX
{
	/// <summary>
	/// The main chat screen: the message list, the friends page, the emoticons and the player operations;
	/// a typed line goes out on the channel the screen was opened on, and the zone's lines join the list.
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
		private InputField mInputField;
		/// <summary>
		/// This is the channel used when OnShow gets no int parameter. A value set by an earlier
		/// showing carries over to the next one.
		/// </summary>
		private uint mChatType = (uint)EChatType.E_CHAT_TYPE_ALL;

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
			mInputField = GetChildUIScript<InputField>("InputField");
		}

		public override void InitEvent()
		{
			UGUIClickHandler.Get(FindChildObj("BtnSend")).onPointerClick += OnClickSend;
			UGUIClickHandler.Get(FindChildObj("BtnClose")).onPointerClick += OnClickClose;
			PanelEvents.notifier.Regist(PanelEvents.GET_CHAT_MESSAGE, OnGetChatMessage);
		}

		public override void OnShow()
		{
			// Only a boxed int is taken. A uint or any other type leaves mChatType as it was,
			// possibly from a previous showing.
			if (m_params != null && m_params.Length > 0 && m_params[0] is int)
			{
				// The boxed int is unboxed as int first, because casting a boxed int straight to
				// uint throws InvalidCastException.
				mChatType = (uint)(int)m_params[0];
			}
			mComplexPanel.OnShow();
			mFriendsPanel.OnShow();
			// Exactly one of the two pages is active; any page other than the friend page shows
			// the complex panel.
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

		private bool OnClickSend(GameObject obj, PointerEventData data)
		{
			// Empty text is never sent, and the field is cleared only after a send request has
			// been made.
			if (mInputField.text.Length > 0)
			{
				ChatModel.Instance.ReqSendMsg(mInputField.text, mChatType, null);
				mInputField.text = string.Empty;
			}
			return true;
		}

		private bool OnClickClose(GameObject obj, PointerEventData data)
		{
			HidePanel();
			return true;
		}

		private void OnGetChatMessage(ref EventArguments e)
		{
			ClientPushChat body = e.param as ClientPushChat;
			// Friend messages are kept out of this list, and a message that arrives while the
			// panel is closed is dropped.
			if (IsOpen() && body != null && body.chat_type != (uint)EChatType.E_CHAT_TYPE_FRIEND)
			{
				mComplexPanel.ShowMsg(body);
			}
		}

		public void HidePhizsView()
		{
			mPhizsPanel.SetActive(false);
		}

		public override void Dispose()
		{
			// Unregister before the sub-panels are nulled, because OnGetChatMessage uses
			// mComplexPanel.
			PanelEvents.notifier.Remove(PanelEvents.GET_CHAT_MESSAGE, OnGetChatMessage);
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
