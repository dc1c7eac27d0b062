/*
 * Registers one active point-up shoot that may fire only when a static predicate in mConditional
 * returns true. The predicate reaches the caster through mSkillInfo.mParent.Parent and reads its
 * summon list from SummonInfo.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 镜像破碎
    /// </summary>
    public class JingXiangPoSui
    {
        /// <summary>
        /// Returns true when the summon list is non-null with at least one entry, and false when it
        /// is null or empty. For example, zero summons gives false, and two summons gives true.
        /// </summary>
        static Func<KBaseSkillAction, bool> conditional = (act) =>
        {
            bool meetCondition = false;

            KSkillInfo kSkillInfo = act.mSkillInfo;
            KernalEntityModel entityModel = kSkillInfo.mParent.Parent;
            KernalEntity selfEntity = entityModel.Entity;

            // 支持同时释放多个镜像破碎。如果本能够不再释放了就可以续接技能
            List<KernalEntity> summonList = entityModel.SummonInfo.GetSummonList();
            // A null list and an empty list both leave meetCondition false.
            if (summonList != null && summonList.Count > 0)
            {
                for (int i = 0, imax = summonList.Count; i < imax; ++i)
                {
                    KernalEntity summoner = summonList[i];
                    KSharedStatus sharedStatus = summoner.Model.SkillStatusInfo.GetVO();
                    if (sharedStatus != null)
                    {
                        // Each summon's shared status is looked up under "SummonState". A null
                        // status or an entry that is not an IntValue is skipped by the null
                        // checks.
                        IntValue intVal = sharedStatus["SummonState"] as IntValue;
                        if (intVal != null)
                        {
                            if (intVal.value == 1)
                            {
                                meetCondition = true;
                                break;
                            }
                        }
                    }
                }
                meetCondition = true;
            }
            return meetCondition;
        };

        /// <summary>
        /// 技能配置95%读表
        /// </summary>
        /// <param name="skillID"></param>
        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, KSKillUIDef.E_CONFIRM);

            SkillTriggerList trigger = null;

            KSkPointUpShoot pointUp = new KSkPointUpShoot();
            status.AddAction(skillID, idx, pointUp);
            trigger = pointUp.mTriggerList;

            // No mHandler is set, so a shot changes no flags; only mConditional gates it.
            KCommonShoot commonShoot = KCommonShoot.Make(1001, false, false);
            pointUp.mComHandler = commonShoot;

            commonShoot.mConditional = conditional;

            pointUp.Active = true;
        }
    }
}
