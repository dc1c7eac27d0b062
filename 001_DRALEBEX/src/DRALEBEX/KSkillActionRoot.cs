/*
 * Central tick for skill actions, registered with the driver timer on construction. Each OnUpdate
 * calls UpdateSelf on every active action in mList and queues the ones that return true for
 * removal. Add and Remove only queue their requests, and both queues are applied after the loop,
 * so mList never changes while it is being iterated. Queued adds are applied before queued
 * removals, so an action added and removed in the same tick is started and then removed.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KSkillActionRoot : IUpdateItemLogic {

        public List<KBaseSkillAction> mList = new List<KBaseSkillAction>();

        bool mRemovedItem;
        bool mAddedItem;

        List<KBaseSkillAction> mRemoveList = new List<KBaseSkillAction>();
        List<KBaseSkillAction> mAddList = new List<KBaseSkillAction>();

        public KSkillActionRoot() {
            SetHandler(true);
        }

        /// <summary>
        /// Returns the root held by the kernel cache, which need not be the instance it is called
        /// through.
        /// </summary>
        public static KSkillActionRoot Current {
            get {
                return KernalCache.Instance.SkillActionRoot;            
            }
        }

        public bool OnUpdate() {
            // Inactive actions stay in the list but are not updated this tick.
            for (int i = 0, max = mList.Count; i < max; i++) {
                KBaseSkillAction action = mList[i];
                if (!action.Active) {
                    continue;
                }
                if (action.UpdateSelf()) {
                    mRemoveList.Add(action);
                    mRemovedItem = true;
                }
            }

            if (mAddedItem) {
                for (int i = 0, max = mAddList.Count; i < max; i++) {
                    KBaseSkillAction action = mAddList[i];
                    // New actions get InvokeStart before joining mList, so their first UpdateSelf
                    // happens on the next tick.
                    action.InvokeStart();
                    mList.Add(action);
                }
                mAddList.Clear();
                mAddedItem = false;
            }

            if (mRemovedItem) {
                for (int i = 0, max = mRemoveList.Count; i < max; i++) {
                    KBaseSkillAction action = mRemoveList[i];
                    // InvokeRemove runs before the action leaves mList. A duplicate removal
                    // request calls InvokeRemove again, but List.Remove only takes out one
                    // occurrence per call.
                    action.InvokeRemove();
                    mList.Remove(action);
                }
                mRemoveList.Clear();
                mRemovedItem = false;
            }
            return false;
        }

        public void Add(KBaseSkillAction action) {
            mAddList.Add(action);
            mAddedItem = true;
        }

        public void Remove(KBaseSkillAction action) {
            mRemoveList.Add(action);
            mRemovedItem = true;
        }

        void SetHandler(bool add) {
            if (add) {
                KernalCache.Instance.DriverTimer.Add(this);
            } else {
                KernalCache.Instance.DriverTimer.Remove(this);                
            }
        }        
    }
}
