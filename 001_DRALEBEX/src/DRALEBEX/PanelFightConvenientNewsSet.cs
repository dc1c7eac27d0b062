/*
 * A panel for editing the eight quick messages a player can send in a fight. The upper scroll list
 * shows every X_News row of the chosen type (1, 2 or 3), and the lower area shows eight user slots
 * whose contents come from ChatModel. Clicking a list entry records it as the current selection
 * through OnSelectChangeNews, and a slot's fill-in callback copies that selection into the slot
 * through OnUserNewFillIn. Change puts the slots into edit mode and swaps in Confirm and Cancel;
 * Confirm writes each slot's id back to ChatModel by slot index, Cancel reloads the saved
 * messages, and Regain loads the default list. InitEvent and the show/hide hooks use the objects
 * that Init finds, so Init must run first.
 */
namespace DRALEBEX
{
    using System;
    using System.Collections.Generic;
    using TBL;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    class PanelFightConvenientNewsSet : BasePanel
    {
        /// <summary>
        /// The eight user slots; the slot at index i wraps child UserNewsItem{i} and maps to
        /// ChatModel fight-message index i.
        /// </summary>
        private List<ChatUserNewsItem> mArrUserNewsItem;

        private GameObject mBtnRegain;
        private GameObject mBtnChange;
        private GameObject mBtnCancel;
        private GameObject mBtnConfirm;
        private GameObject mBtnBack;
        private GameObject mBtnTypeD;
        private GameObject mBtnTypeA;
        private GameObject mBtnTypeT;

        private BtnStateController mTypeBtnStateD;
        private BtnStateController mTypeBtnStateA;
        private BtnStateController mTypeBtnStateT;

        /// <summary>
        /// Starts at 0, so the ChangeType(1) call in Init is not skipped by the same-type check;
        /// afterwards it holds 1, 2 or 3.
        /// </summary>
        private int mCurType;
        /// <summary>
        /// The list entry last clicked. It is null after a type switch or a hide, and filling a
        /// slot while it is null only shows a tip.
        /// </summary>
        private ChatChangeNewsItem mSelectChangeNewItem;
        private GameObject mScroll;
        private UGUIScrollRectControl mScrollControl;
        /// <summary>
        /// Created on the first ChangeTypeList call and refilled on every type change or show.
        /// </summary>
        private List<ChatChangeNewsItem> mChangeNewsItemList;

        public PanelFightConvenientNewsSet()
        {
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.CHAT_FIGHT_CONVENIEN_NEWS_SET);
        }

        public override void Init()
        {
            // The numbers passed to SetTextById are string-table ids for the localized labels.
            this.FindChildObj("ImageChangeMsg/BtnsGrounp/BtnDefense/Text").GetComponent<Text>().SetTextById(3011);
            this.FindChildObj("ImageChangeMsg/BtnsGrounp/BtnAttack/Text").GetComponent<Text>().SetTextById(3012);
            this.FindChildObj("ImageChangeMsg/BtnsGrounp/BtnTalk/Text").GetComponent<Text>().SetTextById(3013);
            this.FindChildObj("ImageChangeMsg/TextTitle").GetComponent<Text>().SetTextById(3020);
            this.FindChildObj("ImageUserMsg/TextTitle").GetComponent<Text>().SetTextById(3017);

            this.FindChildObj("title/Text").GetComponent<Text>().SetTextById(3021);

            this.FindChildObj("BtnRegain/Text").GetComponent<Text>().SetTextById(3018);
            this.FindChildObj("BtnChange/Text").GetComponent<Text>().SetTextById(3019);
            this.FindChildObj("BtnCancel/Text").GetComponent<Text>().SetTextById(57);
            this.FindChildObj("BtnConfirm/Text").GetComponent<Text>().SetTextById(43);

            this.mBtnRegain = this.FindChildObj("BtnRegain");
            this.mBtnChange = this.FindChildObj("BtnChange");
            this.mBtnCancel = this.FindChildObj("BtnCancel");
            this.mBtnConfirm = this.FindChildObj("BtnConfirm");
            this.mBtnTypeD = this.FindChildObj("ImageChangeMsg/BtnsGrounp/BtnDefense");
            this.mBtnTypeA = this.FindChildObj("ImageChangeMsg/BtnsGrounp/BtnAttack");
            this.mBtnTypeT = this.FindChildObj("ImageChangeMsg/BtnsGrounp/BtnTalk");
            this.mTypeBtnStateD = this.mBtnTypeD.GetComponent<BtnStateController>();
            this.mTypeBtnStateA = this.mBtnTypeA.GetComponent<BtnStateController>();
            this.mTypeBtnStateT = this.mBtnTypeT.GetComponent<BtnStateController>();
            this.mScroll = this.FindChildObj("ImageChangeMsg/ScrollRect");
            this.mBtnBack = this.FindChildObj("BtnBack");

            this.mArrUserNewsItem = new List<ChatUserNewsItem>();
            // The count 8 must match the number of UserNewsItem children in the prefab, because
            // each child is looked up by its index.
            for (int i = 0; i < 8; i++)
            {
                var tempObj = this.FindChildObj(string.Format("ImageUserMsg/UserNewsItem{0}", i));
                var tempUserNewItem = new ChatUserNewsItem(tempObj);
                tempUserNewItem.fillInCallBack = this.OnUserNewFillIn;
                this.mArrUserNewsItem.Add(tempUserNewItem);
            }

            // Builds the list for type 1 and shows the defense button as pressed, since
            // ChangeTypeState presses D for any type other than 2 or 3.
            this.ChangeType(1);
            // When nothing is stored locally, the slots start from the default messages; otherwise
            // they show the saved ones.
            this.InitUserNewsState(SimpleSingleton<ChatModel>.Instance.IsNothingFightMsgInLocal());
            // The panel opens outside edit mode, with Change visible and Confirm and Cancel
            // hidden.
            this.SetUserBtnState(false);
        }

        public override void InitEvent()
        {
            // Confirm and Cancel are not wired here; SetUserBtnState attaches their handlers only
            // while edit mode is on.
            UGUIClickHandler.Get(this.mBtnRegain).onPointerClick += this.OnRegainClick;
            UGUIClickHandler.Get(this.mBtnChange).onPointerClick += this.OnChangeClick;
            UGUIClickHandler.Get(this.mBtnTypeD).onPointerClick += this.OnChangeTypeClick;
            UGUIClickHandler.Get(this.mBtnTypeA).onPointerClick += this.OnChangeTypeClick;
            UGUIClickHandler.Get(this.mBtnTypeT).onPointerClick += this.OnChangeTypeClick;
            UGUIClickHandler.Get(this.mBtnBack).onPointerClick +=this.OnBackClick;
        }

        private bool OnRegainClick(GameObject obj, PointerEventData data)
        {
            // Refills the slots from the default list and leaves edit mode. Nothing is written to
            // ChatModel at this point.
            this.InitUserNewsState(true);
            this.SetUserBtnState(false);
            return true;
        }

        private bool OnChangeClick(GameObject obj, PointerEventData data)
        {
            // Edit mode is switched on before each slot gets OnChangeState, so Confirm and Cancel
            // are already active while the slots change state.
            this.SetUserBtnState(true);
            for (int i = 0, max = this.mArrUserNewsItem.Count; i < max; i++)
            {
                var tempItem = this.mArrUserNewsItem[i];
                tempItem.OnChangeState();
            }
            return true;
        }

        private bool OnCancelClick(GameObject obj, PointerEventData data)
        {
            // Discards edits by reloading the saved messages from ChatModel, then resets every
            // slot.
            this.SetUserBtnState(false);
            this.InitUserNewsState();
            for (int i = 0, max = this.mArrUserNewsItem.Count; i < max; i++)
            {
                var tempItem = this.mArrUserNewsItem[i];
                tempItem.ResetAll();
            }
            return true;
        }

        private bool OnConfirmClick(GameObject obj, PointerEventData data)
        {
            this.SetUserBtnState(false);
            // Slot i is saved at ChatModel index i. A slot with an empty StrNews is stored as id 0
            // and its text is cleared. Example: slots 0 and 2 hold ids 5 and 9 and slot 1 is
            // empty, which gives SetFightMsgByIndex(0,5), (1,0), (2,9).
            int index = 0;
            for (int i = 0, max = this.mArrUserNewsItem.Count; i < max; i++)
            {
                var tempItem = this.mArrUserNewsItem[i];
                if (tempItem.StrNews == string.Empty)
                {
                    tempItem.TextNews.text = string.Empty;
                    SimpleSingleton<ChatModel>.Instance.SetFightMsgByIndex(index, 0);
                }
                else
                {
                    SimpleSingleton<ChatModel>.Instance.SetFightMsgByIndex(index, tempItem.id);
                }
                tempItem.ResetAll();
                index++;
            }
            return true;
        }

        private bool OnChangeTypeClick(GameObject obj, PointerEventData data)
        {
            // The type comes from the clicked object's name: BtnAttack gives 2, BtnTalk gives 3,
            // and any other name, including BtnDefense, gives 1.
            var tempType = 1;
            if (obj.name == "BtnAttack")
            {
                tempType = 2;
            }
            else if (obj.name == "BtnTalk")
            {
                tempType = 3;
            }
            this.ChangeType(tempType);
            return true;
        }

        private bool OnBackClick(GameObject obj, PointerEventData data)
        {
            // Leaves the panel. OnHide then detaches the slot events and clears the list.
            this.HidePanel(true);
            return true;
        }
        /// <summary>
        /// With isRegain, slot i takes entry i of the default list, or nothing past its end;
        /// otherwise slot i takes ChatModel's saved message i. Either way a null message empties
        /// the slot with id 0. Example: with five defaults, slots 5 to 7 are emptied.
        /// </summary>
        private void InitUserNewsState(bool isRegain = false)
        {
            var tempDefaultNewsList = SimpleSingleton<ChatModel>.Instance.GetDefaultFightQuickNews();
            var tempIndex = 0;
            TBL.X_News.Data.Values tempNews = null;
            for (int i = 0, max = this.mArrUserNewsItem.Count; i < max; i++)
            {
                var tempNewsItem = this.mArrUserNewsItem[i];
                if (isRegain)
                {
                    if (tempIndex < tempDefaultNewsList.Count)
                    {
                        tempNews = tempDefaultNewsList[tempIndex];
                    }
                    else
                    {
                        tempNews = null;
                    }
                }
                else
                {
                    tempNews = SimpleSingleton<ChatModel>.Instance.GetFightMsgByIndex(tempIndex);
                }
                if (tempNews != null)
                {
                    tempNewsItem.SetData(tempNews.id, tempNews.desciption.GetStringById());
                }
                else
                {
                    tempNewsItem.SetData(0, string.Empty);
                }
                tempIndex++;
            }
        }
        /// <summary>
        /// Toggles between normal mode (Change shown) and edit mode (Confirm and Cancel shown). The
        /// Confirm and Cancel handlers are added on entry and all of their handlers are removed on
        /// exit. Both OnConfirmClick and OnCancelClick call this with false first.
        /// </summary>
        private void SetUserBtnState(bool isChange = false)
        {
            this.mBtnChange.SetActive(!isChange);
            this.mBtnConfirm.SetActive(isChange);
            this.mBtnCancel.SetActive(isChange);
            if (isChange)
            {
                UGUIClickHandler.Get(this.mBtnCancel).onPointerClick += this.OnCancelClick;
                UGUIClickHandler.Get(this.mBtnConfirm).onPointerClick += this.OnConfirmClick;
            }
            else
            {
                UGUIClickHandler.Get(this.mBtnCancel).RemoveAllHandler();
                UGUIClickHandler.Get(this.mBtnConfirm).RemoveAllHandler();
            }
        }

        private void OnUserNewFillIn(ChatUserNewsItem item)
        {
            // An empty description counts the same as no selection: the player sees tip 3028 and
            // the slot is left unchanged.
            if (this.mSelectChangeNewItem == null || this.mSelectChangeNewItem.desciption == string.Empty)
            {
                UIPanelManager.ShowTipsWithText(3028.GetStringById());
                return;
            }
            item.FillIn(mSelectChangeNewItem.id, mSelectChangeNewItem.desciption);
        }

        /// <summary>
        /// Clicking the entry that is already selected (same id) does nothing. Otherwise the
        /// previous entry is deselected before the new one is stored; the new entry's own highlight
        /// is not set here.
        /// </summary>
        private void OnSelectChangeNews(ChatChangeNewsItem item)
        {
            if (this.mSelectChangeNewItem != null)
            {
                if (this.mSelectChangeNewItem.id == item.id)
                {
                    return;
                }
                this.mSelectChangeNewItem.setSelectState(false);
            }
            this.mSelectChangeNewItem = item;
        }

        /// <summary>
        /// Re-clicking the current type is ignored. The selection is dropped because the old list
        /// items are about to be cleared.
        /// </summary>
        private void ChangeType(int type = 1)
        {
            if (type == this.mCurType)
            {
                return;
            }
            this.mCurType = type;
            this.mSelectChangeNewItem = null;
            this.ChangeTypeState(type);
            this.ChangeTypeList(type);
        }

        private void ChangeTypeList(int type = 1)
        {

            // The scroll control is fetched once and its spacing is set to zero on that first use
            // only.
            if (this.mScrollControl == null)
            {
                this.mScrollControl = this.mScroll.GetComponent<UGUIScrollRectControl>();
                this.mScrollControl.spacingX = 0;
                this.mScrollControl.spacingY = 0;
            }
            // Old items must be detached and removed first; otherwise their views would stay in
            // the scroll list next to the new ones.
            this.ClearChangeNewsItem();
            if (this.mChangeNewsItemList == null)
            {
                this.mChangeNewsItemList = new List<ChatChangeNewsItem>();
            }
            // Walks the whole X_News table in order and keeps only the rows whose type matches, so
            // the list follows table order.
            var tempNewList = TBL.X_News.Data.list;
            ChatChangeNewsItem tempItem;
            int i = 0;
            int max = tempNewList.Count;
            for (; i < max; i++)
            {
                TBL.X_News.Data.Values tempNews = tempNewList[i];
                if(tempNews.type != type)
                {
                    continue;
                }
                tempItem = new ChatChangeNewsItem();
                tempItem.setData(tempNews);
                tempItem.setSelectState(false);
                // The click callback and events attached here are undone by ClearChangeNewsItem.
                tempItem.viewClickCallBack = this.OnSelectChangeNews;
                tempItem.addEvent();
                this.mChangeNewsItemList.Add(tempItem);
                this.mScrollControl.addItem(tempItem.view);
            }
        }

        private void ChangeTypeState(int type = 1)
        {
            // All three buttons are reset to normal before exactly one is pressed, so only one
            // ever shows as pressed.
            this.mTypeBtnStateD.SetState(BtnStateController.E_BtnState.NORMAL);
            this.mTypeBtnStateA.SetState(BtnStateController.E_BtnState.NORMAL);
            this.mTypeBtnStateT.SetState(BtnStateController.E_BtnState.NORMAL);
            if (type == 2)
            {
                this.mTypeBtnStateA.SetState(BtnStateController.E_BtnState.PRESSED);
            }
            else if (type == 3)
            {
                this.mTypeBtnStateT.SetState(BtnStateController.E_BtnState.PRESSED);
            }
            else
            {
                this.mTypeBtnStateD.SetState(BtnStateController.E_BtnState.PRESSED);
            }
        }

        /// <summary>
        /// Detaches each item's callback and events before clearing the list. removeAllItem is
        /// called only when the scroll control exists and has children.
        /// </summary>
        private void ClearChangeNewsItem()
        {
            if (this.mChangeNewsItemList != null)
            {
                for (int i = 0, max = this.mChangeNewsItemList.Count; i < max; i++)
                {
                    var newsItem = this.mChangeNewsItemList[i];
                    newsItem.viewClickCallBack = null;
                    newsItem.removeEvent();
                }
                this.mChangeNewsItemList.Clear();
            }
            if (mScrollControl != null && mScrollControl.numChild > 0)
            {
                this.mScrollControl.removeAllItem();
            }
        }

        public override void OnBack()
        {
        }

        /// <summary>
        /// Removes the button handlers, disposes the slots and list items, and nulls the fields. It
        /// dereferences mChangeNewsItemList and mScrollControl directly, so it expects a list to
        /// have been built at least once.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(this.mBtnRegain).RemoveAllHandler();
            UGUIClickHandler.Get(this.mBtnChange).RemoveAllHandler();
            UGUIClickHandler.Get(this.mBtnTypeD).RemoveAllHandler();
            UGUIClickHandler.Get(this.mBtnTypeA).RemoveAllHandler();
            UGUIClickHandler.Get(this.mBtnTypeT).RemoveAllHandler();
            UGUIClickHandler.Get(this.mBtnBack).RemoveAllHandler();
            for (int i = 0; i < this.mArrUserNewsItem.Count; i++)
            {
                ChatUserNewsItem newsItem = this.mArrUserNewsItem[i];
                if (newsItem != null)
                {
                    newsItem.Dispose();
                }
            }
            this.mArrUserNewsItem = null;

            for (int i = 0; i < this.mChangeNewsItemList.Count; i++)
            {
                ChatChangeNewsItem newsItem = this.mChangeNewsItemList[i];
                if (newsItem != null)
                {
                    newsItem.Dispose();
                }
            }
            this.mChangeNewsItemList = null;
            this.mBtnRegain = null;
            this.mBtnChange = null;
            this.mBtnCancel = null;
            this.mBtnConfirm = null;
            this.mBtnBack = null;
            this.mBtnTypeD = null;
            this.mBtnTypeA = null;
            this.mBtnTypeT = null;
            mTypeBtnStateD.Dispose();
            this.mTypeBtnStateD = null;
            mTypeBtnStateA.Dispose();
            this.mTypeBtnStateA = null;
            mTypeBtnStateT.Dispose();
            this.mTypeBtnStateT = null;
            if (mSelectChangeNewItem != null)
            {
                mSelectChangeNewItem.Dispose();
            }
            this.mSelectChangeNewItem = null;
            this.mScroll = null;
            this.mScrollControl.Dispose();
            this.mScrollControl = null;
        }

        public override void OnHide()
        {
            // The slot events and the list are released on hide, but mCurType is kept so OnShow
            // can rebuild the same type.
            for (int i = 0, max = this.mArrUserNewsItem.Count; i < max; i++)
            {
                var tempItem = this.mArrUserNewsItem[i];
                tempItem.RemoveEvent();
            }
            this.ClearChangeNewsItem();
            this.mSelectChangeNewItem = null;
        }

        public override void OnShow()
        {
            for (int i = 0, max = this.mArrUserNewsItem.Count; i < max; i++)
            {
                var tempItem = this.mArrUserNewsItem[i];
                tempItem.AddEvent();
            }
            // Calls ChangeTypeList directly because ChangeType would return early when the type is
            // unchanged.
            this.ChangeTypeList(this.mCurType);
        }

        public override void Update(){
        }

        /// <summary>
        /// Guards Dispose so that its body runs only once.
        /// </summary>
        bool mDisposed = false;
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                // Button handlers are removed only for buttons that are still set, because
                // OnDestroy may already have nulled them.
                base.Dispose();
                if (mBtnRegain != null)
                {
                    UGUIClickHandler.Get(this.mBtnRegain).RemoveAllHandler();
                }
                if (mBtnChange != null)
                {
                    UGUIClickHandler.Get(this.mBtnChange).RemoveAllHandler();
                }
                if (mBtnTypeD != null)
                {
                    UGUIClickHandler.Get(this.mBtnTypeD).RemoveAllHandler();
                }
                if (mBtnTypeA != null)
                {
                    UGUIClickHandler.Get(this.mBtnTypeA).RemoveAllHandler();
                }
                if (mBtnTypeT != null)
                {
                    UGUIClickHandler.Get(this.mBtnTypeT).RemoveAllHandler();
                }
                if (mBtnBack != null)
                {
                    UGUIClickHandler.Get(this.mBtnBack).RemoveAllHandler();
                }
                // Each field is replaced with whatever DisposeExt.TryDispose returns for it.
                mArrUserNewsItem = DisposeExt.TryDispose(mArrUserNewsItem);
                mBtnRegain = DisposeExt.TryDispose(mBtnRegain);
                mBtnChange = DisposeExt.TryDispose(mBtnChange);
                mBtnCancel = DisposeExt.TryDispose(mBtnCancel);
                mBtnConfirm = DisposeExt.TryDispose(mBtnConfirm);
                mBtnBack = DisposeExt.TryDispose(mBtnBack);
                mBtnTypeD = DisposeExt.TryDispose(mBtnTypeD);
                mBtnTypeA = DisposeExt.TryDispose(mBtnTypeA);
                mBtnTypeT = DisposeExt.TryDispose(mBtnTypeT);
                mTypeBtnStateD = DisposeExt.TryDispose(mTypeBtnStateD);
                mTypeBtnStateA = DisposeExt.TryDispose(mTypeBtnStateA);
                mTypeBtnStateT = DisposeExt.TryDispose(mTypeBtnStateT);
                mSelectChangeNewItem = DisposeExt.TryDispose(mSelectChangeNewItem);
                mScroll = DisposeExt.TryDispose(mScroll);
                mScrollControl = DisposeExt.TryDispose(mScrollControl);
                mChangeNewsItemList = DisposeExt.TryDispose(mChangeNewsItemList);

            }
        }
    }
}
