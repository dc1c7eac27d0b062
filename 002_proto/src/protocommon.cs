/*
 * Declares protobuf-net enum contracts that give each member a fixed numeric value, for use by any
 * message that serializes these types. There are no methods or shared state. The ProtoContract
 * Name on each enum and the ProtoEnum Name on each member set the names protobuf-net uses for the
 * type and its values, and the Value is the number that goes on the wire. Because only numbers
 * travel, renumbering a member changes its meaning for any peer or stored data built on the old
 * numbers. Reordering declarations changes nothing, since every member has an explicit value.
 */
using ProtoBuf;

namespace proto
{
    /// <summary>
    /// The values run from 1 to 4 and there is no zero member. So default(EUserChannel), which an
    /// unassigned field or a new array element holds, is 0 and equals none of the named members. A
    /// test such as channel == USER_CHANNEL_IOS is false for that default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EUserChannel")]
    public enum EUserChannel
        {

        /// <summary>
        /// The attribute Value repeats the C# constant. Keeping them equal means the number code
        /// compares against is the same number declared to protobuf-net.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"USER_CHANNEL_IOS", Value = 1)]
        USER_CHANNEL_IOS = 1,
                
        [global::ProtoBuf.ProtoEnum(Name = @"USER_CHANNEL_GOOGLE", Value = 2)]
        USER_CHANNEL_GOOGLE = 2,
                
        [global::ProtoBuf.ProtoEnum(Name = @"USER_CHANNEL_HUAWEI", Value = 3)]
        USER_CHANNEL_HUAWEI = 3,
                
        [global::ProtoBuf.ProtoEnum(Name = @"USER_CHANNEL_STEAM", Value = 4)]
        USER_CHANNEL_STEAM = 4
  
        }
  
    /// <summary>
    /// The numbers are sparse: 6000–6002, a run from 9000 to 9008, then 9013, 9032–9033 and
    /// 9041–9044. The type cannot be treated as one contiguous range. Casting an int that falls in
    /// a gap, such as 9010, compiles but gives a value that Enum.IsDefined reports as undefined.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ESpecialItemID")]
    public enum ESpecialItemID
    {
            
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_NAME_CHANGE_CARD", Value = 6000)]
        ITEM_ID_NAME_CHANGE_CARD = 6000,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_BIG_SPEAKER", Value = 6001)]
        ITEM_ID_BIG_SPEAKER = 6001,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_SMALL_SPEAKER", Value = 6002)]
        ITEM_ID_SMALL_SPEAKER = 6002,
                
        /// <summary>
        /// ITEM_ID_GOLD opens the 9000 block, which runs without gaps up to ITEM_ID_BATTLE_EXP at
        /// 9008. This block is separate from the 6000 block above it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_GOLD", Value = 9000)]
        ITEM_ID_GOLD = 9000,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_DIAMOND", Value = 9001)]
        ITEM_ID_DIAMOND = 9001,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_COUPON", Value = 9002)]
        ITEM_ID_COUPON = 9002,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_EXP", Value = 9003)]
        ITEM_ID_EXP = 9003,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_RUNE_CHIP", Value = 9004)]
        ITEM_ID_RUNE_CHIP = 9004,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_HERO_CHIP", Value = 9005)]
        ITEM_ID_HERO_CHIP = 9005,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_SKIN_CHIP", Value = 9006)]
        ITEM_ID_SKIN_CHIP = 9006,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_RUNE2_RAINBOW_TOKEN", Value = 9007)]
        ITEM_ID_RUNE2_RAINBOW_TOKEN = 9007,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_BATTLE_EXP", Value = 9008)]
        ITEM_ID_BATTLE_EXP = 9008,
                
        /// <summary>
        /// No member is named for 9009 to 9012, so a range test such as id &gt;= 9000 &amp;&amp; id
        /// &lt;= 9013 also admits four unnamed values.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_BATTLE_LEVEL", Value = 9013)]
        ITEM_ID_BATTLE_LEVEL = 9013,
                
        /// <summary>
        /// ITEM_ID_ACTIVITY and ITEM_ID_RUNE_V3_UNIVERSAL_TOKEN take 9032 and 9033. The numbers
        /// 9014 to 9031 have no member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_ACTIVITY", Value = 9032)]
        ITEM_ID_ACTIVITY = 9032,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_RUNE_V3_UNIVERSAL_TOKEN", Value = 9033)]
        ITEM_ID_RUNE_V3_UNIVERSAL_TOKEN = 9033,
                
        /// <summary>
        /// The last run, 9041 to 9044, follows another unnamed gap from 9034 to 9040.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_SILVER_KEY", Value = 9041)]
        ITEM_ID_SILVER_KEY = 9041,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_GOLD_KEY", Value = 9042)]
        ITEM_ID_GOLD_KEY = 9042,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_ENERGY", Value = 9043)]
        ITEM_ID_ENERGY = 9043,
                
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_ID_ESSENCE", Value = 9044)]
        ITEM_ID_ESSENCE = 9044
    }
    

    /// <summary>
    /// The values are contiguous from 1 to 12, so a named value v satisfies 1 &lt;= v &lt;= 12. The
    /// zero default and anything above 12, such as (E_CLIENT_LANG)13, name no member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_CLIENT_LANG")]
    public enum E_CLIENT_LANG
        {
            /// <summary>
            /// Each ProtoEnum Name copies the member name exactly, so protobuf-net sees the same
            /// E_CLIENT_LANG_ prefix that C# code uses.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_CNH", Value = 1)]
            E_CLIENT_LANG_CNH = 1,
	    [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_ENG", Value = 2)]
            E_CLIENT_LANG_ENG = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_TR", Value = 3)]
            E_CLIENT_LANG_TR = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_ES", Value = 4)]
            E_CLIENT_LANG_ES = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_RU", Value = 5)]
            E_CLIENT_LANG_RU = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_PT", Value = 6)]
            E_CLIENT_LANG_PT = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_PL", Value = 7)]
            E_CLIENT_LANG_PL = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_KP", Value = 8)]
            E_CLIENT_LANG_KP = 8,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_JP", Value = 9)]
            E_CLIENT_LANG_JP = 9,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_IT", Value = 10)]
            E_CLIENT_LANG_IT = 10,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_DE", Value = 11)]
            E_CLIENT_LANG_DE = 11,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CLIENT_LANG_FR", Value = 12)]
            E_CLIENT_LANG_FR = 12
        }


    /// <summary>
    /// This is the only enum in the file that defines 0. As a result, default(EUserAction) is
    /// E_USER_ACTION_MAIN_PANEL rather than an unnamed value, so a variable that is never assigned
    /// compares equal to that member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EUserAction")]
    public enum EUserAction
        {
            [global::ProtoBuf.ProtoEnum(Name = @"E_USER_ACTION_MAIN_PANEL", Value = 0)]
            E_USER_ACTION_MAIN_PANEL = 0,
	    /// <summary>
	    /// Values 0 to 7 are contiguous, so a cast of any int in that range names a member.
	    /// </summary>
	    [global::ProtoBuf.ProtoEnum(Name = @"E_USER_ACTION_BATTLE", Value = 1)]
            E_USER_ACTION_BATTLE = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"E_USER_ACTION_TEAM_MATCH", Value = 2)]
            E_USER_ACTION_TEAM_MATCH = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"E_USER_ACTION_MATCHING", Value = 3)]
            E_USER_ACTION_MATCHING = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"E_USER_ACTION_PREPARE", Value = 4)]
            E_USER_ACTION_PREPARE = 4,
            /// <summary>
            /// GameEndEnter and CrossMatchingWaitting follow a different naming style from the
            /// E_USER_ACTION_ members, and their ProtoEnum Names copy that style. Their values, 5
            /// and 6, continue the sequence, so the naming style has no effect on the numbers.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GameEndEnter", Value = 5)]
            GameEndEnter = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"CrossMatchingWaitting", Value = 6)]
            CrossMatchingWaitting = 6,
            /// <summary>
            /// This member uses yet another prefix, EUA_, and takes value 7. The trailing comma
            /// after it is legal C# and does not change any value.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"EUA_CONSOLE_BATTLED", Value = 7)]
            EUA_CONSOLE_BATTLED = 7,
        }


    /// <summary>
    /// The values fall into numbered blocks. Blocks in the thousands run from 1000 to 8009 (GAME_,
    /// SUPPLY_, OCCUPY_/OCCUPTY_, SUMMON_, PAYLOAD_, TOWER_, DISTANCE_ and the 8000 team group).
    /// ROLE_ blocks start at 1001000 and reach 3002009. For example, integer division by 1000 gives
    /// 2 for SUPPLY_TEAM_A_DESTROYED_TIMES (2003) and 1003 for ROLE_FIGHT_ASSIST (1003040).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RoundStatItemId")]
    public enum RoundStatItemId
        {
            /// <summary>
            /// GAME_TYPE to GAME_PHASE_DURATION take 1000 to 1006 with no gaps.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_TYPE", Value = 1000)]
            GAME_TYPE = 1000,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_MODE", Value = 1001)]
            GAME_MODE = 1001,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_BEGIN_TIME", Value = 1002)]
            GAME_BEGIN_TIME = 1002,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_END_TIME", Value = 1003)]
            GAME_END_TIME = 1003,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_DURATION", Value = 1004)]
            GAME_DURATION = 1004,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_WIN_TEAM", Value = 1005)]
            GAME_WIN_TEAM = 1005,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_PHASE_DURATION", Value = 1006)]
            GAME_PHASE_DURATION = 1006,
            /// <summary>
            /// The SUPPLY_ block holds 2000 to 2004. A value of 1007 to 1999 sits between blocks
            /// and names no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SUPPLY_USED_TIMES", Value = 2000)]
            SUPPLY_USED_TIMES = 2000,
            [global::ProtoBuf.ProtoEnum(Name = @"SUPPLY_TEAM_A_HEALED", Value = 2001)]
            SUPPLY_TEAM_A_HEALED = 2001,
            [global::ProtoBuf.ProtoEnum(Name = @"SUPPLY_TEAM_B_HEALED", Value = 2002)]
            SUPPLY_TEAM_B_HEALED = 2002,
            [global::ProtoBuf.ProtoEnum(Name = @"SUPPLY_TEAM_A_DESTROYED_TIMES", Value = 2003)]
            SUPPLY_TEAM_A_DESTROYED_TIMES = 2003,
            [global::ProtoBuf.ProtoEnum(Name = @"SUPPLY_TEAM_B_DESTROYED_TIMES", Value = 2004)]
            SUPPLY_TEAM_B_DESTROYED_TIMES = 2004,
            /// <summary>
            /// The 3000 block mixes the OCCUPY_ and OCCUPTY_ prefixes, and each ProtoEnum Name
            /// copies its spelling. A search by one prefix finds only OCCUPY_WIN_TEAM or only the
            /// five OCCUPTY_ members, 3001 to 3005.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"OCCUPY_WIN_TEAM", Value = 3000)]
            OCCUPY_WIN_TEAM = 3000,
            [global::ProtoBuf.ProtoEnum(Name = @"OCCUPTY_DURATION", Value = 3001)]
            OCCUPTY_DURATION = 3001,
            [global::ProtoBuf.ProtoEnum(Name = @"OCCUPTY_TEAM_A_PROGRESS", Value = 3002)]
            OCCUPTY_TEAM_A_PROGRESS = 3002,
            [global::ProtoBuf.ProtoEnum(Name = @"OCCUPTY_TEAM_B_PROGRESS", Value = 3003)]
            OCCUPTY_TEAM_B_PROGRESS = 3003,
            [global::ProtoBuf.ProtoEnum(Name = @"OCCUPTY_TEAM_WIN_PROGRESS", Value = 3004)]
            OCCUPTY_TEAM_WIN_PROGRESS = 3004,
            [global::ProtoBuf.ProtoEnum(Name = @"OCCUPTY_TEAM_LOST_PROGRESS", Value = 3005)]
            OCCUPTY_TEAM_LOST_PROGRESS = 3005,
            /// <summary>
            /// SUMMON_ uses 4000 and 4001, and PAYLOAD_ below uses 5000 to 5002. Each block starts
            /// at a round thousand.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SUMMON_TEAM_A_TIMES", Value = 4000)]
            SUMMON_TEAM_A_TIMES = 4000,
            [global::ProtoBuf.ProtoEnum(Name = @"SUMMON_TEAM_B_TIMES", Value = 4001)]
            SUMMON_TEAM_B_TIMES = 4001,
            [global::ProtoBuf.ProtoEnum(Name = @"PAYLOAD_WIN_TEAM", Value = 5000)]
            PAYLOAD_WIN_TEAM = 5000,
            [global::ProtoBuf.ProtoEnum(Name = @"PAYLOAD_DURATION", Value = 5001)]
            PAYLOAD_DURATION = 5001,
            [global::ProtoBuf.ProtoEnum(Name = @"PAYLOAD_PROGRESS", Value = 5002)]
            PAYLOAD_PROGRESS = 5002,
            /// <summary>
            /// TOWER_TEAM_A_DAMAGED equals 6000, the same number as ITEM_ID_NAME_CHANGE_CARD in
            /// ESpecialItemID. They are distinct enum types, so they only become equal once both
            /// are cast to int.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"TOWER_TEAM_A_DAMAGED", Value = 6000)]
            TOWER_TEAM_A_DAMAGED = 6000,
            [global::ProtoBuf.ProtoEnum(Name = @"TOWER_TEAM_B_DAMAGED", Value = 6001)]
            TOWER_TEAM_B_DAMAGED = 6001,
            [global::ProtoBuf.ProtoEnum(Name = @"TOWER_TEAM_A_DAMAGED_BY_PLAYER", Value = 6002)]
            TOWER_TEAM_A_DAMAGED_BY_PLAYER = 6002,
            [global::ProtoBuf.ProtoEnum(Name = @"TOWER_TEAM_B_DAMAGED_BY_PLAYER", Value = 6003)]
            TOWER_TEAM_B_DAMAGED_BY_PLAYER = 6003,
            /// <summary>
            /// The 8000 block is declared before the 7000 block at the end of the list.
            /// Enum.GetValues sorts by value, so it lists the DISTANCE_ members (7000–7002) before
            /// these, unlike the source order.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ENERGY_PICK_UP_BY_TEAM_A", Value = 8000)]
            ENERGY_PICK_UP_BY_TEAM_A = 8000,
            [global::ProtoBuf.ProtoEnum(Name = @"ENERGY_PICK_UP_BY_TEAM_B", Value = 8001)]
            ENERGY_PICK_UP_BY_TEAM_B = 8001,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_A_UP_TOWER_WAS_BROKEN_USED_TIME", Value = 8002)]
            TEAM_A_UP_TOWER_WAS_BROKEN_USED_TIME = 8002,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_B_UP_TOWER_WAS_BROKEN_USED_TIME", Value = 8003)]
            TEAM_B_UP_TOWER_WAS_BROKEN_USED_TIME = 8003,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_A_UNDER_TOWER_WAS_BROKEN_USED_TIME", Value = 8004)]
            TEAM_A_UNDER_TOWER_WAS_BROKEN_USED_TIME = 8004,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_B_UNDER_TOWER_WAS_BROKEN_USED_TIME", Value = 8005)]
            TEAM_B_UNDER_TOWER_WAS_BROKEN_USED_TIME = 8005,
            /// <summary>
            /// TEAM_A_ and TEAM_B_ pairs alternate: even numbers 8006 and 8008 go with A, odd
            /// numbers 8007 and 8009 with B. The same pattern holds from 8000 up.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_A_REMAINING_TOWERS_NUM", Value = 8006)]
            TEAM_A_REMAINING_TOWERS_NUM = 8006,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_B_REMAINING_TOWERS_NUM", Value = 8007)]
            TEAM_B_REMAINING_TOWERS_NUM = 8007,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_A_LOSS_OF_BLOOD_PROPORTION", Value = 8008)]
            TEAM_A_LOSS_OF_BLOOD_PROPORTION = 8008,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_B_LOSS_OF_BLOOD_PROPORTION", Value = 8009)]
            TEAM_B_LOSS_OF_BLOOD_PROPORTION = 8009,
            /// <summary>
            /// The DISTANCE_ block takes 7000 to 7002, between the 6000 TOWER_ block and the 8000
            /// block declared above it.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"DISTANCE_BASE_DAMAGED_A_B", Value = 7000)]
            DISTANCE_BASE_DAMAGED_A_B = 7000,
            [global::ProtoBuf.ProtoEnum(Name = @"DISTANCE_SCORE_A_B", Value = 7001)]
            DISTANCE_SCORE_A_B = 7001,
            [global::ProtoBuf.ProtoEnum(Name = @"DISTANCE_KILLS_A_B", Value = 7002)]
            DISTANCE_KILLS_A_B = 7002,
            /// <summary>
            /// ROLE_ members start at 1001000, above every other value here (the highest is 8009).
            /// In this enum, any value of at least 1001000 is a ROLE_ member and any value below
            /// 10000 is not.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_UID", Value = 1001000)]
            ROLE_UID = 1001000,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_TEAM", Value = 1001001)]
            ROLE_TEAM = 1001001,
            /// <summary>
            /// Hero fields take the 1002000 block, 1002000 to 1002006. ROLE_UID and ROLE_TEAM take
            /// 1001000 and 1001001 just above.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_HERO_ID", Value = 1002000)]
            ROLE_HERO_ID = 1002000,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_HERO_LEVEL", Value = 1002001)]
            ROLE_HERO_LEVEL = 1002001,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_HERO_CARD", Value = 1002002)]
            ROLE_HERO_CARD = 1002002,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_HERO_TALENT", Value = 1002003)]
            ROLE_HERO_TALENT = 1002003,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_HERO_RUNE", Value = 1002004)]
            ROLE_HERO_RUNE = 1002004,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_HERO_SKIN", Value = 1002005)]
            ROLE_HERO_SKIN = 1002005,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_HERO_CRED_IS_ACTIVATE", Value = 1002006)]
            ROLE_HERO_CRED_IS_ACTIVATE = 1002006,
            /// <summary>
            /// ROLE_FIGHT_ members mostly step by 10 from 1003000 to 1003090. The three flags after
            /// ROLE_FIGHT_MVP fill 1003091 to 1003093.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_KILL", Value = 1003000)]
            ROLE_FIGHT_KILL = 1003000,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_KILL_CONTI", Value = 1003010)]
            ROLE_FIGHT_KILL_CONTI = 1003010,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_KILL_MULTI", Value = 1003020)]
            ROLE_FIGHT_KILL_MULTI = 1003020,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_DEATH", Value = 1003030)]
            ROLE_FIGHT_DEATH = 1003030,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_ASSIST", Value = 1003040)]
            ROLE_FIGHT_ASSIST = 1003040,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_DAMAGE", Value = 1003050)]
            ROLE_FIGHT_DAMAGE = 1003050,
            /// <summary>
            /// ROLE_FIGHT_DAMAGE_HERO, _TOWER and _SUPPLY take 1004051 to 1004053. A range check
            /// over 1003000 to 1003999 for ROLE_FIGHT_ values does not include these three.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_DAMAGE_HERO", Value = 1004051)]
            ROLE_FIGHT_DAMAGE_HERO = 1004051,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_DAMAGE_TOWER", Value = 1004052)]
            ROLE_FIGHT_DAMAGE_TOWER = 1004052,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_DAMAGE_SUPPLY", Value = 1004053)]
            ROLE_FIGHT_DAMAGE_SUPPLY = 1004053,
            /// <summary>
            /// Numbering returns to the 1003 block here at 1003060, continuing the step of 10 after
            /// ROLE_FIGHT_DAMAGE at 1003050.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_DAMAGED", Value = 1003060)]
            ROLE_FIGHT_DAMAGED = 1003060,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_HEAL", Value = 1003070)]
            ROLE_FIGHT_HEAL = 1003070,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_HEALED", Value = 1003080)]
            ROLE_FIGHT_HEALED = 1003080,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_MVP", Value = 1003090)]
            ROLE_FIGHT_MVP = 1003090,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_IS_MVP", Value = 1003091)]
            ROLE_FIGHT_IS_MVP = 1003091,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_FIGHT_IS_KING", Value = 1003092)]
            ROLE_FIGHT_IS_KING = 1003092,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_OCCUPTY_MVP", Value = 1003093)]
            ROLE_OCCUPTY_MVP = 1003093,
            /// <summary>
            /// Skill figures take the 2001000 block in steps of 10. The three damage splits,
            /// 2001021 to 2001023, sit directly after ROLE_SKILL_DAMAGE at 2001020.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SKILL_CAST", Value = 2001000)]
            ROLE_SKILL_CAST = 2001000,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SKILL_HIT", Value = 2001010)]
            ROLE_SKILL_HIT = 2001010,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SKILL_DAMAGE", Value = 2001020)]
            ROLE_SKILL_DAMAGE = 2001020,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SKILL_DAMAGE_HERO", Value = 2001021)]
            ROLE_SKILL_DAMAGE_HERO = 2001021,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SKILL_DAMAGE_TOWER", Value = 2001022)]
            ROLE_SKILL_DAMAGE_TOWER = 2001022,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SKILL_DAMAGE_SUPPLY", Value = 2001023)]
            ROLE_SKILL_DAMAGE_SUPPLY = 2001023,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SKILL_HEAL", Value = 2001030)]
            ROLE_SKILL_HEAL = 2001030,
            /// <summary>
            /// Sample figures use two blocks: 3001000 to 3001002, then 3002000 to 3002009. In the
            /// second block, ROLE_SAMPLE_EXP_TOTAL at 3002000 precedes its nine parts, numbered
            /// 3002001 to 3002009.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_DURATION", Value = 3001000)]
            ROLE_SAMPLE_DURATION = 3001000,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_PHASE", Value = 3001001)]
            ROLE_SAMPLE_PHASE = 3001001,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_HERO_LEVEL", Value = 3001002)]
            ROLE_SAMPLE_HERO_LEVEL = 3001002,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_TOTAL", Value = 3002000)]
            ROLE_SAMPLE_EXP_TOTAL = 3002000,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_KILL", Value = 3002001)]
            ROLE_SAMPLE_EXP_KILL = 3002001,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_ASSIST", Value = 3002002)]
            ROLE_SAMPLE_EXP_ASSIST = 3002002,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_TIME", Value = 3002003)]
            ROLE_SAMPLE_EXP_TIME = 3002003,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_OCCUPY", Value = 3002004)]
            ROLE_SAMPLE_EXP_OCCUPY = 3002004,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_OCCUPIED", Value = 3002005)]
            ROLE_SAMPLE_EXP_OCCUPIED = 3002005,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_OFFEND", Value = 3002006)]
            ROLE_SAMPLE_EXP_OFFEND = 3002006,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_DEFEND", Value = 3002007)]
            ROLE_SAMPLE_EXP_DEFEND = 3002007,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_DESTROY_SUPPLY", Value = 3002008)]
            ROLE_SAMPLE_EXP_DESTROY_SUPPLY = 3002008,
            [global::ProtoBuf.ProtoEnum(Name = @"ROLE_SAMPLE_EXP_KILL_BOSS", Value = 3002009)]
            ROLE_SAMPLE_EXP_KILL_BOSS = 3002009
        }
    

    /// <summary>
    /// The enum has a single member, 2002. Its zero default and every other number name no member,
    /// so a cast such as (ESpecialMallID)2003 gives an undefined value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ESpecialMallID")]
    public enum ESpecialMallID
    {
            
        [global::ProtoBuf.ProtoEnum(Name = @"MALL_ID_CRYSTAL_BOX", Value = 2002)]
        MALL_ID_CRYSTAL_BOX = 2002
    }
    

    /// <summary>
    /// The values run from 1 to 3 with no zero member. Like most enums here, default(ESystemID) is
    /// 0 and matches none of them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ESystemID")]
    public enum ESystemID
    {
            
        [global::ProtoBuf.ProtoEnum(Name = @"E_SYSTEM_HERO", Value = 1)]
        E_SYSTEM_HERO = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"E_SYSTEM_IMAGE", Value = 2)]
        E_SYSTEM_IMAGE = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"E_SYSTEM_EFFECT", Value = 3)]
        E_SYSTEM_EFFECT = 3
    }
    
}
