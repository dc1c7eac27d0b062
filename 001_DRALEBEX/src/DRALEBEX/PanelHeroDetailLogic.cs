/*
 * Drives the hero detail panel. Opening it first hides every panel in the canvas and then shows
 * the detail view. Card level-up and use-card responses are not handled here; they are
 * re-dispatched as panel events with the response as the parameter. The skin response shows a tip.
 * A player info update refreshes the open view and is always forwarded to Lua.
 */
using UnityEngine;
using proto;
using ProtoBuf;

namespace DRALEBEX
{
    public class PanelHeroDetailLogic : BasePanelLogic
    {
        bool mDisposed = false;
        public PanelHeroDetailLogic()
        {
        }

        public override void Active()
        {
            // Unlike the other panels here, Active clears the canvas before showing its view.
            UIPanelManager.HideAllPanelInCanvas(false);
            mView = UIPanelManager.ShowPanel("PanelHeroDetailView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {

            PanelEvents.notifier.Regist("PANEL_HERO_DETAILINFO_OPEN", OnOpen);


            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MAIN_CARD_LEVEL_UP_RSP, OnLevelUpCardRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MAIN_CARD_USE_CARD_RSP, OnUseCardRsp);

            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MAIN_HERO_USE_SKIN_RSP, OnUseSKinRsp);


            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
        }

        /// <summary>
        /// Success shows text 117; failure shows the error note for ret.
        /// </summary>
        void OnUseSKinRsp(IExtensible rsp)
        {
            HeroUseSkinRsp hRsp = rsp as HeroUseSkinRsp;

            if (hRsp.ret.ret == 0)
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(117));

            }
            else
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetErrorNoteStringById(hRsp.ret), true, false, 0);
            }
        }

        /// <summary>
        /// Passes the response on unchanged under a panel event named after the command, so other
        /// listeners handle it.
        /// </summary>
        void OnLevelUpCardRsp(IExtensible rsp)
        {
            PanelEvents.notifier.DispatchCmd("MAIN_CARD_LEVEL_UP_RSP", rsp);

        }

        /// <summary>
        /// Lua receives UPDATE_PLAYER_INFO even when the panel is closed.
        /// </summary>
        void OnUpdatePlayerInfo(ref EventArguments e)
        {

            if (mView != null && mView.IsOpen())
            {
                PanelHeroDetailView hView = mView as PanelHeroDetailView;
                hView.UpdateView();
            }

            LuaMsgPipe.SendToLua("UPDATE_PLAYER_INFO", null);
        }

        void OnUseCardRsp(IExtensible rsp)
        {

            PanelEvents.notifier.DispatchCmd("MAIN_CARD_USE_CARD_RSP", rsp);
        }


        void OnOpen(ref EventArguments e)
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

        /// <summary>
        /// Runs once: base.Dispose first, then removal of the two panel events and the three zone
        /// commands, each group behind its own existence check.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;

            base.Dispose();
            if (PanelEvents.notifier != null)
            {
                PanelEvents.notifier.Remove("PANEL_HERO_DETAILINFO_OPEN", OnOpen);

                PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);


            }
            if (SimpleSingleton<BridgeZone>.HasInstance())
            {
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MAIN_CARD_LEVEL_UP_RSP, OnLevelUpCardRsp);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MAIN_CARD_USE_CARD_RSP, OnUseCardRsp);

                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MAIN_HERO_USE_SKIN_RSP, OnUseSKinRsp);
            }
        }
    }
}
