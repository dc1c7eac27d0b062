/*
 * Ends a tutorial battle on the client side. It collects hero entities, sends a reward request,
 * then builds a game-end report and runs a GameNotifyGameEnd through BridgeMatch.Test. The report
 * holds reward values and per-hero stats, and is shown later in the battle result panel. The flow
 * goes on at once without waiting for the reward response. EndGuide then turns guide mode off and
 * removes the bridge handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;
using System;
using proto;
using ProtoBuf;
using X_Card = TBL.X_Card;
using X_NoviceReward = TBL.X_NoviceReward;

namespace DRALEBEX
{
    //战斗结算
    public class BattleEndGuideObserve : BaseViewGuideObserve
    {
        /// <summary>
        /// Built by SendBattleEndData and sent with the result panel open command when the timeout
        /// fires.
        /// </summary>
        private ClientGameFinalReport mGameReprtRsp;
        /// <summary>
        /// Client-side team id of the fixed winning team 0.
        /// </summary>
        private int mWinTeamId = -1;
        /// <summary>
        /// Filled by CreateHeroList and read by SendBattleEndData, so it must be built first.
        /// </summary>
        private List<ViewEntity> mHeroList = new List<ViewEntity>();

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            // Base cleanup runs first, then guide mode is cleared and PreliminaryDisplay follows
            // its function-open flag again.
            VMConfig.GuideMode = false;
            VMConfig.PreliminaryDisplay = FuncOpenUtils.IsOpen(E_BlockFuncion.PRE_DISPLAY);
            SimpleSingleton<BridgeZone>.Instance.Remove(131133u, OnGetAwardSuccess);
            SimpleSingleton<BridgeZone>.Instance.Remove(786433u, OnLoginRsp);
        }

        protected override void DoGuide()
        {
            CreateHeroList();
            RequestGetGuideAward();
            // Called directly with null, so the report is built and the step ends in the same
            // call, not when the server answers.
            OnGetAwardSuccess(null);
        }

        private void OnLoginRsp(IExtensible rsp)
        {
            // Sends the reward request again after a login response.
            RequestGetGuideAward();
        }

        private void RequestGetGuideAward()
        {
            RedeemNoviceGuideRewardReq req = new RedeemNoviceGuideRewardReq();
            // The reward id is the config's server_rsp, or 1 when there is no config or server_rsp
            // is 0.
            if (mConfig != null && mConfig.server_rsp != 0)
            {
                req.reward_id = mConfig.server_rsp;
            }
            else
            {
                req.reward_id = 1;
            }
            NetworkManagerSend.Instance.SendCmd(131132u, 131133u, req);
        }

        private void OnGetAwardSuccess(IExtensible rsp)
        {
            // Handlers are removed before building data and ending, so a later response or login
            // does not run this again.
            SimpleSingleton<BridgeZone>.Instance.Remove(131133u, OnGetAwardSuccess);
            SimpleSingleton<BridgeZone>.Instance.Remove(786433u, OnLoginRsp);
            //生成结算数据给战斗结算面板
            SendBattleEndData();
            EndGuide(true);
        }

        private void OpenBattleResultView(TimeoutInfo t)
        {
            // Removes its own timeout, hides every panel, then opens the result view with the
            // stored report.
            GlobalLogic.gTimer.RemoveTimeout(OpenBattleResultView);
            UIPanelManager.HideAllPanel(false);
            PanelEvents.notifier.DispatchCmd("PANEL_BATTLE_RESULT_RANK_OPEN", mGameReprtRsp);
            //退出战斗，适用当前引导
            SimpleSingleton<GuideManager>.Instance.IsInBattleGuide = false;
        }

        private void SendBattleEndData()
        {
            SimpleSingleton<DataManager>.Instance.GlobalData.CurGameID = 1u;
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.MAIN_VIEW;

            GameNotifyGameEnd gameReprtReq = new GameNotifyGameEnd();
            // Team 0 always wins this simulated ending.
            gameReprtReq.win_team = 0;
            mWinTeamId = TeamUtils.GetClientTeamID((int)gameReprtReq.win_team);
            gameReprtReq.game_id = 1;
            SimpleSingleton<BridgeMatch>.Instance.Test(11006, gameReprtReq);

            mGameReprtRsp = new ClientGameFinalReport();

            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            // game_duration stays at its default when there is no frame buffer or scene data.
            if (viewData != null && viewData.CurFrameBuffer != null && viewData.CurFrameBuffer.mSceneData != null)
            {
                mGameReprtRsp.game_duration = (uint)viewData.CurFrameBuffer.mSceneData.GameTime;
                
            }
            PbRoleGameInfo roleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetGameInfo();
            // Three cases: a config whose server_rsp is a key in X_NoviceReward gets that row's
            // gold, exp and rune chips. A config with server_rsp 0, or a key not in the table,
            // leaves the rewards unset. No config at all uses 500 gold, 90 exp and 10 chips.
            if(mConfig != null)
            {
                if(mConfig.server_rsp != 0)
                {
                    if(X_NoviceReward.Data.map.ContainsKey(mConfig.server_rsp))
                    {
                        X_NoviceReward.Data.Values value = X_NoviceReward.Data.map[mConfig.server_rsp];

                        roleInfo.silver_key_rewarded_today = value.gold;
                        roleInfo.exp_rewarded_this_week = value.exp;

                        mGameReprtRsp.reward_rune_chip = value.rune_chip;
                        mGameReprtRsp.silver_key_reward_final = (uint)value.gold;
                        mGameReprtRsp.exp_reward_final = (uint)value.exp;
                    }
                }
            }
            else
            {
                roleInfo.silver_key_rewarded_today = 500;
                roleInfo.exp_rewarded_this_week = 90;

                mGameReprtRsp.reward_rune_chip = 10;
                mGameReprtRsp.silver_key_reward_final = 500;
                mGameReprtRsp.exp_reward_final = 90;
            }

            // The limits come from constants and are set in every case.
            mGameReprtRsp.gold_reward_limit = (uint)E_ConstantValue.GetIntValue(E_ConstantValue.GOLD_REWARD_UPPER);
            mGameReprtRsp.exp_reward_limit = (uint)E_ConstantValue.GetIntValue(E_ConstantValue.EXP_REWARD_UPPER);
             mGameReprtRsp.silver_key_reward_limit = (uint)E_ConstantValue.GetIntValue(E_ConstantValue.GOLD_REWARD_UPPER);

            ConsistentData consistentData = new ConsistentData();
            // Per-hero rows are added only when a config exists; otherwise
            // game_end_consistent_data stays unset.
            if (mConfig != null)
            {
                //填充当前英雄所处的队伍ID及算总伤害
                ulong clientUid = GameConfig.uid;
                GlobalFunction funcInstance =  SimpleSingleton<GlobalFunction>.Instance;
                for (int i = 0; i < mHeroList.Count; ++i)
                {
                    ViewEntity tEntityData = mHeroList[i];
                    int heroId = tEntityData.Model.HeroinfoRecord.HeroId;
                    GameEndRoleData endData = new GameEndRoleData();
                    //这几个数据客户端就能统计到
                    endData.hero_id = (uint)heroId;
                    endData.team_id = (uint)tEntityData.Model.TeamId;
                    endData.total_damage = (uint)tEntityData.Model.HeroinfoRecord.HitTotal;
                    endData.total_cure = (uint)tEntityData.Model.HeroinfoRecord.CureTotal;
                    endData.total_damaged = (uint)tEntityData.Model.HeroinfoRecord.HurtTotal;
                    endData.is_mvp = tEntityData.Model.HeroinfoRecord.isMVP;
                    endData.kill_and_assist = (uint)tEntityData.Model.HeroinfoRecord.KillCount;
                    endData.death = (uint)tEntityData.Model.HeroinfoRecord.DeadCount;
                    // Talent level is one below the current level, so level 1 reports 0.
                    endData.talent_level = (uint)(mHeroList[i].Model.UiInfo.CurLevel - 1);
                    endData.is_king = false;
                    endData.card_id = (uint)GetCardId(heroId);
                    // 玩家uid
                    if (endData.team_id == 0)
                    {
                        endData.client_sid = (uint)( (long)clientUid + (long)i);
                    }
                    else
                    {

                        endData.client_sid = (uint)((long)clientUid + 100 + (long)i);
                    }
                    // uid is just the hero's position in mHeroList.
                    endData.uid = (ulong)i;
                    endData.game_result = funcInstance.GetCurTeamResultByTeamId(tEntityData.Model.TeamId);
                    consistentData.game_end_role_data.Add(endData);
                }
                mGameReprtRsp.game_end_consistent_data = consistentData;
            }

            //让玩家看结算
            GlobalLogic.gTimer.SetTimeout(OpenBattleResultView, 12);

        }

        /// <summary>
        /// Returns 0 when the hero has no auto-get card.
        /// </summary>
        private int GetCardId(int heroid)
        {
            X_Card.Data.Values cardData = CardConfigExt.GetAutoGetCardByHeriId(heroid);
            if(cardData == null)
            {
                return 0;
            }
            return cardData.id;
        }

        private void CreateHeroList()
        {
            XFragmentList<ViewEntity> list = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntitiesList;
            // An empty entity list returns without clearing, so heroes from an earlier call stay
            // in mHeroList.
            if (list.Count <= 0)
            {
                return;
            }
            else
            {
                mHeroList.Clear();
                for (int i = 0, c = list.Count; i < c; i++)
                {
                    ViewEntity tEntityData = list[i];
                    if (null != tEntityData)
                    {
                        int tType = tEntityData.EntityType;
                        // Only non-null entities of type HERO are kept, in list order.
                        if (tType == E_KernalEntityType.HERO)
                        {
                            mHeroList.Add(tEntityData);
                        }
                    }
                }
            }
        }
    }
}
