/*
 * Keeps the main scene's bottom button bar panel in step with game events. InitEvent registers
 * handlers on the panel event notifier and on the BridgeZone message bridge, and Dispose removes
 * the same handlers. Open stores the active button index from the event. It then either refreshes
 * the open view or shows the view through Active, which passes that index in a pooled IntValue.
 * The other handlers act only when the view exists and is open, and forward player info, mail and
 * social red point changes to it. mDisposed makes Dispose do its work once.
 */
using System.Collections.Generic;
using ProtoBuf;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 常驻底图界面逻辑
    /// </summary>
    public class PanelMainSceneBottomLogic : BasePanelLogic
    {
        private bool mDisposed = false;
        /// <summary>
        /// Index of the highlighted bottom button. It is -1 until an open event supplies one, and
        /// it is kept so that a later Active call shows the same selection.
        /// </summary>
        private int mActiveBtnIndex = -1;
        /// <summary>
        /// Pool that supplies the IntValue wrapper used to carry mActiveBtnIndex into ShowPanel.
        /// </summary>
        private IntValuePool mIvPool = new IntValuePool();
        
        public PanelMainSceneBottomLogic()
        {
        }

        public override void Active()
        {
            // The index is wrapped in a pooled IntValue because ShowPanel receives its arguments
            // as an object array.
            IntValue value = mIvPool.Get();
            value.value = mActiveBtnIndex;
            object[] layers = { value };
            this.mView = UIPanelManager.ShowPanel("PanelMainSceneBottomBtnsView", layers);
            // Set after every ShowPanel call, so the returned view always refers back to this
            // logic object.
            this.mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_MAIN_SCENE_BOTTOM_OPEN", Open);
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            PanelEvents.notifier.Regist("GET_MAIL_LIST", OnMailCountChanged);
            // Responses with this message id come through BridgeZone, not the panel notifier.
            // Dispose must pass the same id and handler to Remove.
            SimpleSingleton<BridgeZone>.Instance.Regist(786433u, OnReceiveSocialInfo);
            PanelEvents.notifier.Regist("SHOW_RED_POINTER", ShowSocailInfoRedPointer);
            PanelEvents.notifier.Regist("READ_MAIL_NOTE", OnReadMail);
            
        }

        private void Open(ref EventArguments e)
        {
            // The event parameter is expected to be an IntValue and is turned into an int by
            // IntValue's explicit conversion. For example, a param holding 2 selects button 2.
            mActiveBtnIndex = (int)(e.param as IntValue);
            // If the view is already showing, only its highlighted button is refreshed. Otherwise
            // Active creates the panel with the new index.
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelMainSceneBottomBtnsView).UpdateView(mActiveBtnIndex);
            }
            else
            {
                Active();
            }
        }

        //资源变了
        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelMainSceneBottomBtnsView).UpdateView();
            }
        }
        //某个邮件的状态变化了
        void OnMailCountChanged(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                var viewPanel = (mView as PanelMainSceneBottomBtnsView);
                viewPanel.OnMailDataChanged();
            }
        }

        /// <summary>
        /// Only a GetSocialInfoRsp with ret code 0, arriving while the view is open, updates the
        /// social red point. Other messages and failed responses are ignored.
        /// </summary>
        void OnReceiveSocialInfo(IExtensible Rps)
        {
            GetSocialInfoRsp rsp = Rps as GetSocialInfoRsp;
            if(rsp != null && rsp.ret.ret == 0)
            {
                if (mView != null && mView.IsOpen())
                {
                    var viewPanel = (mView as PanelMainSceneBottomBtnsView);
                    viewPanel.SetSocailInfoRedPoint();
                }
            }
        }

        /// <summary>
        /// Handles read-mail notes the same way OnMailCountChanged handles mail list events, by
        /// refreshing the view's mail data.
        /// </summary>
        public void OnReadMail(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                var viewPanel = (mView as PanelMainSceneBottomBtnsView);
                viewPanel.OnMailDataChanged();
            }
        }

        //显示社交红点
        void ShowSocailInfoRedPointer(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                var viewPanel = (mView as PanelMainSceneBottomBtnsView);
                viewPanel.SetSocailInfoRedPoint();
            }
        }


        public override void Update()
        {
           
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        

        public override void Dispose()
        {
            // Guard so that repeated Dispose calls neither run base.Dispose again nor unregister
            // the handlers twice.
            if (this.mDisposed)
            {
                return;
            }
            this.mDisposed = true;
            base.Dispose();
            
            // Each registration made in InitEvent is removed with the same key and delegate, so
            // none of these handlers fires after disposal.
            PanelEvents.notifier.Remove("PANEL_MAIN_SCENE_BOTTOM_OPEN", Open);
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            PanelEvents.notifier.Remove("GET_MAIL_LIST", OnMailCountChanged);
            SimpleSingleton<BridgeZone>.Instance.Remove(786433u, OnReceiveSocialInfo);
            PanelEvents.notifier.Remove("SHOW_RED_POINTER", ShowSocailInfoRedPointer);
            PanelEvents.notifier.Remove("READ_MAIL_NOTE", OnReadMail);
        }
    }
}
