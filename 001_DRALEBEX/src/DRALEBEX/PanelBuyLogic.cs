/*
 * Hero purchase panel logic. OnOpen checks that the event carries an int array of at least two
 * values before showing the shared buy view with them. An item purchase response always closes the
 * view. A hero purchase response closes it and shows a success tip, or shows the error text.
 * Responses for non-hero items are ignored.
 */
using proto;

namespace DRALEBEX
{
    public class PanelBuyLogic : BasePanelLogic
    {
        private bool mIsDisposed = false;
		
		private int[] mParam;

        public PanelBuyLogic()
        {

        }

        public override void Active()
        {
			// OnOpen guarantees mParam has at least two values before this runs.
			mView = UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_BUY_VIEW, new object[] {mParam[0], mParam[1]});
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist(PanelEvents.PANEL_BUY_HERO_OPEN, OnOpen);
			SimpleSingleton<BridgeZone>.Instance.Regist(131091u, OnBuyHeroRsp);
			SimpleSingleton<BridgeZone>.Instance.Regist(131125u, OnBuyItemRsp);
        }

        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove(PanelEvents.PANEL_BUY_HERO_OPEN, OnOpen);
			SimpleSingleton<BridgeZone>.Instance.Remove(131091u, OnBuyHeroRsp);
			SimpleSingleton<BridgeZone>.Instance.Remove(131125u, OnBuyItemRsp);
        }
		/**
		 * 购买道具回包
		 * */
		private void OnBuyItemRsp(ProtoBuf.IExtensible rsp)
		{
			//购买道具返回时关闭购买界面
			if (mView != null && mView.IsOpen())
			{
				// Closes whatever the result; the response body is not read.
				mView.HidePanel(true);
			}
		}

        private void OnOpen(ref EventArguments e)
        {
			if(e.param == null)
				return;
			
			// Any other parameter type gives null, and the open is dropped.
			mParam = e.param as int[];
				
			if (mParam == null || mParam.Length < 2)
			{
				return;
			}
			
			Active();
        }
		/**
		 * 购买英雄回包
		 * */
		private void OnBuyHeroRsp(ProtoBuf.IExtensible rsp)
		{
			BuyRsp buyRsp = rsp as BuyRsp;
			// PanelBuySkinLogic registers for the same command and handles skin items.
			if (SimpleSingleton<GlobalFunction>.Instance.IsHeroById((int)buyRsp.item.id))
			{
				if (buyRsp.ret.ret == (int)RET.Ret.SUCCESS)
				{
					//购买道具返回时关闭购买界面
					if (mView != null && mView.IsOpen())
					{
						mView.HidePanel(true);
					}
					UIPanelManager.ShowTipsWithText(114.GetStringById());
				}
				else
				{
					UIPanelManager.ShowTipsWithoutBtnForCanvas2(buyRsp.ret.GetErrorNoteStringById(), true, false, 0);
				}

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
			if(mIsDisposed)
			{
				return;
			}
			mIsDisposed = true;
			base.Dispose();	
			RemoveEvent();
		}		
    }
}
