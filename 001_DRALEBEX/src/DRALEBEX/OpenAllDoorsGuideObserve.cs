/*
 * Instant guide step that opens every door of the current DynamicDoors and sends one open message
 * per door, then ends. With no current doors it just ends.
 */
namespace DRALEBEX
{
    /// <summary> 打开所有门 </summary>
    public class OpenAllDoorsGuideObserve : InstantGuideObserve
    {
        public OpenAllDoorsGuideObserve()
            : base()
        {
        }

        protected override void DoGuide()
        {
            DynamicDoors tDoor = DynamicDoors.Current;
            if (tDoor != null)
            {
                tDoor.OpenAllDoors();
                //通知服务器门位置状态
                System.Collections.Generic.List<UnityEngine.Transform> doors = tDoor.mDoors;
                // The loop index is sent as the door id, so ids follow the order of mDoors.
                for (int i = 0, imax = doors.Count; i < imax; ++i)
                {
                    // 门开
                    VExtUtils.SendOpenOrCloseDynamicGate(i, false);
                }
            }
            EndGuide();
        }
    }
}
