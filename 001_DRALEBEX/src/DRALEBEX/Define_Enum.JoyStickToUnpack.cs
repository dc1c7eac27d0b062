/*
 * Defines small enums, a constants struct and a value struct for joystick kinds, action results,
 * boss and car states, skill kinds, platform modes, recharge modes, scene movies, tower links and
 * unpacking stages. Members without explicit values are numbered from 0 in declaration order.
 */
namespace DRALEBEX
{
    public enum JoyStickType
    {
        MOVE_JOYSTICK = 0,      //移动摇杆
        ATTACK_JOYSTICK = 1,    //攻击摇杆
        SKILL_JOYSTICK = 2      //技能摇杆
    }

    public enum KActionResult
    {
        CONTINUE,
        FINISHED
    }

    public enum K_E_BOSS_STATUS
    {
        START,
        DROP,
        SHOW,
        PRE_MOVE,
        MOVING,
        IDLE,
        ATTACK,
        BACK_HOME,
    }

    /// <summary>
    /// LEISURE is fixed at 0 and the rest follow it, so NEUTRALITY is 1 and PASSING is 5.
    /// </summary>
    public enum K_E_CAR_STATUS
    {
        LEISURE = 0,
        NEUTRALITY,
        ATTACKER,
        DEFENDER,
        RETROGRESS,
        PASSING
    }

    /// <summary>
    /// This is a struct of int constants, not an enum, so its values mix freely with plain int
    /// fields and need no cast.
    /// </summary>
    public struct K_E_NEW_SKILL_TYPE
    {
        public const int NONE = 0;
        public const int CD = 1;
        public const int PW = 2;
        public const int COND = 3;
    }

    /// <summary>
    /// Numbering starts at 1, so default(PCSkillType) is 0 and matches no named member.
    /// </summary>
    public enum PCSkillType
    {
        NormalAtk = 1,
        NoTarget = 2,
        SelectDir = 3,
        SelectRange = 4,
        RotateSkill = 5
    }

    public enum PlatFormMode
    {
        MobileMode = 1,
        SteamMode = 2,
    }

    public enum PlatFormUI
    {
        eNone = 0,
        eMobileUI = 1,//手机模式只用加载
        eSteamUI = 2,//手机加载手机UI
    }

    public enum PluraActionType
    {
        [EnumAttribute("计时触发", "CONSTTIME")]
        CONSTTIME,
        [EnumAttribute("衔接触发", "JOIN")]
        JOIN,
    }

    public enum RechargeType
    {
        Recharge = 1,   //充值模式
        Mall = 2,       //商城模式
        GrowUp = 3,     //新服冲级
    }

    public enum SceneMovieType
    {
        ESCORT_FIRST_END_POINT,
        ESCORT_SECOND_END_POINT,
    }

    /// <summary>
    /// This is a value type, so assigning or passing it copies all five fields.
    /// </summary>
    public struct SkillCmdParam
    {
        public float CircleRatio;
        public int SkillID;
        public UnityEngine.Vector3 SkillDir;
        public int SkillUseType;
        public int EntityID;
    }

    public enum THREE_ESCORT_TOWER_LINK_TYPE
    {
        OCCUPY_POINT,
        BOSS_ATK,
        BOSS_BORN,
    }

    public enum UNPACK_STATUS
    {
        REQUEST_PERMISSION,
        CHECK_VERSION,
        GET_FILE_COUNT,
        START_LOAD,
        END
    }
}
