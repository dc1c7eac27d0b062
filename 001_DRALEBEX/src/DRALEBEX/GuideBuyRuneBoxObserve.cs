namespace DRALEBEX
{
    /// <summary> 购买符文盲盒（单次） </summary>
    public class GuideBuyRuneBoxObserve : BaseViewGuideObserve
    {
        /// <summary>
        /// Every override only forwards to the base class. EndGuide and Pause pass their arguments,
        /// playNext and closeGuideView, on to the base class.
        /// </summary>
        public GuideBuyRuneBoxObserve()
            : base()
        {
        }

        protected override void DoGuide()
        {
            base.DoGuide();
        }

        public override void Setup(TBL.X_NewGuide.Data.Values data)
        {
            base.Setup(data);
        }

        public override void StartGuide()
        {
            base.StartGuide();
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
        }

        public override void Pause(bool closeGuideView = true)
        {
            base.Pause(closeGuideView);
        }

        public override bool IsEnd()
        {
            return base.IsEnd();
        }
    }
}
