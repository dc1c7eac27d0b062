/*
 * Declares game-wide constants, some as enums and some as static classes of const fields: map cell
 * kinds, scene component ids, kernel commands and events, audio modes and states, bullet, shield
 * and range options, network states, buff kinds and editor field kinds. The const groups give
 * plain int or string values, so nothing stops a value from one group being passed where another
 * is expected. The [Serializable] enums are stored by Unity as their integer value, so reordering
 * implicit members changes what saved data decodes to. Const values are copied into calling code
 * at compile time, so changing one needs every user rebuilt.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// A struct with only const members, so its instances carry no data; values run 0 to 5, and an
    /// int left at 0 reads as CLEAR.
    /// </summary>
    public struct E_MapBoxType
    {
        /// <summary>
        /// 清空
        /// </summary>
        public const int CLEAR = 0;
        /// <summary>
        /// 障碍
        /// </summary>
        public const int WALL = 1;
        /// <summary>
        /// 水面
        /// </summary>
        public const int EDGE = 2;
        /// <summary>
        /// h障碍
        /// </summary>
        public const int OBSTACLE = 3;
        /// <summary>
        /// 沉陷地面
        /// </summary>
        public const int SUNKFENCE = 4;
        /// <summary>
        /// 悬崖
        /// </summary>
        public const int CLIFF = 5;
    }

    /// <summary>
    /// Each key string equals its field name, so renaming a field keeps the key, but editing a
    /// string changes the key every user of that constant sees.
    /// </summary>
    public static class E_DrogozDynamicProperty
    {
        /// <summary>
        /// 可以被打击的Entity
        /// </summary>
        public const string AssailableEntity = "AssailableEntity";

        /// <summary>
        /// 攻击“可攻击物”的Entity
        /// </summary>
        public const string AttackEntity = "AttackEntity";

        public const string AssailableEntityList = "AssailableEntityList";
    }

    /// <summary>
    /// Component ids run 0 to 16 with no gaps; NONE is 0, the ids under the game-mode comment are 8
    /// to 15, and KFogOfWarLogic follows them at 16.
    /// </summary>
    public static class E_KGameSceneComponentType
    {
        public const int NONE = 0;
        public const int KLoadSequenceConfig = 1;
        public const int KCreateHeroEntities = 2;
        public const int KCreatePhysWorld = 3;
        public const int KBuffLogic = 4;
        public const int KGrassLogic = 5;
        public const int KBattleReport = 6;
        public const int KBaseGameMode = 7;

        // 游戏模式
        public const int KPromotion = 8;
        public const int KRandomFightMode = 9;
        public const int KOccupyCarGameMode = 10;
        public const int KThreeEscortTowerMode = 11;
        public const int KEscortTowerMode = 12;
        public const int KGemStoneFightMode = 13;
        public const int KKingFightMode = 14;
        public const int KThreeRoadDestroyTowerMode = 15;
        public const int KFogOfWarLogic = 16;
    }

    /// <summary>
    /// Implicit values 0, 1 and 2; an unset field holds NONE.
    /// </summary>
    public enum E_OCCUPY_LINK_TYPE
    {
        NONE,
        OCCUPY_POINT,
        ESCORT_CAR,
    }
    #region 战斗相关事件
    /// <summary>
    /// The event key string is the same text as its field name.
    /// </summary>
    public static class E_KBattleEvents
    {
        public const string OCCUPY_CARD_MODE_ROUND_FINISHED = "OCCUPY_CARD_MODE_ROUND_FINISHED";
    }
    #endregion

    #region  引擎核心命令

    /// <summary>
    /// Command ids start at 1, so an int left at 0 matches no command.
    /// </summary>
    public static class E_KernalCmd
    {
        public const int KCmdConnectServer = 1;
        public const int KCmdGetAlterData = 2;
        public const int KCmdGetFullStatusData = 3;
    }
    #endregion

    /// <summary>
    /// These event ids are strings of digits, so they compare as text and "1" is not equal to the
    /// int 1; the same digit strings also appear in E_EntityEvent, so a value alone does not tell
    /// which group it came from.
    /// </summary>
    public static class E_KernalEvent
    {
        public const string UDP_MANAGER_DISPOSED = "1";
        public const string UDP_MANAGER_CREATED = "2";
    }
    #region 核心表现用的事件
    /// <summary>
    /// Int event ids 1 to 6, each distinct within this class but overlapping the values of other
    /// int groups such as E_KernalCmd.
    /// </summary>
    public static class E_KVEvent
    {
        public const int V2K_MatchNetDisconnected = 1;
        public const int V2K_MatchNetConnnected = 2;
        public const int K2V_FastCalculationFinished = 3;
        public const int V2K_StopFastCalculation = 4;
        public const int K2V_REPLAYINITFINISH = 5;
        public const int K2V_GoToMainScene = 6;
    }
    #endregion
    /// <summary>
    /// Modes 1 to 3; an int left at 0 selects none of them.
    /// </summary>
    public static class E_AudioSelectMode
    {
        public const int Order = 1;
        public const int RealRandom = 2;
        public const int SimulateRandom = 3;

    }

    /// <summary>
    /// Values 1 and 2, with no member for 0.
    /// </summary>
    public static class E_AudioRadioMode
    {
        public const int intInAllArea = 1;
        public const int InVisionArea = 2;
    }

    /// <summary>
    /// Explicit values 0 and 1, so saved fields keep their meaning if members are reordered; each
    /// EnumAttribute repeats the member name as its second argument.
    /// </summary>
    [Serializable]
    public enum E_AudioType
    {
        [EnumAttribute("技能释放", "Skill")]
        Skill = 0,
        [EnumAttribute("受击命中", "Hit")]
        Hit = 1,
    }
    /// <summary>
    /// Same pattern as E_AudioType: explicit values 0 and 1, and each attribute's second argument
    /// equals the member name.
    /// </summary>
    [Serializable]
    public enum E_CacheAudioType
    {
        [EnumAttribute("物理攻击", "physic")]
        physic = 0,
        [EnumAttribute("魔法攻击", "magic")]
        magic = 1,
    }
    /// <summary>
    /// Play states 1 to 5 with no 0 member, so a fresh int field holds no valid state until it is
    /// assigned.
    /// </summary>
    public static class E_AudioPlayState
    {
        public const int Loading = 1;
        public const int Ready = 2;
        public const int Playing = 3;
        public const int Pause = 4;
        public const int Sleeping = 5;
    }

    /// <summary>
    /// BGM is 1 here but 7 in E_MAudioType; the two classes are separate id spaces, so a value from
    /// one read as the other names a different kind.
    /// </summary>
    public static class E_MAudioBigType
    {
        public const int BGM = 1;
        public const int EFFECT = 2;
    }

    /// <summary>
    /// Kinds 1 to 9 with no gaps and no 0 member.
    /// </summary>
    public static class E_MAudioType
    {
        public const int UIHUMAN = 1;
        public const int BATTLE_HUMAN = 2;
        public const int BATTLE = 3;
        public const int SKILL_RES_CONFIG = 4;
        public const int VIEW_AUDIO = 5;
        public const int LOADING_AUDIO = 6;
        public const int BGM = 7;
        public const int PLAYLER_AUDIO = 8;
        public const int BATTLE_VIEW = 9;
    }

    /// <summary>
    /// Implicit values FLOOR 0 and CENTER 1, the same layout as E_CirleRange_HightType, but the two
    /// are distinct types and convert only by cast.
    /// </summary>
    [Serializable]
    public enum E_SectorRange_HightType
    {
        [EnumAttribute("地面高度", "FLOOR")]
        FLOOR,
        [EnumAttribute("圆心高度", "CENTER")]
        CENTER
    }

    /// <summary>
    /// Values 0 to 3 match the first four members of E_CommonBulletType one for one, so a cast
    /// between the two keeps those four meanings; values of E_CommonBulletType from 4 up have no
    /// member here.
    /// </summary>
    [Serializable]
    public enum E_BulletPath
    {
        [EnumAttribute("直线朝向发射", "DIRECTION")]
        DIRECTION,
        [EnumAttribute("局部追踪", "TRACING")]
        TRACING,
        [EnumAttribute("锁定目标", "LOCK")]
        LOCK,
        [EnumAttribute("指定目标位置", "FIXEDTARGET")]
        FIXEDTARGET,
    }
    #region 行为 常用 枚举
    /// <summary>
    /// Implicit values 0 to 8 in declaration order; since saved fields hold that number, inserting
    /// a member anywhere before DIR_TURN shifts what stored data decodes to.
    /// </summary>
    [Serializable]
    public enum E_CommonBulletType
    {
        [EnumAttribute("直线朝向发射", "DIRECTION")]
        DIRECTION,
        [EnumAttribute("局部追踪", "TRACING")]
        TRACING,
        [EnumAttribute("锁定目标", "LOCK")]
        LOCK,
        [EnumAttribute("指定目标位置", "FIXEDTARGET")]
        FIXEDTARGET,
        [EnumAttribute("直线朝向发射，子弹拉伸（已弃用）", "DIR_SCALE")]
        DIR_SCALE,

        [EnumAttribute("S型朝向", "SNAKE")]
        SNAKE,

        [EnumAttribute("朝着固定目标的方向 移动，不是以目标为停止位置 ，实际停止位置由最远距离决定", "TARGET_DERECTION")]
        TARGET_DERECTION,

        [EnumAttribute("可以反弹的弹道", "DIR_REFLECT")]
        DIR_REFLECT,

        [EnumAttribute("朝正前方移动，会折返跑，往自己身上收回", "DIR_TURN")]
        DIR_TURN

    }
    /// <summary>
    /// HP_NOW is 0, so an unset field selects current HP.
    /// </summary>
    [Serializable]
    public enum E_HpPercentType
    {
        [EnumAttribute("当前血量", "HP_NOW")]
        HP_NOW,

        [EnumAttribute("总血量，最大血量", "HP_TOTAL")]
        HP_TOTAL,
    }

    /// <summary>
    /// DEFAULT is 0 and is what a new field holds; RectGroup is 1 and ANNULUS 2.
    /// </summary>
    [Serializable]
    public enum E_CommonShieldType
    {
        [EnumAttribute("默认类型（单一矩形）", "DEFAULT")]
        DEFAULT,

        [EnumAttribute("矩形组合", "RectGroup")]
        RectGroup,

        [EnumAttribute("圆环", "ANNULUS")]
        ANNULUS
    }

    [Serializable]
    public enum E_CirleRange_HightType
    {
        [EnumAttribute("地面高度", "FLOOR")]
        FLOOR,
        [EnumAttribute("圆心高度", "CENTER")]
        CENTER
    }

    /// <summary>
    /// Five members numbered 0 to 4 by declaration order; IDLE is the default, and saved values
    /// depend on that order.
    /// </summary>
    [Serializable]
    public enum E_ChangeDefaultActionType
    {
        [EnumAttribute("改变待机动作", "IDLE")]
        IDLE,

        [EnumAttribute("改变移动动作", "MOVE")]
        MOVE,

        [EnumAttribute("改变攻击动作", "FIRE")]
        FIRE,

        [EnumAttribute("改变换弹动作", "RELOAD")]
        RELOAD,

        [EnumAttribute("改变奔跑动作", "RUN")]
        RUN
    }

    /// <summary>
    /// Explicit values fall from INIT 4 to NONE 0, so a larger number means a better state by these
    /// labels; a check such as state &gt;= E_NetDelayState.SIMPLE also admits WELL and INIT, and an
    /// unset field holds NONE.
    /// </summary>
    public enum E_NetDelayState
    {
        INIT = 4,
        WELL = 3, //流畅
        SIMPLE = 2, //一般
        BAD = 1, //比较糟糕
        NONE = 0 //没有网络
    }
    /// <summary>
    /// DISCONNECT is 0, so a new field starts as DISCONNECT.
    /// </summary>
    public enum E_NetStatus
    {
        DISCONNECT,
        CONNECTED,
        CONNECTING
    }
    #endregion
    /// <summary>
    /// UNDEFINE is 0, the value an unset int field holds; the three kinds are 1 to 3.
    /// </summary>
    public static class E_BuffEffectType
    {
        public const int UNDEFINE = 0;
        public const int POSITIVE = 1;
        public const int NEGATIVE = 2;
        public const int NORMAL = 3;
    }
    /// <summary>
    /// NONE is 0, followed by two material kinds 1 and 2.
    /// </summary>
    public static class E_BuffMaterialType
    {
        public const int NONE = 0;
        public const int STONE = 1;
        public const int ICE = 2;
    }
    /// <summary>
    /// Implicit values 0 to 3 with no empty member, so an unset field reads as DOUBLE_GOLD.
    /// </summary>
    public enum E_BuffImageType
    {
        DOUBLE_GOLD,
        DOUBLE_EXP,
        DOUBLE_SILVER_KET,
        GAMEON
    }

    /// <summary>
    /// Implicit values 0 to 5; an unset field reads as INPUT.
    /// </summary>
    public enum E_EditType
    {
        INPUT,
        EFFECT,
        ANIMATION,
        ARRAY,
        ENUM,
        AUDIO
    }

    /// <summary>
    /// Same members and values as E_SetStatusOperation (CLEAR 0, SAVE 1, READ 2), but a separate
    /// type, so a value converts between the two only by cast.
    /// </summary>
    [Serializable]
    public enum E_CacheOperation
    {
        [EnumAttribute("清除缓存", "CLEAR")]
        CLEAR,
        [EnumAttribute("保存", "SAVE")]
        SAVE,
        [EnumAttribute("读取", "READ")]
        READ,
    }

    #region 引导系统枚举

    /// <summary>
    /// 引导系列操作服务器流程
    /// </summary>
    public enum E_GuideType
    {
        // 初始化引导类型
        /// <summary>
        /// 首次引导类型
        /// </summary>
        FIRST_GUIDE = 1,

        /// <summary>
        /// 简单引导类型
        /// </summary>
        SIMPLE_GUIDE = 2,

        // 战斗中的引导
        /// <summary>
        /// 进入战斗
        /// </summary>
        ENTER_BATTLE = 3,

        /// <summary>
        /// 图像引导
        /// </summary>
        IMAGE_GUIDE = 4,

        /// <summary>
        /// 移动引导
        /// </summary>
        JOYSTICK_GUIDE = 5,

        /// <summary>
        /// 技能引导
        /// </summary>
        SKILL_GUIDE = 6,

        /// <summary>
        /// 镜头移动引导
        /// </summary>
        CAMERA_MOVE_GUIDE = 7,

        /// <summary>
        /// 导航到目标点
        /// </summary>
        MOVE_TO_TARGET_GUIDE = 8,

        /// <summary>
        /// 添加Buff
        /// </summary>
        ADD_BUFF_GUIDE = 9,

        /// <summary>
        /// 移除Buff
        /// </summary>
        REMOVE_BUFF_GUIDE = 10,

        /// <summary>
        /// 破门 助攻方通过 方塔引导
        /// </summary>
        OPEN_ALL_DOORS_GUIDE = 11,

        /// <summary>
        /// 关门方塔 指定方塔传送门关门
        /// </summary>
        CLOSE_TARGET_DOOR_GUIDE = 12,

        /// <summary>
        /// 怪物召唤引导
        /// </summary>
        CREATE_ENEMY_GUIDE = 13,

        /// <summary>
        /// 怪物击破等待
        /// </summary>
        ENEMY_WAIT_DEAD_GUIDE = 14,

        /// <summary>
        /// 占点成功引导
        /// </summary>
        OCCUPY_SUCCESS_GUIDE = 15,

        /// <summary>
        /// 停止塔攻击
        /// </summary>
        STOP_BASTION_ATTACK_GUIDE = 16,

        /// <summary>
        /// 关闭所有技能
        /// </summary>
        CLOSE_ALL_SKILL_GUIDE = 17,

        /// <summary>
        /// 移除其他队员的被动技能
        /// </summary>
        REMOVE_PASSIVE_SKILL_GUIDE = 18,

        /// <summary>
        /// 等待塔被击破
        /// </summary>
        WAIT_TOWER_DEAD_GUIDE = 19,

        /// <summary>
        /// 结束引导
        /// </summary>
        BATTLE_END_GUIDE = 20,

        /// <summary>
        /// 引导奖励
        /// </summary>
        GET_GUIDE_AWARD = 21,

        /// <summary>
        /// 等待boss出现
        /// </summary>
        WAIT_CREATE_BOSS = 22,

        /// <summary>
        /// 等待玩家选择英雄
        /// </summary>
        WAIT_SELECT_HERO = 23,

        /// <summary>
        /// 等待英雄学习天赋
        /// </summary>
        WAIT_LEARN_TALENT = 24,

        /// <summary>
        /// 增加天赋经验
        /// </summary>
        FULL_TALENT_EXP = 25,

        /// <summary>
        /// 弹出Tips
        /// </summary>
        POP_UP_TIPS = 26,

        /// <summary>
        /// 展示血条上的Tips
        /// </summary>
        SHOW_HEAD_TIPS = 27,

        /// <summary>
        /// 播放剧情片
        /// </summary>
        PLAY_GUIDE_MOVIE = 28,

        /// <summary>
        /// 展示玩家某个部分
        /// </summary>
        SHOW_PLAYENTITY = 29,

        /// <summary>
        /// 镜头看向某个位置
        /// </summary>
        CAMERA_LOOK_AT_POS = 30,

        /// <summary>
        /// 移动镜头到玩家的位置
        /// </summary>
        CAMERA_MOVE_TO_PLAYER = 31,

        /// <summary>
        /// 隐藏除指定对象外的所有UI
        /// </summary>
        HIDE_ALL_UI = 32,

        /// <summary>
        /// 展示所有除指定对象外UI
        /// </summary>
        SHOW_ALL_UI = 33,

        /// <summary>
        /// 让指定对象隐藏
        /// </summary>
        HIDE_TARGET_UI = 34,

        /// <summary>
        /// 让指定对象显示
        /// </summary>
        SHOW_TARGET_UI = 35,

        /// <summary>
        /// 弹出基础操作提示
        /// </summary>
        POP_BASE_CONTROL_TIPS = 36,

        /// <summary>
        /// 暂停天赋系统
        /// </summary>
        TALENT_STOP = 37,

        /// <summary>
        /// 开始天赋系统
        /// </summary>
        TALENT_START = 38,

        /// <summary>
        /// 等待升级界面关闭
        /// </summary>
        WAIT_LEVEL_UP_PANEL_CLOSE = 39,

        /// <summary>
        /// 展示战斗中的对话UI
        /// </summary>
        SHOW_DIALOG_UI = 40,
        /// <summary>
        /// 点出第二引导步骤
        /// </summary>
        SECOND_GUIDE_UI = 41,
        /// <summary>
        /// 等待占点完成
        /// </summary>
        WAIT_OCCOUPY_SUCC = 42,
        /// <summary>
        /// 请靠近我红色尖刺图标
        /// </summary>
        GUIDE_NEAR_BLODD = 43,
        /// <summary>
        /// 离开回到小河
        /// </summary>
        GUIDE_ENTER_GRASS = 44,
        /// <summary>
        /// 靠近小方塔
        /// </summary>
        GUIDE_NEAR_TOWER = 45,
        /// <summary>
        /// 角色位置
        /// </summary>
        GUIDE_PLAYER_RELIVE = 46,
        /// <summary>
        /// 等待关闭界面
        /// </summary>
        GUIDE_OFF_WAR = 47,
        /// <summary>
        /// 购买黑市商人的卡片宝箱
        /// </summary>
        GUIDE_BUY_RUNE_BOX = 48,
        /// <summary>
        /// 等待商店关闭指示UI
        /// </summary>
        GUIDE_REGENERATE_BULLET = 49,
        /// <summary>
        /// 禁用引导下能摇杆拖拽
        /// </summary>
        SKILL_GUIDE_DISABLE_DRAG = 50,
        /// <summary>
        /// 子弹发射引导
        /// </summary>
        GUIDE_SKILL_BULLET = 51,

    }
    #endregion
}
