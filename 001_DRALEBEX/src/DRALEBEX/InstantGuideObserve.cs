/*
 * Runs a guide step at once: StartGuide goes through RealGuideStart and DoDelayTimeOut straight to
 * DoGuide within the same call, so subclasses put their work in DoGuide.
 */
namespace DRALEBEX
{
    public class InstantGuideObserve : BaseViewGuideObserve /*瞬时的引导*/
    {
        public InstantGuideObserve()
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
        protected override void DoDelayTimeOut()
        /*延时时间走完之后执行该函数*/
        {
            DoGuide();
        }





    }
}
