#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace proto
{

    [global::ProtoBuf.ProtoContract(Name = @"GameNotifyUnysnc")]
    [global::System.Serializable]
    public partial class GameNotifyUnysnc : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields read from the wire that this contract does not declare. It stays null until
        /// the serializer asks for it with createIfMissing true, so a message with no unknown
        /// fields carries no extra object.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// protobuf-net creates instances through a parameterless constructor when deserializing.
        /// With no declared fields, this message encodes to zero bytes unless unknown fields were
        /// retained in the extension object.
        /// </summary>
        public GameNotifyUnysnc() { }

        /// <summary>
        /// This is an explicit interface implementation, so it stays off the public surface.
        /// Passing the field by ref lets the helper create and store the extension object in place
        /// on first use; with createIfMissing false it returns what is already there, which can be
        /// null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    [global::ProtoBuf.ProtoContract(Name = @"RecordGetGameInfoReq")]
    [global::System.Serializable]
    public partial class RecordGetGameInfoReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Field 1 is encoded as a varint. Because of the DefaultValue of 0, protobuf-net omits the
        /// field when it is 0, and a reader that finds it absent keeps the initializer's 0, so 0
        /// and unset look the same. Example: 300 encodes as key 0x08 followed by 0xAC 0x02.
        /// </summary>
        private ulong _game_universal_id = default(ulong);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"game_universal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong game_universal_id
        {
            get { return _game_universal_id; }
            set { _game_universal_id = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"RecordGetGameInfoRsp")]
    [global::System.Serializable]
    public partial class RecordGetGameInfoRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// ret is field 2 although it is declared first. protobuf-net writes fields in field-number
        /// order, so game_info (key 0x0A, length-delimited) precedes ret (key 0x10) on the wire.
        /// TwosComplement sign-extends negatives, so ret = -1 takes ten bytes, while ret = 0 is not
        /// written at all.
        /// </summary>
        private int _ret = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// This nested message is held by reference, and null is its default, so nothing is written
        /// for it when null. A reply without field 1 leaves game_info null, so code reading it
        /// meets null whenever the sender left it out.
        /// </summary>
        private GameRecordGameInfo _game_info = default(GameRecordGameInfo);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"game_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GameRecordGameInfo game_info
        {
            get { return _game_info; }
            set { _game_info = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"RecordGetFrameReq")]
    [global::System.Serializable]
    public partial class RecordGetFrameReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// This uses the same field number and encoding as RecordGetGameInfoReq.game_universal_id,
        /// so for the same id the leading bytes of both requests are identical.
        /// </summary>
        private ulong _game_universal_id = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"game_universal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong game_universal_id
        {
            get { return _game_universal_id; }
            set { _game_universal_id = value; }
        }

        /// <summary>
        /// begin_frame_id and frame_cnt are uint varints at fields 2 and 3. As with every
        /// DefaultValue-tagged scalar here, a 0 is not written. Example: id 5, begin_frame_id 0,
        /// frame_cnt 10 encodes as 08 05 18 0A, with field 2 absent.
        /// </summary>
        private uint _begin_frame_id = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"begin_frame_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint begin_frame_id
        {
            get { return _begin_frame_id; }
            set { _begin_frame_id = value; }
        }

        /// <summary>
        /// A frame_cnt of 0 is omitted on the wire, and the reader sees the initializer's 0, the
        /// same as if the sender never set it.
        /// </summary>
        private uint _frame_cnt = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"frame_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint frame_cnt
        {
            get { return _frame_cnt; }
            set { _frame_cnt = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"RecordGetFrameRsp")]
    [global::System.Serializable]
    public partial class RecordGetFrameRsp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No fields are declared, so any payload a sender adds under any field number lands only
        /// in the extension object.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"SelectKingResult")]
    [global::System.Serializable]
    public partial class SelectKingResult : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// sid is a 64-bit varint at field 1. Large ids cost up to ten bytes, and an id of 0 is
        /// omitted.
        /// </summary>
        private ulong _sid = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        /// <summary>
        /// is_select is field 2 (key 0x10, value byte 0x01 when true). false matches the default
        /// and is not written, so a result with sid 0 and is_select false encodes to zero bytes.
        /// </summary>
        private bool _is_select = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"is_select", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_select
        {
            get { return _is_select; }
            set { _is_select = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"GameSelectKing")]
    [global::System.Serializable]
    public partial class GameSelectKing : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Wraps a single SelectKingResult as length-delimited field 1. When result is null the
        /// whole message encodes to zero bytes, and a reader then gets result as null.
        /// </summary>
        private SelectKingResult _result = default(SelectKingResult);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SelectKingResult result
        {
            get { return _result; }
            set { _result = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"GameFinalKing")]
    [global::System.Serializable]
    public partial class GameFinalKing : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// king_sid1 and king_sid2 sit at fields 1 and 2 here but at fields 2 and 3 in
        /// GameStatusKingRsp. The two messages therefore are not byte-compatible even though they
        /// carry the same pair of values.
        /// </summary>
        private ulong _king_sid1 = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"king_sid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong king_sid1
        {
            get { return _king_sid1; }
            set { _king_sid1 = value; }
        }

        /// <summary>
        /// Like king_sid1, a 0 here is omitted, so a reader cannot tell an unset second value from
        /// an explicit 0.
        /// </summary>
        private ulong _king_sid2 = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"king_sid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong king_sid2
        {
            get { return _king_sid2; }
            set { _king_sid2 = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"GameSelectRuneV3Page")]
    [global::System.Serializable]
    public partial class GameSelectRuneV3Page : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// hero_id and page_index are uint varints at fields 1 and 2. A page_index of 0 is not
        /// written, so the receiver sees 0 both for page 0 and for a sender that never set it.
        /// </summary>
        private uint _hero_id = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }

        private uint _page_index = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint page_index
        {
            get { return _page_index; }
            set { _page_index = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"GameStatusKingReq")]
    [global::System.Serializable]
    public partial class GameStatusKingReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This request contract has no fields. It serializes to zero bytes when no unknown fields
        /// are retained.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"GameStatusKingRsp")]
    [global::System.Serializable]
    public partial class GameStatusKingRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The list is read-only with no setter, so protobuf-net adds each decoded field-1 element
        /// to this existing instance. Deserializing into a reused object appends to earlier results
        /// rather than replacing them. An empty list writes nothing, and each element goes out as
        /// its own length-delimited field-1 entry in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SelectKingResult> _results = new global::System.Collections.Generic.List<SelectKingResult>();
        [global::ProtoBuf.ProtoMember(1, Name = @"results", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SelectKingResult> results
        {
            get { return _results; }
        }

        /// <summary>
        /// These carry the same pair as GameFinalKing but shifted to fields 2 and 3, because field
        /// 1 is taken by results. For example, king_sid1 = 7 encodes here as 10 07, but in
        /// GameFinalKing as 08 07.
        /// </summary>
        private ulong _king_sid1 = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"king_sid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong king_sid1
        {
            get { return _king_sid1; }
            set { _king_sid1 = value; }
        }

        private ulong _king_sid2 = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"king_sid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong king_sid2
        {
            get { return _king_sid2; }
            set { _king_sid2 = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

namespace proto_lua
{

    [global::ProtoBuf.ProtoContract(Name = @"Ret")]
    [global::System.Serializable]
    public partial class Ret : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Protobuf keys are computed as (field &lt;&lt; 3) | wire type. So ret at field 1 uses key
        /// 0x08 and argv at field 3 uses key 0x18, both as varints.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// A negative ret is sign-extended to ten bytes on the wire, while 0 is left out entirely.
        /// </summary>
        private int _ret = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// msg starts as "" and its DefaultValue is "", so an empty string is not written. A null
        /// msg is also skipped, so a message sent with msg = null arrives with msg as "" from the
        /// initializer, not null.
        /// </summary>
        private string _msg = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        /// <summary>
        /// argv is a signed int at field 3 with the same encoding rules as ret: omitted at 0, ten
        /// bytes when negative.
        /// </summary>
        private int _argv = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"argv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int argv
        {
            get { return _argv; }
            set { _argv = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"CMD_LUA")]
    [global::System.Serializable]
    public partial class CMD_LUA : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// CMD_LUA has no fields of its own; it contains the nested EnumLuaCmd, which code reaches
        /// as CMD_LUA.EnumLuaCmd.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        /// <summary>
        /// Each ProtoEnum Value matches its C# value, so the number on the wire equals the enum
        /// number. The values run from 16640 to 16660 with 16649 skipped, so casting 16649 to this
        /// enum gives a value with no member, and Enum.IsDefined returns false for it.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"EnumLuaCmd")]
        public enum EnumLuaCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"SEVEN_DAYS_SIGNIN_NOTIFY", Value = 16640)]
            SEVEN_DAYS_SIGNIN_NOTIFY = 16640,

            [global::ProtoBuf.ProtoEnum(Name = @"DAILY_SIGNIN_NOTIFY", Value = 16641)]
            DAILY_SIGNIN_NOTIFY = 16641,

            /// <summary>
            /// Request and response values pair up, with each _RSP one higher than its _REQ, for
            /// example 16642 and 16643 here.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SEVEN_DAYS_SIGNIN_GET_REWARD_REQ", Value = 16642)]
            SEVEN_DAYS_SIGNIN_GET_REWARD_REQ = 16642,

            [global::ProtoBuf.ProtoEnum(Name = @"SEVEN_DAYS_SIGNIN_GET_REWARD_RSP", Value = 16643)]
            SEVEN_DAYS_SIGNIN_GET_REWARD_RSP = 16643,

            [global::ProtoBuf.ProtoEnum(Name = @"DAILY_SIGNIN_GET_REWARD_REQ", Value = 16644)]
            DAILY_SIGNIN_GET_REWARD_REQ = 16644,

            [global::ProtoBuf.ProtoEnum(Name = @"DAILY_SIGNIN_GET_REWARD_RSP", Value = 16645)]
            DAILY_SIGNIN_GET_REWARD_RSP = 16645,

            [global::ProtoBuf.ProtoEnum(Name = @"OPERATION_ACTIVITY_GET_REWARDS_REQ", Value = 16646)]
            OPERATION_ACTIVITY_GET_REWARDS_REQ = 16646,

            [global::ProtoBuf.ProtoEnum(Name = @"OPERATION_ACTIVITY_GET_REWARDS_RSP", Value = 16647)]
            OPERATION_ACTIVITY_GET_REWARDS_RSP = 16647,

            [global::ProtoBuf.ProtoEnum(Name = @"OPERATION_ACTIVITY_NOTIFY", Value = 16648)]
            OPERATION_ACTIVITY_NOTIFY = 16648,

            /// <summary>
            /// This pair begins right after the unused 16649. It starts the LUA_-prefixed members,
            /// which follow the same REQ/RSP pattern.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"LUA_GET_OPERATION_ACTIVITY_CONF_LIST_REQ", Value = 16650)]
            LUA_GET_OPERATION_ACTIVITY_CONF_LIST_REQ = 16650,

            [global::ProtoBuf.ProtoEnum(Name = @"LUA_GET_OPERATION_ACTIVITY_CONF_LIST_RSP", Value = 16651)]
            LUA_GET_OPERATION_ACTIVITY_CONF_LIST_RSP = 16651,

            [global::ProtoBuf.ProtoEnum(Name = @"LUA_SET_OPERATION_ACTIVITY_RED_POINT_REQ", Value = 16652)]
            LUA_SET_OPERATION_ACTIVITY_RED_POINT_REQ = 16652,

            [global::ProtoBuf.ProtoEnum(Name = @"LUA_SET_OPERATION_ACTIVITY_RED_POINT_RSP", Value = 16653)]
            LUA_SET_OPERATION_ACTIVITY_RED_POINT_RSP = 16653,

            [global::ProtoBuf.ProtoEnum(Name = @"OPERATION_ACTIVITY_EX_GET_REWARDS_REQ", Value = 16654)]
            OPERATION_ACTIVITY_EX_GET_REWARDS_REQ = 16654,

            [global::ProtoBuf.ProtoEnum(Name = @"OPERATION_ACTIVITY_EX_GET_REWARDS_RSP", Value = 16655)]
            OPERATION_ACTIVITY_EX_GET_REWARDS_RSP = 16655,

            /// <summary>
            /// The EX group repeats the layout of the plain OPERATION_ACTIVITY group seven values
            /// later: rewards REQ/RSP, then NOTIFY, then conf-list and red-point pairs.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"OPERATION_ACTIVITY_EX_NOTIFY", Value = 16656)]
            OPERATION_ACTIVITY_EX_NOTIFY = 16656,

            [global::ProtoBuf.ProtoEnum(Name = @"LUA_GET_OPERATION_ACTIVITY_EX_CONF_LIST_REQ", Value = 16657)]
            LUA_GET_OPERATION_ACTIVITY_EX_CONF_LIST_REQ = 16657,

            [global::ProtoBuf.ProtoEnum(Name = @"LUA_GET_OPERATION_ACTIVITY_EX_CONF_LIST_RSP", Value = 16658)]
            LUA_GET_OPERATION_ACTIVITY_EX_CONF_LIST_RSP = 16658,

            [global::ProtoBuf.ProtoEnum(Name = @"LUA_SET_OPERATION_ACTIVITY_EX_RED_POINT_REQ", Value = 16659)]
            LUA_SET_OPERATION_ACTIVITY_EX_RED_POINT_REQ = 16659,

            [global::ProtoBuf.ProtoEnum(Name = @"LUA_SET_OPERATION_ACTIVITY_EX_RED_POINT_RSP", Value = 16660)]
            LUA_SET_OPERATION_ACTIVITY_EX_RED_POINT_RSP = 16660
        }

    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaNotify")]
    [global::System.Serializable]
    public partial class LuaNotify : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// lua_cmd is a plain uint, not EnumLuaCmd, so any number decodes, including ones with no
        /// enum member; code compares it with the enum by casting. Every current member lies
        /// between 16384 and 2097151, so each takes a three-byte varint. Example: 16642 encodes as
        /// 08 82 82 01.
        /// </summary>
        private uint _lua_cmd = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"lua_cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint lua_cmd
        {
            get { return _lua_cmd; }
            set { _lua_cmd = value; }
        }

        /// <summary>
        /// data is length-delimited field 2 (key 0x12) holding raw bytes, and null is not written.
        /// The message declares no link between these bytes and lua_cmd, so interpreting them is
        /// left to whoever reads them.
        /// </summary>
        private byte[] _data = default(byte[]);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaReq")]
    [global::System.Serializable]
    public partial class LuaReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// LuaReq has the same field numbers and types as LuaNotify and LuaRsp, so bytes written as
        /// any one of the three decode as either of the others with identical values.
        /// </summary>
        private uint _lua_cmd = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"lua_cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint lua_cmd
        {
            get { return _lua_cmd; }
            set { _lua_cmd = value; }
        }

        /// <summary>
        /// A null data is omitted, so a request with only a command number encodes as just the
        /// lua_cmd field, four bytes for the current enum range.
        /// </summary>
        private byte[] _data = default(byte[]);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaRsp")]
    [global::System.Serializable]
    public partial class LuaRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// This matches the LuaReq layout. A response's lua_cmd is carried as its own value, and
        /// nothing in this class ties it to the request's number.
        /// </summary>
        private uint _lua_cmd = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"lua_cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint lua_cmd
        {
            get { return _lua_cmd; }
            set { _lua_cmd = value; }
        }

        /// <summary>
        /// A reader gets null here when the sender set no bytes, since nothing is written for null
        /// and the field initializer is default(byte[]).
        /// </summary>
        private byte[] _data = default(byte[]);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"ItemInfo")]
    [global::System.Serializable]
    public partial class ItemInfo : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// id is unsigned but count is a signed int. A negative count is therefore representable
        /// and costs ten bytes, while a count of 0 is omitted.
        /// </summary>
        private uint _id = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// With both fields 0 an ItemInfo encodes to zero bytes, but inside a list it still appears
        /// as an empty length-delimited entry, so the element count survives.
        /// </summary>
        private int _count = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"DayInfo")]
    [global::System.Serializable]
    public partial class DayInfo : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// day_id is field 1. The two bools that follow are independent fields, and the contract
        /// lets any combination of them be sent.
        /// </summary>
        private uint _day_id = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"day_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint day_id
        {
            get { return _day_id; }
            set { _day_id = value; }
        }

        /// <summary>
        /// is_get and can_get are fields 2 and 3. Each is written as a single 0x01 byte after its
        /// key when true and omitted when false.
        /// </summary>
        private bool _is_get = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"is_get", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_get
        {
            get { return _is_get; }
            set { _is_get = value; }
        }

        private bool _can_get = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"can_get", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool can_get
        {
            get { return _can_get; }
            set { _can_get = value; }
        }

        /// <summary>
        /// The reward is described by a bare id and count at fields 4 and 5 rather than by an
        /// ItemInfo, so it is encoded inline instead of as a nested message.
        /// </summary>
        private uint _reward_item_id = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"reward_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint reward_item_id
        {
            get { return _reward_item_id; }
            set { _reward_item_id = value; }
        }

        private int _reward_item_cnt = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"reward_item_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int reward_item_cnt
        {
            get { return _reward_item_cnt; }
            set { _reward_item_cnt = value; }
        }

        /// <summary>
        /// effect_id is a signed int at field 6. Its key is 0x30, and it is omitted when 0.
        /// </summary>
        private int _effect_id = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"effect_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int effect_id
        {
            get { return _effect_id; }
            set { _effect_id = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaSevenDaysSigninNotify")]
    [global::System.Serializable]
    public partial class LuaSevenDaysSigninNotify : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The list is read-only and appended to during deserialization. DayInfo elements keep the
        /// order they arrive in, and an empty list writes no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DayInfo> _day_info_list = new global::System.Collections.Generic.List<DayInfo>();
        [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"day_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DayInfo> day_info_list
        {
            get { return _day_info_list; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaSevenDaysGetRewardReq")]
    [global::System.Serializable]
    public partial class LuaSevenDaysGetRewardReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// day_id is a uint at field 1. A value of 0 is not written, so a request with day_id 0
        /// encodes to zero bytes.
        /// </summary>
        private uint _day_id = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"day_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint day_id
        {
            get { return _day_id; }
            set { _day_id = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaSevenDaysGetRewardRsp")]
    [global::System.Serializable]
    public partial class LuaSevenDaysGetRewardRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// ret is field 1 here, unlike RecordGetGameInfoRsp, where ret is field 2. The key is 0x08,
        /// and a 0 result is omitted.
        /// </summary>
        private int _ret = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// production is a single ItemInfo at field 2 and may be null. real_production_list at
        /// field 3 is separate, so a response can carry both, either or neither.
        /// </summary>
        private ItemInfo _production = default(ItemInfo);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"production", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemInfo production
        {
            get { return _production; }
            set { _production = value; }
        }
        /// <summary>
        /// Like the other read-only lists, this one is only ever added to by the serializer.
        /// Reusing an instance for a second deserialization keeps the earlier items.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ItemInfo> _real_production_list = new global::System.Collections.Generic.List<ItemInfo>();
        [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"real_production_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemInfo> real_production_list
        {
            get { return _real_production_list; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaDailySigninNotify")]
    [global::System.Serializable]
    public partial class LuaDailySigninNotify : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This has the same shape and field number as LuaSevenDaysSigninNotify's list, so both
        /// messages produce identical bytes for the same DayInfo entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DayInfo> _day_info_list = new global::System.Collections.Generic.List<DayInfo>();
        [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"day_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DayInfo> day_info_list
        {
            get { return _day_info_list; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaDailyGetRewardReq")]
    [global::System.Serializable]
    public partial class LuaDailyGetRewardReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// This is laid out exactly like LuaSevenDaysGetRewardReq, with the same field number and
        /// encoding, so the two requests are byte-identical for the same day_id.
        /// </summary>
        private uint _day_id = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"day_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint day_id
        {
            get { return _day_id; }
            set { _day_id = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"LuaDailyGetRewardRsp")]
    [global::System.Serializable]
    public partial class LuaDailyGetRewardRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// This response carries only a result code. A ret of 0 is not written, so that response
        /// encodes to zero bytes, and a negative code takes eleven bytes including the key.
        /// </summary>
        private int _ret = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
