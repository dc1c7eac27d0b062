/*
 * Declares protobuf-net message classes for parts of a role's state: raffle, lucky wheel and
 * mystery mall progress, a mall summary that groups several of these, connection placement, and
 * platform tournament and session data. Each class is a plain mutable holder. Its ProtoMember tag
 * numbers, not its property names, decide the wire layout, so changing a tag breaks data already
 * written. Scalars start at their type's default and are left off the wire when equal to it,
 * nested messages start null, and repeated fields are get-only lists created with the object. Each
 * class keeps an extension object so that undeclared fields survive a read-and-write round trip.
 */
#pragma warning disable 1591, 0612

using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto
{
    /// <summary>
    /// Raffle progress. PbRoleMallInfo carries it under tag 5.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbRoleRaffleItemInfo")]
    public class PbRoleRaffleItemInfo : IExtensible
    {
        /// <summary>
        /// Starts null. The GetExtensionObject helper fills it when a payload holds tags this class
        /// does not declare, and those stored fields are written back out on serialization.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// protobuf-net needs a parameterless constructor to create the instance before it sets
        /// fields from the payload.
        /// </summary>
        public PbRoleRaffleItemInfo() {}

        /// <summary>
        /// Readonly and created here, so got_id_list is never null. protobuf-net adds decoded ids
        /// to this same list rather than replacing it, so deserializing into an instance that
        /// already has entries appends to them.
        /// </summary>
        private readonly List<uint> _got_id_list = new List<uint>();

        /// <summary>
        /// Not marked IsPacked, so each id is written as its own tag 1 varint entry with its own
        /// key byte. Three ids cost three keys.
        /// </summary>
        [ProtoMember(1, Name = @"got_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<uint> got_id_list
        {
            get { return _got_id_list; }
        }
        private uint _next_get_time = default(uint);

        /// <summary>
        /// IsRequired = false together with DefaultValue 0 means a value of 0 is not written. A
        /// reader therefore cannot tell 0 from absent, and both come back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"next_get_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint next_get_time
        {
          get { return _next_get_time; }
          set { _next_get_time = value; }
        }
        private int _current_group_id = default(int);

        /// <summary>
        /// TwosComplement on an int writes a plain varint. A value of 5 takes one byte, but -1 is
        /// sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"current_group_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int current_group_id
        {
          get { return _current_group_id; }
          set { _current_group_id = value; }
        }
        /// <summary>
        /// Explicit IExtensible implementation called by protobuf-net. The ref lets the helper
        /// create and store the extension on first need when createIfMissing is true; otherwise it
        /// can hand back null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Holds a single counter. PbRoleMallInfo carries it under tag 4.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbRoleLuckyWheelInfo")]
    public class PbRoleLuckyWheelInfo : IExtensible
    {
        private IExtension extensionObject;

        public PbRoleLuckyWheelInfo() {}

        private int _drawn_times = default(int);

        /// <summary>
        /// Starts at 0, which is also the value that is not serialized, so a fresh instance writes
        /// zero bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"drawn_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int drawn_times
        {
          get { return _drawn_times; }
          set { _drawn_times = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// One purchase row inside PbRoleMysteryMallInfo.buy_item_list, pairing a mall_id with its
    /// buy_times.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbRoleMysteryMallItem")]
    public class PbRoleMysteryMallItem : IExtensible
    {
        private IExtension extensionObject;

        public PbRoleMysteryMallItem() {}

        private int _mall_id = default(int);

        /// <summary>
        /// Nothing in this class ties mall_id to the ids in PbRoleMysteryMallInfo.mall_id_list. Any
        /// such match is left to the code that fills these objects.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"mall_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mall_id
        {
          get { return _mall_id; }
          set { _mall_id = value; }
        }
        private int _buy_times = default(int);

        /// <summary>
        /// Signed count. A negative value would be stored and sent as ten bytes, because no range
        /// check is made here.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"buy_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int buy_times
        {
          get { return _buy_times; }
          set { _buy_times = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// PbRoleInfo holds this under tag 18, beside PbRoleMallInfo rather than inside it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbRoleMysteryMallInfo")]
    public class PbRoleMysteryMallInfo : IExtensible
    {
        private IExtension extensionObject;

        public PbRoleMysteryMallInfo() {}

        /// <summary>
        /// Each item is written as a length-delimited tag 1 submessage, in list order. A reader
        /// appends items in the same order.
        /// </summary>
        private readonly List<PbRoleMysteryMallItem> _buy_item_list = new List<PbRoleMysteryMallItem>();

        [ProtoMember(1, Name = @"buy_item_list", DataFormat = DataFormat.Default)]
        public List<PbRoleMysteryMallItem> buy_item_list
        {
            get { return _buy_item_list; }
        }

        private readonly List<int> _mall_id_list = new List<int>();

        /// <summary>
        /// Repeated ints with TwosComplement, one entry per id. Small positive ids take one or two
        /// bytes each, and a negative id takes ten.
        /// </summary>
        [ProtoMember(2, Name = @"mall_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<int> mall_id_list
        {
            get { return _mall_id_list; }
        }
        private uint _next_refresh_time = default(uint);

        /// <summary>
        /// uint varint. For example, 300 encodes to two bytes, and 0 is omitted entirely.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"next_refresh_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint next_refresh_time
        {
          get { return _next_refresh_time; }
          set { _next_refresh_time = value; }
        }
        private uint _manual_refresh_count = default(uint);

        /// <summary>
        /// Like next_refresh_time, a count of 0 is not written and reads back as 0.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"manual_refresh_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint manual_refresh_count
        {
          get { return _manual_refresh_count; }
          set { _manual_refresh_count = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
     
    /// <summary>
    /// Groups mall-related submessages and counters. PbRoleInfo carries it under tag 17.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbRoleMallInfo")]
    public class PbRoleMallInfo : IExtensible
    {
        private IExtension extensionObject;

        public PbRoleMallInfo() {}

        /// <summary>
        /// Get-only and never null. Incoming items are appended to whatever the list already holds.
        /// </summary>
        private readonly List<PbRoleMallQuotaItem> _quota_item_list = new List<PbRoleMallQuotaItem>();

        [ProtoMember(1, Name = @"quota_item_list", DataFormat = DataFormat.Default)]
        public List<PbRoleMallQuotaItem> quota_item_list
        {
            get { return _quota_item_list; }
        }
        /// <summary>
        /// Null means the part is absent: it is not written, and code reading it must check for
        /// null first. A non-null empty instance is written as a zero-length entry, so absent and
        /// empty can be told apart on the wire.
        /// </summary>
        private PbRoleMysteryBoxInfo _mystery_box_info = null;

        [ProtoMember(2, IsRequired = false, Name = @"mystery_box_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleMysteryBoxInfo mystery_box_info
        {
          get { return _mystery_box_info; }
          set { _mystery_box_info = value; }
        }
        private PbRoleFreeHeroInfo _free_hero_info = null;

        [ProtoMember(3, IsRequired = false, Name = @"free_hero_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleFreeHeroInfo free_hero_info
        {
          get { return _free_hero_info; }
          set { _free_hero_info = value; }
        }

        /// <summary>
        /// Same null rule as mystery_box_info. The PbRoleLuckyWheelInfo instance is shared by
        /// reference with whoever assigned it.
        /// </summary>
        private PbRoleLuckyWheelInfo _lucky_wheel_info = null;

        [ProtoMember(4, IsRequired = false, Name = @"lucky_wheel_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleLuckyWheelInfo lucky_wheel_info
        {
          get { return _lucky_wheel_info; }
          set { _lucky_wheel_info = value; }
        }
        private PbRoleRaffleItemInfo _raffle_item_info = null;

        [ProtoMember(5, IsRequired = false, Name = @"raffle_item_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleRaffleItemInfo raffle_item_info
        {
          get { return _raffle_item_info; }
          set { _raffle_item_info = value; }
        }
        private uint _daily_buy_crystal_box_times = default(uint);

        /// <summary>
        /// Stored as given. Nothing in this class resets it, so any daily reset happens outside
        /// this class.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"daily_buy_crystal_box_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint daily_buy_crystal_box_times
        {
          get { return _daily_buy_crystal_box_times; }
          set { _daily_buy_crystal_box_times = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Connection placement of one role. PbRoleInfo carries it under tag 20, and all three uints
    /// default to 0 and are omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbConnsvrInfo")]
    public class PbConnsvrInfo : IExtensible
    {
        private IExtension extensionObject;

        public PbConnsvrInfo() {}

        private uint _bus_id = default(uint);

        [ProtoMember(1, IsRequired = false, Name = @"bus_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint bus_id
        {
          get { return _bus_id; }
          set { _bus_id = value; }
        }
        private uint _client_pos = default(uint);

        [ProtoMember(2, IsRequired = false, Name = @"client_pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint client_pos
        {
          get { return _client_pos; }
          set { _client_pos = value; }
        }
        private uint _client_ip = default(uint);

        /// <summary>
        /// Held as a single uint, with no conversion to or from address text in this class. A value
        /// of 0 is not serialized.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"client_ip", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint client_ip
        {
          get { return _client_ip; }
          set { _client_ip = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// One entry of PbGamePlatformInfo.gameon_tournament_list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbGameOnTournamentInfo")]
    public class PbGameOnTournamentInfo : IExtensible
    {
        private IExtension extensionObject;

        public PbGameOnTournamentInfo() {}

        /// <summary>
        /// Defaults to empty, matching DefaultValue, so an empty id is not written. A reader that
        /// finds no id keeps "" rather than null.
        /// </summary>
        private string _id = "";

        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string id
        {
          get { return _id; }
          set { _id = value; }
        }
        private uint _stime = default(uint);

        /// <summary>
        /// Seconds-style uint time fields. Nothing here checks that etime is not before stime; both
        /// are stored as given.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"stime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint stime
        {
          get { return _stime; }
          set { _stime = value; }
        }
        private uint _etime = default(uint);

        [ProtoMember(3, IsRequired = false, Name = @"etime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint etime
        {
          get { return _etime; }
          set { _etime = value; }
        }
        private int _match_cnt = default(int);

        /// <summary>
        /// Signed count written with TwosComplement, so a negative value would cost ten bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"match_cnt", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int match_cnt
        {
          get { return _match_cnt; }
          set { _match_cnt = value; }
        }
        private int _score = default(int);

        [ProtoMember(5, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score
        {
          get { return _score; }
          set { _score = value; }
        }
        private string _match_id = "";

        /// <summary>
        /// String written as length-prefixed UTF-8 bytes under tag 6. It is left out when empty.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"match_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string match_id
        {
          get { return _match_id; }
          set { _match_id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Platform account, session and tournament data. PbRoleInfo holds it under tag 21.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbGamePlatformInfo")]
    public class PbGamePlatformInfo : IExtensible
    {
        private IExtension extensionObject;

        public PbGamePlatformInfo() {}

        private string _gameon_game_id = "";

        [ProtoMember(1, IsRequired = false, Name = @"gameon_game_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string gameon_game_id
        {
          get { return _gameon_game_id; }
          set { _gameon_game_id = value; }
        }
        private string _gameon_external_player_id = "";

        [ProtoMember(2, IsRequired = false, Name = @"gameon_external_player_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string gameon_external_player_id
        {
          get { return _gameon_external_player_id; }
          set { _gameon_external_player_id = value; }
        }
        private string _gameon_player_token = "";

        /// <summary>
        /// Like the other strings here, it is written as length-prefixed UTF-8 when non-empty and
        /// defaults to "".
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"gameon_player_token", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string gameon_player_token
        {
          get { return _gameon_player_token; }
          set { _gameon_player_token = value; }
        }
        private string _gameon_session_api_key = "";

        [ProtoMember(4, IsRequired = false, Name = @"gameon_session_api_key", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string gameon_session_api_key
        {
          get { return _gameon_session_api_key; }
          set { _gameon_session_api_key = value; }
        }
        private string _gameon_session_id = "";

        [ProtoMember(5, IsRequired = false, Name = @"gameon_session_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string gameon_session_id
        {
          get { return _gameon_session_id; }
          set { _gameon_session_id = value; }
        }
        private uint _gameon_sesseion_expire = default(uint);

        /// <summary>
        /// uint like the tournament times. Its default of 0 is also the unsent value, so a reader
        /// sees 0 when it was never set.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"gameon_sesseion_expire", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint gameon_sesseion_expire
        {
          get { return _gameon_sesseion_expire; }
          set { _gameon_sesseion_expire = value; }
        }
        /// <summary>
        /// Get-only list of tournament entries. Each entry is written as its own tag 7 submessage.
        /// </summary>
        private readonly List<PbGameOnTournamentInfo> _gameon_tournament_list = new List<PbGameOnTournamentInfo>();

        [ProtoMember(7, Name = @"gameon_tournament_list", DataFormat = DataFormat.Default)]
        public List<PbGameOnTournamentInfo> gameon_tournament_list
        {
            get { return _gameon_tournament_list; }
        }
        private bool _is_link_twtich_account = false;

        /// <summary>
        /// false is the default and is not sent. true goes out as a one-byte varint 1.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"is_link_twtich_account", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_link_twtich_account
        {
          get { return _is_link_twtich_account; }
          set { _is_link_twtich_account = value; }
        }
        /// <summary>
        /// Same extension hook as the other classes, so undeclared platform fields are kept on
        /// round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore 1591, 0612
