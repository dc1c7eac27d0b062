/*
 * Each frame shows the building whose UniID matches the player's HideInfo.BuildingID and hides
 * every other one, or hides them all when that id is 0. The building list is taken once from
 * BornPos.Current at Start. If it was null then, Update does nothing for the rest of the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WWW = UnityEngine.WWW;
using Debug = UnityEngine.Debug;

namespace DRALEBEX
{
    public class VUpdateBuildingLogic : VGameSceneComponent
    {
        public VUpdateBuildingLogic() 
        { 

        }

        bool mDisposed;

        public override bool NeedUpdate { get { return true; } }

        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
        }

        private List<VBuildingCtrl> mList = null;
        public override void Start()
        {
            if (null != BornPos.Current) 
	        {
	             mList = BornPos.Current.BuildingInfo;
	        }
        }

        /// <summary>
        /// Cached on the first frame it is found. While VMCache has no player, Update returns early
        /// and tries again next frame.
        /// </summary>
        ViewEntity Player;
        public override void Update(float t) 
        {
            base.Update(t);
            if (Player == null)
            {
                Player = SimpleSingleton<VMCache>.Instance.ViewData.Player;
                if (Player == null)
                {
                    return;
                }
            }
            if (mList != null)
            {
                if (Player.Model == null) {
                    return;
                }
                var cur_id = Player.Model.HideInfo.BuildingID;
                var hasBuilding = 0 != cur_id;
                VBuildingCtrl building = null;
                // Every building whose UniID matches is shown, so several can be visible if they
                // share the id.
                if (hasBuilding)
                {
                    for (int i = 0, len = mList.Count; i < len; ++i)
                    {
                        building = mList[i];
                        // Null slots in the list are skipped in both loops.
                        if (building == null)
                        {
                            continue;
                        }
                        if (building.UniID == cur_id)
                        {
                            building.Show();
                        }
                        else
                        {
                            building.Hide();
                        }
                    }
                }
                else
                {
                    for (int i = 0, len = mList.Count; i < len; ++i)
                    {
                        building = mList[i];
                        if (building == null)
                        {
                            continue;
                        }
                        building.Hide();
                    }
                }
            }
        }



        public override E_VGameSceneComponent Type { get { return E_VGameSceneComponent.VUpdateBuildingLogic; } }

        public override bool HandlePipeMsg { get { return false; } }
    }
}
