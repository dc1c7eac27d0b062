/*
 * Shows a head tip for delay_time on the battle LateTimer, then hides it and ends the guide. Steam
 * builds use the Steam description id; other builds use the regular one.
 */
using UnityEngine;
namespace DRALEBEX
{
    public class ShowHeadTipsGuideObserve : InstantGuideObserve
    {
        /// <summary>
        /// The pending hide timer. OnCloseTips nulls it before calling EndGuide, and EndGuide
        /// cancels it if the guide ends early.
        /// </summary>
        private TimeoutInfo mTi;
        public ShowHeadTipsGuideObserve() { }
        public override void EndGuide(bool playNext = true)
        {
            NewGuideHeadTips.Hide();
            base.EndGuide(playNext);
            if (mTi != null)
            {
                mTi.Cancel();
                mTi = null;
            }
        }
        protected override void DoGuide()
        {
            if (SystemSetModel.IsSteam)
            {
                NewGuideHeadTips.ShowTips(this.mConfig.Steam_desc_id);
            }
            else
            {
                NewGuideHeadTips.ShowTips(this.mConfig.desc_id);
            }
            this.mTi = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnCloseTips, this.mConfig.delay_time);
        }
        private void OnCloseTips(TimeoutInfo ti)
        {
            this.mTi = null;
            this.EndGuide(true);
        }
    }
}
