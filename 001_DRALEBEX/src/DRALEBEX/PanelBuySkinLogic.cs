/*
 * Skin purchase panel logic using the same buy view as PanelBuyLogic. It opens only with an int
 * array of at least two values. After a successful purchase of a skin it sends a use-skin request,
 * so the skin is applied at once. Dispose runs once, then unsubscribes.
 */
using UnityEngine;
using proto;
//皮肤购买界面
namespace DRALEBEX
{
    public class PanelBuySkinLogic :BasePanelLogic
    {
		private bool mIsDisposed = false;
		
		private int[] mParam;

        public PanelBuySkinLogic()
        {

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
		
        public override void Active()
        {
			mView = UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_BUY_VIEW, new object[] {mParam[0], mParam[1]});
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist(PanelEvents.PANEL_BUY_SKIN_OPEN, OnOpen);
			SimpleSingleton<BridgeZone>.Instance.Regist(131091u, OnBuyHeroRsp);
			SimpleSingleton<BridgeZone>.Instance.Regist(131125u, OnBuyItemRsp);
        }

		/// <summary>
		/// 移除购买事件
		/// </summary>
        public void RemoveEvent()
        {
            PanelEvents.notifier.Remove(PanelEvents.PANEL_BUY_SKIN_OPEN, OnOpen);
			SimpleSingleton<BridgeZone>.Instance.Remove(131091u, OnBuyHeroRsp);
			SimpleSingleton<BridgeZone>.Instance.Remove(131125u, OnBuyItemRsp);
        }

        private void OnOpen(ref EventArguments e)
        {
			if(e.param == null)
				return;
			
			mParam = e.param as int[];
				
			if (mParam == null || mParam.Length < 2)
			{
				return;
			}
			
			Active();
        }
		
		/// <summary>
		/// 商城道具购买，如果是皮肤则自动使用
		/// </summary>
		/// <param name="rsp"></param>
		private void OnBuyItemRsp(ProtoBuf.IExtensible rsp)
		{
			// Unlike PanelBuyLogic, this handler reads the item purchase response as MallBuyRsp.
			MallBuyRsp buyRsp = rsp as MallBuyRsp;
			if (buyRsp.ret.ret == (int)RET.Ret.SUCCESS)
			{//如果是购买皮肤
				var x_mall_conf = UIGlobalFunction.Instance.GetMallItemById((int)buyRsp.mall_conf_id);
				// The mall entry is looked up by its config id, and only the skin item type
				// triggers the use request.
				if(x_mall_conf!=null&&x_mall_conf.itemtype==(int)proto.EItemType.E_ITEM_TYPE_SKIN)
				{
					var useSkinInfo = new HeroUseSkinReq();
					useSkinInfo.skin_id = (uint)x_mall_conf.itemid;//store the skin id for use
					NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.MAIN_HERO_USE_SKIN_REQ, E_NetZoneCmd.MAIN_HERO_USE_SKIN_RSP, useSkinInfo);
				}
			}
			//购买道具返回时关闭购买界面
			if (mView != null && mView.IsOpen())
			{
				mView.HidePanel(true);
			}
		}
		/// <summary>
		/// 皮肤购买
		/// </summary>
		/// <param name="rsp"></param>
		private void OnBuyHeroRsp(ProtoBuf.IExtensible rsp)
		{
			BuyRsp buyRsp = rsp as BuyRsp;
			// Only skin ids are handled; other purchases on this command are left alone.
			if (SimpleSingleton<GlobalFunction>.Instance.IsKinById((int)buyRsp.item.id))
			{//如果是皮肤购买完成
				if (buyRsp.ret.ret == (int)RET.Ret.SUCCESS)
				{
					
					//购买道具返回时关闭购买界面
					if (mView != null && mView.IsOpen())
					{
						mView.HidePanel(true);
					}
					//购买成功自动使用
					var useSkinInfo = new HeroUseSkinReq();
					useSkinInfo.skin_id = buyRsp.item.id;//store the skin id for use
					NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.MAIN_HERO_USE_SKIN_REQ, E_NetZoneCmd.MAIN_HERO_USE_SKIN_RSP, useSkinInfo);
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
    }
}
