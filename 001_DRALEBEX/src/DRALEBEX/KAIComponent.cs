/*
 * Base AI component: OnUpdate returns false while SetPaused(true) is in effect and otherwise
 * defers to DoUpdate, which subclasses override along with Init and Start.
 */
namespace DRALEBEX
{
    public class KAIComponent : KernalComponent
    {
        protected bool mIsPaused;

        public virtual void Init()
        { }

        public void SetPaused(bool value)
        {
            mIsPaused = value;
        }

        public virtual void Start()
        { }

        public override bool OnUpdate()
        {
            return mIsPaused ? false : DoUpdate();
        }

        protected virtual bool DoUpdate()
        {
            return false;

        }
    }
}
