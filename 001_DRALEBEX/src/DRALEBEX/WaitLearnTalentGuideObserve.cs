/*
 * Waits for the RECV_TALENT_CMD battle event and ends the step when it arrives, and EndGuide
 * removes the listener. On Steam the step shows head tip 20113 instead of running the base
 * DoGuide, and it hides that tip again when the event arrives.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class WaitLearnTalentGuideObserve : InstantGuideObserve
    {
        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            E_BattleEvent.sNotifier.Remove("RECV_TALENT_CMD", OnLearnedTalent);
        }

        protected override void DoGuide()
        {
            // Registered first, on both paths, so the EndGuide that base.DoGuide runs on a missing
            // target removes it again.
            E_BattleEvent.sNotifier.Regist("RECV_TALENT_CMD", OnLearnedTalent);
            if (SystemSetModel.IsSteam)
            {
                NewGuideHeadTips.ShowTips(20113);
            }
            else
            {
                base.DoGuide();

            }
        }

        void OnLearnedTalent(ref EventArguments e)
        {
            if (SystemSetModel.IsSteam)
            {
                NewGuideHeadTips.Hide();
            }
            // EndGuide is called with its default playNext of true.
            EndGuide();
        }
    }
}
