/*
 * Shows the GuideDialog panel with an image, a text id and a duration from the config. The step
 * ends either right after the panel is shown or when the dialog closes. StartGuide goes straight
 * to RealGuideStart, which only calls the base DoDelayTimeOut.
 */
namespace DRALEBEX
{
    /// <summary> 引导时截起一张图片（显示后点击一次继续） </summary>
    public class GuideDialogObserve : BaseViewGuideObserve
    {
        public GuideDialogObserve()
            : base()
        {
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
            GuideDialog dialog = UIPanelManager.PopPanel("GuideDialog") as GuideDialog;
            // On Steam the Steam_desc_id text is used instead of desc_id; the image and duration
            // are the same.
            if (SystemSetModel.IsSteam) 
            {
                dialog.SetRawImg(mConfig.raw_name, mConfig.Steam_desc_id, mConfig.duration);
            }
            else
            {
                dialog.SetRawImg(mConfig.raw_name, mConfig.desc_id, mConfig.duration);
            }
            // 特殊 delay_time 为1时直接结束
            if (mConfig.delay_time == 1f)
            {
                EndGuide();
            }
            else 
            {
                // Otherwise the step stays open until the dialog invokes CloseCallBack.
                dialog.CloseCallBack = this.OnCloseTips;
            }
        }

        private void OnCloseTips()
        {
            EndGuide();
        }
    }
}
