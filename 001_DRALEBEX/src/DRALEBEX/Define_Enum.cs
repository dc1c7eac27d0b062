/*
 * Declares enums and constant holders for summon AI, filtering and height modes, collision tags,
 * trigger shapes, scene component kinds, VM command codes, value sources, worker modes, named
 * properties and effect heights. Many enum members carry an EnumAttribute whose second string
 * repeats the member's own name. Enums without explicit values number their members from 0 in
 * order, so inserting a member shifts every later value.
 */
using System;

namespace DRALEBEX
{
    public enum E_SummonAIType
    {
        [EnumAttribute("默认无AI", "None")]
        None,
        [EnumAttribute("被动使用技能", "PassiveUseSkill")]
        PassiveUseSkill,
        [EnumAttribute("AI驱动使用技能", "AIDriver")]
        AIDriver,
        [EnumAttribute("巴里克防御炮塔AI", "DefenseBattery")]
        DefenseBattery,
        [EnumAttribute("巴里克一级戒备AI", "HighestAlert")]
        HighestAlert,
        [EnumAttribute("行为树驱动使用技能", "BehaviourTreeAI")]
        BehaviourTreeAI,
    }
    [Serializable]
    public enum E_SummonFilterType
    {
        [EnumAttribute("不做任何过滤处理", "NONE")]
        NONE,
        [EnumAttribute("只有条件匹配时", "MATCH_ONLY")]
        MATCH_ONLY,
        [EnumAttribute("过滤掉", "DISMATCH_ONLY")]
        DISMATCH_ONLY,
    }
    public enum E_SummonYPosType
    {
        [EnumAttribute("默认以传入值为准", "Default")]
        Default,
        [EnumAttribute("修改为地面高度", "FloorY")]
        FloorY,
    }

    /// <summary>
    /// UNTAGGED is 0 and each later tag adds one, ending with HIDE_B at 16. The values are
    /// consecutive, not single bits, so they cannot be combined as flags.
    /// </summary>
    public enum E_TagI
    {
        UNTAGGED = 0,
        WALL,
        EDGE,
        ENTITY,
        OBSTACLE,
        SUNKEN,
        GRASS,
        MOVE,
        TEAM_A,
        TEAM_B,
        TRAP_ENTITY,
        POINT,
        STONE,
        BUILDING,
        CLIFF,
        HIDE_A,
        HIDE_B
    }

    /// <summary>
    /// IN kinds take the values 1 to 5 and OUT kinds take 6 to 9, with GRASS_IN at 4 between
    /// RECT_DYNAMIC_IN at 3 and CIRCLE_DYNAMIC_IN at 5.
    /// </summary>
    public enum E_TriggerType
    {
        NONE,
        RECT_STATIC_IN,
        CIRCLE_STATIC_IN,
        RECT_DYNAMIC_IN,
        GRASS_IN,
        CIRCLE_DYNAMIC_IN,
        RECT_STATIC_OUT,
        CIRCLE_STATIC_OUT,
        RECT_DYNAMIC_OUT,
        CIRCLE_DYNAMIC_OUT,
    }

    /// <summary>
    /// Because these values are const, they are embedded in referencing code at compile time, so
    /// changing one requires rebuilding its callers.
    /// </summary>
    public static class E_UIBuffEffectType
    {
        public const int NONE = 0;
        public const int DOWN = 1;
        public const int UP = 2;
    }

    /// <summary>
    /// There are nineteen members, numbered from 0 for VCreateHeroList through 18 for
    /// VPathFindingDebugger.
    /// </summary>
    public enum E_VGameSceneComponent
    {
        VCreateHeroList,
        VLoadResources,
        VCreateCar,
        VCreateSupplyDepot,
        VCreatePowerPoint,
        VCreateBossAndCastle,
        VUpdateEntityLogic,
        VStatusListener,
        VSendKernalMsgComponent,
        VControlComponent,
        VDrawCollider,
        VCreateBuffList,
        VPathLine,
        VBaseGameEffect,
        VUpdateBuildingLogic,
        VShowAITree,
        VFogOfWar,
        VFrameTest,
        VPathFindingDebugger
    }

    /// <summary>
    /// Codes run from 1 to 5, so an int left at 0 matches no command.
    /// </summary>
    public static class E_VMCmd
    {
        public const int VMCmdAlter = 1;
        public const int VMCmdPause = 2;
        public const int VMCmdResume = 3;
        public const int VMCmdStart = 4;
        public const int VMCmdStatus = 5;
    }

    /// <summary>
    /// Values are set explicitly, so reordering the members would not change their numbers.
    /// </summary>
    [Serializable]
    public enum E_ValueReadType
    {
        [EnumAttribute("常数(int)", "CONST_INT")]
        CONST_INT = 0,
        [EnumAttribute("常数(LFixed)", "CONST_LFixed")]
        CONST_LFixed = 1,
        [EnumAttribute("从父原子中获取int", "PARENT_INT")]
        PARENT_INT = 2,
        [EnumAttribute("从父原子中获取LFixed", "PARENT_LFIXED")]
        PARENT_LFIXED = 3,
        [EnumAttribute("从Buff中获取", "BUFF")]
        BUFF = 4,
    }

    public static class E_WorkerMode
    {
        public const int SYANC = 1;
        public const int ASYNC = 2;
    }

    /// <summary>
    /// Each string constant equals its own field name.
    /// </summary>
    public static class E_YingDynamicProperty
    {
        public const string SummonList = "SummonList";
        public const string SummonState = "SummonState";//是否被处决中
        public const string UltState = "UltState";//是否使用大招
    }

    public static class E_YingSummonEvent
    {
        public const int TIMEOUT = 100001;//计时时间到，可以用于外部触发
    }

    public enum EffectHightType
    {
        [EnumAttribute("地面高度（跟随目标时无效）", "FLOOR")]
        FLOOR,
        [EnumAttribute("固定高度", "CONST")]
        CONST,
        [EnumAttribute("参数高度", "PARAM")]
        PARAM,
        [EnumAttribute("身体中部", "MIDDLE")]
        MIDDLE,

        [EnumAttribute("每帧更新到地面高度（跟随目标时有效）", "ALWAYS_FLOOR")]
        ALWAYS_FLOOR,
        [EnumAttribute("武器绑定点", "FIRE")]
        FIRE,

        [EnumAttribute("BODY_6", "BODY_6")]
        BODY_6,
        [EnumAttribute("ATTACH_POINT", "ATTACH_POINT")]
        ATTACH_POINT,
        [EnumAttribute("BODY_2", "BODY_2")]
        BODY_2,
        [EnumAttribute("HEAD", "HEAD")]
        HEAD
    }
}
