/*
 * Configures a repeated attack action: an animation, and an effect with an attach offset, a
 * maximum count, times for creating the next stage and the child action, and flags for facing the
 * target and stopping movement. On save the attack effect is registered through AddRes, which adds
 * a filled name to mSkillRes and passes it to AddSkillEffectConfig. The triggers fire before the
 * start, when the child action is created, and when the action ends.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class UseRemainPluralActionInfo : EditorInfoNew 
    {
        public UseRemainPluralActionInfo ()
        {
            mId = 1009;
            AttackActionName = string.Empty;
            AttackEffect = string.Empty;
            MaxCount = 0;
            NextTime = LFixed.zero;
            CreateTime = LFixed.zero;
            // Facing the target is on by default and stopping movement is off; the count and both
            // times start at zero.
            IsLookAtTarget = true;
            IsStopMove = false;
        }
        [ActionAttribute("攻击动作名称", "artist", "AttackActionName", E_EditType.ANIMATION)]
        public string AttackActionName { get; set; }
        [ActionAttribute("攻击阶段挂载特效", "artist", "AttackEffect", E_EditType.EFFECT)]
        public string AttackEffect { get; set; }
        [ActionAttribute("挂载特效偏移位置", "artist", "AttachOffset", E_EditType.INPUT)]
        public Serializable_Vector3 AttachOffset { get; set; }
        [ActionAttribute("动作执行的最大次数", "designer", "MaxCount", E_EditType.INPUT)]
        public int MaxCount { get; set; }
        [ActionAttribute("创建下一阶段动作的时间", "designer", "NextTime", E_EditType.INPUT)]
        public LFixed NextTime { get; set; }
        [ActionAttribute("创建子原子的时间", "designer", "CreateTime", E_EditType.INPUT)]
        public LFixed CreateTime { get; set; }
        [ActionAttribute("是否需要面向目标", "designer", "IsLookAtTarget", E_EditType.INPUT)]
        public bool IsLookAtTarget { get; set; }
        [ActionAttribute("是否需要停止移动", "designer", "IsStopMove", E_EditType.INPUT)]
        public bool IsStopMove { get; set; }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机id:",
                                                 "   id = 1 : 开始之前触发",
                                                 "   id = 2 : 创建子原子时触发",
                                                 "   id = 3 : 原子结束时触发",
                                             };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
            // Registers the attack effect after the base save; an unfilled AttackEffect adds
            // nothing.
            AddRes(AttackEffect);
        }
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
