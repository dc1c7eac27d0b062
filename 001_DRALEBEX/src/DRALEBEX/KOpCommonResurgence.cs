
/*
 * Revives a target read from the previous node. A dead target has its hit circle re-tagged if
 * untagged and queued back into dynamic physics, HP reset, life bar shown, death buffs removed,
 * power slot 2 reset, and its dying flag cleared. A living target only has its HP reset. Event 1
 * fires in every case, and the action finishes on its first update.
 */
namespace DRALEBEX
{
    public class KOpCommonResurgence : KBaseAction
    {

        #region Field
        public CommonResurgenceInfo Model;
        #endregion

        #region Cache Field
        //常规方式
        private KernalEntity mTarget;

        #endregion



        #region Constructor
        public KOpCommonResurgence()
        {
            Model = new CommonResurgenceInfo();
            SetEditorInfo(Model);
        }

        #endregion


        #region Static Function
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonResurgence>(E_KActionType.KOpCommonResurgence, "复活");
        }

        #endregion

        #region Base Function
        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as CommonResurgenceInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            // Cleared first, so an empty Target key revives nothing, but event 1 still fires.
            mTarget = null;
            if (Model.Target.Filled())
            {
                SetParamValue(prevNode, Model.Target, out mTarget);
            }

            if (mTarget != null && mTarget.Model.HP.IsDead)
            {
                KCircleInfo colliderInfo = mTarget.Model.TriggerInfo.mHitCircleInfo;
                // Only an untagged circle is given the ENTITY tag; an existing tag is kept.
                if (colliderInfo.Tag == E_TagI.UNTAGGED)
                {
                    colliderInfo.SetTag(E_TagI.ENTITY);
                }
                //AddDelay
                KCache.Phys.mDynamicCircleItems.AddDelay(colliderInfo);
       
                mTarget.Model.HP.ResetValue();
                mTarget.KDisplay.SetLifeBarActive(true);
                // Removes the buffs listed in GameConfig.DEAD_ADD_BUFF.
                RemoveBuffs(mTarget, GameConfig.DEAD_ADD_BUFF, false);

                KSkillStatusInfo status = mTarget.Model.SkillStatusInfo;
                if (status != null)
                {
                    //重置怒气技能
                    var e = status.GetPowerInfo(2);
                    // Power slot 2 is reset only when the status info and that slot both exist.
                    if (e != null)
                    {
                        e.ResetPower();
                    }
                }
                mTarget.Model.ResurgenceInfo.Deading = false;
            }
            else if (mTarget != null)
            {
                mTarget.Model.HP.ResetValue();
            }
            this.EventTiming(1);
        }

        protected override KActionResult UpdateSelf()
        {
            // Always finishes, so all the work happens in Start.
            return KActionResult.FINISHED;
        }
        #endregion
    }
}
