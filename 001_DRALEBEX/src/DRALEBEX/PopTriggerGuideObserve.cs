/*
 * Watches the battle for one configured trigger and, once it fires, freezes the game and shows a
 * tip popup. DoGuide caches the player, the first castle with team id 1, the guide type and the
 * battle mode. It then registers one per-frame handler on the battle LateTimer, chosen by the
 * type. Each handler first requires the current scene mode to equal the configured battle_mode.
 * When its condition holds, the handler shows the popup, removes itself and stops the
 * GuideManager. Closing the popup ends this guide, unfreezes frames and AI, and restarts the
 * GuideManager.
 */
using UnityEngine;

namespace DRALEBEX
{
    //触发型
    public class PopTriggerGuideObserve : BaseViewGuideObserve
    {
        /// <summary>
        /// The player view entity, fetched when DoGuide runs; each handler skips its check while
        /// this is null.
        /// </summary>
        private ViewEntity player;
        /// <summary>
        /// The first castle whose model TeamId is 1. Only the near-tower check uses it, and that
        /// check never fires while this stays null.
        /// </summary>
        private ViewEntity castle;
        private E_GuideType type;	//指引类型
        /// <summary>
        /// Compared each frame with the current scene mode, so a trigger fires only in the battle
        /// mode this guide was configured for.
        /// </summary>
        private int mode;	//玩法模式

        public PopTriggerGuideObserve()
        {
        }

        public override void StartGuide()
        {
            this.RealGuideStart();
        }
        protected override void RealGuideStart()
        {
            this.DoDelayTimeOut();
        }
        protected override void DoGuide()
        {
            this.player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            this.type = (E_GuideType)mConfig.type;	//取得指引类型
            this.mode = mConfig.battle_mode;
            if (gameViewData != null && gameViewData.VecCastles != null)
            {
                var vecCastles = gameViewData.VecCastles;
                var count = vecCastles.Count;
                for (var i = 0; i < count; ++i)
                {
                    if (vecCastles[i].Model.TeamId == 1)
                    {
                        this.castle = vecCastles[i];
                        break;
                    }
                }
            }
            // Any other guide type registers no handler and shows no popup here.
            switch (this.type)
            {
                case E_GuideType.GUIDE_ENTER_GRASS:	//进入草丛
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnEnterGuideEnterGrass);
                    break;
                case E_GuideType.GUIDE_NEAR_BLODD:	//血量是否到达指定范围内
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnEnterGuideNearBlood);
                    break;
                case E_GuideType.GUIDE_NEAR_TOWER:	//与敌方基座的距离
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnEnterGuideNearTower);
                    break;
                case E_GuideType.GUIDE_PLAYER_RELIVE:	//玩家角色复活
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnEnterGuidePlayerRelive);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Freezes frame updates and stops the AI before the popup; OnCloseTips undoes both. Unlike
        /// the type-3 guide, raw_name is passed as the last argument instead of null.
        /// </summary>
        void ShowPopView()
        {
            VExtUtils.SetFramePaused(true);
            VMConfig.GmAIStop = true;
            GuideBaseControlPopTips panel = (UIPanelManager.PopPanel("GuideBaseControlPopTips") as GuideBaseControlPopTips);
            if (SystemSetModel.IsSteam)
            {
                panel.SetParam(type, mConfig.duration, mConfig.is_lock, mConfig.title_id, mConfig.Steam_desc_id, mConfig.raw_name);
            }
            else
            {
                panel.SetParam(type, mConfig.duration, mConfig.is_lock, mConfig.title_id, mConfig.desc_id, mConfig.raw_name);
            }
            panel.CloseCallBack = OnCloseTips;
        }
        bool OnEnterGuideNearBlood(float t)
        {
            if (player != null && player.Model != null && player.Model.UiInfo != null && mConfig != null && mode == SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType)
            {
                // Hp is truncated to an int and compared with percent_value as a plain number:
                // CurHp 29.7 becomes 29, which fires when percent_value is 29 or more.
                int curHp = (int)player.Model.UiInfo.CurHp;
                if (curHp <= mConfig.percent_value)
                {
                    ShowPopView();
                    // Removing the handler right after it fires makes each trigger one-shot.
                    BattleTimer.TryRemoveLateTimerHandler(OnEnterGuideNearBlood);
                    // This StopGuide is paired with the RestartGuide call in OnCloseTips.
                    SimpleSingleton<GuideManager>.Instance.StopGuide();
                }
            }
            return false;
        }

        bool OnEnterGuideEnterGrass(float t)
        {
            if (player != null && player.Model != null && player.Model.HideInfo != null && mode == SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType)
            {
                var IsInGrass = player.Model.HideInfo.IsInGrass;
                if (IsInGrass)
                {
                    // Here the handler is removed and the manager stopped before the popup is
                    // shown, the reverse of the other handlers; the outcome is the same one-shot
                    // trigger.
                    BattleTimer.TryRemoveLateTimerHandler(OnEnterGuideEnterGrass);
                    SimpleSingleton<GuideManager>.Instance.StopGuide();
                    ShowPopView();
                }
            }
            return false;
        }

        bool OnEnterGuideNearTower(float f)
        {
            // The distance is measured in 3D and includes height. A player 6 m across and 5 m
            // above the castle is about 7.8 m away, so the trigger fires.
            if (player != null && castle != null && mode == SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType && Vector3.Distance(player.mTransform.position, castle.mTransform.position) <= 8)
            {//小于等于8米算到达范围内
                ShowPopView();
                BattleTimer.TryRemoveLateTimerHandler(OnEnterGuideNearTower);
                SimpleSingleton<GuideManager>.Instance.StopGuide();
            }
            return false;
        }

        bool OnEnterGuidePlayerRelive(float t)
        {
            if (player != null && player.Model != null && player.Model.UiInfo != null && mConfig != null && mode == SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType)
            {
                if (player != null && player.Model != null)
                {
                    VCameraCtrl vcc = player.mVCameraCtrl;
                    // Fires once the player is dead and the rebirth countdown has reached zero or
                    // below.
                    if (player.Model.IsDead && player.Model.UiInfo.ReBornTime <= 0)
                    {
                        ShowPopView();
                        BattleTimer.TryRemoveLateTimerHandler(OnEnterGuidePlayerRelive);
                        SimpleSingleton<GuideManager>.Instance.StopGuide();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Ends this guide first, then undoes the freeze and AI stop from ShowPopView and restarts
        /// the manager that the handler stopped.
        /// </summary>
        void OnCloseTips()
        {
            this.EndGuide(true);
            VExtUtils.SetFramePaused(false);
            VMConfig.GmAIStop = false;
            SimpleSingleton<GuideManager>.Instance.RestartGuide();
        }
    }
}
