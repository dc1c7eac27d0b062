/*
 * Guide step that, when started, at once marks the game as beginning from the first guide and
 * reports the first guide complete with true. Ending it clears IsInFirstGuide.
 */
namespace DRALEBEX
{
    /// <summary> 第一次进入战斗新手教程 </summary>
    public class FirstGuideObserve : BaseViewGuideObserve
    {
        public FirstGuideObserve()
            : base()
        {
        }

        public override void EndGuide(bool playNext = true)
        {
            // The caller's playNext is ignored; false is always passed to the base.
            base.EndGuide(false);
            SimpleSingleton<GuideManager>.Instance.IsInFirstGuide = false;
        }

        public override void StartGuide()
        {
            DoGuide();
        }

        protected override void DoGuide()
        {
            OnSubmitClick();
        }

        private void OnSubmitClick()
        {
            SimpleSingleton<GuideManager>.Instance.IsBeginFromFirstGuide = true;
            SimpleSingleton<GuideManager>.Instance.FirstGuideComplete(true);
        }

        private void OnCancelClick()
        {
            SimpleSingleton<GuideManager>.Instance.FirstGuideComplete(false);
            SimpleSingleton<GuideManager>.Instance.GetGuideAward();
            SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(0, true, true);
        }
    }
}
