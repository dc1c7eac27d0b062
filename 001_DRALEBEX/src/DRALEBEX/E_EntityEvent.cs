namespace DRALEBEX
{
    /// <summary>
    /// Event keys are numeric strings. Listeners match on the string, so "1" and 1 are not the same
    /// key, and each value must stay unique in this class.
    /// </summary>
    public static class E_EntityEvent
    {
        /// <summary>
        /// Per the notes, the first four events carry the hero object as value_1.
        /// </summary>
        public const string ENTITY_DEAD = "1";//实体死亡 value_1 值 为 hero 对象
        public const string ENTITY_RELIVE = "2";//实体复活 value_1 值 为 hero 对象
        public const string ENTITY_DISAPPEARED = "3";//实体消失 value_1 值 为 hero 对象
        public const string ENTITY_CHANGE = "4";//实体改变 value_1 值 为 hero 对象
        public const string CONSUME_POWER = "5";//消耗能量
        public const string ViktorSprintHurt = "6";//维克多停止移动伤害
        public const string ViktorSprintCancel = "7";//取消替身
        public const string KillHero = "8";//击杀角色：value_1 值 为 hero 对象
        public const string LEVEL_UP = "9";//升级,技能加点
        public const string NORMAL_ATK = "10";//普通攻击事件
        public const string RANGE_ATK = "11";//范围攻击事件
        public const string RESET_TALENT = "12";//重置天赋
        public const string FORCE_TIMEOUT = "13";//守耶时停停
        public const string REDUCE_SKILL_CD = "14";//减少技能CD
        public const string RECOVER_POWER_FIX_VALUE = "15";//恢复固定值灵能
        public const string PICK_UP_POWER_PACK = "16";//获得灵能包
        public const string NORMAL_ATTACK = "17";//普通攻击
        /// <summary>
        /// Separate key from FORCE_TIMEOUT, so one listener does not catch the other.
        /// </summary>
        public const string FORCE_TIMEOUT_2 = "18";//守耶时停停（用于查德你会飞）
        public const string JOIN_KILL = "19";//参与击杀的事件
        public const string ATTACK_RUNE = "20";//攻击符文
        public const string HERO_DESTROY_POWERPOINT = "21";//英雄连接的灵能点被摧毁
        public const string POWERPOINT_REBORN = "22";//灵能点重新开启
        public const string CREATE_SUMMON = "23";//创建召唤物
        public const string HIT_ENEMY = "24";//命中敌人
        public const string HURE_FREE = "25";//脱离冰冻状态
        /// <summary>
        /// Highest key so far; a new event takes "27".
        /// </summary>
        public const string BLOWED_FLY = "26";//击飞通知

        /// <summary>
        /// Static scratch values shared by every caller. A value stays until the next write, so
        /// read it right after it is set.
        /// </summary>
        public static LFixed sharedFixed;
        public static int sharedInt;
        public static object sharedObj;
        public static string sharedString;
    }
}
