/*
 * Singleton that closes or opens the spawn-area gates found on BornPos.Current and then announces
 * the change through E_GameEvent. Closing turns on every object in the A and B gate lists and
 * turns off both entries of all six UnVanish lists. Opening turns the gate lists off and shows one
 * of the two entries in each UnVanish list, chosen by whether the local player is on team 0. The
 * gate objects are updated before the event is dispatched, so listeners see the new state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class OpenGateLogic : SimpleSingleton<OpenGateLogic>
    {
        //重置所有闸门状态
        public void ResetAllGate()
        {
            // true means gates closed: gate lists active and UnVanish objects hidden.
            this.SetGateEnabled(true);

            E_GameEvent.sNotifier.DispatchCmd("GATE_RESETED", null);
        }

        //打开闸门
        public void OpenGate()
        {
            // false opens the gates and shows the team-specific UnVanish objects.
            this.SetGateEnabled(false);

            E_GameEvent.sNotifier.DispatchCmd("GATE_OPENED", null);
        }

        void SetGateEnabled(bool value)
        {
            // Requires BornPos.Current to be set; every list below is read from it.
            var bp = BornPos.Current;
            SetListEnabled(bp.GateAList, value);
            SetListEnabled(bp.GateBList, value);

            if (value)
            {
                SetUnVanishGateClose(bp.UnVanishGateAList0);
                SetUnVanishGateClose(bp.UnVanishGateAList1);
                SetUnVanishGateClose(bp.UnVanishGateAList2);
                SetUnVanishGateClose(bp.UnVanishGateBList0);
                SetUnVanishGateClose(bp.UnVanishGateBList1);
                SetUnVanishGateClose(bp.UnVanishGateBList2);
            }
            else
            {
                SetUnVanishGateByTeam(bp);
            }            
        }

        /// <summary>
        /// Null entries are skipped; all others get the requested active state.
        /// </summary>
        void SetListEnabled(List<DescInfo> list, bool value)
        {
            var cnt = list.Count;
            for (int i = 0; i < cnt; i++)
            {
                var gate = list[i];
                if (gate != null)
                {
                    gate.gameObject.SetActive2(value);
                }
            }
        }

        /// <summary>
        /// Hides every non-null object in the list, not just the first two.
        /// </summary>
        void SetUnVanishGateClose(List<GameObject> list)
        {
            var cnt = list.Count;
            for (int i = 0; i < cnt; i++)
            {
                var gate = list[i];
                if (gate != null)
                {
                    gate.SetActive2(false);
                }
            }
        }

        void SetUnVanishGateByTeam(BornPos bp)
        {
            // Without a player or model, the UnVanish objects keep their previous state.
            var player = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if (player != null && player.Model != null)
            {
                // Team 0 counts as team A; every other team id counts as B.
                bool isTeamA = player.Model.TeamId == 0;
                this.SetUnVanishGateEnabled(bp.UnVanishGateAList0, true, isTeamA);
                this.SetUnVanishGateEnabled(bp.UnVanishGateAList1, true, isTeamA);
                this.SetUnVanishGateEnabled(bp.UnVanishGateAList2, true, isTeamA);

                this.SetUnVanishGateEnabled(bp.UnVanishGateBList0, false, isTeamA);
                this.SetUnVanishGateEnabled(bp.UnVanishGateBList1, false, isTeamA);
                this.SetUnVanishGateEnabled(bp.UnVanishGateBList2, false, isTeamA);
            }
        }

        /// <summary>
        /// Only entries 0 and 1 change, and lists with fewer than two entries are left as they are.
        /// In an A list, a team A player sees entry 1; in a B list, entry 0. Example: a team 1
        /// player on an A list gets entry 0 on and entry 1 off.
        /// </summary>
        void SetUnVanishGateEnabled(List<GameObject> list, bool aList, bool isTeamA)
        {
            if(list.Count >= 2)
            {
                if (aList == true)
                {
                    if (isTeamA)
                    {
                        list[0].SetActive2(false);
                        list[1].SetActive2(true);
                    }
                    else
                    {
                        list[0].SetActive2(true);
                        list[1].SetActive2(false);
                    }
                }
                else
                {
                    if (isTeamA)
                    {
                        list[0].SetActive2(true);
                        list[1].SetActive2(false);
                    }
                    else
                    {
                        list[0].SetActive2(false);
                        list[1].SetActive2(true);
                    }
                }
            }
        }
    }
}
