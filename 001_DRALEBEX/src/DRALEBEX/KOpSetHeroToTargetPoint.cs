/*
 * Moves a target entity straight to a position in one step, with both the entity and the position
 * read from the parent action's parameters.
 */
namespace DRALEBEX
{
    public class KOpSetHeroToTargetPoint : KInstantAction
    {
        public SetHeroToTargetPointActionInfo Model;

        private KernalEntity mTargetDesc;
        private Vec3 mPos;

        public KOpSetHeroToTargetPoint()
        {
            Model = new SetHeroToTargetPointActionInfo();
            this.SetEditorInfo(Model);
        }

        public static new void SetUp(KActionReflector R)
        { R.Regist<KOpSetHeroToTargetPoint>(E_KActionType.KOpSetHeroToTargetPoint, "直接把角色丢到某一点上"); }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as SetHeroToTargetPointActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.SetParamValue<KernalEntity>(parent, Model.Target, out mTargetDesc);
            this.SetParamValue_Vec3(parent, Model.Pos, out mPos);

            // A null target skips the move and raises neither event.
            if (null != mTargetDesc)
            {
                // Event 1 fires before the move and event 2 after it, so handlers can act on the
                // old and the new position.
                EventTiming(1, null);

                mTargetDesc.Transform.position = mPos;

                var display = mTargetDesc.KDisplay;
                // The display is synced right after the logic position changes, so the shown model
                // matches the new position.
                display.SyncPosAndRot();

                EventTiming(2, null);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();

            switch (id)
            {
                // Parameter 1 is the entity that was moved, or null when none was given.
                case 1:
                    ret.O = mTargetDesc;
                    break;

                default:
                    break;
            }

            return ret;
        }
    }
}
