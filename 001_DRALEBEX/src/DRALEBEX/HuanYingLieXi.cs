/*
 * Sets up a skill that fires when the pointer is released. It also keeps a buff on the caster in
 * step with the caster's summon list. InitSkillLogic registers one active KSkPointUpShoot with a
 * KCommonShoot handler. It then installs YingGlobal's shared delegate as the status's manual
 * processor, unless one is already set. That delegate, UpdateSkillStatus, reads the "SummonList"
 * entry from the status's shared values each time it runs: it adds buff 1011 while the list is
 * missing or empty and removes it once the list has entries.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX 
{
    /// <summary>
    /// 赤色要塞的儿子的新技能――唤影列隙！
    /// 
    /// 因为赤色要塞的儿子的技能主要所有步骤由程序控制，只需要特定的初始化在释放技能的时候初始化技能按钮
    /// </summary>
    public class HuanYingLieXi
    {
        public HuanYingLieXi()
        {
            
        }

        public static void InitSkillLogic(int skillID, int idx, KSkillStatusInfo status)
        {
            status.SetSkillUiType(skillID, 2);
            SkillTriggerList triggerList = null;

            KSkPointUpShoot ZKPE = new KSkPointUpShoot();
            status.AddAction(skillID, idx, ZKPE);
            triggerList = ZKPE.mTriggerList;

            KCommonShoot com = KCommonShoot.Make(1001, true, true, null);
            ZKPE.mComHandler = com;

            ZKPE.Active = true;

            // An existing manual processor is kept, so one set earlier is not replaced.
            if (null == status.mManualProcessor)
            {
                status.mManualProcessor = YingGlobal.GetHandler();
            }
        }
    }

    public static class YingGlobal
    {
        static Action<KSkillStatusInfo> mOnSkillStatus;

        /// <summary>
        /// Readiness comes from the shared "SummonList" alone: null, a value of another type (the
        /// as-cast gives null) or Count 0 means not ready. The buff is added only when absent and
        /// removed only when present, so repeated calls in the same state change nothing. Example:
        /// a list with 2 entries and buff 1011 present removes the buff; an empty list with no buff
        /// adds it.
        /// </summary>
        static void UpdateSkillStatus(KSkillStatusInfo status)
        {
            KSharedStatus ss = status.GetVO();
            string summonListkey = "SummonList";
            SummonList summonList = ss[summonListkey] as SummonList;

            bool ready = true;

            bool canCallback = true;


            List<KernalEntity> childs = status.Parent.SummonInfo.GetSummonList();

            if (null == childs || childs.Count == 0)
            {
                canCallback = false;
            }
            else
            {
                string summonStateKey = "SummonState";

                bool hasSummonInactive = true;

                for (int i = 0, icnt = childs.Count; i < icnt; ++i)
                {
                    KernalEntity child = childs[i];

                    var s = child.Model.SkillStatusInfo.GetVO()[summonStateKey] as IntValue;

                    if (null != s && s.value == 1)
                    {
                        canCallback = true;
                        hasSummonInactive = false;
                        break;
                    }
                }

                if (hasSummonInactive)
                {
                    canCallback = false;
                }
            }

            if (status.testContext != null)
            {
            }


            if (null != summonList)
            {
                if (summonList.Count == 0)
                {
                    ready = false;
                }
            }
            else
            {
                ready = false;
            }

            int skillID = 1010;
            int buffID = 1011;

            KernalEntityModel self = status.Parent;
            KBuffData aBuffData = self.AllBuffs;
            KernalEntity thisOne = self.Entity;

            // The buff is added through the entry of the status's first skill info, passing the
            // caster's own entity.
            KSkillInfo skillInfo = status.mSkillInfos[0];
            if (!ready)
            {
                if (null == aBuffData.GetBuff(buffID))
                {
                    skillInfo.Entry.AddBuff(buffID, thisOne, null, null, true);
                }
            }
            else
            {
                if (null != aBuffData.GetBuff(buffID))
                {
                    aBuffData.RemoveBuffById(buffID, true);
                }

            }
        }

        public static Action<KSkillStatusInfo> GetHandler()
        {
            // Created once and cached, so every caller receives the same delegate instance.
            if (null == mOnSkillStatus)
            {
                mOnSkillStatus = UpdateSkillStatus;
            }

            return mOnSkillStatus;
        }
    }
}
