
/*
 * Checks once whether a target read from the previous node is dead and reports the result as event
 * numbers. A dead target fires 1, then 5 if CheckDistance is on, then 3 if CheckFlyStatus is on
 * and fly status is 2 or 3, and otherwise 4. A living target fires 2, then 5 only if the
 * caster-to-target distance exceeds CheckDistanceValue.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 对象死亡检测
    /// </summary>
    public class KOpCommonIsDead : KInstantAction
    {
        #region Field
        public CommonIsDeadActionInfo Model;
        #endregion

        #region Constructor

        public KOpCommonIsDead()
        {
            Model = new CommonIsDeadActionInfo();
            SetEditorInfo(Model);
        }
        #endregion

        #region Static Function
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonIsDead>(E_KActionType.KOpCommonIsDead, "检测人物是否死亡");
        }
        #endregion

        #region Base Function


        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as CommonIsDeadActionInfo;
        }



        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KernalEntity targetLoom;
            // The target is used without a null check, so Model.Target must resolve to an entity.
            SetParamValue(parent, Model.Target, out targetLoom);
            if (targetLoom.Model.HP.IsDead)
            {
                this.EventTiming(1);

                if (Model.CheckDistance)
                {
                    // For a dead target, event 5 fires whenever CheckDistance is on, without
                    // measuring the distance.
                    this.EventTiming(5);
                }

                if (Model.CheckFlyStatus)
                {
                    KSpeedInfo speedInfo = targetLoom.Model.SpeedData;
                    if (speedInfo != null)
                    {
                        if (speedInfo.FlyStatus == 2 
                            || speedInfo.FlyStatus == 3)
                        {
                            this.EventTiming(3);
                            // The early return skips event 4, so events 3 and 4 never both fire.
                            return;
                        }
                    }
                }
                this.EventTiming(4);
            }
            else
            {
                this.EventTiming(2);
              
                if (Model.CheckDistance)
                {
                    Vec3 pos1 = this.SkillInfo.Entity.Transform.position;
                    Vec3 pos2 = targetLoom.Transform.position;
                    // The comparison is strict: a distance equal to CheckDistanceValue does not
                    // fire event 5.
                    LFixed disValue = Vec3.Distance(pos1, pos2);
                    if (disValue > Model.CheckDistanceValue)
                    {
                        this.EventTiming(5);
                    }
                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
        #endregion
    }
}
