/*
 * Defines the root action registered with the reflector under ID 100, which starts a skill's
 * action tree. Its own update always returns CONTINUE, so completion is judged by its children.
 * ChildrenAllFinished is true only when both UpdateList and UpdateQueue are null or empty.
 * ForceStop cascades to every child.
 */
namespace DRALEBEX
{
    public sealed class KSkillEntry : KBaseAction
    {
        bool m_forceStop = false;

        public KSkillEntry()
        {
            SetName("KSkillEntry");
        }

        protected override void Reset()
        {
            base.Reset();
        }

        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KSkillEntry>(100, "技能原子入口");
        }
        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
        }


        public bool ChildrenAllFinished()
        {
            bool finished = true;
            if (UpdateList != null
                && UpdateList.Count > 0)
            {
                finished = false;
            }
            else if (UpdateQueue != null
                && UpdateQueue.Count > 0)
            {
                finished = false;
            }
            return finished;
        }

        /// <summary>
        /// The flag makes a re-entrant call, such as a child stopping back into this entry, return
        /// at once. The order is OnForeceStop, non-null children in UpdateList, children in
        /// UpdateQueue, then CleanUp(false). Clearing the flag at the end lets later calls stop the
        /// entry again.
        /// </summary>
        public override void ForceStop()
        {
            if (m_forceStop)
            {
                return;
            }
            m_forceStop = true;
            OnForeceStop();

            if (UpdateList != null)
            {
                for (int i = 0; i < UpdateList.Count; i++)
                {
                    KBaseAction child = UpdateList[i];
                    if (child == null)
                    {
                        continue;
                    }
                    child.ForceStop();
                }
            }
            if (UpdateQueue != null)
            {
                foreach (var child in UpdateQueue)
                {
                    child.ForceStop();
                }
            }
            CleanUp(false);
            m_forceStop = false;
        }

        protected override KActionResult UpdateSelf()
        {
            KActionResult ret = KActionResult.CONTINUE;
                
            return ret;
        }
    }
}
