/*
 * A skill entry action: on Start it fires timing event 1 at once, and it reports FINISHED on its
 * first update. It is registered under id 1000.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 技能入口点
    /// </summary>
    public class KOpSimpleEntrance : KOpBaseEntrance
    {
        public SimpleEntranceActionInfo Model;  //action的数据结构

        public KOpSimpleEntrance()
        {
            // EditorInfo is set first and Model is read back from it, so both point at the same
            // object. OnEditorInfoChange re-syncs them after the base handler runs.
            SetEditorInfo(new SimpleEntranceActionInfo());
            Model = EditorInfo as SimpleEntranceActionInfo;
        }

        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpSimpleEntrance>(1000, "技能入口原子");
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            EventTiming(1, null);
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            Model = EditorInfo as SimpleEntranceActionInfo;
        }
    }
}
