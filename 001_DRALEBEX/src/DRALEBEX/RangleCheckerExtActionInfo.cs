// 圆形范围检测拓展

using System;
using System.Collections.Generic;


namespace DRALEBEX
{
    /// <summary>
    /// Serializable editor configuration for an extended circular range check tagged
    /// E_ActionType.RangleCheckerExt. Compared with RangleCheckerActionInfo, it adds supply-point
    /// checks, a skill-range radius, interval checks and obstacle-only modes. It has no effect or
    /// circle-display fields.
    /// </summary>
    [Serializable]
    public class RangleCheckerExtActionInfo : EditorInfoNew
    {
        /// <summary>
        /// As in the plain checker, only CheckHero starts true and every other flag starts false.
        /// Range, CheckTime and IntervalCheckerTime start at zero, and RangeCardIDList is an empty
        /// list.
        /// </summary>
        public RangleCheckerExtActionInfo() : base()
        {
            mId = E_ActionType.RangleCheckerExt;
            this.Range = LFixed.zero;
            CheckHero = true;
            CheckSummon = false;
            CheckPawn = false;
            CheckBoss = false;
            CheckBastion = false;
            CheckSupply = false;
            CheckShield = false;
            IsOnlyCheckCaster = false;
            RangeCardEffect = string.Empty;
            RangeCardIDList = new List<int>();
            NeedFrameUpdateOrigin = false;
            CheckTime = LFixed.zero;
            IsExcludeCaster = false;
            IsExcludeTeammate = false;
            IsExcludeEnemy = false;
            CasterDeadFinished = false;
            IntervalCheckerTime = LFixed.zero;
            IsUseSkillRange = false;
            DontFilterCheckedTarget = false;
            TalentChange = false;
            JustCheckObstacle = false;
            JustCheckObstacleAndGrass = false;
        }

        [ActionAttribute("检测范围", "designer", "Range", E_EditType.INPUT, null)]
        public LFixed Range { get; set; }

        /// <summary>
        /// By its label, it uses the skill's cast range as the check radius in place of Range.
        /// </summary>
        [ActionAttribute("是否使用技能射程作为检测范围", "designer", "IsUseSkillRange", E_EditType.INPUT, null)]
        public bool IsUseSkillRange { get; set; }

        [ActionAttribute("检测范围卡牌效果", "designer", "RangeCardEffect", E_EditType.INPUT, null)]
        public string RangeCardEffect { get; set; }

        /// <summary>
        /// Has no ActionAttribute; OnSave fills it from RangeCardEffect.
        /// </summary>
        public List<int> RangeCardIDList { get; set; }

        [ActionAttribute("是否排除队友", "designer", "IsExcludeTeammate", E_EditType.INPUT, null)]
        public bool IsExcludeTeammate { get; set; }

        [ActionAttribute("是否排除敌人", "designer", "IsExcludeEnemy", E_EditType.INPUT, null)]
        public bool IsExcludeEnemy { get; set; }

        [ActionAttribute("是否排除施放者", "designer", "IsExcludeCaster", E_EditType.INPUT, null)]
        public bool IsExcludeCaster { get; set; }

        [ActionAttribute("是否检测英雄", "designer", "CheckHero", E_EditType.INPUT, null)]
        public bool CheckHero { get; set; }

        [ActionAttribute("是否检测召唤物", "designer", "CheckSummon", E_EditType.INPUT, null)]
        public bool CheckSummon { get; set; }

        [ActionAttribute("是否检测小兵", "designer", "CheckPawn", E_EditType.INPUT, null)]
        public bool CheckPawn { get; set; }

        [ActionAttribute("是否检测Boss", "designer", "CheckBoss", E_EditType.INPUT, null)]
        public bool CheckBoss { get; set; }

        [ActionAttribute("是否检测炮塔", "designer", "CheckBastion", E_EditType.INPUT, null)]
        public bool CheckBastion { get; set; }

        [ActionAttribute("是否检测补给点", "designer", "CheckSupply", E_EditType.INPUT, null)]
        public bool CheckSupply { get; set; }

        [ActionAttribute("是否检测盾牌", "designer", "CheckShield", E_EditType.INPUT, null)]
        public bool CheckShield { get; set; }

        [ActionAttribute("是否检测只对施法者起效", "designer", "IsOnlyCheckCaster", E_EditType.INPUT, null)]
        public bool IsOnlyCheckCaster { get; set; }

        [ActionAttribute("是否每帧更新原点位置", "designer", "NeedFrameUpdateOrigin", E_EditType.INPUT, null)]
        public bool NeedFrameUpdateOrigin { get; set; }

        [ActionAttribute("检测总时长", "designer", "CheckTime", E_EditType.INPUT, null)]
        public LFixed CheckTime { get; set; }

        [ActionAttribute("施法者死亡是否结束原子", "designer", "CasterDeadFinished", E_EditType.INPUT, null)]
        public bool CasterDeadFinished { get; set; }

        [ActionAttribute("两次检测间隔时间", "designer", "IntervalCheckerTime", E_EditType.INPUT, null)]
        public LFixed IntervalCheckerTime { get; set; }

        [ActionAttribute("是否不过滤已检测目标", "designer", "DontFilterCheckedTarget", E_EditType.INPUT, null)]
        public bool DontFilterCheckedTarget { get; set; }

        /// <summary>
        /// Here the talent flag is labelled as affecting the total check time, whereas the plain
        /// checker labels it as affecting the range.
        /// </summary>
        [ActionAttribute("检测总时长是否受天赋影响", "designer", "TalentChange", E_EditType.INPUT, null)]
        public bool TalentChange { get; set; }

        [ActionAttribute("是否只用来检测障碍物", "designer", "JustCheckObstacle", E_EditType.INPUT, null)]
        public bool JustCheckObstacle { get; set; }

        /// <summary>
        /// Its label says it is exclusive with JustCheckObstacle, so keep at most one of the two
        /// set; the help text gives them separate timing pairs, 6/7 and 8/9.
        /// </summary>
        [ActionAttribute("是否只用来检测障碍物和草丛(和上面那个互斥)", "designer", "JustCheckObstacleAndGrass", E_EditType.INPUT, null)]
        public bool JustCheckObstacleAndGrass { get; set; }

        public override string[] opportunityExplain
        {
            get
            {
                // Timing 1 fires on start, 2 on finding a target and 3 on end. Timings 4 and 5
                // fire the first time a target is or is not found, and 6 to 9 are the hit and miss
                // cases of the two obstacle-only modes. Parameters are the target Desc, its
                // position as a V2, the current center, and the Rot from start to target.
                string[] opportunity =
                {
                    "时机id",
                        "   id = 1 : 检测开始时",
                        "   id = 2 : 检测到目标时",
                        "   id = 3 : 检测结束时",
                        "   id = 4 : 第一次找到目标的时候",
                        "   id = 5 : 第一次找不到目标",
                        "   id = 6 : 如果是只检测障碍物，那检测到任意障碍物就触发此时机",
                        "   id = 7 : 如果是只检测障碍物，没撞到任何障碍物就触发此时机",
                        "  id = 8 : 如果是只检测障碍物和草丛，那检测到任意障碍物和草丛就触发此时机",
                        "   id = 9 : 如果是只检测障碍物和草丛，没撞到任何障碍物和草丛就触发此时机",
                    "参数id",
                    "   id = 1 : 范围内检测到的目标(Desc)",
                    "   id = 2 : 范围内检测到的目标的位置(V2)",
                    "   id = 3 : 当前范围检测的圆心位置",
                    "   id = 4 : 起始点到目标点的旋转(Rot)"
                };

                return opportunity;
            }
        }

        /// <summary>
        /// Unlike the plain checker, it registers no resources; it only rebuilds RangeCardIDList
        /// after the base save.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            // The list is reset to empty first, so clearing RangeCardEffect also drops IDs left
            // from an earlier save.
            if (null == RangeCardIDList)
            {
                RangeCardIDList = new List<int>();
            }
            else
            {
                RangeCardIDList.Clear();
            }

            // Filled text replaces the list with the result of SplitToIntList, using ',' as
            // separator.
            if (StringExt.Filled(RangeCardEffect))
            {
                RangeCardIDList = StringExt.SplitToIntList(RangeCardEffect, ',');
            }
        }
    }
}
