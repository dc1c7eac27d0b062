/*
 * Sets up one skill with a single pointer-up action, active from creation, that shoots through
 * KDirShoot and calls ResetState on the skill info after a successful shoot, matching
 * MokoaYuanGuZhiNu2 apart from the shoot handler type.
 */
using UnityEngine;

namespace DRALEBEX
{
    // 战神-主技能
    public class SerisSkill_LingHunFaQiu
    {
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KUserSkillUiCtrl.EFunctionType.Fireable_multientryblend);

            // 抬起命令
            var skUpFire = new KSkPointUpShoot();
            status.AddAction(skillID, idx, skUpFire);

            SkillTriggerList tlist = skUpFire.mTriggerList;

            // 检查方向是否可以开火，检查服务器是否可以开火,播放Cast动作与Loop动作
            var tSkillUp1Com1 = KDirShoot.Make(1001, false, false, true, true, null);
            tSkillUp1Com1.mHandler = (KBaseSkillAction act, CmdSkillCtrl cmd) =>
            {
                act.mSkillInfo.ResetState();
            };

            skUpFire.mComHandler = tSkillUp1Com1;
            skUpFire.Active = true;

        }
    }
}
