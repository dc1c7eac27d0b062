/*
 * Defines protobuf-net wire contracts: four message classes describing a role's public profile and
 * its social lists, plus enums whose ProtoEnum Value matches each C# constant. The classes hold
 * data only and have no logic. protobuf-net reads the ProtoMember tag on each property to encode
 * or decode it, so both ends must agree on tag numbers and data formats, not on C# names.
 * PbRoleSocialInfo nests PbSocialFriend and PbSocialInvitation items in its lists. Each class
 * keeps an extension object, so fields the local contract does not declare survive a read and
 * write.
 */
namespace proto
{

    /// <summary>
    /// Holds one role's profile summary. Each scalar member is optional, and its DefaultValue
    /// equals the type default, so protobuf-net skips any member still holding 0 or false. A reader
    /// therefore cannot tell an explicit zero from an absent field. Tags are sparse (1, 3-5, 7-12,
    /// 21-23, 100-102), so a new member needs a number that the peer does not already use for
    /// something else.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbRoleIconInfo")]
    public class PbRoleIconInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Written as a plain varint of 7 bits per byte: a uid below 128 takes one byte, and a
        /// value near the top of the 64-bit range takes ten.
        /// </summary>
        private ulong _uid = default(ulong);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// The initializer matches the DefaultValue, so a name that was never assigned is not
        /// written, and a fresh instance never reads null.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Signed, but encoded as TwosComplement rather than ZigZag. A negative value such as -1 is
        /// sign-extended to 64 bits and costs ten bytes, while values from 0 to 127 cost one.
        /// </summary>
        private int _gender = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int gender
        {
            get { return _gender; }
            set { _gender = value; }
        }
        /// <summary>
        /// Unsigned varint: values up to 127 take one byte, and values up to 16,383 take two.
        /// </summary>
        private uint _image_id = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"image_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint image_id
        {
            get { return _image_id; }
            set { _image_id = value; }
        }
        /// <summary>
        /// A uint varint needs five bytes once the value reaches 2^28 (268,435,456), because four
        /// bytes carry only 28 payload bits.
        /// </summary>
        private uint _last_online_time = default(uint);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"last_online_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint last_online_time
        {
            get { return _last_online_time; }
            set { _last_online_time = value; }
        }
        /// <summary>
        /// A true value is written as a one-byte varint. A false value matches the DefaultValue and
        /// is skipped, so it adds nothing to the message.
        /// </summary>
        private bool _is_online = default(bool);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"is_online", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_online
        {
            get { return _is_online; }
            set { _is_online = value; }
        }
        private uint _cur_action = default(uint);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"cur_action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint cur_action
        {
            get { return _cur_action; }
            set { _cur_action = value; }
        }
        /// <summary>
        /// Follows the same signed varint rule as gender. For example, 200 needs 8 bits, one more
        /// than a varint byte carries, so it encodes in two bytes.
        /// </summary>
        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private bool _reject_friend = default(bool);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"reject_friend", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool reject_friend
        {
            get { return _reject_friend; }
            set { _reject_friend = value; }
        }
        private bool _is_grand_master = default(bool);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"is_grand_master", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_grand_master
        {
            get { return _is_grand_master; }
            set { _is_grand_master = value; }
        }
        /// <summary>
        /// Tag 21 is the first tag here above 15. Its key (21 &lt;&lt; 3 = 168) exceeds 127, so
        /// tags 21 to 23 each cost a two-byte key, while tags 1 to 15 fit in one byte (15 &lt;&lt;
        /// 3 = 120).
        /// </summary>
        private int _rank_level = default(int);
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"rank_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int rank_level
        {
            get { return _rank_level; }
            set { _rank_level = value; }
        }
        private int _rank_star = default(int);
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"rank_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int rank_star
        {
            get { return _rank_star; }
            set { _rank_star = value; }
        }
        private int _rankv2_dan = default(int);
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"rankv2_dan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int rankv2_dan
        {
            get { return _rankv2_dan; }
            set { _rankv2_dan = value; }
        }
        private uint _conn_bus_id = default(uint);
        /// <summary>
        /// Tags 100 to 102 also take two-byte keys, because 100 &lt;&lt; 3 = 800 stays below
        /// 16,384, the limit for two varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name = @"conn_bus_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint conn_bus_id
        {
            get { return _conn_bus_id; }
            set { _conn_bus_id = value; }
        }
        private uint _mainsvr_bus_id = default(uint);
        [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name = @"mainsvr_bus_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint mainsvr_bus_id
        {
            get { return _mainsvr_bus_id; }
            set { _mainsvr_bus_id = value; }
        }
        private uint _zone = default(uint);
        [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name = @"zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint zone
        {
            get { return _zone; }
            set { _zone = value; }
        }
        /// <summary>
        /// Holds tags that the contract does not declare, which protobuf-net keeps while reading
        /// and writes back out. The field stays null until GetExtensionObject is called with
        /// createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface member, so callers reach it only through IExtensible. The
        /// helper assigns the field through ref, so later calls reuse the same extension instance.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One entry of PbRoleSocialInfo.friend_list, pairing a uid with a point count. When
    /// friend_point is 0, the entry writes only the uid key and value.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbSocialFriend")]
    public class PbSocialFriend : global::ProtoBuf.IExtensible
    {
        private ulong _uid = default(ulong);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// An unsigned count: 300 needs 9 bits and so encodes as two varint bytes. No value in this
        /// field can be negative.
        /// </summary>
        private ulong _friend_point = default(ulong);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"friend_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong friend_point
        {
            get { return _friend_point; }
            set { _friend_point = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One entry of PbRoleSocialInfo.invitation_list. invite_time is a uint, so the field tops out
    /// at 4,294,967,295, and a 0 is omitted and reads back as 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbSocialInvitation")]
    public class PbSocialInvitation : global::ProtoBuf.IExtensible
    {
        private ulong _uid = default(ulong);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private uint _invite_time = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"invite_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint invite_time
        {
            get { return _invite_time; }
            set { _invite_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Gathers one role's social lists under its uid. The lists use tags 10 to 12, and tags 2 to 9
    /// are unused. The friend and invitation lists embed the message types above as length-prefixed
    /// sub-messages.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbRoleSocialInfo")]
    public class PbRoleSocialInfo : global::ProtoBuf.IExtensible
    {
        private ulong _uid = default(ulong);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// The list is readonly and has no setter, so protobuf-net fills it by adding to the
        /// existing list. Reading into an instance that already holds items appends to them,
        /// following protobuf merge rules for repeated fields, and item order follows the wire
        /// order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto.PbSocialFriend> _friend_list = new global::System.Collections.Generic.List<proto.PbSocialFriend>();
        [global::ProtoBuf.ProtoMember(10, Name = @"friend_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto.PbSocialFriend> friend_list
        {
            get { return _friend_list; }
        }

        /// <summary>
        /// IsPacked is not set, so each uid is written with its own one-byte key for tag 11 (88)
        /// followed by its varint. For example, three uids below 128 take six bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ulong> _black_list = new global::System.Collections.Generic.List<ulong>();
        [global::ProtoBuf.ProtoMember(11, Name = @"black_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<ulong> black_list
        {
            get { return _black_list; }
        }

        /// <summary>
        /// Each invitation is written as tag 12, a length and the nested bytes. An invitation whose
        /// uid and invite_time are both 0 becomes a sub-message of length 0, and it still adds an
        /// item to the list on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto.PbSocialInvitation> _invitation_list = new global::System.Collections.Generic.List<proto.PbSocialInvitation>();
        [global::ProtoBuf.ProtoMember(12, Name = @"invitation_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto.PbSocialInvitation> invitation_list
        {
            get { return _invitation_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Values 0 to 11 run without gaps. The zero default is AT_UNDEFINED, so a value of this type
    /// that was never assigned reads as that member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EAccountType")]
    public enum EAccountType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"AT_UNDEFINED", Value = 0)]
        AT_UNDEFINED = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"AT_TOURIST", Value = 1)]
        AT_TOURIST = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"AT_ZENLEFEN", Value = 2)]
        AT_ZENLEFEN = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"AT_IOS_GAME_CENTER", Value = 3)]
        AT_IOS_GAME_CENTER = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"AT_ANDROID_GOOGLE_PLAY", Value = 4)]
        AT_ANDROID_GOOGLE_PLAY = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"AT_FACEBOOK", Value = 5)]
        AT_FACEBOOK = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"AT_HUAWEI", Value = 6)]
        AT_HUAWEI = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"AT_STEAM", Value = 7)]
        AT_STEAM = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_TEST", Value = 8)]
        ACCOUNT_TEST = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"DEBUG", Value = 9)]
        DEBUG = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"IP", Value = 10)]
        IP = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"WECHAT", Value = 11)]
        WECHAT = 11,
    }

    /// <summary>
    /// Numbering starts at 1, so default(EActivityID) is 0, which names no member; a switch over
    /// this type meets an unnamed 0 for a value that was never assigned.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EActivityID")]
    public enum EActivityID
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_ACTIVITY_ID_7DAYS", Value = 1)]
        E_ACTIVITY_ID_7DAYS = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_ACTIVITY_ID_DAILY", Value = 2)]
        E_ACTIVITY_ID_DAILY = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_ACTIVITY_ID_OPERATION", Value = 3)]
        E_ACTIVITY_ID_OPERATION = 3
    }

    /// <summary>
    /// Three members, numbered 1 to 3; as with EActivityID, the zero default matches none of them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EBattleCardRewardType")]
    public enum EBattleCardRewardType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"BATTLE_CARD_REWARD_TYPE_PLAIN", Value = 1)]
        BATTLE_CARD_REWARD_TYPE_PLAIN = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"BATTLE_CARD_REWARD_TYPE_SPECIAL", Value = 2)]
        BATTLE_CARD_REWARD_TYPE_SPECIAL = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"BATTLE_CARD_REWARD_TYPE_CHALLENGE", Value = 3)]
        BATTLE_CARD_REWARD_TYPE_CHALLENGE = 3
    }

    /// <summary>
    /// Only the numeric Value goes on the wire, so a member can be renamed without changing encoded
    /// data, but changing its number breaks agreement with the peer.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EBuffType")]
    public enum EBuffType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUFF_TYPE_DOUBLE_GOLD", Value = 1)]
        E_BUFF_TYPE_DOUBLE_GOLD = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_BUFF_TYPE_DOUBLE_EXP", Value = 2)]
        E_BUFF_TYPE_DOUBLE_EXP = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_BUFF_TYPE_BATTLE_EXP_ADD", Value = 3)]
        E_BUFF_TYPE_BATTLE_EXP_ADD = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_BUFF_TYPE_BATTLE_EXP_TEAM_ADD", Value = 4)]
        E_BUFF_TYPE_BATTLE_EXP_TEAM_ADD = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_BUFF_TYPE_DOUBLE_SILVER_KET", Value = 5)]
        E_BUFF_TYPE_DOUBLE_SILVER_KET = 5
    }

    /// <summary>
    /// Values 0 to 8 form one block and 30 to 33 a second. An integer from 9 to 29 cast to this
    /// type matches no member name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EChatType")]
    public enum EChatType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_DEFAULT", Value = 0)]
        E_CHAT_TYPE_DEFAULT = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_NOTICE", Value = 1)]
        E_CHAT_TYPE_NOTICE = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_ALL", Value = 2)]
        E_CHAT_TYPE_ALL = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_ZONE", Value = 3)]
        E_CHAT_TYPE_ZONE = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_GROUP", Value = 4)]
        E_CHAT_TYPE_GROUP = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_FRIEND", Value = 5)]
        E_CHAT_TYPE_FRIEND = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_BIG_SPEAKERS", Value = 6)]
        E_CHAT_TYPE_BIG_SPEAKERS = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_SMALL_SPEAKERS", Value = 7)]
        E_CHAT_TYPE_SMALL_SPEAKERS = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_MATCH_TEAM", Value = 8)]
        E_CHAT_TYPE_MATCH_TEAM = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_GAME_FAST", Value = 30)]
        E_CHAT_TYPE_GAME_FAST = 30,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_GAME_ALL_MSG", Value = 31)]
        E_CHAT_TYPE_GAME_ALL_MSG = 31,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_GAME_TEAM_MSG", Value = 32)]
        E_CHAT_TYPE_GAME_TEAM_MSG = 32,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_TYPE_HERO_SELECT_MSG", Value = 33)]
        E_CHAT_TYPE_HERO_SELECT_MSG = 33
    }

    /// <summary>
    /// Numbered 1 to 7 and then 9; 8 has no member, and 0 is not a member either.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EFunctionBlockType")]
    public enum EFunctionBlockType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_FUNCTION_BLOCK_MODE", Value = 1)]
        E_FUNCTION_BLOCK_MODE = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FUNCTION_BLOCK_CARD", Value = 2)]
        E_FUNCTION_BLOCK_CARD = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FUNCTION_BLOCK_SYSTEM", Value = 3)]
        E_FUNCTION_BLOCK_SYSTEM = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FUNCTION_BLOCK_RUNE", Value = 4)]
        E_FUNCTION_BLOCK_RUNE = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FUNCTION_BLOCK_OTHER", Value = 5)]
        E_FUNCTION_BLOCK_OTHER = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FUNCTION_BLOCK_DELTADNA", Value = 6)]
        E_FUNCTION_BLOCK_DELTADNA = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FUNCTION_BLOCK_HERO", Value = 7)]
        E_FUNCTION_BLOCK_HERO = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FUNCTION_BLOCK_ID_PUNISH", Value = 9)]
        E_FUNCTION_BLOCK_ID_PUNISH = 9
    }

    /// <summary>
    /// Only two members, 25 and 26; no member exists below 25.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EFunctionOpenId")]
    public enum EFunctionOpenId
    {

        [global::ProtoBuf.ProtoEnum(Name = @"FUNCTION_OPEN_ID_RUNE2", Value = 25)]
        FUNCTION_OPEN_ID_RUNE2 = 25,
        [global::ProtoBuf.ProtoEnum(Name = @"FUNCTION_OPEN_ID_RANK", Value = 26)]
        FUNCTION_OPEN_ID_RANK = 26
    }

    /// <summary>
    /// Five members, numbered 1 to 5, with no zero member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EGameMatchMode")]
    public enum EGameMatchMode
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_ROOKIE_MATCH", Value = 1)]
        E_ROOKIE_MATCH = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_LOVE_MATCH", Value = 2)]
        E_LOVE_MATCH = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROTECTED_MATCH", Value = 3)]
        E_PROTECTED_MATCH = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_TIMEOUT_MATCH", Value = 4)]
        E_TIMEOUT_MATCH = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PLAYER_MATCH", Value = 5)]
        E_PLAYER_MATCH = 5
    }

    /// <summary>
    /// Values run 1 to 8, then 10 to 16, and 9 has no member. The names use several prefixes, but
    /// the numbers follow one sequence, and only the numbers travel on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EGameRewardReason")]
    public enum EGameRewardReason
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_REASON_WIN", Value = 1)]
        E_GAME_REWARD_REASON_WIN = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_GAME_TIME", Value = 2)]
        E_GAME_REWARD_GAME_TIME = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_MEDAL", Value = 3)]
        E_GAME_REWARD_MEDAL = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_ZAN", Value = 4)]
        E_GAME_REWARD_ZAN = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_TEAM_MATCH", Value = 5)]
        E_GAME_REWARD_TEAM_MATCH = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_BUFF", Value = 6)]
        E_GAME_REWARD_BUFF = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_DAILY_FIRST_WIN", Value = 7)]
        E_GAME_REWARD_DAILY_FIRST_WIN = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_FIXED", Value = 8)]
        E_GAME_REWARD_FIXED = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_GAME_MODE", Value = 10)]
        E_GAME_REWARD_GAME_MODE = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_SKIN_ADDITION", Value = 11)]
        E_GAME_REWARD_SKIN_ADDITION = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_BATTLE_BUFF_ADD", Value = 12)]
        E_GAME_REWARD_BATTLE_BUFF_ADD = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_REWARD_BATTLE_BUFF_TEAM_ADD", Value = 13)]
        E_GAME_REWARD_BATTLE_BUFF_TEAM_ADD = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"EGRR_KILL_POINT", Value = 14)]
        EGRR_KILL_POINT = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"GAME_REWARD_BATTLE_TYPE_EXP", Value = 15)]
        GAME_REWARD_BATTLE_TYPE_EXP = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"GAME_REWARD_BATTLE_TYPE_RANK_BATTLE", Value = 16)]
        GAME_REWARD_BATTLE_TYPE_RANK_BATTLE = 16,
    }

    /// <summary>
    /// Zero is E_ROLE_TYPE_NORMAL, so an unassigned value of this type reads as that member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EGameRoleType")]
    public enum EGameRoleType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_ROLE_TYPE_NORMAL", Value = 0)]
        E_ROLE_TYPE_NORMAL = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"E_ROLE_TYPE_KING", Value = 1)]
        E_ROLE_TYPE_KING = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"KGR_Monster", Value = 2)]
        KGR_Monster = 2,
    }

    /// <summary>
    /// The zero default is E_GAME_STATUS_NOT_EXIST. SELECT_KING is 7 and END is 6, so a comparison
    /// with &lt; or &gt; treats SELECT_KING as greater than END even though END appears earlier in
    /// the list.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EGameStatus")]
    public enum EGameStatus
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_STATUS_NOT_EXIST", Value = 0)]
        E_GAME_STATUS_NOT_EXIST = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_STATUS_PREPARE", Value = 1)]
        E_GAME_STATUS_PREPARE = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_STATUS_SELECT_HERO", Value = 2)]
        E_GAME_STATUS_SELECT_HERO = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_STATUS_SELECT_CARD", Value = 3)]
        E_GAME_STATUS_SELECT_CARD = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_STATUS_LOADING", Value = 4)]
        E_GAME_STATUS_LOADING = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_STATUS_GAMING", Value = 5)]
        E_GAME_STATUS_GAMING = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_STATUS_END", Value = 6)]
        E_GAME_STATUS_END = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_GAME_STATUS_SELECT_KING", Value = 7)]
        E_GAME_STATUS_SELECT_KING = 7
    }

    /// <summary>
    /// The zero default is GAME_TYPE_NONE; members 1 to 5 follow without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EGameType")]
    public enum EGameType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"GAME_TYPE_NONE", Value = 0)]
        GAME_TYPE_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"GAME_TYPE_RANK", Value = 1)]
        GAME_TYPE_RANK = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"GAME_TYPE_NORMAL", Value = 2)]
        GAME_TYPE_NORMAL = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"GAME_TYPE_ROBOT", Value = 3)]
        GAME_TYPE_ROBOT = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"GAME_TYPE_TRAIN", Value = 4)]
        GAME_TYPE_TRAIN = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"GAME_TYPE_NORMAL_NO_AI", Value = 5)]
        GAME_TYPE_NORMAL_NO_AI = 5
    }

    /// <summary>
    /// Two members, numbered 1 and 2; 0 names no member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EHorseLampType")]
    public enum EHorseLampType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_HORSE_LAMP_TYPE_SYSTEM", Value = 1)]
        E_HORSE_LAMP_TYPE_SYSTEM = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_HORSE_LAMP_TYPE_USER", Value = 2)]
        E_HORSE_LAMP_TYPE_USER = 2
    }

    /// <summary>
    /// Two members, numbered 1 and 2, with no zero member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EInformType")]
    public enum EInformType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_INFORM_TYPE_DIRTY_WORD", Value = 1)]
        E_INFORM_TYPE_DIRTY_WORD = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_INFORM_TYPE_HANG_UP", Value = 2)]
        E_INFORM_TYPE_HANG_UP = 2
    }

    /// <summary>
    /// Two members, numbered 1 and 2; the zero default matches neither.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EItemContextType")]
    public enum EItemContextType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_ITEM_CONTEXT_TYPE_CNH", Value = 1)]
        E_ITEM_CONTEXT_TYPE_CNH = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_ITEM_CONTEXT_TYPE_EN", Value = 2)]
        E_ITEM_CONTEXT_TYPE_EN = 2
    }

    /// <summary>
    /// Two members, numbered 1 and 2; a value of 0 cast to this type has no name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EItemGetPushType")]
    public enum EItemGetPushType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_DRAW", Value = 1)]
        MYSTERYBOX_DRAW = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_BUY", Value = 2)]
        MYSTERYBOX_BUY = 2

    }

}
