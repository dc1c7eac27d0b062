// 圆形范围检测

using System;
using System.Collections.Generic;


namespace DRALEBEX
{
    /// <summary>
    /// Serializable editor configuration for a circular range check tagged
    /// E_ActionType.RangleChecker. It holds a center as a V3, a radius, unit-kind filters,
    /// exclusion flags, timing settings, an effect, and red/blue circle display options.
    /// </summary>
    [Serializable]
    public class RangleCheckerActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Among the unit-kind filters only CheckHero defaults to true, so heroes are the only
        /// enabled kind on a fresh checker. Text fields start empty rather than null, and
        /// RangeCardIDList starts as an empty list. FinishWhenHitEntity is not assigned, so it is
        /// false.
        /// </summary>
        public RangleCheckerActionInfo() : base()
        {
            mId = E_ActionType.RangleChecker;
            this.Range = LFixed.zero;
            CircleCenter = string.Empty;
            CheckHero = true;
            CheckSummon = false;
            CheckPawn = false;
            CheckBoss = false;
            CheckBastion = false;
            CheckShield = false;
            IsOnlyCheckCaster = false;
            RangeCardEffect = string.Empty;
            // Starting with a non-null list keeps it usable before OnSave has run.
            RangeCardIDList = new List<int>();
            NeedFrameUpdateOrigin = false;
            CheckTime = LFixed.zero;
            IsExcludeCaster = false;
            IsExcludeTeammate = false;
            IsExcludeEnemy = false;
            RangeEffect = string.Empty;
            IsEffectEndFinished = false;
            IsCirculationEffect = false;
            CasterDeadFinished = false;
            TargetCheckerTime = LFixed.zero;
            NeedRedBlueCircle = false;
            DontShowRedCircle = false;
            DontShowBlueCircle = false;
            RedBlueCircleSize = LFixed.zero;
            EnemyCantSee = false;
            TeamCantSee = false;
            SelfCantSee = false;
            TalentChange = false;
            FollowTarget = string.Empty;
        }

        [ActionAttribute("检测范围", "designer", "Range", E_EditType.INPUT, null)]
        public LFixed Range { get; set; }

        [ActionAttribute("检测范围卡牌效果", "designer", "RangeCardEffect", E_EditType.INPUT, null)]
        public string RangeCardEffect { get; set; }

        [ActionAttribute("圆心(V3 逻辑)", "coder", "CircleCenter", E_EditType.INPUT, null)]
        public string CircleCenter { get; set; }

        /// <summary>
        /// Unlike the fields around it, this has no ActionAttribute; OnSave derives it from
        /// RangeCardEffect.
        /// </summary>
        public List<int> RangeCardIDList { get; set; }

        [ActionAttribute("是否排除队友", "designer", "IsExcludeTeammate", E_EditType.INPUT, null)]
        public bool IsExcludeTeammate { get; set; }

        [ActionAttribute("是否排除敌人", "designer", "IsExcludeEnemy", E_EditType.INPUT, null)]
        public bool IsExcludeEnemy{ get; set; }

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

        [ActionAttribute("是否检测盾牌", "designer", "CheckShield", E_EditType.INPUT, null)]
        public bool CheckShield { get; set; }

        [ActionAttribute("是否检测只对施法者起效", "designer", "IsOnlyCheckCaster", E_EditType.INPUT, null)]
        public bool IsOnlyCheckCaster { get; set; }

        [ActionAttribute("是否每帧更新原点位置", "designer", "NeedFrameUpdateOrigin", E_EditType.INPUT, null)]
        public bool NeedFrameUpdateOrigin { get; set; }

        [ActionAttribute("检测总时长", "designer", "CheckTime", E_EditType.INPUT, null)]
        public LFixed CheckTime { get; set; }

        [ActionAttribute("圆形范围特效", "designer", "RangeEffect", E_EditType.EFFECT, null)]
        public string RangeEffect { get; set; }

        [ActionAttribute("是否等待圆形范围特效结束才结束原子", "designer", "IsEffectEndFinished", E_EditType.INPUT, null)]
        public bool IsEffectEndFinished { get; set; }

        [ActionAttribute("是否循环特效", "designer", "IsCirculationEffect", E_EditType.INPUT, null)]
        public bool IsCirculationEffect { get; set; }

        [ActionAttribute("施法者死亡是否结束原子", "designer", "CasterDeadFinished", E_EditType.INPUT, null)]
        public bool CasterDeadFinished { get; set; }

        [ActionAttribute("检测到单位就结束", "designer", "FinishWhenHitEntity", E_EditType.INPUT, null)]
        public bool FinishWhenHitEntity { get; set; }

        [ActionAttribute("同一对象两次检测间隔时间", "designer", "TargetCheckerTime", E_EditType.INPUT, null)]
        public LFixed TargetCheckerTime { get; set; }

        /// <summary>
        /// The circle size and the two hide flags work alongside NeedRedBlueCircle, and all of them
        /// start off or at zero.
        /// </summary>
        [ActionAttribute("是否需要红蓝圈", "designer", "NeedRedBlueCircle", E_EditType.INPUT, null)]
        public bool NeedRedBlueCircle { get; set; }

        [ActionAttribute("是否不显示红圈", "designer", "DontShowRedCircle", E_EditType.INPUT, null)]
        public bool DontShowRedCircle { get; set; }

        [ActionAttribute("是否不显示蓝圈", "designer", "DontShowBlueCircle", E_EditType.INPUT, null)]
        public bool DontShowBlueCircle { get; set; }

        [ActionAttribute("红蓝圈尺寸", "designer", "RedBlueCircleSize", E_EditType.INPUT, null)]
        public LFixed RedBlueCircleSize { get; set; }

        [ActionAttribute("敌方不可见", "designer", "EnemyCantSee", E_EditType.INPUT, null)]
        public bool EnemyCantSee { get; set; }

        [ActionAttribute("己方不可见", "designer", "TeamCantSee", E_EditType.INPUT, null)]
        public bool TeamCantSee { get; set; }

        [ActionAttribute("自己不可见", "designer", "SelfCantSee", E_EditType.INPUT, null)]
        public bool SelfCantSee { get; set; }

        [ActionAttribute("选择范围是否受天赋影响", "designer", "TalentChange", E_EditType.INPUT, null)]
        public bool TalentChange { get; set; }

        [ActionAttribute("是否跟随特定目标", "designer", "FollowTarget", E_EditType.INPUT, null)]
        public string FollowTarget { get; set; }

        //时机
        public override string[] opportunityExplain
        {
            get
            {
                // The help text lists timing 1 for a new unit entering and 2 for one leaving,
                // which is also raised when the atom ends. Timing 3 fires when checking ends and 4
                // on reset. Parameters 1 and 2 are entering and leaving, and 3 is a logic-layer
                // vec3.
                string[] opportunity =
                {
                "时机id",
                    "    id = 1 : 检测到新的对象在范围内",
                "    id = 2 : 检测到对象离开范围（原子结束也会触发此时机）",
                "    id = 3 : 检测结束时",
                "    id = 4 : reset时触发",
                "参数",
                "id = 1 : 进入范围内",
                "id = 2 : 离开范围内",
                "id = 3 : 逻辑层vec3"
            };

                return opportunity;
            }
        }

        /// <summary>
        /// Saving runs in a fixed order: base state first, then the range effect as a resource,
        /// then RangeCardIDList rebuilt from RangeCardEffect. The list therefore reflects the text
        /// as it stands at save time.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            // An empty RangeEffect adds nothing, since AddRes checks StringExt.Filled first.
            AddRes(RangeEffect);

            // Whether null or not, the list ends up empty before parsing, so an empty
            // RangeCardEffect clears IDs from an earlier save instead of keeping them.
            if(null == RangeCardIDList)
            {
                RangeCardIDList = new List<int>();
            }
            else
            {
                RangeCardIDList.Clear();
            }

            // When the text is filled, the list is replaced outright by the result of
            // SplitToIntList with ',' as separator. For example, a text such as "3,5" is parsed as
            // one comma-separated string rather than appended to the cleared list.
            if(StringExt.Filled(RangeCardEffect))
            {
                RangeCardIDList = StringExt.SplitToIntList(RangeCardEffect, ',');
            }
        }

        /// <summary>
        /// Adds a filled resource name to mSkillRes and registers it through AddSkillEffectConfig;
        /// empty names are skipped.
        /// </summary>
        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
