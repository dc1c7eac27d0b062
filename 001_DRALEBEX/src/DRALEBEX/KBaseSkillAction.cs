/*
 * Holds the per-skill state an action needs and answers power and cooldown checks against its
 * owning status object, plus static checks on the caster's control buffs. Power and cooldown
 * records are looked up by mSkillID in mStatus, so both must be set before any readiness call.
 * ProcessTrigger maps a command's control state to lists of actions that mStatus activates or
 * deactivates. The lifecycle runs InvokeStart once per use, the virtual hooks during use, and
 * InvokeRemove to return a pooled instance and clear its flags. The KActionExt checks are what the
 * command actions in this document use to block or aim a cast.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX {
    public class KBaseSkillAction {
        /// <summary>
        /// Filled by Config from the skill table on first read and then reused; SelfReset does not
        /// clear it.
        /// </summary>
        private TBL.X_Skill.Data.Values mConfig;
        /// <summary>
        /// Pool that InvokeRemove hands this instance back to; while it is null, InvokeRemove does
        /// nothing, including no reset.
        /// </summary>
        public IPool mPool;
        /// <summary>
        /// Guards InvokeStart so Start runs once per use, until SelfReset clears it.
        /// </summary>
        protected bool mStarted = false;
        public KBaseSkillAction() {
            // Created here so ProcessTrigger can call Find without a null check.
            mTriggerList = new SkillTriggerList();
        }

        /// <summary>
        /// Only subclasses can set this, through the protected setter.
        /// </summary>
        public int mActType { get; protected set; }
        /// <summary>
        /// Passed as the first argument when mStatus activates or deactivates actions from a
        /// trigger record.
        /// </summary>
        public int mIdx { get; set; }
        public int mSkillID { get; set; }
        public KSkillActionList mListBelong { get; set; }
        public KSkillInfo mSkillInfo { get; set; }
        /// <summary>
        /// Source of power and cooldown records keyed by skill ID; every readiness method and
        /// IsAlive dereference it, so it must be set before they are used.
        /// </summary>
        public KSkillStatusInfo mStatus { get; set; }
        public SkillTriggerList mTriggerList { get; set; }
        /// <summary>
        /// Looked up once from the skill table by mSkillID on first read and then served from
        /// mConfig.
        /// </summary>
        public TBL.X_Skill.Data.Values Config {
            get {
                if (mConfig == null) {
                    mConfig = TBL.X_Skill.Data.map[mSkillID];
                }
                return mConfig;
            }
        }

        /// <summary>
        /// False while the owning entity, reached through mStatus.Parent, is in its reborn state.
        /// </summary>
        public bool IsAlive {
            get {
                return !mStatus.Parent.ResurgenceInfo.IsInReborn;
            }
        }

        public bool PowerAndCDReady() {
            return PowerReady() && CDReady();
        }

        /// <summary>
        /// A skill with no power record counts as ready; otherwise the record decides whether
        /// mSkillInfo.PowerCost can be paid. This only checks, ConsumePower is what spends.
        /// </summary>
        public bool PowerReady() {
            bool ret = false;
            bool _temp = false;
            KSkillPowerInfo posInfo = mStatus.GetPower(mSkillID);
            if (posInfo == null) {
                _temp = true;
            }
            else {
                _temp = posInfo.CanShoot(mSkillInfo.PowerCost);
            }
            ret = _temp;

            return ret;
        }

        /// <summary>
        /// Calls CheckAndReset, while CDCheck calls Check; KCommonShoot uses this one as its
        /// cooldown gate and KCommonSelfFrontDir uses CDCheck.
        /// </summary>
        public bool CDReady() {
            KSkillCDLogic posInfo = mStatus.GetCD(mSkillID);
            return posInfo.CheckAndReset();
        }

        public bool CDCheck() {
            KSkillCDLogic posInfo = mStatus.GetCD(mSkillID);
            return posInfo.Check();
        }

        public void CDReset() {
            KSkillCDLogic posInfo = mStatus.GetCD(mSkillID);
            posInfo.ResetCD();
        }

        public KSkillCDLogic GetCDLogic() {
            return mStatus.GetCD(mSkillID);
        }

        /// <summary>
        /// Spends PowerCost scaled by ratio, e.g. a cost of 20 at ratio 0.5 spends 10. It needs a
        /// power record for mSkillID because posInfo is used directly, whereas PowerReady treats a
        /// missing record as ready.
        /// </summary>
        public void ConsumePower(LFixed ratio) {
            KSkillPowerInfo posInfo = mStatus.GetPower(mSkillID);
            LFixed cost = mSkillInfo.PowerCost * ratio;
            posInfo.Consume(cost);
        }

        /// <summary>
        /// Spends the full cost, ratio one.
        /// </summary>
        public void ConsumePower() {
            ConsumePower(LFixed.one);
        }

        /// <summary>
        /// A control state with no record triggers nothing. Activation runs before deactivation,
        /// and each runs only when its list is non-empty.
        /// </summary>
        public void ProcessTrigger(CmdSkillCtrl cmd) {
            SkillTriggerList.Record triggerRec = mTriggerList.Find(cmd.CtrlState);
            if (triggerRec != null) {
                if (triggerRec.mActiveList.Count > 0) {
                    mStatus.ActiveActions(mIdx, triggerRec.mActiveList, cmd);
                }
                if (triggerRec.mDeactiveList.Count > 0) {
                    mStatus.DeactiveActions(mIdx, triggerRec.mDeactiveList);
                }
            }
        }

        /// <summary>
        /// Runs once per use through InvokeStart; subclasses put their setup here.
        /// </summary>
        protected virtual void Start() {

        }
        public virtual bool UpdateSelf() {
            return false;
        }
        /// <summary>
        /// Subclass cleanup; InvokeRemove runs it after PutX and before the base flags are cleared.
        /// </summary>
        protected virtual void Reset() {

        }

        public void InvokeStart() {
            if (!mStarted) {
                mStarted = true;
                Start();
            }
        }
        public bool Active { get; set; }

        /// <summary>
        /// The instance goes back into the pool first, then subclass Reset and SelfReset run, so it
        /// is fully cleared only after PutX returns.
        /// </summary>
        public void InvokeRemove() {
            if (mPool != null) {
                mPool.PutX(this);
                Reset();
                SelfReset();
            }
        }

        private void SelfReset() {
            mStarted = false;
            Active = false;
        }

        public virtual void OnActive(CmdSkillCtrl cmd) {

        }

        public virtual void OnDeactive() {

        }

        /// <summary>
        /// KCommonShoot calls this when power runs short or its first condition fails.
        /// </summary>
        public virtual void OnNoPower() {

        }
    }

    public static class KActionExt {
        /// <summary>
        /// True only when the caster has a vertigo buff and its state info does not allow this
        /// skill under that control; a null skill or caster gives false. IsPetrifaction, IsFear and
        /// IsEscape follow the same pattern with their own buff types.
        /// </summary>
        public static bool IsVertigo(this IKCommonAction action, KBaseSkillAction skill) {
            if (skill != null) {
                KernalEntity emt = skill.mSkillInfo.CasterEntity;
                if (emt != null) {
                    bool hasVertigoState = emt.Model.AllBuffs.HasBuffType(E_BuffType.VERTIGO);
                    if (hasVertigoState) {
                        return !emt.Model.EntityStateInfo.CanUseInControl(skill.mSkillID, E_BuffType.VERTIGO);
                    }
                    else {
                        return false;
                    }
                }
            }
            return false;
        }

        public static bool IsPetrifaction(this IKCommonAction action, KBaseSkillAction skill) {
            if (skill != null) {
                KernalEntity emt = skill.mSkillInfo.CasterEntity;
                if (emt != null) {
                    bool hasPetrifactionState = emt.Model.AllBuffs.HasBuffType(E_BuffType.PETRIFACTION);//石化
                    if (hasPetrifactionState) {//石化不能释放技能
                        return !emt.Model.EntityStateInfo.CanUseInControl(skill.mSkillID, E_BuffType.PETRIFACTION);
                    } else {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks four buff types in order and stops at the first hit: all-skill disable buffs
        /// match by scanning their ImpactSkills lists, while skill lock, skill-style lock and
        /// NotContinousAttack buffs answer through CheckImpactSkill. One pooled list is reused for
        /// each GetBuffsByType call and put back at the end.
        /// </summary>
        public static bool IsSilence(this IKCommonAction action, KBaseSkillAction skill) {
            bool ret = false;
            if (skill != null) {
                KernalEntity emt = skill.mSkillInfo.CasterEntity;
                if (emt != null) {
                    KPoolManager mgr = KernalCache.Instance.PoolManager;
                    List<KOpBuff> list = mgr.KOpBuffList_Pool.Get();


                    KBuffData buffInfo = emt.Model.AllBuffs;
                    //处理静魔状态
                    buffInfo.GetBuffsByType(E_BuffType.DISABLED_ALl_SKILL, list);
                    if (list.Count > 0) {
                        for (int i = 0, iMax = list.Count; i < iMax; i++) {
                            KOpBuff buff = list[i];
                            List<int> skillList = buff.ImpactSkills;
                            for (int j = 0, jMax = skillList.Count; j < jMax; j++) {
                                int skillID = skillList[j];
                                if (skill.mSkillID == skillID) {
                                    ret = true;
                                    // This break leaves only the ImpactSkills loop; the ret check
                                    // below then leaves the buff loop.
                                    break;
                                }
                            }
                            if (ret) {
                                break;
                            }
                        }

                    }

                    if (!ret) {
                        buffInfo.GetBuffsByType(E_BuffType.LOCK_SKILL, list);
                        if (list.Count > 0) {
                            for (int i = 0, iMax = list.Count; i < iMax; i++) {
                                KOpBuff buff = list[i];

                                if (buff.CheckImpactSkill(skill.mSkillID)) {
                                    ret = true;
                                    break;
                                }

                            }
                        }
                    }

                    if (!ret) {
                        buffInfo.GetBuffsByType(E_BuffType.LOCK_SKILL_STYLE, list);
                        if (list.Count > 0) {
                            for (int i = 0, iMax = list.Count; i < iMax; i++) {
                                KOpBuff buff = list[i];

                                if (buff.CheckImpactSkill(skill.mSkillID)) {
                                    ret = true;
                                    break;
                                }

                            }
                        }
                    }
                    if (!ret) {
                        buffInfo.GetBuffsByType(E_BuffType.NotContinousAttack, list);

                        for (int i = 0, iMax = list.Count; i < iMax; i++) {
                            KOpBuff buff = list[i];

                            if (buff.CheckImpactSkill(skill.mSkillID)) {
                                ret = true;
                                break;
                            }
                        }
                    }
                    // Reached on every path that borrowed the list, whether or not a match was
                    // found.
                    mgr.KOpBuffList_Pool.Put(list);
                }
            }
            return ret;
        }

        public static bool IsFear(this IKCommonAction action, KBaseSkillAction skill) {
            if (skill != null) {
                KernalEntity emt = skill.mSkillInfo.CasterEntity;
                if (emt != null) {
                    bool hasFearState = emt.Model.AllBuffs.HasBuffType(E_BuffType.FEAR);
                    if (hasFearState) {
                        return !emt.Model.EntityStateInfo.CanUseInControl(skill.mSkillID, E_BuffType.FEAR);
                    }
                    else {
                        return false;
                    }
                }
            }
            return false;
        }

        public static bool IsEscape(this IKCommonAction action, KBaseSkillAction skill) {
            if (skill != null) {
                KernalEntity emt = skill.mSkillInfo.CasterEntity;
                if (emt != null) {
                    bool hasState = emt.Model.AllBuffs.HasBuffType(E_BuffType.ESCAPE);
                    if (hasState) {
                        return !emt.Model.EntityStateInfo.CanUseInControl(skill.mSkillID, E_BuffType.ESCAPE);
                    }
                    else {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the control checks, any fly buff blocks, with no per-skill exemption; IsDrag does
        /// the same for the drag buff.
        /// </summary>
        public static bool IsFly(this IKCommonAction action, KBaseSkillAction skill) {
            if (skill != null) {
                KernalEntity emt = skill.mSkillInfo.CasterEntity;
                if (emt != null) {
                    return emt.Model.AllBuffs.HasBuffType(E_BuffType.FLY);
                }
            }
            return false;
        }

        public static bool IsDrag(this IKCommonAction action, KBaseSkillAction skill) {
            if (skill != null) {
                KernalEntity emt = skill.mSkillInfo.CasterEntity;
                if (emt != null) {
                    return emt.Model.AllBuffs.HasBuffType(E_BuffType.BLOW_DRAG_BUFF);
                }

            }
            return false;
        }

        /// <summary>
        /// Callers pass this to target search to choose between vision and attack range.
        /// </summary>
        public static bool IsUseVisionRange(this IKCommonAction action, KBaseSkillAction skill) {
            return skill.mSkillInfo.IsUseVisionRange();
        }
    }
}
