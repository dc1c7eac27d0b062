/*
 * Registers one active point-up action whose KCommonShootNew handler sets mFireStateUI to true
 * after the shot; nothing here clears it.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 布蕾泰尔技能 - 瞄准
    /// 记录布蕾泰尔的技能64201初始化
    /// </summary>
    public class TyraSkill5
    {
        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_COMMON);


            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            pointUp.Active = true;

            KCommonShoot comShoot = KCommonShootNew.Make(1);
            comShoot.mHandler = ((KBaseSkillAction action, CmdSkillCtrl cmd) =>
             {
                 action.mSkillInfo.mFireStateUI = true;
             });


            pointUp.mComHandler = comShoot;
        }
    }
}
