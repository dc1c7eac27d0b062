/*
 * Instant guide step that has GuideManager grant the guide award and then ends itself.
 */
namespace DRALEBEX
{
    /// <summary> 领取助战奖励 </summary>
    public class GetGuideAwardGuideObserve : InstantGuideObserve
    {
        public GetGuideAwardGuideObserve()
            : base()
        {
        }

        protected override void DoGuide()
        {
            SimpleSingleton<GuideManager>.Instance.GetGuideAward();
            EndGuide();
        }
    }
}
