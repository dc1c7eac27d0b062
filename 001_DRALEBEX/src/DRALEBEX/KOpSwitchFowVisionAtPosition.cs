/*
 * Toggles a fog-of-war revealer stored in SkillInfo.positionRevealer. If no active revealer is
 * stored, Start opens one at a resolved point with Y forced to zero, for the team of a configured
 * entity. The revealer lasts visionDuration, or has no end when endOnInvokeAgain is set. If a
 * revealer is active and endOnInvokeAgain is set, Start stops it and clears the slot instead, so
 * consecutive runs alternate between on and off.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 切换位置迷雾可见的Action
    /// </summary>
    public class KOpSwitchFowVisionAtPosition : KBaseAction
    {
        public SwitchFowVisionAtPositionActionInfo Model;
        private LFixed FixedValue;
        public KOpSwitchFowVisionAtPosition()
        {

            Model = new SwitchFowVisionAtPositionActionInfo();
            this.SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSwitchFowVisionAtPosition>(ActionIndex.SWITCH_FOW_VISION_AT_POSITION, "开关在特定位置的迷雾视野");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as SwitchFowVisionAtPositionActionInfo;

        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KFowPositionRevealer coverSight = SkillInfo.positionRevealer;
            // A stored revealer whose teamId is below 0 counts as inactive, so a new one is
            // created and overwrites it.
            if (coverSight == null || coverSight.teamId < 0)
            {
                if (Model.position.Filled())
                {
                    KernalEntity owner;
                    this.SetParamValue(parent, Model.visionTeamEntity, out owner);
                    if (owner == null)
                    {
                        return;
                    }
                    Vec3 point;
                    this.SetParamValue_Vec3_Y0(parent, Model.position, out point);
                    if (KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable)
                    {
                        LFixed dur = Model.visionDuration;
                        if (Model.endOnInvokeAgain)
                        {
                            // maxValue keeps the vision open until the next invocation of this
                            // action stops it.
                            dur = LFixed.maxValue;
                        }
                        this.SkillInfo.positionRevealer = KFogOfWarLogic.RevealFoWAtPosition(point, owner.Model.TeamID, dur, Model.visionRange);
                    }
                }
            }
            else
            {
                // Without endOnInvokeAgain an active revealer is left running, and the run does
                // nothing. Both branches also do nothing while fog logic is absent or disabled.
                if (KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable && Model.endOnInvokeAgain)
                {
                    KFogOfWarLogic.StopRevealFowAtPosition(coverSight);
                    this.SkillInfo.positionRevealer = null;
                }
            }
        }
    }
}
