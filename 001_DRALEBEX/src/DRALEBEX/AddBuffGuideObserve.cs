/*
 * Adds a buff (the config's buff_id) to one unit, then ends the step: the unit is hero_inst when
 * that is nonzero, otherwise the current player.
 */
using UnityEngine;
using TBL;

namespace DRALEBEX
{
    //给怪增加buff
    public class AddBuffGuideObserve : InstantGuideObserve
    {
        protected override void DoGuide()
        {
            int tUID = -1;
            if (mConfig.hero_inst != 0)
            {
                tUID = mConfig.hero_inst;
            }
            else
            {
                var data = SimpleSingleton<VMCache>.Instance.ViewData;
                if (data != null && data.Player != null)
                {
                    tUID = data.Player.Model.Uid;
                }
            }

            // tUID is still -1 only when hero_inst is 0 and there is no player view; then no buff
            // is added, but the step still ends.
            if (tUID != -1)
            {
                VExtUtils.AddOrRemoveBuff(tUID, mConfig.buff_id, true);
            }
            EndGuide(true);
        }
    }
}
