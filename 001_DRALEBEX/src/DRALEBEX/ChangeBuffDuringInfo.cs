/*
 * Configures a change to a buff held by a target entity: the buff id, the name of a parent-node
 * value, an amount added to the current value, an amount added to the buff's elapsed time, and a
 * flag that forces the cooldown to reset. The trigger and parameter lists are headings with empty
 * entries.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class ChangeBuffDuringInfo : EditorInfoNew 
    {
        public ChangeBuffDuringInfo ()
        {
            mId = 1058;
            BuffId = 0;
            ParentValue = string.Empty;
            AddValue = LFixed.zero;
            // The forced cooldown reset starts off, AddValue starts at zero and BuffId starts at
            // 0.
            ForceResetElapsedTime = false;
        }
        [ActionAttribute("buff持有者[KernalEntity]", "designer", "TargetEntity", E_EditType.INPUT)]
        public string TargetEntity { get; set; }
        [ActionAttribute("改变的buffId", "coder", "BuffId", E_EditType.INPUT)]
        public int BuffId { get; set; }
        [ActionAttribute("从父节点获取的值", "coder", "ParentValue", E_EditType.INPUT)]
        public string ParentValue { get; set; }
        [ActionAttribute("在原有基础上增加的值", "coder", "AddValue", E_EditType.INPUT)]
        public LFixed AddValue { get; set; }
        [ActionAttribute("增加buff流逝时间", "coder", "AddElapsedValue", E_EditType.INPUT)]
        public LFixed AddElapsedValue { get; set; }
        [ActionAttribute("强制重置冷却时间", "coder", "ForceResetElapsedTime", E_EditType.INPUT)]
        public bool ForceResetElapsedTime { get; set; }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机id:",
                                                 string.Empty,
                                                 "参数id:",
                                                 string.Empty,
                                             };
                return explain;
             }	 
        }
    }
}
