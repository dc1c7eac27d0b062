/*
 * Editor data for an effect that flies from a start entity to a target entity at FlySpeed, with
 * one effect and attach point for the flight and another pair for the disappearance.
 * opportunityExplain lists timing 1 (start) and timing 2 (flight ended), and parameter 1 (current
 * position, Vec3) and parameter 2 (followed target, KernalEntity). On save both effect names go
 * through AddRes after the base save.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    [Serializable]
    public class EffectFlyToTargetInfo : EditorInfoNew
    {
        public EffectFlyToTargetInfo()
        {
            mId = E_SkillAction.EffectFlyToTarget_Skill_Action;
        }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explains = { @"时机id:",
                                      @"   id = 1 : 开始时",
                                      @"   id = 2 : 飞行结束时",
                                      @"参数id:",
                                      @"   id = 1 : 当前位置[Vec3]",
                                      @"   id = 2 : 跟随目标[KernalEntity]"};
                return explains;
            }
        }

        [Action("初始位置（角色）", "coder", "AttachEntity")]
        public string AttachEntity { get; set; }

        [Action("飞向目标", "coder", "TargetEntity")]
        public string TargetEntity { get; set; }

        [Action("飞行速度", "coder", "FlySpeed")]
        public LFixed FlySpeed { get; set; }

        [Action("飞行阶段特效", "coder", "FlyEffect", EditType:E_EditType.EFFECT)]
        public string FlyEffect { get; set; }

        [Action("飞行特效初始挂点", "coder", "FlyAttachPoint", EditType:E_EditType.INPUT)]
        public int FlyAttachPoint { get; set; }

        [Action("消失阶段特效", "coder", "DisappearEffect", EditType:E_EditType.EFFECT)]
        public string DisappearEffect { get; set; }

        [Action("消失特效挂点", "coder", "DisappearAttachPoint", EditType:E_EditType.INPUT)]
        public int DisappearAttachPoint { get; set; }
        public override void OnSave()
        {
            base.OnSave();
            AddRes(FlyEffect);
            AddRes(DisappearEffect);
        }

        /// <summary>
        /// Shared by both effect fields: a name that passes Filled is appended to mSkillRes and
        /// registered with AddSkillEffectConfig, and a name that fails Filled is skipped entirely.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                //添加资源
                this.mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
