/*
 * Routes skill control commands to handlers grouped by control state. Each handler is listed under
 * every state in its GetInterestList. Add and Remove only queue handlers, and the queues are
 * applied to mMap at the start and end of each Dispatch. Because of this, the lists being iterated
 * are not changed by a handler that registers or unregisters from inside OnCmdRecv.
 */
using System.Collections.Generic;

namespace DRALEBEX 
{
    public class SkillMsgPipe
    {
        /// <summary>
        /// Maps a control state to the handlers interested in it; lists emptied by removals stay in
        /// the map.
        /// </summary>
        public Dictionary<int, List<ISkillCmdHandler>> mMap = new Dictionary<int, List<ISkillCmdHandler>>();
        List<ISkillCmdHandler> mAddedItems = new List<ISkillCmdHandler>();
        List<ISkillCmdHandler> mRemovedItems = new List<ISkillCmdHandler>();
        bool mAdded = false;
        bool mRemoved = false;

        public SkillMsgPipe()
        {
        }

        public void Add(ISkillCmdHandler handler)
        {
            this.mAddedItems.Add(handler);
            this.mAdded = true;
        }

        public void Remove(ISkillCmdHandler handler)
        {
            this.mRemovedItems.Add(handler);
            this.mRemoved = true;
        }

        public void Dispatch(CmdSkillCtrl cmd)
        {
            if (this.mAdded || this.mRemoved)
            {
                this.ProcessedCached();
            }

            int i = cmd.CtrlState;

            List<ISkillCmdHandler> lst = null;

            // A handler is called only if it is active and its mSkillID equals the command's
            // SkillID. Example: a handler with interests {0, 1} and skill 5 receives a command
            // with CtrlState 1 and SkillID 5, but not one with SkillID 6 or CtrlState 2.
            if (this.mMap.TryGetValue(i, out lst))
            {
                for (int idx = 0, icnt = lst.Count; idx < icnt; ++idx)
                {
                    ISkillCmdHandler handler = lst[idx];

                    if (handler.Active &&
                        handler.mSkillID == cmd.SkillID)
                    {
                        handler.OnCmdRecv(cmd);
                    }
                }
            }

            // Changes queued by handlers during this dispatch are applied now rather than waiting
            // for the next command.
            if (this.mAdded || this.mRemoved)
            {
                this.ProcessedCached();
            }

        }
        void ProcessedCached()
        {
            if (this.mAdded)
            {
                this.mAdded = false;

                for (int i = 0, icnt = this.mAddedItems.Count; i < icnt; ++i)
                {
                    ISkillCmdHandler item = this.mAddedItems[i];

                    var lst = item.GetInterestList();

                    for (int j = 0, jcnt = lst.Count; j < jcnt; ++j)
                    {
                        int intr = lst[j];

                        this.AddToMap(intr, item);
                    }
                }

                this.mAddedItems.Clear();
            }

            // Removals run after additions, so a handler queued once for each in the same batch is
            // added and then taken out again.
            if (this.mRemoved)
            {
                for (int i = 0, icnt = this.mRemovedItems.Count; i < icnt; ++i)
                {
                    ISkillCmdHandler item = this.mRemovedItems[i];

                    var lst = item.GetInterestList();

                    for (int j = 0, jcnt = lst.Count; j < jcnt; ++j)
                    {
                        int intr = lst[j];

                        this.RemoveFromMap(intr, item);
                    }
                }

                this.mRemoved = false;
                this.mRemovedItems.Clear();
            }
        }

        /// <summary>
        /// There is no duplicate check: a handler added twice appears twice and is called twice per
        /// matching command.
        /// </summary>
        private void AddToMap(int i, ISkillCmdHandler h)
        {
            List<ISkillCmdHandler> lst = null;

            if (!this.mMap.TryGetValue(i, out lst))
            {
                lst = new List<ISkillCmdHandler>();
                this.mMap.Add(i, lst);
            }

            lst.Add(h);
        }

        private void RemoveFromMap(int i, ISkillCmdHandler h)
        {
            List<ISkillCmdHandler> lst = null;

            if (this.mMap.TryGetValue(i, out lst))
            {
                lst.Remove(h);
            }
        }
    }

}
