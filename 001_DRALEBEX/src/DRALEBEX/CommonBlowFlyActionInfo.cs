/*
 * Editor options for a knock-up action that throws a target along a direction or away from a
 * center, with speed, duration, upward height and an optional distance. Triggers fire at the
 * start, at the end, and when movement is blocked. OnSave turns the two card-effect ID strings
 * into lists through the base-class helper SetCardEffectToList.
 */
using System;
using System.Collections.Generic;
using TBL;

namespace DRALEBEX
{
    /// <summary>
    /// 功能：击飞
    /// </summary>
    [Serializable]
    public class CommonBlowFlyActionInfo : EditorInfoNew
    {
        public CommonBlowFlyActionInfo()
        {
            // Action-type id 1023. Speed, duration and height start at zero, and breaking all
            // skills is on by default.
            mId = 1023;
            BlowSpeed = LFixed.zero;
            PlayTime = LFixed.zero;
            IsBreakAllSkill = true;
            DescTarget = string.Empty;
            BlowDir = string.Empty;
            FlyHeight = LFixed.zero;
        } 

        /// <summary>
        /// The last two entries are a note, not ids: when a distance is given, speed is distance
        /// divided by time, so a distance of 6 over a time of 2 gives a speed of 3.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {

                //需要达到什么条件才执行
                string[] explains =
                {
                    "时机id:",
                    "    1 : 开始时触发",
                    "    2 : 结束时触发",
                    "    3 : 移动遭受到阻碍时（墙、障碍等）",

                    //需要返回什么参数
                    "参数id:",
                    "    1 : 被击飞的目标(desc)",
                    "说明:",
                    "    有获取击飞距离时，速度=距离/时间"
                };

                return explains;
            }
        }

        [Action("获取击飞距离[LFixed]", "designer", "BlowDistance", E_EditType.INPUT)]
        public string BlowDistance
        {
            get;
            set;
        }

        [Action("用距离时，固定速度还是时间", "designer", "DevidedBySpeed", E_EditType.INPUT)]
        public bool DevidedBySpeed
        {
            get;
            set;
        }

        [Action("击飞移动速度", "designer", "BlowSpeed", E_EditType.INPUT)]
        public LFixed BlowSpeed
        {
            get;
            set;
        }

        [Action("击飞持续时间", "designer", "PlayTime", E_EditType.INPUT)]
        public LFixed PlayTime
        {
            get;
            set;
        }

        [Action("持续时间参数获取（LFiexd)", "coder", "PlayTimeParam", E_EditType.INPUT)]
        public string PlayTimeParam
        {
            get;
            set;
        }

        [Action("击飞持续时间 卡牌效果", "coder", "PlayTimeCardEffect", E_EditType.INPUT)]
        public string PlayTimeCardEffect
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from PlayTimeCardEffect by OnSave; carries no Action attribute.
        /// </summary>
        public List<int> PlayTimeCardEffectIDL
        {
            get;
            set;
        }

        [Action("是否需要打断所有技能", "designer", "IsBreakAllSkill", E_EditType.INPUT)]
        public bool IsBreakAllSkill
        {
            get;
            set;
        }

        [Action("是否获得穿越矮墙效果", "designer", "IsTraversing", E_EditType.INPUT)]
        public bool IsTraversing
        {
            get;
            set;
        }

        [Action("是否穿越矮墙 卡牌效果", "coder", "IsTraversingCardEffect", E_EditType.INPUT)]
        public string IsTraversingCardEffect
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from IsTraversingCardEffect by OnSave; carries no Action attribute.
        /// </summary>
        public List<int> IsTraversingCardEffectIDL
        {
            get;
            set;
        }
        [Action("击飞上抛高度", "designer", "FlyHeight", E_EditType.INPUT)]
        public LFixed FlyHeight
        {
            get;
            set;
        }

        [Action("被击飞的目标(KernalEntity)", "coder", "DescTarget", E_EditType.INPUT)]
        public string DescTarget
        {
            get;
            set;
        }

        [Action("被击飞传递的方向(Vec3)", "coder", "BlowDir", E_EditType.INPUT)]
        public string BlowDir
        {
            get;
            set;
        }

        [Action("距离减少值(LFixed)", "coder", "DistanceDecreaseValue", E_EditType.INPUT)]
        public string DistanceDecreaseValue
        {
            get;
            set;
        }

        [Action("击飞的圆心(Vec3)(不是必填，会覆盖上面的被击飞方向)", "coder", "Center", E_EditType.INPUT)]
        public string Center
        {
            get;
            set;
        }


        /// <summary>
        /// Each list is passed in with its current value and replaced by whatever
        /// SetCardEffectToList returns, so the helper decides whether the old instance is reused.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            IsTraversingCardEffectIDL = SetCardEffectToList(IsTraversingCardEffect, IsTraversingCardEffectIDL);
            PlayTimeCardEffectIDL = SetCardEffectToList(PlayTimeCardEffect, PlayTimeCardEffectIDL);
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }

}
