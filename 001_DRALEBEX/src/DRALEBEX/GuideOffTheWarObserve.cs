/*
 * Instant guide step that sets VMConfig.GuideRecoverOffWar from the config and then ends.
 */
namespace DRALEBEX
{
    /// <summary> 关闭恢复脱战瞬间满血满蓝引导 </summary>
    public class GuideOffTheWarObserve : InstantGuideObserve
    {
        public GuideOffTheWarObserve()
            : base()
        {
        }

        protected override void DoGuide()
        {
            ViewEntity playerEntity = SimpleSingleton<VMCache>.Instance.GetPlayer();
            int isRecover = mConfig.is_recover;
            // is_recover 0 turns GuideRecoverOffWar on; any other value, e.g. 1, turns it off.
            if (isRecover == 0)
            {
                VMConfig.GuideRecoverOffWar = true;
            }
            else
            {
                VMConfig.GuideRecoverOffWar = false;
            }
            EndGuide();
        }
    }
}
