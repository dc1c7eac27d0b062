/*
 * Runs the in-battle chat panel: a news panel with a quick-message tab and a wait tab, a toggle
 * between all and team chat, and a text field whose length is capped per keystroke and which sends
 * its text through ChatModel when editing ends. A separate message strip is shown when ShowMsg is
 * called and hidden again by a per-frame timer handler after 15 whole seconds with no new message.
 * Init must run before InitEvent, because the handlers attach to the objects Init finds.
 * Quick-message rows are bound through a callback that records each row's GameObject with its
 * MsgData, and clicks look that data up. Dispose is guarded so that a repeat call does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using proto;
using TBL;
using X_News = TBL.X_News;

namespace DRALEBEX
{
    class PanelChatInFight : BasePanel
    {
        /// <summary>
        /// Set to Time.realtimeSinceStartup at the moment HideNewsPanel hides the news panel.
        /// </summary>
        public float HideTime;

        private GameObject mBtnMsg;
        private GameObject mBtnWait;
        private GameObject mBtnType;
        private GameObject mBtnInput;
        private Text mTextTalkType;
        private InputField mTextMsg;
        private Text mTextMsgPlaceholder;
        private Text mBtnInputText;
        private GameObject mNewsPanel;
        private GameObject mBtnCloseNews;
        private GameObject mShowMsg;
        private List<X_News.Data.Values> mMsgDatas;
        private List<ChatInFightQuickNewsItem> mItemList = new List<ChatInFightQuickNewsItem>();
        /// <summary>
        /// -1 matches neither tab, so the first ChangeListByType call always builds a list; 1 is
        /// the quick-message tab and 2 is the wait tab.
        /// </summary>
        private int mCurList = -1;
        private EChatType mCurTalkType = EChatType.E_CHAT_TYPE_GAME_ALL_MSG;
        private UGUIScrollRectControl mShowMsgScrControl;
        private MultplyItem mMsgItemScrollControl;
        /// <summary>
        /// Keys are the row objects handed to SetMsgItemData; each bind overwrites the row's entry,
        /// so a click sends the data last bound to that row.
        /// </summary>
        private Dictionary<GameObject, MsgData> mMsgItem2MsgDataDic = new Dictionary<GameObject, MsgData>();
        /// <summary>
        /// Whole seconds left before the message strip hides; mShowMsgCD holds the fractional time
        /// gathered toward the next second.
        /// </summary>
        private int mShowMsgTime = 0;
        private float mShowMsgCD = 0f;
        /// <summary>
        /// Non-null exactly while the handler is registered with the global timer, and the same
        /// delegate instance is kept so that removal matches what was added.
        /// </summary>
        private Func<float, bool> mTimerHandlerForShowMsgCd = null;
        private BtnStateController mBtnMsgStateController;
        private BtnStateController mBtnWaitStateController;

        public PanelChatInFight()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.CHAT_IN_FIGHT);
        }

        public override void Init()
        {
            // Numeric ids are looked up as localized strings; 3003 is also used as the input
            // field's reset text elsewhere.
            this.FindChildObj("imgBg/BtnMsg/Text").GetComponent<Text>().SetTextById(3034);
            this.FindChildObj("imgBg/BtnWait/Text").GetComponent<Text>().SetTextById(3024);
            mBtnInputText = this.GetChildUIScript<Text>("imgBg/BtnInput/Text");
            mBtnInputText.SetTextById(3003);
            mNewsPanel = this.FindChildObj("imgBg");
            mBtnCloseNews = this.FindChildObj("imgBg/BtnCloseNews");
            mBtnMsg = this.FindChildObj("imgBg/BtnMsg");
            mBtnWait = this.FindChildObj("imgBg/BtnWait");
            mBtnType = this.FindChildObj("imgBg/BtnType");
            mBtnInput = this.FindChildObj("imgBg/BtnInput");
            mTextMsg = this.FindChildObj("imgBg/InputField").GetComponent<InputField>();
            if (mTextMsg != null)
            {
                this.mTextMsgPlaceholder = mTextMsg.gameObject.GetChildUIScript<Text>("Placeholder");
                this.mTextMsgPlaceholder.SetTextById(3003);
            }

            mBtnWaitStateController = mBtnWait.GetComponent<BtnStateController>();
            mShowMsg = this.FindChildObj("ImgShowMsg");
            mShowMsgScrControl = this.FindChildObj("ImgShowMsg/ScrollRect").GetComponent<UGUIScrollRectControl>();
            mShowMsgScrControl.spacingX = 0;
            mShowMsgScrControl.spacingY = 0;
            // The message strip's scroll control gets a limit of 30 children and auto-up
            // behaviour.
            mShowMsgScrControl.maxChild = 30;
            mShowMsgScrControl.isAutoUp = true;
            // The strip stays hidden until ShowMsg makes it visible.
            mShowMsg.SetActive(false);

            mTextTalkType = FindChildObj("imgBg/BtnType/Text").GetComponent<Text>();
            mMsgItemScrollControl = FindChildObj("imgBg/ScrollRect/scrollContainer").GetComponent<MultplyItem>();
            this.mTextTalkType.SetTextById(3025);
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(this.mBtnMsg).onPointerClick += OnChangeList;
            UGUIClickHandler.Get(this.mBtnCloseNews).onPointerClick += OnCloseClick;
            UGUIClickHandler.Get(this.mBtnType).onPointerClick += OnChangeTalkType;
            if (this.mTextMsg != null)
            {
                UGUIClickHandler.Get(this.mTextMsg.gameObject).onPointerClick += OnTextMsgClick;
            }

            // The validator rejects over-long keystrokes, the value listener mirrors the text onto
            // the input button, and end-of-edit sends the message.
            this.mTextMsg.onValidateInput += OnValidateInput;
            this.mTextMsg.onValueChanged.AddListener(OnValueChange);
            this.mTextMsg.onEndEdit.AddListener(OnSubmit);
        }

        void OnValueChange(string value)
        {
            this.mBtnInputText.SetText(value);
        }

        /// <summary>
        /// Clears the placeholder on click so it does not show beside the text being typed.
        /// </summary>
        private bool OnTextMsgClick(GameObject obj, PointerEventData data)
        {
            if (this.mTextMsgPlaceholder != null && !string.IsNullOrEmpty(this.mTextMsgPlaceholder.text))
            {
                this.mTextMsgPlaceholder.SetText(string.Empty);
            }

            return true;
        }

        private bool OnCloseClick(GameObject obj, PointerEventData data)
        {
            HideNewsPanel();
            return true;
        }

        /// <summary>
        /// onEndEdit also fires when focus is lost, so any non-empty text is sent then too; empty
        /// text is ignored and nothing is reset. Free text is sent with message id 0 under the
        /// current talk type, with the last argument set to false.
        /// </summary>
        private void OnSubmit(string txt)
        {
            if (txt.Length > 0)
            {
                SimpleSingleton<ChatModel>.Instance.ReqSendMsgInFight((uint) this.mCurTalkType, 0, txt, false);
                this.mTextMsg.text = string.Empty;
                this.mBtnInputText.SetTextById(3003);
                this.mTextMsgPlaceholder.SetTextById(3003);
            }
        }

        /// <summary>
        /// Measures the text as it would be with the new character added, using GetCharCount. For
        /// example, with a maximum of 40 and input already counting 40, the total becomes 41, so a
        /// tip is shown and '\0' is returned, which InputField treats as dropping the character.
        /// </summary>
        private char OnValidateInput(string input, int charIndex, char addedChar)
        {
            var calcStr = input + addedChar;
            var count = UIGlobalFunction.Instance.GetCharCount(calcStr);
            var max = UIGlobalFunction.Instance.GetMaxChatMsgCharCount();
            if (count > max)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(3008, max.ToString()));
                // Writes back the text from before the keystroke so the field keeps its last
                // accepted content.
                mTextMsg.text = input;
                return '\0';
            }
            return addedChar;
        }


        /// <summary>
        /// Only the object named BtnMsg selects tab 1; any other sender selects tab 2.
        /// </summary>
        private bool OnChangeList(GameObject obj, PointerEventData data)
        {
            if (obj.name == "BtnMsg")
            {
                ChangeListByType(1);
            }
            else
            {
                ChangeListByType(2);
            }
            return true;
        }

        /// <summary>
        /// Picking the tab that is already current does nothing, so the list is neither cleared nor
        /// rebuilt.
        /// </summary>
        private void ChangeListByType(int type)
        {
            if (this.mCurList == type)
            {
                return;
            }
            this.mCurList = type;
            ClearShowList();

            if (this.mCurList == 1)
            {
                ShowQuickNews();
                this.mBtnWaitStateController.SetState(BtnStateController.E_BtnState.NORMAL);
                // Moves the unselected button to first sibling, which draws it beneath the
                // selected one.
                mBtnWait.transform.SetAsFirstSibling();
            }
            else
            {
                ShowWaitList();
                this.mBtnWaitStateController.SetState(BtnStateController.E_BtnState.PRESSED);
                mBtnMsg.transform.SetAsFirstSibling();
            }
        }

        /// <summary>
        /// Uses ChatModel's default quick messages when nothing is stored locally; otherwise it
        /// reads the stored slots. An empty or null result leaves the list that was just cleared.
        /// </summary>
        private void ShowQuickNews()
        {
            if (SimpleSingleton<ChatModel>.Instance.IsNothingFightMsgInLocal())
            {
                mMsgDatas = SimpleSingleton<ChatModel>.Instance.GetDefaultFightQuickNews();
            }
            else
            {                
                mMsgDatas = this.FindQuickNewsList();
            }
            if (mMsgDatas == null || mMsgDatas.Count == 0)
            {
                return;
            }

            // The scroll container calls SetMsgItemData once for each index from 0 to Count-1.
            mMsgItemScrollControl.SetAndExeOnInit(mMsgDatas.Count, SetMsgItemData);
        }

        /// <summary>
        /// Row callback from MultplyItem: sets the row text from the entry's description id and
        /// records the entry's id and range for the click handler.
        /// </summary>
        void SetMsgItemData(Transform trans,int index)
        {
            X_News.Data.Values values = mMsgDatas[index];            
             trans.GetComponent<Text>().SetTextById(values.desciption);

            if (!mMsgItem2MsgDataDic.ContainsKey(trans.gameObject))
            {
                mMsgItem2MsgDataDic.Add(trans.gameObject, null);
            }
            MsgData msgData = new MsgData();
            msgData.MsgId = (uint)values.id;
            // A displayrange of 2 marks the quick message for everyone; any other value sends it
            // with IsAll false.
            msgData.IsAll = values.displayrange == 2 ? true : false;

            mMsgItem2MsgDataDic[trans.gameObject] = msgData;

            UGUIClickHandler.Get(trans.gameObject).onPointerClick += SendMsg;
        }

        /// <summary>
        /// Returns false for an object that was never bound as a row; otherwise it sends a
        /// fast-chat request with the stored message id and no text.
        /// </summary>
        bool SendMsg(GameObject obj, PointerEventData data)
        {
            if (mMsgItem2MsgDataDic.ContainsKey(obj))
            {
                MsgData msgData = mMsgItem2MsgDataDic[obj];
                SimpleSingleton<ChatModel>.Instance.ReqSendMsgInFight((uint)EChatType.E_CHAT_TYPE_GAME_FAST, msgData.MsgId, null, msgData.IsAll);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads stored slots 0 to 7 and skips empty ones, so the result holds 0 to 8 entries
        /// packed together; for example, with slots 2 and 5 filled the list has two items at
        /// indexes 0 and 1.
        /// </summary>
        private List<X_News.Data.Values> FindQuickNewsList()
        {
            List<X_News.Data.Values> list = new List<X_News.Data.Values>();
            X_News.Data.Values t;
            for (int i = 0; i < 8; i++)
            {
                t = SimpleSingleton<ChatModel>.Instance.GetFightMsgByIndex(i);
                if (t != null)
                {
                    list.Add(t);
                }
            }
            return list;
        }

        /// <summary>
        /// The wait tab has no content of its own and only empties the list.
        /// </summary>
        private void ShowWaitList()
        {
            ClearShowList();
        }

        /// <summary>
        /// Removes events from the tracked items, then binds zero rows with no callback so the
        /// scroll container shows nothing.
        /// </summary>
        private void ClearShowList()
        {
            for (int i = 0, count = mItemList.Count; i < count; i++)
            {
                ChatInFightQuickNewsItem item = mItemList[i];
                item.removeEvent();
            }

            mMsgItemScrollControl.SetAndExeOnInit(0, null);
            mItemList.Clear();
        }

        /// <summary>
        /// Toggles between all and team; any type other than all switches back to all.
        /// </summary>
        private bool OnChangeTalkType(GameObject obj, PointerEventData data)
        {
            if (this.mCurTalkType == EChatType.E_CHAT_TYPE_GAME_ALL_MSG)
            {
                this.mCurTalkType = EChatType.E_CHAT_TYPE_GAME_TEAM_MSG;
                this.mTextTalkType.text = ExtensionMethods.GetStringById(3026);
            }
            else
            {
                this.mCurTalkType = EChatType.E_CHAT_TYPE_GAME_ALL_MSG;
                this.mTextTalkType.text = ExtensionMethods.GetStringById(3025);
            }
            return true;
        }

        /// <summary>
        /// Each new message restarts the countdown at 15 seconds and drops any fractional progress.
        /// Adding the timer handler again has no effect if it is already registered.
        /// </summary>
        public void ShowMsg(uint type, string senderName, string hero, string msg, bool isMyTeam)
        {
            AddMsg(type, senderName, hero, msg, isMyTeam);
            mShowMsgTime = 15;
            mShowMsgCD = 0f;
            mShowMsg.SetActive2(true);
            SetTimerHandlerForShowMsgCd(true);
        }

        private void AddMsg(uint type, string senderName, string hero, string msg, bool isMyTeam)
        {
            ChatInFightShowMsgItem item = new ChatInFightShowMsgItem();
            item.setMsg(type, senderName, hero, msg, isMyTeam);
            mShowMsgScrControl.addItem(item.view, UGUIScrollRectControl.EItemPosition.E_LEFT);
        }

        /// <summary>
        /// Adds each passed value to the accumulator and takes off at most one second per call. For
        /// example, calls with 0.6 and then 0.5 reach 1.1, so 1 is subtracted, leaving 0.1, and the
        /// time goes from 15 to 14. The handler returns true only in the call where it unregisters
        /// itself and hides the strip.
        /// </summary>
        private bool OnTimerHandler(float t)
        {
            mShowMsgCD += t;
            if (mShowMsgCD >= 1f)
            {
                mShowMsgCD--;
                mShowMsgTime--;
                if (mShowMsgTime <= 0)
                {
                    SetTimerHandlerForShowMsgCd(false);
                    mShowMsg.SetActive2(false);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Stops the countdown at once and hides the strip, leaving both counters at zero.
        /// </summary>
        private void RemoveShowMsgCD()
        {
            SetTimerHandlerForShowMsgCd(false);
            mShowMsgCD = 0f;
            mShowMsgTime = 0;
            mShowMsg.SetActive2(false);
        }
        #region UpdateHandler
        /// <summary>
        /// The null checks make adding and removing idempotent, so the handler is never registered
        /// twice and removing it when absent is harmless.
        /// </summary>
        private void SetTimerHandlerForShowMsgCd(bool add)
        {
            if (add)
            {
                if (mTimerHandlerForShowMsgCd == null)
                {
                    mTimerHandlerForShowMsgCd = OnTimerHandler;
                    GlobalLogic.gTimer.AddUpdateHandler(mTimerHandlerForShowMsgCd);
                }
            }
            else
            {
                if (mTimerHandlerForShowMsgCd != null)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mTimerHandlerForShowMsgCd);
                    mTimerHandlerForShowMsgCd = null;
                }
            }
        }

        #endregion

        public override void OnBack()
        {

        }

        public override void OnDestroy()
        {
            // Removes the timer first so that no later tick touches mShowMsg after it has been
            // nulled.
            SetTimerHandlerForShowMsgCd(false);
            UGUIClickHandler.Get(mBtnMsg).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnWait).RemoveAllHandler(true);
            UGUIClickHandler.Get(mBtnType).RemoveAllHandler(true);
            mTextMsg.onEndEdit.RemoveAllListeners();
            // Unregisters this panel from ChatModel.
            SimpleSingleton<ChatModel>.Instance.RemovePanelChatInFight();
            mBtnWaitStateController.Dispose();
            mBtnWaitStateController = null;
            mBtnMsg = null;
            mBtnWait = null;
            mBtnType = null;
            mBtnInput = null;
            this.mTextTalkType = null;
            this.mTextMsg = null;
            this.mNewsPanel = null;
            this.mBtnCloseNews = null;
            this.mShowMsg = null;
            mShowMsgScrControl.Dispose();
            mShowMsgScrControl = null;
            mMsgItemScrollControl.Dispose();
            mMsgItemScrollControl = null;
            mItemList = null;           
        }

        public void HideNewsPanel()
        {
            // The panel is deactivated, not destroyed, so OnShow can activate it again.
            this.HideTime = Time.realtimeSinceStartup;
            this.mNewsPanel.SetActive(false);
        }

        public override void OnHide()
        {
            // Resets the button label and placeholder to the default text id when the panel hides.
            this.mBtnInputText.SetTextById(3003);
            this.mTextMsgPlaceholder.SetTextById(3003);
        }

        public bool IsShowNewsPanel()
        {
            // Checks activeSelf, so the result ignores whether a parent is inactive.
            return this.mNewsPanel.activeSelf;
        }

        /// <summary>
        /// Always returns to tab 1. Because ChangeListByType skips the current tab, a panel that is
        /// shown again while already on tab 1 keeps its existing rows without rebuilding them.
        /// </summary>
        public override void OnShow()
        {
            this.mNewsPanel.SetActive(true);
            mBtnWaitStateController.SetState(BtnStateController.E_BtnState.NORMAL);
            mBtnWait.transform.SetAsFirstSibling();
            ChangeListByType(1);
            if (this.mTextMsgPlaceholder != null)
            {
                this.mTextMsgPlaceholder.SetTextById(3003);
            }
        }

        public override void Update()
        {

        }
        private bool mDisposed = false;
        /// <summary>
        /// The mDisposed flag makes every call after the first a no-op. Event handlers are removed
        /// before the fields are released, and each field is replaced by what TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                SetTimerHandlerForShowMsgCd(false);
                base.Dispose();
                if (this.mBtnMsg != null)
                {
                    UGUIClickHandler.Get(this.mBtnMsg).RemoveAllHandler(true);
                }
                if (this.mBtnCloseNews != null)
                {
                    UGUIClickHandler.Get(this.mBtnCloseNews).RemoveAllHandler(true);
                }
                if (this.mBtnType != null)
                {
                    UGUIClickHandler.Get(this.mBtnType).RemoveAllHandler(true);
                }
                if (this.mTextMsg != null)
                {
                    if (this.mTextMsg.onValidateInput != null)
                    {
                        this.mTextMsg.onValidateInput -= OnValidateInput;
                    }
                }
                if (this.mTextMsg != null)
                {
                    UGUIClickHandler.Get(this.mTextMsg.gameObject).RemoveAllHandler(true);
                }
                this.mTextMsg.onEndEdit.RemoveAllListeners();

                this.mBtnMsg = this.mBtnMsg.TryDispose();
                this.mBtnWait = this.mBtnWait.TryDispose();
                this.mBtnType = this.mBtnType.TryDispose();
                this.mBtnInput = this.mBtnInput.TryDispose();
                this.mTextTalkType = this.mTextTalkType.TryDispose();
                this.mTextMsg = this.mTextMsg.TryDispose();
                this.mTextMsgPlaceholder = this.mTextMsgPlaceholder.TryDispose();
                this.mNewsPanel = this.mNewsPanel.TryDispose();
                this.mBtnCloseNews = this.mBtnCloseNews.TryDispose();
                this.mShowMsg = this.mShowMsg.TryDispose();
                this.mShowMsgScrControl = this.mShowMsgScrControl.TryDispose();
                this.mMsgItemScrollControl = this.mMsgItemScrollControl.TryDispose();
                this.mItemList = this.mItemList.TryDispose();
                mBtnWaitStateController = mBtnWaitStateController.TryDispose();
                SimpleSingleton<ChatModel>.Instance.RemovePanelChatInFight();
            }
        } 

        /// <summary>
        /// Per-row click data: the quick message's table id and whether it goes to everyone, taken
        /// from displayrange == 2.
        /// </summary>
        class MsgData
        {
            public uint MsgId;
            public bool IsAll;
        }
    }
}
