/*
 * Drives a chat bar with a text input and a drop-down panel that lists either preset quick
 * messages or recent history, all built from child objects looked up by path on the parent view.
 * The constructor runs Init to cache the UI and then InitEvent to hook the input and click
 * handlers, so OnShow and every handler assume both have run. Typing hides the quick button,
 * focusing the input swaps it for a send button, and sending text or picking a panel item records
 * it in a history list capped at ten. The panel's rows are rebuilt on each tab switch by
 * ClearPanel followed by one of the two fill methods. Dispose unhooks the handlers and releases
 * the cached references, guarded by a flag so it runs once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
	public class PanelSelectHeroChat:IDisposable
	{
		private PanelSelectHeroView mParentView;
		private GameObject mChatBar;
		private GameObject mChatFastPanel;
		private UGUIInputFieldExtern mChatInput;
		private UnityEngine.UI.Text mChatInputTips;
		private GameObject mChatFastPanelBtn;
		private GameObject mChatQuickBtn;
		private Transform mChatQuickArrow;
		private GameObject mChatFastPanelMsgBtn;
		private GameObject mChatFastPanelHistoryBtn;
		private UnityEngine.UI.Text mChatFastPanelText;
		private UnityEngine.UI.Text mChatHistoryText;
		/// <summary>
		/// Tab button whose rows the panel currently shows; null until the first tab click, which
		/// lets ChatFastPanelBtnClick skip repeat clicks on the same tab.
		/// </summary>
		private GameObject mChatFastPanelCurActionBtn;

		private UnityEngine.UI.Image ChantPanelImg;
		private BtnStateController mBtnFastStateController;
		private BtnStateController mBtnChatRecordController;
		private List<ChatFastPanelItem> mChatFastList;
		private List<ChatFastPanelItem> mChatHistoryList;
		/// <summary>
		/// Field initializers run before the constructor body, so the preset messages are fetched
		/// from ChatModel once per instance and never refreshed.
		/// </summary>
		private List<TBL.X_News.Data.Values> mChatDefaultFastMsglist = SimpleSingleton<ChatModel>.Instance.GetDefaultHeroSelectFastMsg();
		/// <summary>
		/// Sent or picked texts, oldest first, at most ten entries; ChatAddHistoryMsg maintains it
		/// and the history tab shows it newest first.
		/// </summary>
		private List<string> mChatHistoryMsgList = new List<string>();
		private UGUIScrollRectControl mChatScroll;
		/// <summary>
		/// Set by the first Dispose call so later calls return at once.
		/// </summary>
		private bool mIsDisposed;
		public PanelSelectHeroChat(PanelSelectHeroView parentView)
		{
			mParentView = parentView;
			// Init must come before InitEvent, because InitEvent subscribes to objects that Init
			// looks up.
			Init();
			InitEvent();
		}

		private void Init()
		{
			ChantPanelImg = mParentView.GetChildUIScript<UnityEngine.UI.Image>("ChatFastPanel");
			mChatBar = mParentView.FindChildObj("ChatBar");
			mChatFastPanel = mParentView.FindChildObj("ChatFastPanel");
			mChatInput = mParentView.FindChildObj("ChatBar/ChatInput").GetComponent<UGUIInputFieldExtern>();
			mChatInputTips = mParentView.FindChildObj("ChatBar/ChatInput/PlaceHolder").GetComponent<UnityEngine.UI.Text>();
			mChatInputTips.SetTextById(3003);
			mChatFastPanelBtn = mParentView.FindChildObj("ChatBar/FastPantlBtn");
			mChatQuickBtn = mParentView.FindChildObj("ChatBar/QuickBtn");
			mChatQuickArrow = mParentView.GetChildUIScript<Transform>("ChatBar/QuickBtn/Arrow");
			mChatFastPanelMsgBtn = mParentView.FindChildObj("ChatFastPanel/Panel/BtnFast");
			mChatFastPanelText = mParentView.GetChildUIScript<UnityEngine.UI.Text>("ChatFastPanel/Panel/BtnFast/Text");
			mParentView.GetChildUIScript<UnityEngine.UI.Text>("ChatFastPanel/Panel/Text").SetTextById(3034);
			mChatHistoryText = mParentView.GetChildUIScript<UnityEngine.UI.Text>("ChatFastPanel/Panel/BtnHistory/Text");
			mChatFastPanelHistoryBtn = mParentView.FindChildObj("ChatFastPanel/Panel/BtnHistory");

			// The send button starts hidden and appears only while the input has focus (see
			// OnTextMsgSelected).
			mChatFastPanelBtn.SetActive(false);
			mBtnFastStateController = mChatFastPanelMsgBtn.GetComponent<BtnStateController>();
			mBtnChatRecordController = mChatFastPanelHistoryBtn.GetComponent<BtnStateController>();

			mChatFastList = new List<ChatFastPanelItem>();
			mChatHistoryList = new List<ChatFastPanelItem>();

			mChatScroll = mParentView.FindChildObj("ChatFastPanel/Panel/ScrollRect").GetComponent<UGUIScrollRectControl>();
			mChatScroll.spacingX = 0;
			mChatScroll.spacingY = 0;
			InitComponentText();

			// On devices flagged IsIphonex the chat bar is moved sideways by the configured
			// offset, once, at construction.
			if (GameConfig.IsIphonex)
			{
				RectTransform grid = ExtensionMethods.GetRectTransform(mChatBar);
				grid.SetAnchoredPosX(grid.anchoredPosition.x + (float)GameConfig.IphonexOffsetX);
			}
		}

		private void InitComponentText()
		{
			mChatFastPanelText.SetTextById(3034);
			mChatFastPanelText.fontSize = 35;
			mChatHistoryText.SetTextById(3036);
			mChatHistoryText.fontSize = 35;
			mChatFastPanelBtn.GetChildUIScript<UnityEngine.UI.Text>("Text").SetTextById(171);
		}

		private void InitEvent()
		{
			mChatInput.onValueChanged.AddListener(OnChatInputChange);
			// Delegate.Combine keeps any validator already assigned and chains OnValidateInput
			// after it; RemoveEvent and Dispose take it out again with Delegate.Remove.
			mChatInput.onValidateInput = (UnityEngine.UI.InputField.OnValidateInput)Delegate.Combine(mChatInput.onValidateInput, new UnityEngine.UI.InputField.OnValidateInput(OnValidateInput));
			mChatInput.OnSelectCallBack = OnTextMsgSelected;
			mChatInput.OnDeSelectCallBack = OnTextMsgUnSelected;
			UGUIClickHandler.Get(mChatFastPanelBtn).onPointerClick += OnSubmitClick;
			UGUIClickHandler.Get(mChatFastPanelMsgBtn).onPointerClick += ChatFastPanelBtnClick;
			UGUIClickHandler.Get(mChatFastPanelHistoryBtn).onPointerClick += ChatFastPanelBtnClick;
			UGUIClickHandler.Get(mChatQuickBtn).onPointerClick += ShowFastMsg;
		}

		/// <summary>
		/// Send button handler: sends the current input, returns the bar to its idle state and
		/// shows the placeholder again.
		/// </summary>
		private bool OnSubmitClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			string txt = mChatInput.text;
			OnSubmit(txt);
			ResetChatBarState();
			mChatInputTips.gameObject.SetActive(true);
			return true;
		}

		private void OnTextMsgSelected(UnityEngine.EventSystems.BaseEventData data)
		{
			// Returns with no change if the event data or any object it would touch is null.
			if (null == mChatQuickBtn || null == data)
			{
				return;
			}
			if (null == mChatFastPanelBtn || null == mChatFastPanel || null == mChatFastPanelMsgBtn)
			{
				return;
			}
			mChatQuickBtn.SetActive2(false);
			mChatFastPanelBtn.SetActive(true);
		}

		/// <summary>
		/// Idle state: send button hidden, quick button shown, panel closed, arrow flipped
		/// vertically (y scale -1), the same flip used whenever the panel closes.
		/// </summary>
		private void ResetChatBarState()
		{
			mChatFastPanelBtn.gameObject.SetActive(false);
			mChatQuickBtn.SetActive2(true);
			mChatFastPanel.SetActive2(false);
			mChatQuickArrow.localScale = new Vector3(1, -1, 1);
		}

		private void OnTextMsgUnSelected(UnityEngine.EventSystems.BaseEventData data)
		{
			if (null == this.ChantPanelImg || null == data || null == this.mChatInputTips)
			{
				return;
			}
			// On focus loss the pointer position is converted into the quick panel's local space;
			// a press inside the panel keeps the bar expanded so a click on a row is not lost. If
			// the event is not a pointer event, the cast yields null, the press counts as outside
			// and the bar resets.
			UnityEngine.EventSystems.PointerEventData _selectData = data as UnityEngine.EventSystems.PointerEventData;
			Vector2 _downPoint;
			UnityEngine.RectTransform _downSquare = ((UnityEngine.UI.Graphic)ChantPanelImg).rectTransform;
			//判断downPoint是否为矩形框中的范围点
			Boolean _isClickInFastPanel = false;
			if (null != _selectData)
			{
				UnityEngine.RectTransformUtility.ScreenPointToLocalPointInRectangle(_downSquare, _selectData.position, _selectData.pressEventCamera, out _downPoint);
				_isClickInFastPanel = isClickInFastPanel(_downPoint);
			}
			if (!_isClickInFastPanel)
			{
				mChatInputTips.gameObject.SetActive(true);
				this.ResetChatBarState();
			}
		}

		/// <summary>
		/// The bounds come from the parent's local position and half the panel's width and height;
		/// the Rect's four fields hold left, right, bottom and top edges, and the test below reads
		/// them that way. Example: parent at (0, 200) with a 400x300 panel gives x in [-200, 200]
		/// and y in [50, 350], so (10, 100) returns true.
		/// </summary>
		private bool isClickInFastPanel(Vector2 downPoint)
		{
			UnityEngine.RectTransform backGround = ((Component)ChantPanelImg.transform).GetComponent<UnityEngine.RectTransform>();
			UnityEngine.RectTransform backGroundParent = ((Component)ChantPanelImg.transform.parent).GetComponent<UnityEngine.RectTransform>();
			Vector3 _MaskPos = backGroundParent.localPosition;
			//算出宽度和高度的一半
			float _width = backGround.rect.width / 2;
			float _height = backGround.rect.height / 2;
			//四个点
			Rect _posRect = new Rect(_MaskPos.x - _width, _MaskPos.x + _width, _MaskPos.y - _height, _MaskPos.y + _height);

			if (downPoint.x < _posRect.x || downPoint.x > _posRect.y ||
				downPoint.y < _posRect.width || downPoint.y > _posRect.height)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 界面显示隐藏打开时调用
		/// </summary>
		public void OnShow()
		{
			// The bar is shown only in network mode; offline it is hidden but still reset below.
			if (VMConfig.NetworkMode)
			{
				mChatBar.SetActive2(true);
			}
			else
			{
				mChatBar.SetActive2(false);
			}
			ResetChatBarState();
			mChatFastPanel.SetActive2(false);
			mChatQuickArrow.localScale = new Vector3(1, -1, 1);
		}

		/// <summary>
		/// Shared by both tab buttons. Clicking the current tab returns false and rebuilds nothing;
		/// otherwise the rows are cleared and refilled, the clicked tab is set PRESSED and the
		/// other NORMAL. OnClickFastChatPanelOpenBtn also calls this directly with null event data.
		/// </summary>
		private bool ChatFastPanelBtnClick(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			if (obj.Equals(mChatFastPanelCurActionBtn))
			{
				return false;
			}
			mChatFastPanelCurActionBtn = obj;
			ClearPanel();
			if (mChatFastPanelCurActionBtn.Equals(mChatFastPanelMsgBtn))
			{
				InitChatFastPanelMsg();
				mBtnFastStateController.SetState(BtnStateController.E_BtnState.PRESSED);
				mBtnChatRecordController.SetState(BtnStateController.E_BtnState.NORMAL);
			}
			else if (mChatFastPanelCurActionBtn.Equals(mChatFastPanelHistoryBtn))
			{
				InitChatFastPanelHistory();
				mBtnFastStateController.SetState(BtnStateController.E_BtnState.NORMAL);
				mBtnChatRecordController.SetState(BtnStateController.E_BtnState.PRESSED);
			}
			return true;
		}

		private bool ShowFastMsg(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
		{
			OnClickFastChatPanelOpenBtn();
			return true;
		}

		/// <summary>
		/// Each item's callback and events are detached before the lists drop it, and the scroll
		/// view is emptied, so stale rows cannot reach OnChatMsgItemClick.
		/// </summary>
		private void ClearPanel()
		{
			for (int i = 0, max = mChatFastList.Count; i < max; i++)
			{
				ChatFastPanelItem item = mChatFastList[i];
				item.ViewClickCallBack = null;
				item.RemoveEvent();
			}
			mChatFastList.Clear();
			for (int i = 0, max = mChatHistoryList.Count; i < max; i++)
			{
				ChatFastPanelItem item = mChatHistoryList[i];
				item.ViewClickCallBack = null;
                item.RemoveEvent();
			}
			mChatHistoryList.Clear();
			mChatScroll.removeAllItem();
		}

		/// <summary>
		/// 初始化快速聊天信息
		/// </summary>
		private void InitChatFastPanelMsg()
		{
			// One row per preset message in table order, each wired to OnChatMsgItemClick.
			for (int i = 0, max = mChatDefaultFastMsglist.Count; i < max; i++)
			{
				TBL.X_News.Data.Values msg = mChatDefaultFastMsglist[i];
				ChatFastPanelItem item = new ChatFastPanelItem();
				item.SetData(msg.desciption);
                item.AddEvent();
				item.ViewClickCallBack = OnChatMsgItemClick;
				mChatFastList.Add(item);
				mChatScroll.addItem(item.view, UGUIScrollRectControl.EItemPosition.E_LEFT);
			}
		}

		private void InitChatFastPanelHistory()
		{
			// Iterates backwards so the newest entry is the top row; the rows go into
			// mChatFastList, which ClearPanel empties along with mChatHistoryList.
			for (int i = mChatHistoryMsgList.Count - 1; i >= 0; i--)
			{
				ChatFastPanelItem item = new ChatFastPanelItem();
				item.SetData(mChatHistoryMsgList[i]);
				item.AddEvent();
				item.ViewClickCallBack = OnChatMsgItemClick;
				mChatFastList.Add(item);
				mChatScroll.addItem(item.view, UGUIScrollRectControl.EItemPosition.E_LEFT);
			}
		}


		/// <summary>
		/// Picking a row closes the panel, resets the bar and records the text as the newest
		/// history entry; this handler itself sends nothing.
		/// </summary>
		private void OnChatMsgItemClick(ChatFastPanelItem item)
		{
			mChatFastPanel.SetActive2(false);
			mChatQuickArrow.localScale = new Vector3(1, -1, 1);
			ResetChatBarState();
			ChatAddHistoryMsg(item.Msg);
		}

		/// <summary>
		/// An equal existing entry is removed first so the text moves to the end; then, if ten
		/// remain, the oldest at index 0 is dropped. Example: ten entries without "hi" lose the
		/// first and gain "hi", still ten; with "hi" already present it is removed, leaving nine,
		/// and nothing is evicted.
		/// </summary>
		private void ChatAddHistoryMsg(string msg)
		{
			for (int i = 0; i < mChatHistoryMsgList.Count; i++)
			{
				if (msg == mChatHistoryMsgList[i])
				{
					mChatHistoryMsgList.RemoveAt(i);
					break;
				}
			}
			if (mChatHistoryMsgList.Count >= 10)
			{
				mChatHistoryMsgList.RemoveAt(0);
			}
			mChatHistoryMsgList.Add(msg);
		}

		/// <summary>
		/// Toggles the panel. Opening selects the quick tab first; if that tab is already current,
		/// the tab handler returns early and the panel reopens with its previous rows. The arrow
		/// gets scale one while open.
		/// </summary>
		private bool OnClickFastChatPanelOpenBtn()
		{
			if (mChatFastPanel.activeInHierarchy)
			{
				mChatFastPanel.SetActive2(false);
				mChatQuickArrow.localScale = new Vector3(1, -1, 1);
			}
			else
			{
				ChatFastPanelBtnClick(mChatFastPanelMsgBtn, null);
				mChatFastPanel.SetActive2(true);
				mChatQuickArrow.localScale = Vector3.one;
			}
			return true;
		}

		private bool CloseFastChatPanel()
		{
			mChatFastPanel.SetActive2(false);
			mChatQuickArrow.localScale = new Vector3(1, -1, 1);
			return true;
		}

		/// <summary>
		/// The quick button is shown only while the input is empty.
		/// </summary>
		private void OnChatInputChange(string value)
		{
			if (value.Length == 0)
			{
				mChatQuickBtn.SetActive2(true);
			}
			else
			{
				mChatQuickBtn.SetActive2(false);
			}
		}

		/// <summary>
		/// Runs for each typed character: GetCharCount measures the existing text plus the new
		/// character against the configured maximum. Over the limit it shows a tip naming the
		/// maximum, restores the text and returns char 0, which InputField treats as rejecting the
		/// character.
		/// </summary>
		private char OnValidateInput(string input, int charIndex, char addedChar)
		{
			int maxChatCount = UIGlobalFunction.Instance.GetMaxChatMsgCharCount();
			string strResult = input + addedChar;
			int charCount = UIGlobalFunction.Instance.GetCharCount(strResult);
			if (charCount > maxChatCount)
			{
				UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(3008, new string[] { maxChatCount.ToString() }));
				mChatInput.text = input;
				return (char)0;
			}
			else
			{
				return addedChar;
			}
		}

		/// <summary>
		/// Empty text is ignored; otherwise the message is sent, the input cleared, the text added
		/// to history and the send button hidden.
		/// </summary>
		private void OnSubmit(string txt)
		{
			if (txt.Length > 0)
			{
				SimpleSingleton<ChatModel>.Instance.ReqSendMsgInHeroSelect(33, txt);
				mChatInput.text = string.Empty;
				ChatAddHistoryMsg(txt);
				mChatFastPanelBtn.SetActive(false);
			}
		}

		/// <summary>
		/// 播放聊天气泡
		/// </summary>
		public void ShowChatMsg(ChatModel.InFightPlayerTalkInfo msgInfo)
		{
			if (mParentView != null)
			{
				mParentView.ShowChatMsg(msgInfo);
			}
		}

		/// <summary>
		/// Detaches the listeners InitEvent added to the input and to the send and tab buttons.
		/// </summary>
		private void RemoveEvent()
		{
			mChatInput.onValueChanged.RemoveAllListeners();
			mChatInput.onValidateInput = (UnityEngine.UI.InputField.OnValidateInput)Delegate.Remove(mChatInput.onValidateInput, new UnityEngine.UI.InputField.OnValidateInput(OnValidateInput));
			mChatInput.OnSelectCallBack = null;
			mChatInput.OnDeSelectCallBack = null;
			UGUIClickHandler.Get(mChatFastPanelBtn).RemoveAllHandler(true);
			UGUIClickHandler.Get(mChatFastPanelMsgBtn).RemoveAllHandler(true);
			UGUIClickHandler.Get(mChatFastPanelHistoryBtn).RemoveAllHandler(true);
		}

		public virtual void Dispose()
		{
			if (mIsDisposed)
			{
				return;
			}
			mIsDisposed = true;
			// Input listeners are removed before the input reference is released below.
			if (mChatInput != null)
			{
				mChatInput.onValueChanged.RemoveAllListeners();
				mChatInput.onValidateInput = (UnityEngine.UI.InputField.OnValidateInput)Delegate.Remove(mChatInput.onValidateInput, new UnityEngine.UI.InputField.OnValidateInput(OnValidateInput));
				mChatInput.onEndEdit.RemoveAllListeners();
			}

			if (mChatFastPanel != null)
			{
				UGUIClickHandler.Get(mChatFastPanel).RemoveAllHandler(true);
			}
			if (mChatFastPanelBtn != null)
			{
				UGUIClickHandler.Get(mChatFastPanelBtn).RemoveAllHandler(true);
			}
			if (mChatQuickBtn != null)
			{
				UGUIClickHandler.Get(mChatQuickBtn).RemoveAllHandler(true);
			}
			if (mChatFastPanelMsgBtn != null)
			{
				UGUIClickHandler.Get(mChatFastPanelMsgBtn).RemoveAllHandler(true);
			}
			if (mChatFastPanelHistoryBtn != null)
			{
				UGUIClickHandler.Get(mChatFastPanelHistoryBtn).RemoveAllHandler(true);
			}
			if (mChatScroll != null)
			{
				// Rows are removed from the scroll view before the scroll control itself is
				// released.
				mChatScroll.removeAllItem();
				mChatScroll = mChatScroll.TryDispose();
			}

			// RemoveEvent dereferences the input and buttons, so it has to run before those
			// references are cleared below.
			RemoveEvent();
			// With the parent cleared, ShowChatMsg becomes a no-op.
			mParentView = null;
			mBtnChatRecordController = mBtnChatRecordController.TryDispose();
			mBtnFastStateController = mBtnFastStateController.TryDispose();
			mChatBar = mChatBar.TryDispose();
			mChatFastPanel = mChatFastPanel.TryDispose();
			mChatInput = mChatInput.TryDispose();
			mChatInputTips = mChatInputTips.TryDispose();
			mChatFastPanelBtn = mChatFastPanelBtn.TryDispose();
			mChatQuickBtn = mChatQuickBtn.TryDispose();
			mChatQuickArrow = mChatQuickArrow.TryDispose();
			mChatFastPanelMsgBtn = mChatFastPanelMsgBtn.TryDispose();
			mChatFastPanelHistoryBtn = mChatFastPanelHistoryBtn.TryDispose();
			mChatFastPanelText = mChatFastPanelText.TryDispose();
			mChatHistoryText = mChatHistoryText.TryDispose();
			mChatFastPanelCurActionBtn = mChatFastPanelCurActionBtn.TryDispose();

			mBtnFastStateController = mBtnFastStateController.TryDispose();
			mBtnChatRecordController = mBtnChatRecordController.TryDispose();
			mChatDefaultFastMsglist = null;
			mChatHistoryMsgList = mChatHistoryMsgList.TryDispose();
			mChatFastList = mChatFastList.TryDispose();
			mChatHistoryList = mChatHistoryList.TryDispose();
		}
	}
}
