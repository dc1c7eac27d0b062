/*
 * Pauses frame updates and shows the BattleGuidePopTips panel with a text and an image from the
 * config. Closing the panel ends the step, and EndGuide lifts the pause. StartGuide goes straight
 * to RealGuideStart, which only calls the base DoDelayTimeOut.
 */
namespace DRALEBEX
{
    /// <summary> 引导-打开文字提示(冻结表现) </summary>
    public class OpenPopTipsGuideObserve : BaseViewGuideObserve
    {
        public OpenPopTipsGuideObserve()
            : base()
        { 
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            // Runs on every end, so the pause from DoGuide is lifted even if the panel never
            // closed.
            VExtUtils.SetFramePaused(false);
        }

        public override void StartGuide()
        {
            RealGuideStart();
        }

        protected override void RealGuideStart()
        {
            DoDelayTimeOut();
        }

        protected override void DoGuide()
        {
            VExtUtils.SetFramePaused(true);
            BattleGuidePopTips pop = UIPanelManager.PopPanel("BattleGuidePopTips") as BattleGuidePopTips;
            // desc_id is always resolved; on Steam its text is replaced by Steam_desc_id's.
            string msg = mConfig.desc_id.GetStringById();
            if (SystemSetModel.IsSteam)
            {
                msg = mConfig.Steam_desc_id.GetStringById();
            }
            string imgName = mConfig.raw_name;
            pop.ShowTips(msg, imgName, OnCloseTips);
        }
        
        private void OnCloseTips()
        {
            EndGuide();
        }
    }
}
