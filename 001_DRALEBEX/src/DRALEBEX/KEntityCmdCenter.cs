/*
 * Routes decoded commands to the entity they name. Hero commands find the entity in the manager's
 * Heros map by hero ID and pass the command to its KNetwork. Buff, talent, experience, skill and
 * AI requests use FindEntityByID and act on the model directly. Every method that looks up an ID
 * does nothing when the lookup misses. The private On handlers borrow a pooled command, rewind the
 * stream, decode, dispatch and return the command to the pool, so the command is valid only during
 * dispatch.
 */
using System.Collections.Generic;


namespace DRALEBEX
{
    public class KEntityCmdCenter
    {

        KEntityManager mManager;

        /// <summary>
        /// The manager is captured once here, so KernalCache.Instance.EntitiesManager must exist
        /// before construction, and a later replacement is not seen.
        /// </summary>
        public KEntityCmdCenter() {
            mManager = KernalCache.Instance.EntitiesManager;
        }


        public void InvokeMove(CmdMove cmd)
        {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(cmd.HeroId, out entity)) {
                entity.KNetwork.OnRecvMove(cmd);
            }
        }

        public void InvokdLevelUp(CmdLevelUp cmd)
        {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(cmd.HeroIndex, out entity)) {
                entity.KNetwork.OnLevelUp(cmd);
            }
        }

        public void InvokdReload(CmdReload cmd) {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(cmd.HeroId,out entity)) {
                entity.KNetwork.OnReLoad(cmd);
            }
        }

        /// <summary>
        /// The entity is keyed by HeroEntityID here, while the other hero commands use HeroId,
        /// HeroIndex or Caster.
        /// </summary>
        public void InvokChangeLockType(CmdChangeLockType cmd)
        {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(cmd.HeroEntityID, out entity))
            {
                entity.KNetwork.RecvChangeLockType(cmd.LockType);
            }
        }

        public void InvokeStop(CmdStop cmd) {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(cmd.HeroId, out entity))
            {
                entity.KNetwork.OnRecvStop(cmd);
            }
        }

        public void InvokeSkillCtrl(CmdSkillCtrl cmd)
        {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(cmd.Caster, out entity))
            {
                entity.KNetwork.OnRecvAttack(cmd);
            }
        }

        /// <summary>
        /// IsAdd true adds the buff by ID with no skill info; false removes it by ID. Any entity
        /// qualifies, not just heroes.
        /// </summary>
        public void InvokeAddBuff(ViewToKernalData.AddOrRemoveBuffData data)
        {
            KernalEntity entity = mManager.FindEntityByID(data.EntityID);
            if (entity != null)
            {
                KernalEntityModel model = entity.Model;
                if (data.IsAdd)
                {
                    model.AllBuffs.AddBuffWithoutSkillInfo(data.BuffID, null);
                }
                else
                {
                    model.AllBuffs.RemoveByID(data.BuffID);
                }
            }
        }

        public void InvokeAddTalentExp(ViewToKernalData.AddTalentExpData data)
        {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(data.EntityID, out entity))
            {
                entity.Model.ExpInfo.AddExp(data.Exp, 1);
            }
        }

        public void InvokeResetTalent(ViewToKernalData.ResetTalentData data)
        {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(data.EntityID, out entity))
            {
                entity.Model.AllTalents.ResetAllTalents();
            }
        }

        public void InvokeSetTalentExpPause(ViewToKernalData.SetTalentExpPauseData data)
        {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(data.EntityID, out entity))
            {
                entity.Model.ExpInfo.IsPause = data.IsPause;
            }
        }

        /// <summary>
        /// SkillPos is 1-based. With 3 skills, SkillPos 3 checks 3 &gt;= 3 and indexes 2, while
        /// SkillPos 4 is skipped. SkillPos 0 passes the check and indexes -1, which throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void InvokeForceStopTargetSkill(ViewToKernalData.ForceStopTargetSkillData data)
        {
            KernalEntity entity = mManager.FindEntityByID(data.EntityID);
            if (entity != null)
            {
                KSkillInfo[] skills = entity.Model.SkillStatusInfo.mSkillInfos;
                if (skills.Length >= data.SkillPos)
                {
                    KSkillInfo skill = skills[data.SkillPos - 1];
                    skill.ForceStopSkill(true);
                }
            }
        }

        public void InvokeRemovePassiveAction(ViewToKernalData.RemovePassiveActionData data)
        {
            KernalEntity entity = mManager.FindEntityByID(data.EntityID);
            if (entity != null)
            {
                KSkillInfo[] skills = entity.Model.SkillStatusInfo.mSkillInfos;
                if (skills.Length >= data.SkillPos)
                {
                    KSkillInfo skill = skills[data.SkillPos - 1];
                    string actions = skill.Record.passive_action_sequence;
                    if (actions.Filled2())
                    {
                        List<int> atomIDs = KernalCache.Instance.SplitManager.GetActionListInt(actions, ',', 'x');
                    }
                }
            }
        }

        /// <summary>
        /// Power takes precedence. A skill with Power gets ResetPower and its CD is left alone;
        /// otherwise the CD is reset if it exists. The index uses the same 1-based SkillPos check
        /// as above.
        /// </summary>
        public void InvokeResetSkillUsingState(ViewToKernalData.ResetSkillUsingStateData data)
        {
            KernalEntity entity = mManager.FindEntityByID(data.EntityID);
            if (entity != null)
            {
                KSkillInfo[] skills = entity.Model.SkillStatusInfo.mSkillInfos;
                if (skills.Length >= data.SkillPos)
                {
                    KSkillInfo skill = skills[data.SkillPos - 1];
                    if (skill.Power != null)
                    {
                        KSkillPowerInfo power = skill.Power;
                        power.ResetPower();
                    }
                    else
                    {
                        KSkillCDLogic cd = skill.CD;
                        if (cd != null)
                        {
                            cd.ResetCD();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entities without an AI are ignored. IsStop is passed straight to SetPaused, so false
        /// resumes the AI.
        /// </summary>
        public void InvokeStopTargetAI(ViewToKernalData.StopTargetAIData data)
        {
            KernalEntity entity = mManager.FindEntityByID(data.EntityID);
            if (entity != null && entity.KAI != null)
            {
                entity.KAI.SetPaused(data.IsStop);
            }
        }

        public void InvokeRotate(CmdRotate cmd)
        {
            KernalEntity entity = null;
            if (mManager.Heros.TryGetValue(cmd.HeroId, out entity))
            {
                entity.KNetwork.OnRecvRotate(cmd);
            }
        }

        /// <summary>
        /// Position is reset to 0 so decoding starts at the beginning of the buffer wherever it was
        /// left. The command returns to the pool right after InvokeMove, so receivers must not keep
        /// a reference to it.
        /// </summary>
        private void OnCmdMove(StreamTool st)
        {
            XPool<CmdMove> pool = KernalCache.Instance.DataPool.CmdMove_Pool;
            CmdMove m = pool.Get();
            st.Position = 0;
            m.Decode(st.In);
            InvokeMove(m);
            pool.Put(m);
        }

        private void OnCmdStop(StreamTool st)
        {
            XPool<CmdStop> pool = KernalCache.Instance.DataPool.CmdStop_Pool;
            CmdStop m = pool.Get();
            st.Position = 0;
            m.Decode(st.In);
            InvokeStop(m);
            pool.Put(m);
        }

        private void OnLevelUp(StreamTool st)
        {
            XPool<CmdLevelUp> pool = KernalCache.Instance.DataPool.CmdLevelUp_Pool;
            CmdLevelUp m = pool.Get();
            st.Position = 0;
            m.Decode(st.In);
            InvokdLevelUp(m);
            pool.Put(m);
        }

        private void OnChangeLockTarget(StreamTool st)
        {
        }

        /// <summary>
        /// Same lookup and call as InvokChangeLockType, reached with an already decoded command.
        /// </summary>
        public void OnChangeLockType(CmdChangeLockType cmd)
        {
            XDictionaryFragmentList<int, KernalEntity> mHeros = mManager.Heros;
            KernalEntity entity;
            if (mHeros.TryGetValue(cmd.HeroEntityID, out entity))
                entity.KNetwork.RecvChangeLockType(cmd.LockType);
        }


        private void OnRecvSkillCtrl(StreamTool st)
        {
            XPool<CmdSkillCtrl> pool = KernalCache.Instance.DataPool.CmdSkillCtrl_Pool;
            CmdSkillCtrl m = pool.Get();
            st.Position = 0;
            m.Decode(st.In);
            // SkillIndex2ID runs after decoding and before dispatch, so InvokeSkillCtrl and the
            // entity receive the converted command.
            m.SkillIndex2ID();
            InvokeSkillCtrl(m);
            pool.Put(m);
        }
    }
}
