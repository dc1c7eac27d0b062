/*
 * Instant action that reads an entity from action parameters and computes a point offset from it.
 * The offset is Model.DeltaPosition rotated by the entity's rotation. It then fires StartMove, and
 * the point is stored as both a logic and a view position that later actions read by ID.
 */
namespace DRALEBEX
{
    //抽傅尔陀巡弋  获得所需的目标位置
    /// <summary>
    /// 抽傅尔陀巡弋  获得所需的目标位置 
    /// </summary>
    public class KOpDescInfoPosition : KInstantAction
    {
        public DescInfoPositionActionInfo Model;

        public KOpDescInfoPosition()
        {
            Model = new DescInfoPositionActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpDescInfoPosition>(E_ActionTag.KOp_DescInfoPosition, "获得DescInfo的位置");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as DescInfoPositionActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KernalEntity DescInfo;
            this.SetParamValue<KernalEntity>(parent, Model.DescInfo, out DescInfo);
            KLogicTransform tf = DescInfo.Transform;
            // Example: an entity at (1,0,1) with no rotation and DeltaPosition (0,0,2) gives
            // (1,0,3).
            posLogic = tf.position + tf.rotation * Model.DeltaPosition;
            posView = posLogic;
            EventTiming((int)E_EventPoint.OptEvent_StartMove);
        }

        Vec3 posLogic;
        Vec3 posView;

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case (int)E_Action.DescInfoPosition_FindParams_LogicPosition: param = posLogic; break;
                case (int)E_Action.DescInfoPosition_FindParams_ViewPosition: param = posView; break;
                // Other IDs return an empty param.
                default: break;
            }
            return param;
        }
    }
}
