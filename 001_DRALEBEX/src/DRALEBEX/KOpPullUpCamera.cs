/*
 * Asks the caster's display to pull up the camera, passing Model.TotalHeight and Model.IsUp, and
 * then finishes on the first update.
 */
namespace DRALEBEX
{
    public class KOpPullUpCamera : KBaseAction
    {
        public PullUpCameraActionInfo Model;
        bool mFinished;
        public KOpPullUpCamera()
        {
            Model = new PullUpCameraActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpPullUpCamera>(E_KActionType.KOpPullUpCamera, "拉高摄像机");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as PullUpCameraActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            SkillInfo.Entity.KDisplay.PullUpCamera(Model.TotalHeight,Model.IsUp);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            base.Reset();
            mFinished = false;
        }

        /// <summary>
        /// No time is spent here: the action ends on the first update after Start.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;

        }
    }
}
