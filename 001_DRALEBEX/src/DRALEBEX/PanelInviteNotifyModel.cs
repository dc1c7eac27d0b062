/*
 * Singleton store of received game invitations, where each InvitationRecorder holds the inviter,
 * game mode, invite type, team size and team leader. The newest entry is taken as the current one.
 */
using System.Collections.Generic;
using UnityEngine;
using proto;
using System;


namespace DRALEBEX
{
    public class PanelInviteNotifyModel : SimpleSingleton<PanelInviteNotifyModel>
    {
        public class InviteType
        {
            public static int FRIEND = 0;
            public static int TEAM = 1;
        }
        public class InvitationRecorder {
            public ulong from_uid = 0;  //邀请者id
            public uint GameMode = 0;
            public int Type = 0;  //1表示队友邀请  0表示好友邀请
            public uint team_max_count = 0;
            public ulong match_group_leader_uid = 0; //队长uid
        }
        public List<InvitationRecorder> InvitateGameModeList = new List<InvitationRecorder>();
        public bool isAgreeInvitationState = false;
        public InvitationRecorder CurInvitationRecorder = null;


        public InvitationRecorder GetCurInvitation()
        {
            // Reads the last element, so the list must not be empty; on an empty list index -1
            // throws ArgumentOutOfRangeException.
            return InvitateGameModeList[InvitateGameModeList.Count - 1];
        }
    }
}
