/*
 * Closes the dynamic door at the config's 1-based door_index (converted to 0-based), locally when
 * doors exist, always sends the gate message, then ends.
 */
using UnityEngine;
using TBL;

namespace DRALEBEX
{
    public class CloseTargetDoorGuideObserve : InstantGuideObserve
    {
        protected override void DoGuide()
        {
            var dataIndex = mConfig.door_index - 1;
            if (DynamicDoors.Current != null)
            {
                DynamicDoors.Current.CloseDoor(dataIndex);
            }

            VExtUtils.SendOpenOrCloseDynamicGate(dataIndex, true);
            EndGuide(true);
        }
    }
}
