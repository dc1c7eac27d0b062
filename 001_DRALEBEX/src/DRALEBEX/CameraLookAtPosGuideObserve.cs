/*
 * Points the player's camera at a target and then ends the step. The target is the object named by
 * guide_target_name when it is filled, otherwise the view entity hero_inst.
 */
using UnityEngine;
using TBL;

namespace DRALEBEX
{
    public class CameraLookAtPosGuideObserve : InstantGuideObserve
    {
        protected override void DoGuide()
        {
            GameViewData data = SimpleSingleton<VMCache>.Instance.ViewData;
            if(data != null && data.Player != null)
            {
                VCameraCtrl vCam = data.Player.mVCameraCtrl;
                if (vCam != null)
                {
                    // If the named object is not found, hero_inst is not tried and the camera is
                    // left as it was; the step still ends.
                    if (mConfig.guide_target_name.Filled())
                    {
                        GameObject target = GetGuideItem();
                        if (null != target)
                        {
                            vCam.SetTraceTarget(target.transform);
                        }
                    }
                    else
                    {
                        ViewEntity entityData = data.GetViewEntity(mConfig.hero_inst);
                        if (entityData != null)
                        {
                            vCam.SetTraceTarget(entityData.mTransform);
                        }
                    }
                }
            }
            EndGuide(true);
        }
    }
}
