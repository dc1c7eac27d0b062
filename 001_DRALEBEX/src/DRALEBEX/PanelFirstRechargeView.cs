/*
 * Shows the first-recharge reward panel, featuring the reward hero whose ID is held in a game
 * constant. Init looks up the child widgets by path and fills the fixed texts, plus the hero's
 * name, role and description from the hero table. InitEvent hooks the buttons and a player-info
 * notification. OnShow picks between the buy and receive buttons from whether the player already
 * has the first-paid reward, and the notification reruns OnShow while the panel is open. Buying
 * opens the recharge panel, "More" opens the hero detail view, and receiving sends a redeem
 * request to the server.
 */
using proto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelFirstRechargeView : BasePanel
    {
        #region control
        private GameObject mBtnClose;
        private GameObject mBtnMore;
        private GameObject mBtnBuynow;
        private GameObject mPlayVideo;
        private GameObject mReceive;
        private Text mMoreText;
        private Text mBuynowText;
        private Text mReceiveText;
        private Text mHeroName;
        private Text mHeroType;
        private Text mBigHeroName;
        private Text mHeroDesc;
        #endregion

        /// <summary>
        /// Guards InitEvent and RemoveEvents so the handlers are added at most once and removed
        /// only after being added; without it a second InitEvent would hook each click handler
        /// twice.
        /// </summary>
        private bool mAddedEvents = false;
        /// <summary>
        /// Lets Dispose run its body only the first time it is called.
        /// </summary>
        private bool mDisposed = false;

        public PanelFirstRechargeView()
        {
            PanelType = EPanelType.ContentTips;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_FIRST_RECHARGE);
        }

        #region PanelMethod
        public override void Init()
        {
                   
            //control
            mBtnClose = FindChildObj("Close");
            // Paths are relative to the panel prefab; InitEvent, OnShow and InitComponentText read
            // these fields, so they depend on Init having filled them.
            mBtnMore = FindChildObj("bottom/More");
            mBtnBuynow = FindChildObj("bottom/Buynow");
            mReceive = FindChildObj("bottom/Receive");
            mMoreText = GetChildUIScript<Text>("bottom/More/Text");
            mBuynowText = GetChildUIScript<Text>("bottom/Buynow/Text");
            mReceiveText = GetChildUIScript<Text>("bottom/Receive/Text");
            mHeroName = GetChildUIScript<Text>("HeroInfo/Name");
            mHeroType = GetChildUIScript<Text>("HeroInfo/HeroType");
            // The video start button may be absent from the prefab, which is why InitEvent,
            // RemoveEvents and OnDestroy null-check it and not the other buttons.
            mPlayVideo = FindChildObj("VideoDisplay/startBtn");
            mBigHeroName=GetChildUIScript<Text>("HeroName");
            mHeroDesc = GetChildUIScript<Text>("Desc");
            InitComponentText();
        }

        private void InitComponentText()
        {
            // All three labels take their text from string-table IDs; the More label uses the
            // upper-case variant of its string.
            mMoreText.SetTextByUpperChar(63026);
            mBuynowText.SetTextById(64004);
            mReceiveText.SetTextById(4007);

            TBL.X_Hero.Data.Values config = null;
            // If the hero table has no row for the constant's hero ID, the four hero texts are
            // left as the prefab has them.
            if (TBL.X_Hero.Data.map.TryGetValue(E_ConstantValue.GetIntValue(E_ConstantParam.first_recharge_colon_reward_hero_ID), out config))
            {
                mHeroName.SetTextById(config.hero_name_e);
                mBigHeroName.SetTextByUpperChar(config.hero_name_e);
                // The hero's occupation value is offset by 103 to get a string ID, so occupation 2
                // reads string 105.
                mHeroType.SetTextById((int)config.occupation + 103);
                mHeroDesc.SetTextById(64024);
            }
        }

        public override void InitEvent()
        {
            if (mAddedEvents) { return; }
            mAddedEvents = true;
            UGUIClickHandler.Get(mBtnClose).onPointerClick += Close;
            UGUIClickHandler.Get(mBtnBuynow).onPointerClick += JumpToReChargeView;
            UGUIClickHandler.Get(mBtnMore).onPointerClick += JumpToHeroInfoView;
            UGUIClickHandler.Get(mReceive).onPointerClick += JumpToHeroDetailInfoView;
            if (mPlayVideo!=null)
            { UGUIClickHandler.Get(mPlayVideo).onPointerClick += PlayVideo; }
            // The player-info notification lets OnShow swap the buy and receive buttons as soon as
            // the reward state changes.
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
        }

        private void RemoveEvents()
        {
            if (!mAddedEvents)
            {
                return;
            }
            // The flag is cleared before the unhooking, so a second call returns at once.
            mAddedEvents = false;
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            // After OnDestroy has nulled the buttons, only the notifier is unregistered and the
            // click handlers are skipped.
            if (mBtnClose == null) { return; }
            UGUIClickHandler.Get(mBtnClose).onPointerClick -= Close;
            UGUIClickHandler.Get(mBtnBuynow).onPointerClick -= JumpToReChargeView;
            UGUIClickHandler.Get(mBtnMore).onPointerClick -= JumpToHeroInfoView;
            UGUIClickHandler.Get(mReceive).onPointerClick -= JumpToHeroDetailInfoView;
            if (mPlayVideo != null)
            { UGUIClickHandler.Get(mPlayVideo).onPointerClick -= PlayVideo; }
        }

        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            // A hidden panel ignores the update; OnShow runs again anyway when the panel is next
            // shown.
            if (IsOpen())
            {
                OnShow();
            }
        }

        private bool JumpToReChargeView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The panel hides itself before asking for the recharge panel, so the two are not
            // shown together.
            HidePanel();
            PanelEvents.notifier.DispatchCmd("PANEL_RECHARGE_OPEN");
            return true;
        }
        
        private bool JumpToHeroInfoView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            UIPanelManager.HidePanelByName("PanelMainView");
            HidePanel();
            // The selected hero ID is set before the open command is dispatched, so the detail
            // view opens on the reward hero.
            DataManager.Instance.GlobalData.CurHeroSystemSelectedHeroID = E_ConstantValue.GetIntValue(E_ConstantParam.first_recharge_colon_reward_hero_ID);
            PanelEvents.notifier.DispatchCmd("PANEL_HERO_DETAILINFO_OPEN");
            return true;
        }

        private bool JumpToHeroDetailInfoView(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The reward hero's ID, cast to uint, is sent as the item to redeem; the panel hides
            // right away and the reply is not handled here.
            PayRedeemFirstPayRewardReq req = new PayRedeemFirstPayRewardReq();
            HidePanel();
            req.reward_item_id = (uint)E_ConstantValue.GetIntValue(E_ConstantParam.first_recharge_colon_reward_hero_ID);
            NetworkManager.Instance.SendCmd(E_NetZoneCmd.PAY_REDEEM_FIRST_PAY_REWARD_REQ, req);
            return true;
        }

        private bool PlayVideo(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // The coroutine runs on GameLogic.Instance's runner.
            GameLogic.Instance.StartCoroutine(PlayMovice());
            return true;
        }

        IEnumerator PlayMovice()
        {
            // Waits one frame and then 0.3 s before clearing the screen to black and starting the
            // full-screen movie, which input can cancel; the second clear runs once the movie call
            // returns.
            yield return null;
            yield return new WaitForSeconds(0.3f);
            GL.Clear(clearDepth: true, clearColor: true, backgroundColor: Color.black);
            Handheld.PlayFullScreenMovie("FirstRecharge.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
            GL.Clear(clearDepth: true, clearColor: true, backgroundColor: Color.black);
        }

        public override void OnShow()
        {
            // Having the first-paid reward shows Receive and hides Buynow; otherwise Buynow is
            // shown and Receive hidden.
            if (DataManager.Instance.PlayerInfo.IsHasFirstPaidReward())
            {
                mReceive.SetActive2(true);
                mBtnBuynow.SetActive2(false);
            }
            else
            {
                mReceive.SetActive2(false);
                mBtnBuynow.SetActive2(true);
            }
        }

        public override void OnHide()
        {
        }

        public override void OnBack()
        {
        }

        public override void OnDestroy()
        {
            // Every handler on each button is dropped here, not just this panel's own, before the
            // references are nulled.
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnBuynow).RemoveAllHandler();
            UGUIClickHandler.Get(mBtnMore).RemoveAllHandler();
            UGUIClickHandler.Get(mReceive).RemoveAllHandler();
            if (mPlayVideo != null)
            { UGUIClickHandler.Get(mPlayVideo).RemoveAllHandler(); }
            mBtnClose = null;
            mBtnMore = null;
            mBtnBuynow = null;
            mPlayVideo = null;
            mReceive = null;
            mMoreText = null;
            mBuynowText = null;
            mReceiveText = null;
            mHeroName = null;
            mHeroType = null;
        }

        public override void Update()
        {

        }

        /// <summary>
        /// Wraps the item ID in a one-element list and sends it with 0 to the trial-hero show
        /// command, then hides this panel from the panel stack and hides the main view.
        /// </summary>
        public void HeroShow(uint itemId)
        {
            List<int> lvStageIDList = new List<int>();
            lvStageIDList.Add((int)itemId);
            object[] param = { lvStageIDList, 0 };
            PanelEvents.notifier.DispatchCmd("PANEL_TRIAL_HERO_SHOW", param);
            UIPanelManager.HidePanelByNameFromStack("PanelFirstRechargeView");
            UIPanelManager.HidePanelByName("PanelMainView");
        }
        #endregion

        private bool Close(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            // Goes back through the panel manager's stack rather than hiding only this panel.
            UIPanelManager.BackPanel();
            return true;
        }

        private void OpenBottomBtnView()
        {
            PanelEvents.notifier.DispatchCmdInt("PANEL_MAIN_SCENE_BOTTOM_OPEN", -1);
        }

        public override void Dispose()
        {
            if (mDisposed) { return; } else { mDisposed = true; }
            base.Dispose();
            // RemoveEvents runs before the fields are replaced by TryDispose's result, because it
            // reads those fields to unhook the click handlers.
            RemoveEvents();
            mBtnClose = mBtnClose.TryDispose();
            mBtnMore = mBtnMore.TryDispose();
            mBtnBuynow = mBtnBuynow.TryDispose();
            mPlayVideo = mPlayVideo.TryDispose();
            mReceive = mReceive.TryDispose();
            mMoreText = mMoreText.TryDispose();
            mBuynowText = mBuynowText.TryDispose();
            mReceiveText = mReceiveText.TryDispose();
            mHeroName = mHeroName.TryDispose();
            mHeroType = mHeroType.TryDispose();
        }
    }
}
