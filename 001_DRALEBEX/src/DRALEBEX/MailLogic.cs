/*
 * Bridges mail network traffic and panel events to the MailModel singleton. The constructor
 * registers response handlers with BridgeZone by command number, plus two named PanelEvents
 * handlers. Dispose removes exactly the same pairs, so a handler added in one place must also be
 * added in the other. Response handlers check the server's ret code, update the model's list and
 * call RefreshMailPanel. A new-mail notice or a reload event sends a fresh mail-list request, and
 * its response replaces the whole list.
 */
using System;
using System.Collections.Generic;
using proto;
using ProtoBuf;

namespace DRALEBEX
{
    public class MailLogic : BasePanelLogic, IDisposable
    {
        /// <summary>
        /// These response command numbers match the response values MailModel pairs with its
        /// requests; CMD_GET_MAIL_LIST_REQ is the only request this class sends.
        /// </summary>
        private const uint CMD_READ_MAIL_RSP = 196609u;
        private const uint CMD_MAIL_ATTACH_RSP = 196611u;
        private const uint CMD_DEL_MAIL_RSP = 196613u;
        private const uint CMD_GET_MAIL_LIST_REQ = 196614u;
        private const uint CMD_GET_MAIL_LIST_RSP = 196615u;
        private const uint CMD_NEW_MAIL_NOTICE = 12305u;

        public MailLogic()
        {
            SimpleSingleton<BridgeZone>.Instance.Regist(CMD_READ_MAIL_RSP, OnReadMail);
            SimpleSingleton<BridgeZone>.Instance.Regist(CMD_MAIL_ATTACH_RSP, OnGetReward);
            SimpleSingleton<BridgeZone>.Instance.Regist(CMD_DEL_MAIL_RSP, OnDelMail);
            SimpleSingleton<BridgeZone>.Instance.Regist(CMD_GET_MAIL_LIST_RSP, OnGetMailInfo);
            SimpleSingleton<BridgeZone>.Instance.Regist(CMD_NEW_MAIL_NOTICE, GetServerMaillInfo);

            PanelEvents.notifier.Regist("NOTIFY_RELOAD_MAIL", OnReBuildMailData);
            PanelEvents.notifier.Regist("PANEL_OPEN_MAIL_VIEW", OnOpen);
        }

        void OnOpen(ref EventArguments e)
        {
            SimpleSingleton<MailModel>.Instance.ShowMail();
        }

        /// <summary>
        /// Runs on a new-mail notice: the uid in the last received packet header is compared with
        /// the local player's uid, and the list is refetched only when they match. It returns
        /// without sending a request when there is no NetworkManager instance or PlayerInfo is not
        /// loaded.
        /// </summary>
        public void GetServerMaillInfo(ProtoBuf.IExtensible rspt)
        {
            if (!SimpleSingleton<NetworkManager>.HasInstance()) return;
            ulong id = SimpleSingleton<NetworkManager>.Instance.GetDecoder().RecvHead.uid;
            if (SimpleSingleton<DataManager>.Instance.PlayerInfo == null) return;
            ulong uid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();
            if (id != uid) return;
            SendGetMailInfoReq();
        }

        //请求邮件信息
        public void OnGetMailInfo(ProtoBuf.IExtensible rspt)
        {
            // The cast yields null for any other message type, and then the stored list and the
            // panel stay unchanged.
            GetMailListRsp vo = rspt as GetMailListRsp;
            if (vo != null)
            {
                SimpleSingleton<MailModel>.Instance.GetMailInfo(vo);
                SimpleSingleton<MailModel>.Instance.RefreshMailPanel();
            }
        }

        void SendGetMailInfoReq()
        {
            GetMailListReq vo = new GetMailListReq();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(CMD_GET_MAIL_LIST_REQ, vo);
        }

        //接收到新邮件通知 重新获取邮件数据
        public void OnReBuildMailData(ref EventArguments e)
        {
            SendGetMailInfoReq();
        }

        //读取邮件
        public void OnReadMail(ProtoBuf.IExtensible rspt)
        {
            ReadMailRsp vo = rspt as ReadMailRsp;
            // A ret of 0 means success: the mail is marked read locally and READ_MAIL_NOTE is
            // broadcast. Any other ret shows the server error as a tip. The panel is refreshed in
            // both cases.
            if (vo != null && vo.ret.ret == 0)
            {
                SimpleSingleton<MailModel>.Instance.MailSetRead(vo.mail_id);
                PanelEvents.notifier.DispatchCmd("READ_MAIL_NOTE", null);
            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(vo.ret));
            }
            SimpleSingleton<MailModel>.Instance.RefreshMailPanel();
        }

        //领取邮件附件
        public void OnGetReward(ProtoBuf.IExtensible rspt)
        {
            MailAttachRsp vo = rspt as MailAttachRsp;
            if (vo.ret.ret == 0)
            {
                // The next queued reward is shown before the claimed mails are removed, so a
                // single-mail queue can still find that mail's rewards in ShowAuditPanel. On
                // failure only the error tip is shown and the panel is not refreshed.
                SimpleSingleton<MailModel>.Instance.GetNextMailReward();
                for (int i = 0, max = vo.mail_list.Count; i < max; i++)
                {
                    uint mailId = vo.mail_list[i];
                    SimpleSingleton<MailModel>.Instance.RemoveMail(mailId);
                }
                SimpleSingleton<MailModel>.Instance.RefreshMailPanel();
                return;
            }
            else
            {


                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(vo.ret));
            }



        }

        public void OnDelMail(ProtoBuf.IExtensible rspt)
        {
            DelMailRsp vo = rspt as DelMailRsp;
            // Each id the server returns in mail_list is removed from the model. On a non-zero ret
            // nothing is removed, but the panel is still refreshed.
            if (vo.ret.ret == 0)
            {
                for (int i = 0, max = vo.mail_list.Count; i < max; i++)
                {
                    uint mailId = vo.mail_list[i];
                    SimpleSingleton<MailModel>.Instance.RemoveMail(mailId);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(vo.ret));
            }
            SimpleSingleton<MailModel>.Instance.RefreshMailPanel();
        }

        private void RemoveEevents()
        {
            SimpleSingleton<BridgeZone>.Instance.Remove(CMD_READ_MAIL_RSP, OnReadMail);
            SimpleSingleton<BridgeZone>.Instance.Remove(CMD_MAIL_ATTACH_RSP, OnGetReward);
            SimpleSingleton<BridgeZone>.Instance.Remove(CMD_DEL_MAIL_RSP, OnDelMail);
            SimpleSingleton<BridgeZone>.Instance.Remove(CMD_GET_MAIL_LIST_RSP, OnGetMailInfo);
            SimpleSingleton<BridgeZone>.Instance.Remove(CMD_NEW_MAIL_NOTICE, GetServerMaillInfo);
            PanelEvents.notifier.Remove("NOTIFY_RELOAD_MAIL", OnReBuildMailData);
            PanelEvents.notifier.Remove("PANEL_OPEN_MAIL_VIEW", OnOpen);
        }


        #region IDisposable
        bool mDisposed;

        public override void Dispose()
        {
            // The flag turns a second Dispose into a no-op, so the handlers are removed at most
            // once.
            if (mDisposed)
                return;
            mDisposed = true;

            RemoveEevents();
        }

        #endregion
    }
}
