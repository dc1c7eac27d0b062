/*
 * Maps each skill control state, such as press, release, hold or cancel, to the action ids to
 * switch on or off when that state occurs. Active and Deactive both go through Add, which finds
 * the record for the state or creates it, so each state has at most one record. Find returns that
 * record, or null when none was added.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 技能触发列表(开关类)
    /// 技能的开关一般是输入(Input)上的一个控制。
    /// 当该控制状态发生改变时要触发一个(或一组Action)的启用或停止，以方便目标进行技能选择。
    /// 这个类就是用来管理这种触发方式的。
    /// Input Action触发
    /// </summary>
    public class SkillTriggerList
    {
        /// <summary>
        /// 操作状态（CmdSkillCtrl.CtrlState）
        /// </summary>
        public const byte TRIGGER_POINT = (byte)ESkillPerformCtrlState.DOWN;
        public const byte TRIGGER_RELEASE_UP_POINT = (byte)ESkillPerformCtrlState.UP;
        public const byte TRIGGER_CONTINUOUS = (byte)ESkillPerformCtrlState.UPDATE;
        public const byte TRIGGER_CANCEL = (byte)ESkillPerformCtrlState.CANCEL;
        /// <summary>
        /// 被启用/停用的原子（ASkillCtrlType），与eT相同
        /// </summary>
        public const int STATE_FIRE_UI = (int)eT.TrueCondition;
        /// <summary>
        /// Direction-setting, firing and canceling states, taken from the matching eT tags.
        /// </summary>
        public const int STATE_SETTING_DIR = (int)eT.Tag_Skill_Dir_Update;
        public const int STATE_FIRING = (int)eT.Tag_Skill_ComShoot;
        public const int STATE_CANCELING = (int)eT.Tag_Skill_Cancel;

        public class Record
        {
            /// <summary>
            /// The control state this record belongs to; the two lists keep action ids in the order
            /// they were added, duplicates included.
            /// </summary>
            public byte CtrlState;
            public short Angle { get; set; }
            public List<int> mActiveList = new List<int>();
            public List<int> mDeactiveList = new List<int>();
        }

        public List<Record> mList = new List<Record>();

        public string DebugString()
        {
            return GenericDebugInfo.DebugString(mList, "\n");
        }

        public void Active(byte CtrlState, int actionID)
        {
            Add(CtrlState, actionID, true);
        }

        public void Deactive(byte CtrlState, int actionID)
        {
            Add(CtrlState, actionID, false);
        }

        /// <summary>
        /// Linear search; returns null for a state that has no ids registered.
        /// </summary>
        public Record Find(byte CtrlState)
        {
            Record r = null;
            for (int i = 0, count = mList.Count; i < count; ++i)
            {
                var item = mList[i];
                if (item.CtrlState == CtrlState)
                {
                    r = item;
                    break;
                }
            }
            return r;
        }

        /// <summary>
        /// Creates the record for a state the first time any id is added for it, so states that
        /// were never used take no space.
        /// </summary>
        private void Add(byte CtrlState, int actionID, bool active)
        {
            SkillTriggerList.Record record = null;
            for (int i = 0, count = mList.Count; i < count; ++i)
            {
                var item = mList[i];
                if (item.CtrlState == CtrlState)
                {
                    record = item;
                    break;
                }
            }
            if (record == null)
            {
                record = new SkillTriggerList.Record();
                record.CtrlState = CtrlState;
                mList.Add(record);
            }

            // The same action id can be in both lists of one record; this class does not check
            // that.
            if (active)
            {
                record.mActiveList.Add(actionID);
            }
            else
            {
                record.mDeactiveList.Add(actionID);
            }
        }

    }
}
