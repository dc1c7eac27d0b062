/*
 * Keeps skill commands in order for one entity. Skills whose table row has cmd_put_queue equal to
 * 1 are copied into pooled commands and queued; other skills are sent at once. Each PutCmd or
 * Update first sends queued commands for the skill now running, then sends the first queued
 * command only while LockCount is zero. Callers must pair AddLock with SubLock and SetSkillNow
 * with RemoveSkillNow, or the queue stalls. The constructor registers the component in
 * KernalCache's queue list.
 */
using System;



using TBLDataPool = System.Object;




namespace DRALEBEX
{
    // 指令队列组件
    public class KSkillCmdQueueComponent : KernalComponent
    {
        XPool<CmdSkillCtrl> mPool;
        XFragmentList<CmdSkillCtrl> mCmdQueue;
        /// <summary>
        /// Reset to 0 after each Flush in TryDispatchCmd, so SendFirstCmd reads the front of the
        /// flushed queue.
        /// </summary>
        int QueueHeadIndex;
        int LockCount;
        int SkillNow;
        /// <summary>
        /// SkillNow is -1 when no skill is tracked; SkillNowCount counts nested SetSkillNow calls
        /// for that same skill.
        /// </summary>
        int SkillNowCount;

        public KSkillCmdQueueComponent()
        {
            KernalCache.Instance.SkillCmdQueueList.Add(this);
            mCmdQueue = new XFragmentList<CmdSkillCtrl>();
            QueueHeadIndex = 0;
            LockCount = 0;

            SkillNow = -1;
            SkillNowCount = 0;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            if (mCmdQueue != null)
            {
                mCmdQueue.Clear();
                mCmdQueue = null;
            }
            mPool = null;
        }

        XPool<CmdSkillCtrl> CmdPool
        {
            get
            {
                if (mPool == null)
                {
                    mPool = KernalCache.Instance.DataPool.CmdSkillCtrl_Pool;
                }
                return mPool;
            }
        }

        /// <summary>
        /// 这里是一个公共接口，所有由网络过来的技能解析指令都可以抛给这里
        /// </summary>
        /// <param name="cmd">技能解析指令</param>
        public void PutCmd(CmdSkillCtrl cmd)
        {
            Int32 skillID = cmd.SkillID;
            TBL.X_Skill.Data.Values skillInfo = TBL.X_Skill.Data.map[skillID];

            // The queue holds a pooled copy, so the caller's cmd object is not kept.
            if (skillInfo.cmd_put_queue == 1) //1.入队列阻塞执行 && 2.需要队列组件
            {
                CmdSkillCtrl newCmd = CmdPool.Get();
                newCmd.CopyFrom(cmd);
                mCmdQueue.Add(newCmd);
                TryDispatchCmd();
            }
            else //不需要入队列
            {
                SendCmd(cmd);
            }
        }

        /// <summary>
        /// 由使用跳跃技能的时候抛出阻塞信号
        /// </summary>
        public void AddLock()
        {
            LockCount++;
        }

        public void SubLock()
        {
            LockCount--;
        }

        /// <summary>
        /// Only one skill is tracked at a time; calls for a different skill while one is set are
        /// ignored. Example: Set(5), Set(5), Remove(5) leaves the count at 1 and SkillNow at 5; a
        /// second Remove(5) resets it to -1.
        /// </summary>
        public void SetSkillNow(int skillID)
        {
            if (SkillNow == -1)
            {
                SkillNow = skillID;
                SkillNowCount = 1;
            }
            else if (skillID == SkillNow)
            {
                SkillNowCount++;
            }
        }

        public void RemoveSkillNow(int skillID)
        {
            if (skillID != SkillNow)
            {
                return;
            }
            SkillNowCount--;
            if (SkillNowCount == 0)
            {
                SkillNow = -1;
            }
        }

        public void Update()
        {
            TryDispatchCmd();
        }

        //尝试进行指令派发
        private void TryDispatchCmd()
        {
            // Commands for the running skill skip the lock and are sent at once. The loop passes
            // over null entries, and Flush follows the removals.
            if (SkillNow >= 0)
            {
                for (int i = QueueHeadIndex, iMax = mCmdQueue.Count; i < iMax; i++)
                {
                    CmdSkillCtrl ntc = mCmdQueue[i];
                    if (ntc == null)
                    {
                        continue;
                    }
                    if (ntc.SkillID == SkillNow)
                    {
                        mCmdQueue.RemoveAt(i);
                        SendCmd(ntc);
                        CmdPool.Put(ntc);
                    }
                }
            }

            mCmdQueue.Flush();
            QueueHeadIndex = 0;

            if (CanDispatch())
            {
                SendFirstCmd();
            }
        }

        //判断是否可以进行指令派发
        private bool CanDispatch()
        {
            bool res1 = LockCount == 0;
            return res1;
        }

        //派发某条指令
        private bool SendFirstCmd()
        {
            if (mCmdQueue.Count <= QueueHeadIndex)
            {
                return false;
            }

            CmdSkillCtrl command = mCmdQueue[QueueHeadIndex];
            mCmdQueue.RemoveAt(QueueHeadIndex);
            QueueHeadIndex++;
            SendCmd(command);

            // The command goes back to the pool right after Dispatch.
            CmdPool.Put(command);
            return true;
        }

        private void SendCmd(CmdSkillCtrl cmd)
        {
            // Commands are dropped when the entity has no SkillStatusInfo.
            KSkillStatusInfo si = Entity.Model.SkillStatusInfo;
            if (si != null)
            {
                si.mPipe.Dispatch(cmd); // 转化 Cmd 为 Pipe Command，并派发之
            }
        }
    }
}
