/*
 * Holds the player's mail list and drives the mail panels and the reward-claim flow. Init creates
 * the MailLogic that receives server responses, and it also creates mListMailInfo, so it must run
 * before the methods that use the list without a null check. GetMailInfo rebuilds the list from
 * each GetMailListRsp and resolves localized titles and contents from the text table sent with it.
 * Claiming works as a queue: ShowMailReward stores mail ids in MailList, mCurMailId indexes into
 * that list, and each successful attach response calls GetNextMailReward to move on. Read, attach
 * and delete requests go out through NetworkManagerSend, each paired with its response command.
 */
using System;
using System.Collections.Generic;
using proto;
using dataconfig;
using UnityEngine;
using ProtoBuf;

namespace DRALEBEX
{
    public class MailModel : SimpleSingleton<MailModel>, IDisposable
    {
        private const uint CMD_READ_MAIL_REQ = 196608u;
        private const uint CMD_READ_MAIL_RSP = 196609u;
        private const uint CMD_MAIL_ATTACH_REQ = 196610u;
        private const uint CMD_MAIL_ATTACH_RSP = 196611u;
        private const uint CMD_DEL_MAIL_REQ = 196612u;
        private const uint CMD_DEL_MAIL_RSP = 196613u;

        //邮箱列表
        PanelMail mMail;
        //查看邮件
        PanelReadMail mReadMail;
        //选择性奖励
        PanelMailReward mMailReward;
        //MailLogic
        MailLogic logic;
        PanelGetgiftitems panelGetgiftitems;
        /// <summary>
        /// mail info
        /// </summary>
        public List<MailInfo> listMailInfo { get { return mListMailInfo; } }
        List<MailInfo> mListMailInfo;

        /// <summary>
        /// Queue of mail ids for the claim flow; mCurMailId is an index into this list, not a mail
        /// id.
        /// </summary>
        public List<uint> MailList;
        private int mCurMailId;

        /// <summary>
        /// Localized text rows from the latest mail-list response. They are kept when a response
        /// carries no text_conf, and GetStringById searches them.
        /// </summary>
        private List<dataconfig.x_text_conf> mTextConf;
        public MailModel()
        {
            SuspendThis(true);
        }

        public void Init()
        {
            logic = new MailLogic();
            mListMailInfo=new List<MailInfo>();

        }

        /// <summary>
        /// Linear search for the first entry with the id; an id that is not in the list is ignored.
        /// </summary>
        public void RemoveMail(uint id)
        {
            int removeIndex = -1;
            for (int i = 0, max = mListMailInfo.Count; i < max; i++)
            {
                MailInfo info = mListMailInfo[i];
                if (info.id == id)
                {
                    removeIndex = i;
                    break;
                }
            }
            if (removeIndex != -1)
                listMailInfo.RemoveAt(removeIndex);
        }

        public void GetMailInfo(GetMailListRsp mailInfo)
        {
            // The whole list is replaced on each response. The text table is stored before the
            // mails are converted because GetMailInfoBySever resolves title_id and content_id
            // against it.
            mListMailInfo.Clear();

            if (mailInfo.text_conf != null)
                mTextConf = mailInfo.text_conf.items;

            List<PbMail> temps = mailInfo.mail_list;
            for (int i = 0, imax = temps.Count; i < imax; i++)
            {
                PbMail vo = temps[i];
                mListMailInfo.Add(GetMailInfoBySever(vo));
            }
        }


        /// <summary>
        /// 是否展示奖励界面
        /// </summary>
        /// <param name="mailList"></param>
        public void ShowMailReward(List<uint> mailList)
        {
            // Null or empty input leaves the previous queue and index untouched.
            if (mailList == null || mailList.Count == 0)
                return;
            // Starts a new claim queue at index 0. If the first mail has no rewards it is shown as
            // a plain message; otherwise the gift panel opens with its items. If the first id is
            // not in the list, nothing is shown, but the queue has still been replaced.
            MailList = mailList;
            mCurMailId = 0;

            uint mailId = mailList[mCurMailId];
            MailInfo info = SimpleSingleton<MailModel>.Instance.GetMailInfoById(mailId);
            if (info == null)
                return;

            if (info.reward == null || info.reward.Count == 0)
            {
                ShowMailContent(info);
            }
            else
            {
                PopTipPanel(mailId);
            }
        }

        void ShowMailContent(MailInfo info)
        {
            // Both the button and the close callback call ReadMail, so dismissing the message
            // either way sends a read request for the current queue entry.
            PanelTipsWithBtn panelTipsWithBtn = UIPanelManager.ShowTipsWithBtn(new PanelTipsWithBtn.TipParams { PanelType = 0, BtnTips = ExtensionMethods.GetStringById(43), Title = ExtensionMethods.GetStringById(4006), NoteContent = info.content, SubTitle1 = info.title, SubTitle2 = TimeUtil.BeforeUtilNowString((int)info.time) });
            panelTipsWithBtn.BtnCallback = ReadMail;
            panelTipsWithBtn.BtnCloseCallBack = ReadMail;
        }


        /// <summary>
        /// Called after a successful claim. With one queued mail it shows the summary for that mail
        /// instead of advancing. With more, it moves to the next index and opens that mail's panel:
        /// a queue of 3 at index 0 moves to 1, then to 2, and at the last index nothing happens.
        /// </summary>
        public void GetNextMailReward()
        {
            if (MailList != null)
            {
                if (MailList.Count == 1)
                {
                    ShowAuditPanel(0);
                }
                else if (MailList.Count > mCurMailId + 1)
                {
                    mCurMailId++;
                    PopTipPanel(MailList[mCurMailId]);
                }
            }
        }

        void PopTipPanel(uint mailId)
        {
            MailInfo info = SimpleSingleton<MailModel>.Instance.GetMailInfoById(mailId);
            if (info == null || MailList == null)
                return;
            // A mail without rewards is skipped by moving straight to the next queue entry, which
            // can recurse through several empty mails in a row.
            if (info.reward.Count == 0)
            {
                GetNextMailReward();
                return;
            }


            // The shared item list is cleared first so that items from the previously shown mail
            // are not kept.
            TreasureBoxDatas.Instance.mItemdataInfo.Clear();
            for (int i = 0; i < info.reward.Count; i++)
            {
                MailRewardVo data = info.reward[i];

                ItemdataInfo itemdata = new ItemdataInfo();
                itemdata.ItemId = (uint)data.id;
                itemdata.ItemCnt = data.count;
                TreasureBoxDatas.Instance.mItemdataInfo.Add(itemdata);
            }

            panelGetgiftitems = new PanelGetgiftitems();
            // id passes the queue index. Confirming claims the current mail, while closing sends a
            // read request instead.
            panelGetgiftitems.ShowAllItem(id: mCurMailId, detailParam: new PanelTipsWithBtn.TipParams { PanelType = 2, BtnTips = ExtensionMethods.GetStringById(4007), Title = ExtensionMethods.GetStringById(4006), NoteContent = info.content, SubTitle1 = info.title, SubTitle2 = TimeUtil.BeforeUtilNowString((int)info.time) }, submitCallback: OnGetClick, closeBtnCallBack: ReadMail);
        }

        void OnGetClick()
        {
            // The bounds check keeps the callback from reading past the end of the queue.
            if (mCurMailId >= 0 && MailList != null && MailList.Count > mCurMailId)
            {
                ReqGetRewardByID(MailList[mCurMailId]);
            }
        }

        void ReadMail()
        {
            if (mCurMailId >= 0 && MailList != null && MailList.Count > mCurMailId)
            {
                uint id = MailList[mCurMailId];
                ReqReadMailById(id);
            }
        }

        void ShowAuditPanel(int mailIndex)
        {
            // Builds a reward summary for one queued mail. The panel's button callback is set to
            // null, so no claim or read request is tied to that button.
            if (MailList == null || mailIndex < 0 || MailList.Count <= mailIndex)
                return;
            uint mailId = MailList[mailIndex];
            MailInfo info = GetMailInfoById(mailId);
            if (info != null)
            {
                List<ItemdataInfo> tipItem = null;
                tipItem = new List<ItemdataInfo>();
                for (int i = 0; i < info.reward.Count; i++)
                {
                    MailRewardVo data = info.reward[i];
                    ItemdataInfo itemdata = new ItemdataInfo();
                    itemdata.ItemId = (uint)data.id;
                    itemdata.ItemCnt = data.count;
                    tipItem.Add(itemdata);
                }


                PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams { PanelType = 1, Items = tipItem, Title = ExtensionMethods.GetStringById(30216), BtnTips = ExtensionMethods.GetStringById(43), };
                var tBtn = UIPanelManager.ShowTipsWithBtn(param);
                tBtn.BtnCallback = null;

            }
        }


        public void ShowMail()
        {
            mMail = UIPanelManager.ShowPanel("PanelMail") as PanelMail;
        }

        public void RefreshMailPanel()
        {
            // While the read-mail or reward panel is open, the list is neither sorted nor redrawn;
            // GET_MAIL_LIST is dispatched in every case.
            if (mReadMail != null && mReadMail.IsOpen())

            {
                //do nothing
            }
            else if (mMailReward != null && mMailReward.IsOpen())
            {
                //如果打开邮件奖励界面，也不更新，等关闭的时候再更新
            }
            else
            {
                SortMailList();
                if (mMail != null)
                {
                    if (mMail.IsOpen())
                    {
                        mMail.UpdateMail();
                    }
                }
            }

            PanelEvents.notifier.DispatchCmd("GET_MAIL_LIST");
        }

        public void ShowReadMail(uint mailID)
        {
            object[] args = { mailID };
            mReadMail = UIPanelManager.ShowPanel("PanelReadMail", args) as PanelReadMail;
        }


        //获取邮件单条数据
        MailInfo GetMailInfoBySever(PbMail vo)
        {
            MailInfo info = new MailInfo();
            info.id = vo.id;
            info.type = vo.mail_type;
            // A non-zero text id takes priority over the literal text. When that id has no row in
            // mTextConf, the title becomes an empty string.
            if (vo.title_id != 0)
            {
                info.title = GetStringById(vo.title_id);
            }
            else
            {
                info.title = vo.title;
            }

            if (vo.content_id != 0)
            {
                info.content = GetStringById(vo.content_id);
            }
            else
            {
                info.content = vo.content;
            }

            info.time = vo.send_time;
            info.isRead = vo.is_read;
            info.isGet = vo.is_attach_get;
            info.sender_uid = vo.sender_uid;

            // reward is always a non-null list, empty when the mail has no attachments; attachment
            // ids are cast to int.
            info.reward = new List<MailRewardVo>();
            for (int i = 0; i < vo.attach_list.Count; i++)
            {
                MailRewardVo mailRewardVo = new MailRewardVo();
                mailRewardVo.id = (int)vo.attach_list[i].id;
                mailRewardVo.count = vo.attach_list[i].count;
                info.reward.Add(mailRewardVo);
            }

            return info;
        }


        public string GetStringById(uint textID)
        {
            if (mTextConf == null)
                return string.Empty;
            // On the first id match, returns that row's column for the current language. Chinese
            // and ChineseSimplified read language_CNH; ChineseTraditional and any unlisted
            // language fall back to language_EN. An empty string is returned when no table is
            // loaded or no row matches.
            for (int i = 0; i < mTextConf.Count; i++)
            {
                if (textID == mTextConf[i].id)
                {
                    switch (MultiLansMgr.Ins.GetLanguageEnum())
                    {
                        case SystemLanguage.Chinese:
                            return mTextConf[i].language_CNH;
                        case SystemLanguage.English:
                            return mTextConf[i].language_EN;
                        case SystemLanguage.Turkish:
                            return mTextConf[i].language_TR;
                        case SystemLanguage.Spanish:
                            return mTextConf[i].language_ES;
                        case SystemLanguage.Russian:
                            return mTextConf[i].language_RU;
                        case SystemLanguage.Portuguese:
                            return mTextConf[i].language_PT;
                        case SystemLanguage.Polish:
                            return mTextConf[i].language_PL;
                        case SystemLanguage.Korean:
                            return mTextConf[i].language_KP;
                        case SystemLanguage.Japanese:
                            return mTextConf[i].language_JP;
                        case SystemLanguage.Italian:
                            return mTextConf[i].language_IT;
                        case SystemLanguage.German:
                            return mTextConf[i].language_DE;
                        case SystemLanguage.French:
                            return mTextConf[i].language_FR;
                        case SystemLanguage.ChineseSimplified:
                            return mTextConf[i].language_CNH;
                        case SystemLanguage.ChineseTraditional:
                            return mTextConf[i].language_EN;
                        default:
                            return mTextConf[i].language_EN;
                    }

                }
            }
            return string.Empty;

        }

        /// <summary>
        /// Ids that are not in the list are ignored. On a match, isRead becomes true, which moves
        /// the mail behind all unread mails at the next sort.
        /// </summary>
        public void MailSetRead(uint mailID)
        {
            MailInfo info = this.GetMailInfoById(mailID);
            if (info == null)
                return;
            info.isRead = true;
            SetMailReadTag(mailID, true);
        }

        List<MailRewardVo> GetRewardList(List<int> ids, List<int> counts)
        {
            // Pairs ids[i] with counts[i], so counts must be at least as long as ids. A zero id or
            // a zero count marks an empty slot and is skipped: ids {5,0,7} with counts {2,3,0}
            // yield only id 5 with count 2. Null or empty ids return null.
            if (ids == null || ids.Count <= 0)
                return null;
            List<MailRewardVo> list = new List<MailRewardVo>();
            {
                for (int i = 0; i < ids.Count; i++)
                {
                    if (ids[i] == 0 || counts[i] == 0)
                        continue;//0 代表这个位置没有奖励
                    MailRewardVo info = new MailRewardVo();
                    info.id = ids[i];
                    info.count = counts[i];
                    list.Add(info);
                }
            }
            return list;
        }

        void SortMailList()
        {
            if (mListMailInfo.Count == 0)
                return;
            // Sort order is unread before read, then newer send time first, then ascending id. For
            // two unread mails with times 100 and 200, item2.time - item1.time = 100, which puts
            // the 200 mail first. The uint differences are cast to int, so a difference below 2^31
            // in the other direction wraps to the matching negative value.
            mListMailInfo.Sort((MailInfo item1, MailInfo item2) =>
            {
                int result;
                int state1 = item1.isRead ? 1 : 0;
                int state2 = item2.isRead ? 1 : 0;
                result = state1 - state2;
                if (result == 0)
                {
                    result = (int)(item2.time - item1.time);
                }
                if (result == 0)
                {
                    result = (int)(item1.id - item2.id);
                }
                return result;
            });
        }

        public MailInfo GetMailInfoById(uint id)
        {
            // Returns null when the list was never created or no entry has the id; the first match
            // wins.
            if (mListMailInfo == null)
                return null;
            for (int i = 0; i < mListMailInfo.Count; i++)
            {
                MailInfo info = mListMailInfo[i];
                if (info != null && info.id == id)
                    return info;
            }
            return null;
        }

        public MailInfo GetMailInfoByIndex(int idx)
        {
            if (mListMailInfo == null)
                return null;
            if (idx < 0 || idx >= mListMailInfo.Count)
                return null;
            return mListMailInfo[idx];
        }

        public List<MailRewardVo> GetMailRewardInfoById(uint id)
        {
            return null;
        }



        /// <summary>
        /// Sends a claim for one mail; the result arrives in MailLogic.OnGetReward, which advances
        /// the claim queue.
        /// </summary>
        public void ReqGetRewardByID(uint id)
        {
            MailAttachReq vo = new MailAttachReq();
            vo.mail_list.Add(id);
            NetworkManagerSend.Instance.SendCmd(CMD_MAIL_ATTACH_REQ, CMD_MAIL_ATTACH_RSP, vo);
        }

        public void ReqReadMailById(uint id)
        {
            // For a uint, id <= 0 only matches 0, and that id is never sent.
            if (id <= 0)
                return;
            ReadMailReq vo = new ReadMailReq();
            vo.mail_id = id;
            NetworkManagerSend.Instance.SendCmd(CMD_READ_MAIL_REQ, CMD_READ_MAIL_RSP, vo);
        }

        /// <summary>
        /// 领取所有邮件 
        /// </summary>
        public void ReqGetAllReward()
        {
            // Collects every mail that has rewards and is not yet claimed, then hands the ids to
            // ShowMailReward as the claim queue. The request object is not sent here; each mail is
            // claimed one at a time from the reward panel.
            MailAttachReq vo = new MailAttachReq();

            for (int i = 0, max = mListMailInfo.Count; i < max; i++)
            {
                MailInfo info = mListMailInfo[i];

                if (info.reward == null || info.reward.Count == 0)
                    continue;//没有奖励的 不请求
                if (info.isGet)
                    continue;//领取过的

                vo.mail_list.Add(info.id);
            }

            ShowMailReward(vo.mail_list);
        }
        public void ReqDelMailById(uint id)
        {
            DelMailReq vo = new DelMailReq();
            vo.mail_list.Add(id);
            NetworkManagerSend.Instance.SendCmd(CMD_DEL_MAIL_REQ, CMD_DEL_MAIL_RSP, vo);
        }

        /// <summary>
        /// True when any entry is unread; a null or empty list gives false.
        /// </summary>
        public bool HasNewMail()
        {
            if (mListMailInfo == null || mListMailInfo.Count == 0)
                return false;
            for (int i = 0, max = mListMailInfo.Count; i < max; i++)
            {
                MailInfo info = mListMailInfo[i];
                if (info != null && !info.isRead)
                    return true;
            }
            return false;
        }

        public void GetMailRewards()
        {

            // Restarts at the head of MailList and claims that mail. MailList must be non-null,
            // because it is dereferenced without a check.
            mCurMailId = 0;
            if (MailList.Count > mCurMailId)
            {
                ReqGetRewardByID(MailList[mCurMailId]);
            }
        }

        public void SetMails(List<uint> mails)
        {
            MailList = mails;
        }
        /// <summary>
        /// Sets isRead to true on the first entry with the id; for a null list or an unknown id it
        /// does nothing.
        /// </summary>
        public void SetMailReadTag(uint mailId, bool isRead)
        {
            if (mListMailInfo != null)
            {
                for (int i = 0, max = mListMailInfo.Count; i < max; i++)
                {
                    MailInfo info = mListMailInfo[i];
                    if (info != null && info.id == mailId)
                    {
                        info.isRead = true;
                        break;
                    }
                }
            }
        }

        #region IDisposable
        bool mDisposed;

        /// <summary>
        /// Disposing logic unregisters all of MailLogic's network and panel handlers, and each
        /// field is set to the result of its TryDispose call.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;

            mMail = mMail.TryDispose();
            mReadMail = mReadMail.TryDispose();
            mMailReward = mMailReward.TryDispose();

            logic = logic.TryDispose();
        }

        #endregion


        /// <summary>
        /// Client-side view of one mail. Title and content are already resolved to display text,
        /// time is the server send_time, and isGet marks the attachment as claimed.
        /// </summary>
        public class MailInfo
        {
            public uint type;
            public uint id;
            public uint templateId;
            public string content;
            public string title;
            public uint time;
            public bool isRead;
            public bool isGet;
            public ulong sender_uid;
            public List<MailRewardVo> reward;
        }
        public class MailRewardVo
        {
            public int id;
            public int count;
        }


    }

}
