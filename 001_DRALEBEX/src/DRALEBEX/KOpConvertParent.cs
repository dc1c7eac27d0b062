/*
 * Instant action that fires CreateEnd when it starts. Through CalculateParentAction it places
 * itself under the skill's entry when Model.UseEntry is set and under the current action root
 * otherwise, whatever parent and forward actions are passed in.
 */
namespace DRALEBEX
{
    //转换驱动parent
    /// <summary>
    /// 转换驱动parent
    /// </summary>
    public class KOpConvertParent : KInstantAction
    {
        public ConvertParentActionInfo Model;

        public KOpConvertParent()
        {
            Model = new ConvertParentActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpConvertParent>(E_ActionTag.KOp_ConvertParent, "转换驱动parent");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ConvertParentActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            EventTiming((int)E_EventPoint.OptEvent_CreateEnd);
        }

        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            if (Model.UseEntry)
            {
                return SkillInfo.Entry;
            }
            return KActionRoot.Current;
        }
    }
}
