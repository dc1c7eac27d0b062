/*
 * Renders one chat message as a pooled row of a scroll list. SetData takes a ClientPushChat, and
 * ShowMsg fills in name, level and head icon, splits long text into two lines, turns "%" codes
 * into positioned ChatPhizItem children, then sizes the bubble and mirrors the layout for the
 * local player's own messages. Creat hands out items from a static XPool, and Reset clears the
 * emoticons, hides the view and puts the item back. One instance is therefore reused for many
 * messages, and every per-message field is overwritten on each ShowMsg. The last text the local
 * player sent is kept in a static field for other code to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using proto;

namespace DRALEBEX
{
    public class ChatItem : BaseScrollItem
    {
        /// <summary>
        /// Shared by all items; Creat takes items from it and Reset returns them.
        /// </summary>
        private static XPool<ChatItem> sPool = new XPool<ChatItem>();
        
        //ChatInFight
        private Text mTextName;
        private Text mTextMsg;
        private Text mTextLevel;
        private Image mImgHead;
        private GameObject mMsg;
        private Image mItemBg;
        private bool mIsSelf;
        /// <summary>
        /// Positions gathered while the text is measured, which CreatPhizs turns into ChatPhizItem
        /// children; ClearPhizs empties both lists on Reset.
        /// </summary>
        private List<MenuChat.PhizInfo> mListPhizsInfo;
        private List<ChatPhizItem> mListPhizsItem;
        private PbRoleIconInfo userInfo;
        /// <summary>
        /// Static, so it survives pooling and holds the newest own message from any item, with line
        /// breaks removed.
        /// </summary>
        private static string mMylastSpeak;

        private bool mDisposed;
        private float mMaxWidth = 0f;
        private AlignData mAlignData = new AlignData();

        private class AlignData
        {
            public bool leftAlign;
        }

        public ChatItem(){}

        public static string myLastSpeak
        {
            get { return mMylastSpeak; }
        }

        /// <summary>
        /// A positive mMaxWidth is used as the limit; otherwise the message text's current rect
        /// width limits wrapping and bubble width.
        /// </summary>
        private float ItemMaxWidth
        {
            get { return mMaxWidth > 0 ? mMaxWidth : mTextMsg.rectTransform.rect.width; }
        }

  

        public bool isSelf
        {
            get { return mIsSelf; }
        }
        

        public void Init()
        {
            // Runs only once per instance, so a pooled item that already has a view keeps its
            // loaded children.
            if (null != mView)
            {
                return;
            }
            mView = SimpleSingleton<LoadPrefab>.Instance.loadPrefabByPath(UIPanelPrefabPathConfig.CHAT_ITEM);
            mTextName = mView.FindChildObj("TextName").GetComponent<Text>();
            mTextMsg = mView.FindChildObj("Msg/TextMsg").GetComponent<Text>();
            mItemBg = mView.FindChildObj("Msg/Bg").GetComponent<Image>();
            mTextLevel = mView.FindChildObj("ImgHead/Text").GetComponent<Text>();
            mMsg = mView.FindChildObj("Msg");
            mImgHead = mView.FindChildObj("ImgHead").GetComponent<Image>();
        }

       //单例池中创建
        public override BaseScrollItem Creat()
        {
            // Called on one instance to produce another: the returned item comes from the shared
            // pool rather than being this instance, and mInPool marks it as in use.
            ChatItem item = sPool.Get();
            item.Init();
            item.View.SetActive(true);
            item.mInPool = false;
            return item;
        }


        public override void SetData(object data)
        {
            // Anything other than a ClientPushChat is ignored, and the row keeps showing its
            // previous content.
            ClientPushChat msg = data as ClientPushChat;
            if (null == msg)
            {
                return;
            }

            ShowMsg((uint)msg.chat_type, msg.msg, msg.sender);

        }

        /// <summary>
        /// 收到信息创建聊天内容
        /// </summary>
        public void ShowMsg(uint type, string msg, PbRoleIconInfo user)
        {
            // The lists are created lazily on first use and reused afterwards, because Reset only
            // clears them.
            if (mListPhizsInfo == null)
            {
                mListPhizsInfo = new List<MenuChat.PhizInfo>();
                mListPhizsItem = new List<ChatPhizItem>();
            }

            userInfo = user;
            mTextLevel.text = user.level.ToString();
            mTextName.text = user.name;
            mImgHead.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int)user.image_id);

            string msg1 = string.Empty;
            string msg2 = string.Empty;

            // Order matters. The text is split first, then SetSpeakersMsg adds a "%" prefix to the
            // first part only, and then each part's "%" codes are measured on their own line
            // before the final text is set.
            CheckMsgCount(msg, ref msg1, ref msg2);
            SetSpeakersMsg(type, ref msg1);

            // Only parts containing "%" go through CreatShowMsg, which rewrites mTextMsg.text
            // while measuring and turns each code into spaces in the string passed by ref.
            if (msg1.Contains("%"))
            {
                CreatShowMsg(1, ref msg1);
            }

            if (msg2.Contains("%"))
            {
                CreatShowMsg(2, ref msg2);
            }

            // The second SetText replaces the text rather than adding to it, so it is given both
            // lines when msg2 exists.
            mTextMsg.SetText(msg1);

            if (msg2 != string.Empty)
            {
                msg2 = msg2.Trim();
                msg2 = "\n" + msg2;
                mTextMsg.SetText(msg1 + msg2);
            }

            // Emoticons are placed first. SetMsgItemState then decides self or other and sizes the
            // bubble, and SetMyselfInfoPosition relies on that isSelf result, so these three calls
            // keep this order.
            CreatPhizs();
            SetMsgItemState(user.uid, type);
            SetMyselfInfoPosition();

            if (isSelf)  //记录自己的上一次发言
            {
                mMylastSpeak = mTextMsg.text.Replace("\n", string.Empty);
            }

            // Handlers are cleared before one is added because a pooled item reaches this point
            // once per message; without the clear, each reuse would stack another click handler.
            UGUIClickHandler.Get(mImgHead.gameObject).RemoveAllHandler();
            UGUIClickHandler.Get(mImgHead.gameObject).onPointerClick += ClickPlayerHeadIcon;
        }


        /// <summary>
        /// 设置聊天底框样式
        /// </summary>
        private void SetMsgItemState(ulong senderId, uint type)
        {
            // Chooses the key for the bubble sprite. For any type but 7 the key becomes 0 for own
            // messages, 5 for a friend's, and otherwise stays the type; type 7 stays 7 for others
            // and becomes 9 for own. Example: type 3 from a friend gives 5, and type 7 sent by
            // self gives 9.
            uint state = type;
            ulong uid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();
            mIsSelf = senderId == uid;
            mAlignData.leftAlign = !mIsSelf;  //战斗中是否靠左排列
            
            mTextName.alignment = TextAnchor.MiddleLeft;
            if (mIsSelf)
            {
                mTextName.alignment = TextAnchor.MiddleRight;
            }

            if (state != 7u)
            {
                if (mIsSelf)
                {
                    state = 0u;
                }
                else
                {
                    bool isFriend = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsFriend(senderId);
                    if (isFriend)
                    {
                        state = 5u;
                    }
                }
            }
            else if (mIsSelf)
            {
                state = 9u;
            }

            mItemBg.sprite = UIGlobalFunction.Instance.GetChatItemBgSpriteByMsgType(state);

            // Type 8 gets one color value and every other type gets another.
            uint color = type == 8u ? 0xffbe23ffu : 0xffffffffu;
            mTextMsg.SetColor(color);  //聊天颜色
            // The text is sized before the bubble because SetMsgConSize reads the text's preferred
            // size.
            SetTextMsgSize();
            SetMsgConSize(state);
        }

        private bool ClickPlayerHeadIcon(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Refreshes the online and reject-friend flags from cached role details when they
            // exist. Otherwise it requests the details from the server and marks the user online
            // for now. Either way it then dispatches CLICK_HERO_HEAD_IN_CHAT_PANEL with a
            // HeroClickMsgInfo taken from that class's pool, which this method does not return.
            if (userInfo != null)
            {
                DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
                if (playerInfo != null)
                {
                    PbRoleIconInfo msessage = playerInfo.GetRoleDetailsByUid(userInfo.uid);

                    if (msessage != null)
                    {
                        userInfo.is_online = msessage.is_online;
                        userInfo.reject_friend = msessage.reject_friend;
                    }
                    else
                    {
                        InfoRoleIconInfoMGetReq infoUseReq = new InfoRoleIconInfoMGetReq();
                        infoUseReq.is_account_friend = true;
                        infoUseReq.uid_list.Add(userInfo.uid);
                        NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_RSP, infoUseReq);
                        userInfo.is_online = true;
                    }

                    HeroClickMsgInfo msg = HeroClickMsgInfo.Get();
                    msg.msgInfo = userInfo;
                    msg.obj = obj;
                    PanelEvents.notifier.DispatchCmd("CLICK_HERO_HEAD_IN_CHAT_PANEL", msg);
                }
            }
            return true;
        }


        /// <summary>
        /// 处理机器人说话颜色和位置
        /// </summary>
        private void SetSpeakersMsg(uint type, ref string msg)
        {
            // Types 6 and 7 share one text color but get different "%" prefixes, which
            // CreatShowMsg then places like any other code at the start of the first line; other
            // types are left unchanged.
            if (type == 6u)
            {
                mTextMsg.color = new Color(1, 0.8156863f, 0.3764706f);
                msg = "%02" + msg;
            }
            else if (type == 7u)
            {
                mTextMsg.color = new Color(1, 0.8156863f, 0.3764706f);
                msg = "%01" + msg;
            }
        }

        /// <summary>
        /// 设置聊天文本框内容大小
        /// </summary>
        private void SetTextMsgSize()
        {
            // Width is capped at ItemMaxWidth and height is the preferred height plus 15.
            mTextMsg.rectTransform.sizeDelta = new Vector2(ItemMaxWidth, mTextMsg.preferredHeight + 15);
        }

        /// <summary>
        /// 设置聊天显示框
        /// </summary>
        private void SetMsgConSize(uint msgType)
        {
            // Example: a 200 by 40 preferred text with a 400 limit gives a 250 by 75 bubble and a
            // row height of 135. Text wider than the limit is capped to 400, which makes the
            // bubble 450 wide.
            float conHeight = mTextMsg.preferredHeight + 35;
            float widWidth = mTextMsg.preferredWidth;
            widWidth = widWidth < ItemMaxWidth ? widWidth : ItemMaxWidth;

            Vector2 size = new Vector2((widWidth + 50), conHeight);
            mItemBg.rectTransform.sizeDelta = size;                        //聊天气泡大小
            mMsg.GetRectTransform().sizeDelta = size;                       //文字显示大小

            //设置聊天时气泡方向和Item底部一致
            if (msgType == 9u)
            {
                mItemBg.rectTransform.anchorMax = Vector2.one;
                mItemBg.rectTransform.anchorMin = Vector2.one;
                mItemBg.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);    //气泡角度
            }
            else
            {
                mItemBg.rectTransform.anchorMax = Vector2.up;
                mItemBg.rectTransform.anchorMin = Vector2.up;
                mItemBg.transform.rotation = Quaternion.Euler(Vector3.zero);          //气泡角度
            }

            conHeight += 60;
            // The row keeps its current width, and only its height follows the bubble.
            widWidth = mView.GetRectTransform().rect.width;      //item聊天大小
            mView.GetRectTransform().sizeDelta = new Vector2(widWidth, conHeight);
        }

        //性别图标
        private void SetIcon(uint gender)                                                    
        {

        }

        /// <summary>
        /// The per-line character limit, read from UIGlobalFunction on each access.
        /// </summary>
        public int MasMasLength
        {
            get { return UIGlobalFunction.Instance.GetMaxChatMsgCharCount(); }
        }
        /// <summary>
        /// 检测聊天内容长度
        /// </summary>
        private void CheckMsgCount(string msg, ref string msg1, ref string msg2)
        {
            // The length test uses GetCharCount while the cut uses string indexes, which is why
            // the cut is clamped to msg.Length. Example with a limit of 20: a 30-character text
            // with "%" at index 16 gives cut 20 and start 15, and the window finds "%" at 1, so
            // msg1 is the first 19 characters and msg2 the last 11.
            int length = UIGlobalFunction.Instance.GetCharCount(msg);

            if (length > MasMasLength)
            {
                // Looks in the 5 characters before the cut for an emoticon code so the split does
                // not cut "%xx" in half. A hit is cut just after its 3-character code, kept in msg1.
                int cut = Math.Min(MasMasLength, msg.Length);
                int start = Math.Max(0, cut - 5);
                string beginMsg = msg.Substring(start, cut - start);
                int index = beginMsg.IndexOf("%");
                if (index != -1)
                {
                    int end = Math.Min(start + index + 3, msg.Length);
                    msg1 = msg.Substring(0, end);
                    msg2 = msg.Substring(end);
                }
                else
                {
                    msg1 = msg.Substring(0, cut);
                    msg2 = msg.Substring(cut);        //处理最好放在服务器上
                }
            }
            else
            {
                msg1 = msg;
            }
        }

        private void CreatShowMsg(int line, ref string msg)
        {
            // Each code's x is the text's local x plus the width of the text before the code,
            // measured by putting that prefix into mTextMsg for a moment. y moves down with the
            // line number, so codes in msg2 sit one line lower. ShowMsg's SetText calls later
            // overwrite the measuring text.
            List<FindPhizsTool> mListMsg = FindPhizsTool.Split(msg);//转换成表情
            float posX = 0F;
            float posY = 0F;
            int row = 0;
            if (mListMsg.Count > 0)
            {
                for (int i = 0, num = mListMsg.Count; i < num; i++)
                {
                    FindPhizsTool phiz = mListMsg[i];
                    // Each emoticon found earlier was replaced by 7 spaces in place of its
                    // 3-character code, so later indexes move by 4 per emoticon. Here they are
                    // moved by row*4.
                    mTextMsg.text = msg.Substring(0, phiz.idx + row * 4);
                    posX = mTextMsg.transform.localPosition.x + mTextMsg.preferredWidth;
                    posY = mTextMsg.preferredHeight * line - 34 + line * 10;
                    mListPhizsInfo.Add(SetSpriteInfo(posX, -posY, phiz.mark));
                    msg = msg.Replace(phiz.mark, "       ");
                    phiz.Release();
                    row++;
                }
                mListMsg.Clear();
            }
        }

        
        private void CreatPhizs()
        {
            ChatPhizItem phizItem;
            for (int i = 0, len = mListPhizsInfo.Count; i < len; i++)
            {
                MenuChat.PhizInfo info = mListPhizsInfo[i];
                // Each placement becomes a new ChatPhizItem under the message container at the
                // measured local position, and its local scale is reset to one after reparenting.
                phizItem = new ChatPhizItem(info.id, null);
                phizItem.Container.SetParent(mMsg.transform);
                phizItem.Container.localPosition = new Vector3(info.posX, info.posY, 0);
                phizItem.Container.localScale = Vector3.one;
                mListPhizsItem.Add(phizItem);
            }
        }

        /// <summary>
        /// 处理聊天位置
        /// </summary>
        private MenuChat.PhizInfo SetSpriteInfo(float posX, float posY, string strID)
        {
            return new MenuChat.PhizInfo()
            {
                posX = posX,
                posY = posY,
                id = strID
            };
        }

        private void SetMyselfInfoPosition()
        {
            RectTransform rect = mView.GetRectTransform();
            Transform tran = mImgHead.transform;
            RectTransform rectImg = mImgHead.rectTransform;

            // For own messages the head's x is set to row width minus head width minus 44, and the
            // bubble and name are placed to its left with gaps of 10 and 28. Other messages use
            // fixed left-side x values.
            if (isSelf)
            {
                tran.SetLocalPositionX(rect.rect.width - rectImg.rect.width - 44);
                ResetPosition(mMsg.transform, mMsg.GetRectTransform(), mImgHead.transform);
                ResetPosition(mTextName.transform, mTextName.rectTransform, mImgHead.transform, 28);
            }
            else
            {
                tran.SetLocalPositionX(44);
                mMsg.transform.SetLocalPositionX(164);
                mTextName.transform.SetLocalPositionX(180);
            }
        }
        private void ResetPosition(Transform setTransform, RectTransform setRect, Transform byTransform, int spacing = 10)
        {
            // Sets x to the reference x minus spacing minus the element's own width and keeps the
            // y; for example, a head at 500, spacing 10 and a 300-wide bubble give 190.
            setTransform.localPosition = new Vector3(byTransform.localPosition.x - spacing - setRect.rect.width, setTransform.localPosition.y);
        }

        private void ClearPhizs()
        {
            if (mListPhizsItem == null)
            {
                return;
            }
            for (int i = 0, num = mListPhizsItem.Count; i < num; i++)
            {
                ChatPhizItem phiz = mListPhizsItem[i];
                phiz.Release();
            }
            mListPhizsItem.Clear();
            mListPhizsInfo.Clear();
        }

        /// <summary>
        /// Returns the item to the shared pool, where Creat may hand it out again, so callers
        /// should stop using it after this call.
        /// </summary>
        public override void Reset()
        {
            ClearPhizs();
            mIsSelf = false;
            mView.SetActive(false);
            sPool.Put(this);
        }

        /// <summary>
        /// Runs only once; the head's click handlers are removed before the references are
        /// released.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;

            base.Dispose();

            if (mImgHead != null && mImgHead.gameObject != null)
            {
                UGUIClickHandler.Get(mImgHead.gameObject).RemoveAllHandler();
            }

            mTextName = mTextName.TryDispose();
            mTextMsg = mTextMsg.TryDispose();
            mTextLevel = mTextLevel.TryDispose();
            mImgHead = mImgHead.TryDispose();
            mMsg = mMsg.TryDispose();
            mItemBg = mItemBg.TryDispose();
            mListPhizsInfo = mListPhizsInfo.TryDispose();
            mListPhizsItem = mListPhizsItem.TryDispose();
            userInfo = userInfo.TryDispose();
        }
    }
}
