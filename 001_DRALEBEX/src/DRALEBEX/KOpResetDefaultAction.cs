/*
 * Restores the caster's animation set to its defaults in Start: the idle, reload, move, walk and
 * run acts, plus clearing the exchange string. Timing 1 fires even when the entity has no
 * animation component, and UpdateSelf finishes on the first update. GetParentActionParam returns
 * an empty parameter for every id.
 */
namespace DRALEBEX
{
    public class KOpResetDefaultAction : KBaseAction
    {
        public ResetDefaultActionActionInfo Model;

        public KOpResetDefaultAction()
        {
            Model = new ResetDefaultActionActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpResetDefaultAction>(E_KActionType.KOpResetDefaultAction, "重置所有动作原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ResetDefaultActionActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam CommonActionParam = new CommonActionParam();
            return CommonActionParam;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KAnimComponent Anim = SkillInfo.Entity.KAnim;
            if (Anim != null)
             {
                Anim.SetUpActIdleDefault();
                Anim.SetIdleActDefault();
                Anim.SetReloadDefault();
                Anim.SetUpActMoveDefault();
                Anim.SetWalkActDefault();
                Anim.SetRunActDefault();
                Anim.SetExChangeStringEmpty();

                Anim = null;
            }
            EventTiming(1);
        }

        protected override void Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// Empty override with no base call, so this action does nothing at that point.
        /// </summary>
        protected override void OnBeforeReset()
        {
        }


        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
