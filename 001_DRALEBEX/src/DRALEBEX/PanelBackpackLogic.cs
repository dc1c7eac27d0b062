/*
 * Backpack panel logic. InitEvent subscribes to two server responses and two panel events. OnOpen
 * shows the view, and the sale and use responses show result tips or item-reveal views.
 * UpdateBackPack refreshes an open view and sets the static isUpdata flag when the non-chest item
 * count rises between updates. Dispose runs once and removes the same four subscriptions.
 */
using proto;
using UnityEngine;

namespace DRALEBEX
{
    public class PanelBackpackLogic : BasePanelLogic
    {
		/// <summary>
		/// Count from the previous update with the three chest types subtracted; beforeCount -1
		/// means no baseline has been taken yet.
		/// </summary>
		int lastCount;
		int beforeCount = -1;
		private bool mIsDisposed = false;
		
		/// <summary>
		/// Static, so it is shared across instances; nothing in this class clears it.
		/// </summary>
		public static bool isUpdata = false;
		public PanelBackpackLogic()
        {

        }

        public override void Active()
        {
            mView = UIPanelManager.ShowPanel(UI_PANEL_NAME.PANEL_BACKPACK_VIEW, null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
			SimpleSingleton<BridgeZone>.Instance.Regist(131123u, OnSaleRsp);
			SimpleSingleton<BridgeZone>.Instance.Regist(131121u, OnUseRsp);
            PanelEvents.notifier.Regist(PanelEvents.PANEL_BACKPACK_OPEN, OnOpen);
            PanelEvents.notifier.Regist(PanelEvents.UPDATE_PLAYER_INFO, UpdateBackPack);
        }
		
		public void RemoveEvent()
		{
			SimpleSingleton<BridgeZone>.Instance.Remove(131123u, OnSaleRsp);
			SimpleSingleton<BridgeZone>.Instance.Remove(131121u, OnUseRsp);
			PanelEvents.notifier.Remove(PanelEvents.PANEL_BACKPACK_OPEN, OnOpen);
			PanelEvents.notifier.Remove(PanelEvents.UPDATE_PLAYER_INFO, UpdateBackPack);
		}
		
		private void OnSaleRsp(ProtoBuf.IExtensible rspt)
		{
			InventorySaleRsp rsp = rspt as InventorySaleRsp;
			if (rsp.ret.ret != (int)RET.Ret.SUCCESS) {
				UIPanelManager.ShowTipsWithoutBtnForCanvas2(rsp.ret.GetErrorNoteStringById(), true, false, 0);
			}
            else
            {
                 UIPanelManager.ShowTipsWithoutBtnForCanvas2(30210.GetStringById(), true, false, 0);
            }
		}
		
		private void OnUseRsp(ProtoBuf.IExtensible rspt)
		{
			// Closes the buy item view before showing the result of a use.
			BasePanel m_view = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_BUY_ITEM_VIEW);
			if (null != m_view && m_view.IsOpen())
			{
				UIPanelManager.HidePanelByTypeFromStack(m_view, true);
			}
			
			InventoryUseRsp rsp = rspt as InventoryUseRsp;
			if (rsp.ret.ret != (int)RET.Ret.SUCCESS) {
				UIPanelManager.ShowTipsWithoutBtnForCanvas2(rsp.ret.GetErrorNoteStringById(), true, false, 0);
			}
			else
			{
				TBL.X_Item.Data.Values info;
				if(TBL.X_Item.Data.map.TryGetValue((int)rsp.item_id, out info))
				{
					if (info.features_type == (int)(msg.ItemSkillType.SK_ACTIVE_INHERIT))
					{
						// The second feature count picks the display: 1 shows the runes view, 2
						// shows the open-chest view, and any other value lists the produced items.
						if (info.features_cnt[1] == 1)
						{
							//显示符石
							ShowOpenBoxView(rsp, GetRuneParam.ShowMode.Runes);
						}
						else if (info.features_cnt[1] == 2)
						{
							//显示时间水晶
							ShowOpenBoxView(rsp, GetRuneParam.ShowMode.OpenChest);
						}
						else
						{
							//显示特殊道具
							TreasureBoxDatas.Instance.mItemdataInfo.Clear();
							for (int i = 0; i < rsp.production_list.Count; i++)
							{								
								uint tempItemId = rsp.production_list[i].id;
								// Entries with item id 0 are skipped.
								if (tempItemId != 0)
								{
									ItemdataInfo itemData = new ItemdataInfo();
									itemData.ItemId = tempItemId;
									itemData.ItemCnt = rsp.production_list[i].count;
									// Compared index by index: when the real produced id differs
									// from the listed one at the same position, the item is
									// flagged as a repeat.
									if( rsp.real_production_list.Count > 0 && rsp.production_list[i].id != rsp.real_production_list[i].id )
									{
										itemData.IsRepeat = true;
									}
									TreasureBoxDatas.Instance.mItemdataInfo.Add(itemData);
								}					
							}
							//展示道具
							PanelGetgiftitems mPanelInfo = new PanelGetgiftitems();
							mPanelInfo.ShowAllItem((int)rsp.item_id, null, null, null, false);
						}
					}
					else
					{
						// A successful use of an item that is not this feature type just shows a
						// text tip.
						UIPanelManager.ShowTipsWithText(30211.GetStringById());
					}
				}
			}
		}
		
		/// <summary>
		/// 打开宝箱相关 
		/// rsp:InventoryUseRsp
		/// showMode:GetRuneParam.ShowMode
		/// </summary>
		private void ShowOpenBoxView(InventoryUseRsp rsp, GetRuneParam.ShowMode showMode)
		{
			GetRuneParam mParam = GetRuneParam.Get();
			mParam.ItemId = (int)rsp.item_id;
			// The reveal view gets real_production_list, not production_list.
			mParam.items = rsp.real_production_list;
			mParam.mode = showMode;
			UIPanelManager.ShowRuneGetPanel(mParam);
		}
        /// <summary>
        /// 背包需要刷新的状态
        /// UPDATE_PLAYER_INFO事件执行时执行
        /// </summary>
		private void UpdateBackPack(ref EventArguments e)
		{
			var dataMgr = DataManager.Instance;
            if (beforeCount == -1)
            {
                beforeCount = dataMgr.PlayerInfo.GetBackPackItemCount();
            }
            // The view is refreshed only while it is open; the counts update either way.
            if (mView != null && mView.IsOpen())
				((mView as PanelBackpackView)).UpdateBackPack();
            lastCount = dataMgr.PlayerInfo.GetBackPackItemCount();
            int itemCount = 0;
            itemCount += dataMgr.PlayerInfo.GetBackPackItemCountById(TreasureChestModel.Instance.SliverBoxID);
            itemCount += dataMgr.PlayerInfo.GetBackPackItemCountById(TreasureChestModel.Instance.GoldBoxID);
            itemCount += dataMgr.PlayerInfo.GetBackPackItemCountById(TreasureChestModel.Instance.CrystalBoxID);
            lastCount -= itemCount;
            if (lastCount > beforeCount)
            {
                isUpdata = true;
            }
            beforeCount = lastCount;
		}

        private void OnOpen(ref EventArguments e)
        {
            Active();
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
