/*
 * Drives the battle pass panel: it registers once for UI events, a purchase event and four server
 * replies, opens the panel, sends reward-claim and level-purchase requests, and reacts to the
 * replies. A reward reply records every item in mIds/mCnts, collects hero items in mHeroList and
 * queues effect items in mEffQue. CheckNextRewardView then shows one screen at a time: the hero
 * showcase, then one tip per effect, then a summary of all rewards. Each screen's button callback
 * calls CheckNextRewardView again. Dispose unregisters the handlers and drops the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cb;
using UnityEngine;
using proto;
using ProtoBuf;
using TBL.X_Effect;

namespace DRALEBEX
{
    public class BattleCardLogic : BasePanelLogic, IDisposable
    {
        /// <summary>
        /// Page index taken from the open event's parameter; OnOpen resets it to 0 when no
        /// parameter is given.
        /// </summary>
        private int mStartPageType;
        /// <summary>
        /// Hero and trial-hero item ids from the latest reward reply, waiting for the showcase
        /// screen; cleared as soon as that screen is shown.
        /// </summary>
        private List<int> mHeroList = new List<int>();
        /// <summary>
        /// True while handlers are registered, so InitEvent and RemoveEevents each act at most once
        /// in a row.
        /// </summary>
        private bool mAddEvents = false;
        /// <summary>
        /// Ids of the latest reward reply, index-aligned with mCnts; non-null means a reward
        /// sequence is still pending, and both are nulled after the summary tip.
        /// </summary>
        private uint[] mIds;
        private int[] mCnts;
        /// <summary>
        /// Effect rewards as (item id, count), shown as one tip each in reply order.
        /// </summary>
        private Queue<KeyValue<uint, int>> mEffQue = new Queue<KeyValue<uint, int>>();

        public BattleCardLogic() { }

        public override void Active()
        {
            object[] param = new object[] { this.mStartPageType };
            // The view keeps a back-reference to this logic so it can call the Send methods below.
            this.mView = UIPanelManager.ShowPanel("PanelBattleCard", null);
            this.mView.mLogic = this;
        }

        public override void InitEvent()
        {
            // A second call without RemoveEevents returns here, so no handler is registered twice.
            if (!mAddEvents)
            {
                mAddEvents = true;
            }
            else
            {
                return;
            }

            PanelEvents.notifier.Regist("OPEN_COMBATCARDEXPTIP_VIEW", OnOpenCombatCardExp);
            PanelEvents.notifier.Regist("OPEN_BATTLECARD_VIEW", OnOpen);
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            
            // Purchase results arrive on a separate notifier carrying the product id string.
            E_PurchaseEvent.sNotifier.Regist("UI_PurchaseSucceed", OnPunchaseSuccssed);

            // Each handler is keyed by net command id and receives the deserialized reply as
            // IExtensible.
            SimpleSingleton<BridgeZone>.Instance.Regist((int)E_NetZoneCmd.MAIN_BUY_BATTLE_CARD_LEVEL_RSP, OnMsgBattleLevelBack);
            SimpleSingleton<BridgeZone>.Instance.Regist((int)E_NetZoneCmd.MAIN_GET_BATTLE_CARD_REWARDS_RSP, OnMsgBattleCardRewardsBack);
            SimpleSingleton<BridgeZone>.Instance.Regist((int)E_NetZoneCmd.CLIENT_PUSH_BATTLE_CARD_LEVEL_NOTIFY, OnOpenCombatCardExp2);
            SimpleSingleton<BridgeZone>.Instance.Regist((int)E_NetZoneCmd.MAIN_BATTLE_CARD_DISCOUNT_PURCHASE_RSP, OnBattleCardDiscountPurchaseRsp);
        }

        private void RemoveEevents()
        {
            // Mirrors the guard in InitEvent: it only unregisters while registered and clears the
            // flag, so a repeated call does nothing.
            if (mAddEvents)
            {
                mAddEvents = false;
            }
            else
            {
                return;
            }

            PanelEvents.notifier.Remove("OPEN_COMBATCARDEXPTIP_VIEW", OnOpenCombatCardExp);
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);            

            E_PurchaseEvent.sNotifier.Remove("UI_PurchaseSucceed", OnPunchaseSuccssed);

            SimpleSingleton<BridgeZone>.Instance.Remove((int)E_NetZoneCmd.MAIN_BUY_BATTLE_CARD_LEVEL_RSP, OnMsgBattleLevelBack);
            SimpleSingleton<BridgeZone>.Instance.Remove((int)E_NetZoneCmd.MAIN_GET_BATTLE_CARD_REWARDS_RSP, OnMsgBattleCardRewardsBack);
            SimpleSingleton<BridgeZone>.Instance.Remove((int)E_NetZoneCmd.CLIENT_PUSH_BATTLE_CARD_LEVEL_NOTIFY, OnOpenCombatCardExp2);
            SimpleSingleton<BridgeZone>.Instance.Remove((int)E_NetZoneCmd.MAIN_BATTLE_CARD_DISCOUNT_PURCHASE_RSP, OnBattleCardDiscountPurchaseRsp);
        }

        /// <summary>
        /// 战令数据更新
        /// </summary>
        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            // The model reloads from player data before the view refreshes, so the view reads
            // current values.
            SimpleSingleton<BattleCardModel>.Instance.Refresh();

            if (this.mView != null && this.mView.IsOpen())
            {
                (this.mView as PanelBattleCardView).RefreshAll();
            }
        }

        /// <summary>
        /// Handles only products that are one of the current season's four recharge ids. The item
        /// in the product's param is looked up, and if it is a box, one is used at once through
        /// INVENTORY_USE_REQ. Other items, unknown products, or no active season lead to no action.
        /// </summary>
        private void OnPunchaseSuccssed(ref EventArguments e)
        {
            if (e.param != null)
            {
                string id = e.param as string;
                if (id == null) { return; }
                var val = PurchaseLogic.Current.GetProductInfo(id);
                if (val == null) { return; }

                var curBattleVal = SimpleSingleton<BattleCardModel>.Instance.GetCurBattlePass();
                if (curBattleVal == null) { return; }

                int[] arrs =
                {
                    curBattleVal.NormalCard_RechargeID,
                    curBattleVal.SuperCard_RechargeID,
                    curBattleVal.SeasonPass_RechargeID,
                    curBattleVal.digital_RechargeID
                };

                // The bound 4 matches the length of arrs; break stops after the first match, so a
                // product is handled once even if two recharge ids are equal.
                for (int i = 0; i < 4; i++)
                {
                    if (arrs[i] == val.id)
                    {
                        int itemId = val.param;
                        
                        TBL.X_Item.Data.Values itemValues = null;
                        TBL.X_Item.Data.map.TryGetValue(itemId, out itemValues);
                        if (itemValues == null)
                        {
                            Debugger.LogError("X_Item 找不到id : " + itemId);
                            return;
                        }

                        // 礼包特殊处理
                        if (itemValues.features_type == (int)EItemType.E_ITEM_TYPE_BOX)
                        {
                            var req = new proto.InventoryUseReq();
                            req.item_id = (uint)itemId;
                            req.item_count = 1;
                            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.INVENTORY_USE_REQ, req);                            
                        }
                        break;
                    }
                }
            }
        }

        private void OnOpen(ref EventArguments e)
        {
            StateEnum.OperationViewOpenPanelParam param = null;

            // Reset on every open, so an event without a parameter opens page 0 rather than the
            // previous page.
            mStartPageType = 0;

            if (e.param != null)
            {
                param = e.param as StateEnum.OperationViewOpenPanelParam;
                if (param != null)
                {
                    mStartPageType = param.PageId;
                }
                else
                {
                    // A parameter that is not an OperationViewOpenPanelParam is treated as
                    // IntValue and relies on its conversion to int.
                    mStartPageType = (e.param as IntValue);
                }
            }

            // When the panel is already open only mStartPageType changes; Active is not called
            // again.
            if (this.mView != null && this.mView.IsOpen())
            {
            }
            else
            {
                Active();
            }
        }

        #region NET


        /// <summary>
        /// 战令升级信息返回
        /// </summary>
        private void OnMsgBattleLevelBack(IExtensible rspt)
        {
            proto.BuyBattleCardLevelRsp rsp = rspt as proto.BuyBattleCardLevelRsp;
            // Only failures are handled here; on success the error tip is skipped and nothing else
            // happens in this handler.
            if (rsp.ret.ret != (int)RET.Ret.SUCCESS)
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(rsp.ret), true);
                return;
            }
        }

        /// <summary>
        /// 战令奖励信息返回
        /// </summary>
        private void OnMsgBattleCardRewardsBack(IExtensible rspt)
        {
            proto.GetBattleCardRewardsRsp rsp = rspt as proto.GetBattleCardRewardsRsp;
            if (rsp.ret.ret != (int)RET.Ret.SUCCESS)
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(rsp.ret), true);
                return;
            }

            // The arrays are sized to this reply, and the hero list and effect queue are cleared,
            // so leftovers from an earlier sequence are not shown.
            List<proto.PbItem> lst = rsp.real_rewards;
            mIds = new uint[lst.Count];
            mCnts = new int[lst.Count];

            mHeroList.Clear();
            mEffQue.Clear();

            for (int i = 0; i < lst.Count; i++)
            {
                uint itemID = lst[i].id;
                int cnt = lst[i].count;

                mIds[i] = itemID;
                mCnts[i] = cnt;

                TBL.X_Item.Data.Values itemCfg;
                TBL.X_Item.Data.map.TryGetValue((int)itemID, out itemCfg);
                if (itemCfg == null)
                {
                    Debug.LogError("X_Item 表找不到配置 id = " + itemID);
                    return;
                }

                // Heroes and trial heroes go to the showcase and effects to the tip queue; every
                // other item type appears only in the final summary.
                if (itemCfg.features_type == (int)EItemType.E_ITEM_TYPE_HERO || itemCfg.features_type == (int)EItemType.E_ITEM_TYPE_TRAIL_HERO)
                {
                    mHeroList.Add((int)itemID);
                }
                else if (itemCfg.features_type == (int)EItemType.E_ITEM_TYPE_EFFECT)
                {
                    mEffQue.Enqueue(new KeyValue<uint, int>(itemID, cnt));
                }
            }

            // Starts the display chain; later steps are driven by the button callbacks.
            CheckNextRewardView();
        }

        #endregion

        private void OnOpenCombatCardExp(ref EventArguments ea)
        {
            // The parameter must be an IntValue; its value is forwarded as the tip panel's
            // argument.
            IntValue val = ea.param as IntValue;
            UIPanelManager.ShowPanelByCanvas2("PanelCombatCardEXPTip", new object[] { val.value });
        }

        /// <summary>
        /// 战斗服预计经验通知
        /// </summary>
        /// <param name="rspt"></param>
        public void OnOpenCombatCardExp2(IExtensible rspt)
        {
            ClientPushBattleCardLevelNotify rsp = rspt as ClientPushBattleCardLevelNotify;
            // The notify is stored in the model before the tip opens, so the panel can read it
            // through ExpData2; the fixed argument 2 takes the place of the event value used by
            // OnOpenCombatCardExp.
            SimpleSingleton<BattleCardModel>.Instance.SetExpData2(rsp);
            UIPanelManager.ShowPanelByCanvas2("PanelCombatCardEXPTip", new object[] { 2 });
        }

        /// <summary>
        /// 领取战令奖励
        /// </summary>
        public void SendGetBattleCardRewardsReq(int pType, int pCfgId)
        {
            // The season id comes from the model; the reply is handled by
            // OnMsgBattleCardRewardsBack.
            GetBattleCardRewardsReq req = new GetBattleCardRewardsReq();
            req.reward_type = pType;
            req.conf_id = pCfgId;
            req.season_id = SimpleSingleton<BattleCardModel>.Instance.Seasonid;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_GET_BATTLE_CARD_REWARDS_REQ, req);
        }

        /// <summary>
        /// 购买战令等级
        /// </summary>
        public void SendBuyBattleExpReq(int pAddLevel, PbItem pItem)
        {
            // The reply goes to OnMsgBattleLevelBack, which only reports errors.
            var req = new BuyBattleCardLevelReq();
            req.add_level = pAddLevel;
            req.consume_item = pItem;
            req.season_id = SimpleSingleton<BattleCardModel>.Instance.Seasonid;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_BUY_BATTLE_CARD_LEVEL_REQ, req);
        }


        /// <summary>
        /// Example: a reply with hero H, effects E1 and E2, and item G. The first call shows H and
        /// clears the hero list. The showcase button calls back and shows E1's tip. Confirm sends
        /// the use-effect request and continues, while close only continues, so E2 follows. The
        /// last call shows a summary of all four items and nulls the arrays.
        /// </summary>
        private void CheckNextRewardView()
        {
            // Once the summary has nulled the arrays, or before any reply, a stray callback
            // returns here without showing anything.
            if (mIds == null || mCnts == null) { return; }

            if (mHeroList.Count > 0)
            {
                // The same argument array (hero list, 0, 0) is dispatched as an event and passed
                // to the showcase panel.
                var arr = new object[] { mHeroList, 0, 0 };
                PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", arr);

                UIPanelManager.HideAllPanelInCanvas(false);                                

                var view = UIPanelManager.ShowPanelByCanvas2("PanelTrialHeroShow", arr) as PanelTrialHeroShow;
                view.BtnCallback = CheckNextRewardView;
                // Cleared before returning, so the showcase's callback moves on to the effect
                // queue instead of showing heroes again.
                mHeroList.Clear();
                return;
            }

            if (mEffQue.Count > 0)
            {
                var val = mEffQue.Dequeue();

                if (TBL.X_Item.Data.map.TryGetValue((int)val.key, out var detailInfo))
                {
                    var cfg = new PanelTipsWithBtn.TipParams();

                    var itemInfo = new ItemdataInfo();
                    itemInfo.ItemId = val.key;
                    itemInfo.ItemCnt = val.value;
                    cfg.Items = new List<ItemdataInfo>();
                    cfg.Items.Add(itemInfo);

                    // The tip title's string id depends on the X_Effect type; it stays 0 when the
                    // effect row is missing or of another type.
                    int typeStrId = 0;
                    TBL.X_Effect.Data.Values effeValues = null;
                    if (TBL.X_Effect.Data.map.TryGetValue((int)val.key, out effeValues))
                    {
                        if (effeValues.type == (int)EffectType.Function)
                        {
                            typeStrId = 30130;
                        }
                        else if (effeValues.type == (int)EffectType.SpecialChip)
                        {
                            typeStrId = 30131;
                        }
                    }

                    cfg.Title = ExtensionMethods.GetStringById(typeStrId);
                    cfg.PanelType = 1;
                    cfg.BtnTips = ExtensionMethods.GetStringById(7015);
                    
                    var view = UIPanelManager.ShowTipsWithBtn(cfg);
                    // Confirm uses the effect with oper_type 0 and then continues the chain; close
                    // continues without using it.
                    view.BtnCallback = () =>
                    {
                        MainUseEffectReq _req = new MainUseEffectReq();
                        _req.effect_id = (int)val.key;
                        _req.oper_type = 0;
                        SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_USE_EFFECT_REQ, _req);

                        CheckNextRewardView();
                    };
                    view.BtnCloseCallBack = () =>
                    {
                        CheckNextRewardView();
                    };
                    return;
                }
            }

            // The summary lists every reward of the reply, including heroes and effects already
            // shown.
            var tipCfg = new PanelTipsWithBtn.TipParams();

            tipCfg.Items = new List<ItemdataInfo>();
            tipCfg.Title = ExtensionMethods.GetStringById(4005);

            for (int i = 0; i < mIds.Length; i++)
            {
                var itemInfo = new ItemdataInfo();
                itemInfo.ItemId = mIds[i];
                itemInfo.ItemCnt = mCnts[i];
                tipCfg.Items.Add(itemInfo);
            }

            tipCfg.PanelType = 1;
            UIPanelManager.ShowTipsWithBtnInTopCanvas(tipCfg);

            // Nulling the arrays ends the sequence, so later calls return at the top.
            mIds = null;
            mCnts = null;
        }

        private void OnBattleCardDiscountPurchaseRsp(IExtensible rspt)
        {
            proto.BattleCardDiscountPurchaseRsp rsp = rspt as proto.BattleCardDiscountPurchaseRsp;
            List<proto.PbItem> lst = rsp.real_get_items;
            if (rsp.ret.ret != (int)RET.Ret.SUCCESS)
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(rsp.ret), true);
                return;
            }
            // On success only the first returned item is forwarded to SendUseItemReq with its
            // count.
            UIGlobalFunction.Instance.SendUseItemReq((int)lst[0].id, lst[0].count);
        }

        #region IDisposable Support
        private bool mDisposed = false;

        /// <summary>
        /// The guard makes repeated calls harmless. After the first call the lists are null, so
        /// this instance must not be reused.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            base.Dispose();
            RemoveEevents();
            mEffQue.Clear();
            mEffQue = null;
            mHeroList.Clear();
            mHeroList = null;
        }
        #endregion
    }
}
