/*
 * Keeps a list of broadcast text messages, each with a remaining show count and a priority. The
 * constructor registers OnGetHorseLampInfo for the CLIENT_PUSH_HORSE_LAMP zone command, which adds
 * pushed messages at priority 0. GetNextMessage sorts by priority, returns the top entry and
 * decrements its count, removing it once the count reaches zero. Adding a message whose text
 * already exists updates that entry instead of adding another.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 世界消息
    /// </summary>
    public class WorldMessage : SimpleSingleton<WorldMessage>
    {
        private List<MessageNote> mListMessage = new List<MessageNote>();

        public WorldMessage()
        {
            mListMessage.Clear();
            // The handler is registered once, when the singleton instance is constructed.
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.CLIENT_PUSH_HORSE_LAMP, OnGetHorseLampInfo);
        }

        /// <summary>
        /// 添加一条消息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="count"></param>
        public void AddWorldMessage(string message, int count, uint type = 0, int priority = 0, int itemId = 0, string secondMessage ="")
        {
            //是否有相同的消息
            MessageNote note = mListMessage.Find((MessageNote item) =>{ return item.message.Equals(message); });

            // Duplicates are matched by exact message text. A match keeps its original ItemId and
            // SecondMessage but takes the new type, count and priority, so the count is replaced,
            // not added to.
            if (note == null)
            {
                note = new MessageNote();
                note.message = message;
                note.roundCount = count;
                note.priority = priority;
                note.type = type;

                note.ItemId = itemId;
                note.SecondMessage = secondMessage;

                mListMessage.Add(note);
            }
            else//尊从服务器，更新
            {
                note.type = type;
                note.roundCount = count;
                note.priority = priority;
            }
        }

        /// <summary>
        /// 获取下一条消息
        /// </summary>
        /// <returns></returns>
        public MessageNote GetNextMessage()
        {
            MessageNote messageNote = null;
            if (mListMessage.Count > 0)
            {
                //排序，根据服务器的优先级，从大到小
                mListMessage.Sort((MessageNote a, MessageNote b) => 
                { 
                    if(a.priority != b.priority)
                    {
                        return b.priority - a.priority;
                    }

                    // Equal priorities are ordered by hash code, so their relative order does not
                    // follow insertion order.
                    return a.GetHashCode() - b.GetHashCode();
                });

                // For example, an entry added with count 2 is returned twice: the second call
                // takes it to 0 and removes it. A count of 0 or less is returned once and then
                // removed.
                messageNote = mListMessage[0];
                --mListMessage[0].roundCount;
                if(mListMessage[0].roundCount <= 0)
                {
                    mListMessage.RemoveAt(0);
                }
            }

            return messageNote;
        }

        /// <summary>
        /// 清楚消息
        /// </summary>
        public void ClearMessage()
        {
            mListMessage.Clear();
        }

        /// <summary>
        /// 获得跑马灯信息
        /// </summary>
        /// <param name="rsp"></param>
        private void OnGetHorseLampInfo(IExtensible rsp)
        {
            var values = rsp as ClientPushHorseLamp;
            if (values != null)
            {
                // repeat_times becomes the show count and the type passes through; priority, item
                // id and second message are fixed at 0, 0 and empty.
                AddWorldMessage(values.msg, (int)values.repeat_times, values.type, 0 , 0, string.Empty);
            }
        }

        public class MessageNote
        {
            public string message;
            public string SecondMessage;
            /// <summary>
            /// Remaining number of times GetNextMessage will return this note.
            /// </summary>
            public int roundCount;
            public uint type;
            public int priority;
            public int ItemId;
        }

    }
}
