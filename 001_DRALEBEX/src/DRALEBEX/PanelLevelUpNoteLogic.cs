/*
 * Shows the level-up note when the server pushes a level gain for the local player. OnLevelUp
 * keeps only pushes whose packet header uid matches the player's own uid, stores the push in
 * PlayerInfo.LevelUpNoteData and raises the shared IsNeedToShowLevelUpNote flag. CheckLevelUp then
 * refreshes an open note, or opens it if the main view is showing, and clears the flag in both
 * cases. If neither is open the flag stays set, so a later CheckLevelUp call can still show the
 * note.
 */
namespace DRALEBEX
{
    using ProtoBuf;
    using proto;
    using Prime31;
    using static DRALEBEX.StateEnum;
    using System;
    using System.Collections.Generic;

    public class PanelLevelUpNoteLogic : BasePanelLogic
    {
        private bool mAddedEvents;
        private bool mDisposed;

        public PanelLevelUpNoteLogic()
        {
        }

        public override void Active()
        {
            this.mView = UIPanelManager.ShowPanelByCanvas2("PanelLevelUpNote", null);
            this.mView.mLogic = this;
        }

        public override void InitEvent()
        {
            if (!this.mAddedEvents)
            {
                this.mAddedEvents = true;
                PanelEvents.notifier.Regist("PANEL_OPEN_LEVEL_UP_NOTE", new Notifier.Eventhandler(this.Open));
                SimpleSingleton<BridgeZone>.Instance.Regist(0x3010, new Action<IExtensible>(this.OnLevelUp));
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void CheckLevelUp()
        {
            // The flag is cleared only when the note is actually displayed or refreshed, so a
            // pending note is kept until the main view is up.
            if (SimpleSingleton<DataManager>.Instance.GlobalData.IsNeedToShowLevelUpNote)
            {
                if ((this.mView != null) && this.mView.IsOpen())
                {
                    (this.mView as PanelLevelUpNoteView).UpdateView();
                    SimpleSingleton<DataManager>.Instance.GlobalData.IsNeedToShowLevelUpNote = false;
                }
                else if (UIPanelManager.IsOpen("PanelMainView"))
                {
                    SimpleSingleton<DataManager>.Instance.GlobalData.IsNeedToShowLevelUpNote = false;
                    this.Active();
                }
            }
        }

        public override void Dispose()
        {
            if (!this.mDisposed)
            {
                this.mDisposed = true;
                // Base cleanup runs first, then the handlers are unregistered; the guard makes
                // repeat calls do nothing.
                base.Dispose();
                this.RemoveEvents();
            }
        }

        private void OnLevelUp(IExtensible Rsp)
        {
            if (SimpleSingleton<NetworkManager>.HasInstance())
            {
                // The uid comes from the header of the packet just decoded, so a push for any
                // other role is ignored by the comparison below.
                ulong uid = (ulong) SimpleSingleton<NetworkManager>.Instance.GetDecoder().RecvHead.uid;
                if (SimpleSingleton<DataManager>.Instance.PlayerInfo != null)
                {
                    ulong myUid = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetMyUID();
                    if (uid == myUid)
                    {
                        ClientPushAddLevel level = Rsp as ClientPushAddLevel;
                        if (level != null)
                        {
                            SimpleSingleton<DataManager>.Instance.GlobalData.IsNeedToShowLevelUpNote = true;
                            SimpleSingleton<DataManager>.Instance.PlayerInfo.LevelUpNoteData = level;
                            this.CheckLevelUp();
                            // Analytics events go out on every fifth level: new level 10 gives 10
                            // % 5 == 0 and is sent, level 7 is not, and level 0 is excluded by the
                            // first test.
                            if ((level.new_level > 0) && ((level.new_level % 5) == 0))
                            {
                                Dictionary<string, string> eventValues = new Dictionary<string, string>();
                                eventValues.Add("af_level", level.new_level.ToString());
                                AppsFlyerSdk.trackRichEvent("af_level_achieved", eventValues);
                                Dictionary<string, string> keyValues = new Dictionary<string, string>();
                                keyValues.Add("dralebex_fb_level", level.new_level.ToString());
                                FaceBookIAB.SendEventToFaceBook("dralebex_fb_tutorial_completion", keyValues);
                            }
                        }
                    }
                }
            }
        }

        public void Open(ref EventArguments e)
        {
            this.Active();
        }

        private void RemoveEvents()
        {
            // mAddedEvents pairs removal with InitEvent, so the handlers are removed only once.
            if (this.mAddedEvents)
            {
                this.mAddedEvents = false;
                PanelEvents.notifier.Remove("PANEL_OPEN_LEVEL_UP_NOTE", new Notifier.Eventhandler(this.Open));
                SimpleSingleton<BridgeZone>.Instance.Remove(0x3010, new Action<IExtensible>(this.OnLevelUp));
            }
        }

        public override void Update()
        {
        }
    }
}
