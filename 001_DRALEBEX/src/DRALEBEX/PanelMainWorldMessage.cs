/*
 * Runs the main view's scrolling world-message banner. OnShow registers ListenMessage on the
 * global late timer. Each call either takes the next note from WorldMessage and lays it out, or
 * slides the visible content left by a fixed step until it has gone past its end point; the call
 * after that fetches another note. Type 3 notes show a player name with an item icon and item
 * name, type 2 notes show the item's icon with an effect, and other types show plain text. OnHide,
 * OnDestory and Dispose unregister the handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using System.Text.RegularExpressions;
using TBL;
using X_Item = TBL.X_Item;

namespace DRALEBEX
{
    /// <summary>
    /// 主界面上的跑马灯
    /// </summary>
    public class PanelMainWorldMessage : IDisposable
    {
        private GameObject mRoot;

        //主界面消息
        private GameObject mMessageObj;
        private Text mMessageText;
        private string mCurMarqueeMessage = string.Empty;
        private Image mItemImage;
        private Image mIcon;
        private Text mPlayerName;
        private Text mItemName;
        private GameObject mItemMsg;
        /// <summary>
        /// Full width of the item-message row, set when a type 3 note is laid out;
        /// MoveItemMsgMessage uses it to find where scrolling stops.
        /// </summary>
        private int mItemMsgWidth;
        private BtnStateController mBgStateController;
        /// <summary>
        /// True while a note is on screen and scrolling. It is cleared once the note has moved past
        /// its end point, so the next ListenMessage call fetches a new note.
        /// </summary>
        private bool mIsShowMarqueeMessage = false;
        /// <summary>
        /// Tells MoveMarqueeMessage which of the two layouts to scroll.
        /// </summary>
        private bool isInItemMsg = false;
        private bool isPanelOpened = false;
        private Func<float, bool> mListenMessage;


        public PanelMainWorldMessage()
        {

        }

        /// <summary>
        /// Must run before OnShow, because ListenMessage returns true at once while mMessageObj is
        /// null. The background stays hidden until a note arrives.
        /// </summary>
        public void Init(GameObject root)
        {
            mRoot = root;
            mMessageObj = mRoot.FindChildObj("WorldMessage");
            mMessageText = mRoot.GetChildUIScript<Text>("WorldMessage/Mask/Text");
            mBgStateController = mRoot.GetChildUIScript<BtnStateController>("WorldMessage/Bg");
            mBgStateController.gameObject.SetActive2(false);
            mItemImage = mRoot.GetChildUIScript<Image>("WorldMessage/Mask/mItemMsg/PlayerName/ItemImage");
            mPlayerName = mRoot.GetChildUIScript<Text>("WorldMessage/Mask/mItemMsg/PlayerName");
            mItemName = mRoot.GetChildUIScript<Text>("WorldMessage/Mask/mItemMsg/PlayerName/ItemImage/ItemName");
            mItemMsg = mRoot.FindChildObj("WorldMessage/Mask/mItemMsg");
            mIcon = mRoot.GetChildUIScript<Image>("WorldMessage/Bg/Icon");
        }

        #region UI相关
        public void OnShow()
        {
            isPanelOpened = true;
            SetUpdate_ListenMessage(true);
        }
        #endregion

        #region 跑马灯相关方法
        private void SetUpdate_ListenMessage(bool add)
        {
            if (add)
            {
                if (null == mListenMessage)
                {
                    mListenMessage = ListenMessage;
                    GlobalLogic.gLateTimer.AddUpdateHandler(mListenMessage);
                }
            }
            else
            {
                if (null != mListenMessage)
                {
                    GlobalLogic.gLateTimer.RemoveUpdateHandler(mListenMessage);
                    mListenMessage = null;
                }
            }
        }
        /// <summary>
        /// Returns true when the panel is closed or mMessageObj is missing, and false otherwise.
        /// The result goes back to the late timer that calls it.
        /// </summary>
        private bool ListenMessage(float t)
        {
            if (!isPanelOpened || null == mMessageObj)
            {
                return true;
            }
            if (!mIsShowMarqueeMessage)
            {
                WorldMessage.MessageNote curNote = null;
                curNote = SimpleSingleton<WorldMessage>.Instance.GetNextMessage();
                if (curNote != null)
                {
                    mCurMarqueeMessage = curNote.message;
                    // Tabs and line breaks are removed so the note stays on one line. A note that
                    // ends up empty is handled like no note and hides the banner.
                    mCurMarqueeMessage = Regex.Replace(mCurMarqueeMessage, @"[\t\n\r]", string.Empty, RegexOptions.Compiled);
                    if (!ExtensionMethods.IsNullOrEmpty(mCurMarqueeMessage))
                    {
                        if (curNote.type == 3)
                        {
                            //item消息，需要设置主界面缩进
                            X_Item.Data.Values itemIDataInf = null;
                            // If the item id is not in the table, nothing is laid out and the show
                            // flag stays false, so the next call fetches another note. SetBgState
                            // still turns the background on.
                            if (X_Item.Data.map.TryGetValue(curNote.ItemId, out itemIDataInf))
                            {
                                mItemImage.sprite = UIGlobalFunction.Instance.GetIconByItemId(itemIDataInf.id);
                                mItemName.SetText(curNote.SecondMessage);
                                mPlayerName.SetText(mCurMarqueeMessage);
                                mIsShowMarqueeMessage = true;
                                isInItemMsg = true;
                                // Example: a name width of 200 and an item-name width of 80 give a
                                // row width of 380, and the row then scrolls until its x is at or
                                // below -880. Each text box also gets 20 of padding.
                                mItemMsgWidth = (int)(mPlayerName.preferredWidth + mItemName.preferredWidth + 100.0f);
                                mPlayerName.rectTransform.sizeDelta = new Vector2(mPlayerName.preferredWidth + 20.0f, mPlayerName.rectTransform.sizeDelta.y);
                                mItemName.rectTransform.sizeDelta = new Vector2(mItemName.preferredWidth + 20.0f, mItemName.rectTransform.sizeDelta.y);
                                var pos = mItemMsg.GetComponent<RectTransform>();
                                pos.sizeDelta = new Vector2(mItemMsgWidth, pos.sizeDelta.y);
                                // Every new note starts at x 0, whatever position the previous
                                // note ended at.
                                pos.SetAnchoredPosX(0);
                                mMessageObj.SetActive2(true);
                                mMessageText.gameObject.SetActive2(false);
                                mItemMsg.SetActive2(true);
                            }
                        }
                        else
                        {
                            if (curNote.type == 2)
                            {
                                //大喇叭消息，需要显示图标
                                mIcon.gameObject.SetActive2(true);
                                X_Item.Data.Values itemIDataInf = null;
                                if (X_Item.Data.map.TryGetValue(curNote.ItemId, out itemIDataInf))
                                {
                                    mIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(itemIDataInf.id);
                                    // The effect is attached to the icon and offset 16 units to
                                    // the left.
                                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.PanelMainViewWorldMessageBigSpeakerEffect,
                                    mIcon.transform, Vector3.left * 16f);
                                }
                            }
                            else
                            {
                                mIcon.gameObject.SetActive2(false); 
                            }
                            mIsShowMarqueeMessage = true;
                            mMessageText.SetText(mCurMarqueeMessage);
                            mMessageText.rectTransform.sizeDelta = new Vector2(mMessageText.preferredWidth + 20.0f, mMessageText.rectTransform.sizeDelta.y);
                            mMessageText.rectTransform.SetAnchoredPosX(0);
                            mMessageObj.SetActive2(true);
                            mMessageText.gameObject.SetActive2(true);
                            mItemMsg.SetActive2(false);
                        }
                        SetBgState(curNote);
                    }
                    else
                    {
                        HideWorkMessge();
                    }
                }
                else
                {
                    HideWorkMessge();
                }
            }
            else
            {
                MoveMarqueeMessage();
            }
            return false;
        }
        /// <summary>
        /// Type 2 notes use the NORMAL background state and every other type uses PRESSED.
        /// </summary>
        private void SetBgState(WorldMessage.MessageNote note)
        {
            mBgStateController.gameObject.SetActive2(true);
            if (note.type == 2)
            {
                mBgStateController.SetState(BtnStateController.E_BtnState.NORMAL);
            }
            else
            {
                mBgStateController.SetState(BtnStateController.E_BtnState.PRESSED);
            }
        }
        private void HideWorkMessge()
        {
            mMessageObj.SetActive2(false);
            mIsShowMarqueeMessage = false;
            mBgStateController.gameObject.SetActive2(false);
        }
        /// <summary>
        /// Moves a fixed GameConfig step on each call, not scaled by frame time, so the scroll
        /// speed follows how often the late timer calls it. Example: text 300 wide scrolls until
        /// its x reaches -800, then the show flag clears.
        /// </summary>
        private void MoveMarqueeMessage()
        {
            if (!isInItemMsg)
            {
                if (mMessageText.transform.localPosition.x > -(mMessageText.preferredWidth + 500.0f))
                {
                    mMessageText.transform.SetLocalPositionX(mMessageText.transform.localPosition.x - GameConfig.GAME_WROLD_MESSAGE_MOVE_X_SPEED);
                }
                else
                {
                    mIsShowMarqueeMessage = false;
                    mCurMarqueeMessage = string.Empty;
                }
            }
            else
            {
                MoveItemMsgMessage();
            }
        }
        private void MoveItemMsgMessage()
        {
            if (mItemMsg.transform.localPosition.x > -(mItemMsgWidth + 500))
            {
                mItemMsg.transform.SetLocalPositionX(mItemMsg.transform.localPosition.x - GameConfig.GAME_WROLD_MESSAGE_MOVE_X_SPEED);
            }
            else
            {
                mIsShowMarqueeMessage = false;
                isInItemMsg = false;
            }
        }

        /// <summary>
        /// A note that is partway through scrolling is dropped, and the next OnShow starts with a
        /// fresh note at x 0.
        /// </summary>
        public void OnHide()
        {
            isPanelOpened = false;
            mIsShowMarqueeMessage = false;
            isInItemMsg = false;
            SetUpdate_ListenMessage(false);
        }
        #endregion
        /// <summary>
        /// Drops the main UI references and unregisters the handler without calling TryDispose on
        /// them.
        /// </summary>
        public void OnDestory()
        {
            mRoot = null;
            mMessageObj = null;
            mMessageText = null;
            mBgStateController = null;
            SetUpdate_ListenMessage(false);
        }
        #region Dispose
        private bool mDisposed = false;
        /// <summary>
        /// Runs only once. The handler is removed before each reference is replaced with what
        /// TryDispose returns.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            SetUpdate_ListenMessage(false);
            mRoot = mRoot.TryDispose();
            mMessageObj = mMessageObj.TryDispose();
            mMessageText = mMessageText.TryDispose();
            mBgStateController = mBgStateController.TryDispose();
            mItemImage = mItemImage.TryDispose();
            mPlayerName = mPlayerName.TryDispose();
            mItemName = mItemName.TryDispose();
            mItemMsg = mItemMsg.TryDispose();
        }
        #endregion
    }
}
