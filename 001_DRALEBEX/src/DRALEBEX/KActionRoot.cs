/*
 * Keeps a single root action in KernalCache that runs on each driver timer update and holds buffs
 * added without skill info. Create makes the root on first use and adds it to the skill FSM
 * manager. Dispose removes it from the timer and the manager and clears the cache. Each timer
 * update first resets the actions queued in CycleList and returns them to their pools, then runs
 * the root's own Update.
 */
using System;
using System.Collections.Generic;
using DRALEBEX.Generic;

namespace DRALEBEX
{
    public sealed class KActionRoot : KBaseAction, IUpdateItemLogic, IDisposable
    {
        private bool mDisposed = false;

        private KActionRoot() { }

        /// <summary>
        /// A second Dispose call does nothing; the first removes the root from the timer and the
        /// FSM manager and clears the cached root.
        /// </summary>
        public void Dispose()
        {
            if (!mDisposed)
                mDisposed = true;
            else
                return;
            KernalCache KC = KernalCache.Instance;
            KC.DriverTimer.Remove(this);
            KC.SkillFsmMgr.Remove(this);
            KC.SetActionRoot(null);
        }

        public static KActionRoot Create()
        {
            KernalCache KC = KernalCache.Instance;

            if (KC.ActionRoot == null)
            {
                KC.SetActionRoot(new KActionRoot());
                KC.SkillFsmMgr.Add(KC.ActionRoot);
            }
            // Runs even when the root already existed, so every Create call passes it to
            // DriverTimer.Add again.
            KC.DriverTimer.Add(KC.ActionRoot);
            return KC.ActionRoot;
        }

        bool IUpdateItemLogic.OnUpdate()
        {
            List<KBaseAction> table = KernalCache.Instance.CycleList;
            for (int i = 0, max = table.Count; i < max; ++i)
            {
                KBaseAction x = table[i];
                // Skill, editor and event references are cleared before PutX, so a pooled action
                // keeps no links to the skill that last used it.
                KActionRoot.OnRecycle(x);
                x.mPool.PutX(x);

            }
            table.Clear();
            // Recycling runs first, so the actions queued before this update are back in their
            // pools before Update runs.
            Update();
            return false;
        }

        private static void OnRecycle(KBaseAction it)
        {
            it.ExecuteReset();
            it.SetSkillInfo(null);
            it.SetEditorInfo(null);
            it.SetEventHandle(null);
        }

        public static KActionRoot Current
        {
            get
            {
                return KernalCache.Instance.ActionRoot;
            }
        }

        /// <summary>
        /// 纯DB添加Buff
        /// </summary>
        /// <param name="buffID"></param>
        /// <param name="target"></param>
        public void AddBuffWithoutSkillInfo(int buffID, KernalEntity target, Action<KOpBuff> execBeforeStart = null)
        {
            if (target == null)
            {
                return;
            }

            var model = target.Model;
            if (model == null)
            {
                return;
            }

            KBuffData buffData = model.AllBuffs;
            // Takes a pooled OT_ADD_BUFF action; BuffType is set only if the buff table has the
            // ID, otherwise it keeps whatever the instance already holds.
            KOpBuff buff = KBaseAction.KCache.ActionReflector.Get((int)OperationDef.OT_ADD_BUFF) as KOpBuff;
            buff.BuffId = buffID;
            TBL.X_Buff.Data.Values values = null;

            if (TBL.X_Buff.Data.map.TryGetValue(buffID, out values))
            {
                buff.BuffType = values.buff_type;
            }

            buff.SetSkillInfo(null);
            buff.DefenderInfo = target;

            // Runs after ID, type and defender are set but before the buff starts, so callers can
            // adjust the buff first.
            if (execBeforeStart != null)
            {
                execBeforeStart(buff);
            }

            // 加Add一个Buff
            AddToList(buff);
            buff.InvokeStart(null);
            // Only a buff still active after InvokeStart goes into the target's buff data;
            // otherwise, if the target is not controllable, its movement is stopped on the client.
            if (buff.Active)
            {
                buffData.Add(buff);
            }
            else if (!target.Model.EntityStateInfo.Controllable)
            {
                KMoveComponent move = target.KMove;
                if (move != null)
                {
                    move.ClientStopMove();
                }
            }
        }
    }
}
