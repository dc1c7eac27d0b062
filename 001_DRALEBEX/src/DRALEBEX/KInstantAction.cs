
/*
 * Base for actions that finish on their first update, and that forward parameter lookups in a
 * second id range to their parent.
 */
namespace DRALEBEX
{
    public abstract class KInstantAction : KBaseAction
    {
        public const int Section = 10000;
        protected KBaseAction parent;

        protected KInstantAction() { }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.parent = parent;
        }

        public override sealed CommonActionParam GetParentActionParam(int id)
        {
            // Ids above Section go to the parent with Section subtracted, so 10003 asks the parent
            // for 3. Exactly 10000 stays local.
            if (id > Section)
            {
                return parent.GetParentActionParam(id - Section);
            }
            return GetInstantActionParam(id);
        }

        protected virtual CommonActionParam GetInstantActionParam(int id)
        {
            return default(CommonActionParam);
        }
    }
}
