/*
 * Declares the top-level role message, PbRoleInfo, which gathers per-role parts such as register,
 * login, hero, inventory, mall, connection and platform data, each as an optional nested field. It
 * also declares PbRoleBriefInfo, a flat summary of one role holding identity, online state, rank
 * and routing values. Both are protobuf-net contracts, so the ProtoMember tag numbers fix the wire
 * layout. Unset nested parts stay null and are not written, and scalars equal to their default are
 * omitted. Undeclared tags are kept in each class's extension object and written back out.
 */
#pragma warning disable 1591, 0612

using ProtoBuf;
using System;
using System.ComponentModel;

namespace proto
{
    /// <summary>
    /// Any subset of parts may be present. A fresh instance has every part null, so each reader
    /// must null-check the part it uses.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbRoleInfo")]
    public class PbRoleInfo : IExtensible
    {
        private IExtension extensionObject;

        public PbRoleInfo() {}
        
        /// <summary>
        /// Null until assigned. Once set, the nested message is written as a length-delimited tag 1
        /// entry.
        /// </summary>
        private PbRoleRegisterInfo _register_info = null;

        [ProtoMember(1, IsRequired = false, Name = @"register_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleRegisterInfo register_info
        {
          get { return _register_info; }
          set { _register_info = value; }
        }
        
        private PbRoleLoginInfo _login_info = null;

        [ProtoMember(2, IsRequired = false, Name = @"login_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleLoginInfo login_info
        {
          get { return _login_info; }
          set { _login_info = value; }
        }
        
        private PbRoleDescInfo _desc_info = null;

        [ProtoMember(3, IsRequired = false, Name = @"desc_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleDescInfo desc_info
        {
          get { return _desc_info; }
          set { _desc_info = value; }
        }
        
        /// <summary>
        /// Assigning stores the reference as is; no copy is made here.
        /// </summary>
        private PbRoleBasicInfo _basic_info = null;

        [ProtoMember(4, IsRequired = false, Name = @"basic_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleBasicInfo basic_info
        {
          get { return _basic_info; }
          set { _basic_info = value; }
        }
        
        private PbRoleHeroInfo _hero_info = null;

        [ProtoMember(5, IsRequired = false, Name = @"hero_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleHeroInfo hero_info
        {
          get { return _hero_info; }
          set { _hero_info = value; }
        }
        
        private PbRoleGameInfo _game_info = null;

        [ProtoMember(6, IsRequired = false, Name = @"game_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleGameInfo game_info
        {
          get { return _game_info; }
          set { _game_info = value; }
        }
        
        private PbRoleInventoryInfo _inventory_info = null;

        [ProtoMember(7, IsRequired = false, Name = @"inventory_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleInventoryInfo inventory_info
        {
          get { return _inventory_info; }
          set { _inventory_info = value; }
        }
        
        private PbRoleSettingInfo _setting_info = null;

        [ProtoMember(8, IsRequired = false, Name = @"setting_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleSettingInfo setting_info
        {
          get { return _setting_info; }
          set { _setting_info = value; }
        }
        
        private PbRoleBuffInfo _buff_info = null;

        /// <summary>
        /// Tags jump from 8 to 10. Tag 9 is not declared, so a payload carrying it goes into the
        /// extension object instead of a property.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"buff_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleBuffInfo buff_info
        {
          get { return _buff_info; }
          set { _buff_info = value; }
        }
        
        private PbRoleMissionInfo _mission_info = null;

        [ProtoMember(11, IsRequired = false, Name = @"mission_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleMissionInfo mission_info
        {
          get { return _mission_info; }
          set { _mission_info = value; }
        }
        
        private PbRoleExtendedInfo _extended_info = null;

        [ProtoMember(12, IsRequired = false, Name = @"extended_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleExtendedInfo extended_info
        {
          get { return _extended_info; }
          set { _extended_info = value; }
        }
        
        private PbRoleRuneInfo _rune_info = null;

        [ProtoMember(13, IsRequired = false, Name = @"rune_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleRuneInfo rune_info
        {
          get { return _rune_info; }
          set { _rune_info = value; }
        }
        
        private PbRoleActivityInfo _activity_info = null;

        [ProtoMember(14, IsRequired = false, Name = @"activity_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleActivityInfo activity_info
        {
          get { return _activity_info; }
          set { _activity_info = value; }
        }
        
        private PbRolePayInfo _pay_info = null;

        [ProtoMember(15, IsRequired = false, Name = @"pay_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRolePayInfo pay_info
        {
          get { return _pay_info; }
          set { _pay_info = value; }
        }
        
        private PbRoleRankInfo _rank_info = null;

        /// <summary>
        /// First tag in this class whose key needs two bytes: (16 &lt;&lt; 3) | 2 = 130, which is
        /// above 127, while tag 15 gives 122 and fits in one byte.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = @"rank_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleRankInfo rank_info
        {
          get { return _rank_info; }
          set { _rank_info = value; }
        }
        
        private PbRoleMallInfo _mall_info = null;

        /// <summary>
        /// PbRoleMallInfo, which in turn holds the lucky wheel, raffle and other mall parts.
        /// </summary>
        [ProtoMember(17, IsRequired = false, Name = @"mall_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleMallInfo mall_info
        {
          get { return _mall_info; }
          set { _mall_info = value; }
        }

        private PbRoleMysteryMallInfo _mystery_mall_info = null;

        /// <summary>
        /// A sibling of mall_info rather than part of it. Both can be set or null independently.
        /// </summary>
        [ProtoMember(18, IsRequired = false, Name = @"mystery_mall_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleMysteryMallInfo mystery_mall_info
        {
          get { return _mystery_mall_info; }
          set { _mystery_mall_info = value; }
        }
        
        private PbRoleDailyMissionInfo _daily_mission_info = null;

        [ProtoMember(19, IsRequired = false, Name = @"daily_mission_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbRoleDailyMissionInfo daily_mission_info
        {
          get { return _daily_mission_info; }
          set { _daily_mission_info = value; }
        }
        
        private PbConnsvrInfo _connsvr_info = null;

        /// <summary>
        /// Connection placement of this role. It is null when no placement was sent.
        /// </summary>
        [ProtoMember(20, IsRequired = false, Name = @"connsvr_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbConnsvrInfo connsvr_info
        {
          get { return _connsvr_info; }
          set { _connsvr_info = value; }
        }
        
        private PbGamePlatformInfo _game_platform_info = null;

        /// <summary>
        /// Platform session and tournament data. Its string fields default to "" once the part
        /// exists.
        /// </summary>
        [ProtoMember(21, IsRequired = false, Name = @"game_platform_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PbGamePlatformInfo game_platform_info
        {
          get { return _game_platform_info; }
          set { _game_platform_info = value; }
        }
        /// <summary>
        /// Keeps fields this class does not declare, such as tag 9, so that they are written back
        /// out unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Flat summary of one role. Unlike PbRoleInfo it holds only scalars, so a default instance
    /// serializes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PbRoleBriefInfo")]
    public class PbRoleBriefInfo : IExtensible
    {
        private IExtension extensionObject;

        public PbRoleBriefInfo() {}

        private ulong _uid = default(ulong);

        /// <summary>
        /// ulong varint. Large ids take up to ten bytes, and 0 is not written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(ulong))]
        public ulong uid
        {
          get { return _uid; }
          set { _uid = value; }
        }

        private string _name = "";

        /// <summary>
        /// Tag 2 is not declared in this class, so numbering goes from uid at 1 straight to name at
        /// 3.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
          get { return _name; }
          set { _name = value; }
        }
        private int _gender = default(int);

        /// <summary>
        /// Signed int with TwosComplement. The 0 default is omitted, and a negative value takes ten
        /// bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"gender", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gender
        {
          get { return _gender; }
          set { _gender = value; }
        }
        private uint _image_id = default(uint);

        [ProtoMember(5, IsRequired = false, Name = @"image_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint image_id
        {
          get { return _image_id; }
          set { _image_id = value; }
        }

        private uint _last_online_time = default(uint);

        /// <summary>
        /// Tag 6 is not declared here either. The uint time is omitted when 0.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"last_online_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint last_online_time
        {
          get { return _last_online_time; }
          set { _last_online_time = value; }
        }
        private bool _is_online = false;

        /// <summary>
        /// Only true is sent. An absent field and false read back the same.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"is_online", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_online
        {
          get { return _is_online; }
          set { _is_online = value; }
        }
        private uint _cur_action = default(uint);

        [ProtoMember(9, IsRequired = false, Name = @"cur_action", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint cur_action
        {
          get { return _cur_action; }
          set { _cur_action = value; }
        }
        private int _level = default(int);

        [ProtoMember(10, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }
        private bool _reject_friend = false;

        /// <summary>
        /// Same bool rule: false is the default and is not written.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = @"reject_friend", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool reject_friend
        {
          get { return _reject_friend; }
          set { _reject_friend = value; }
        }

        private bool _is_grand_master = false;

        [ProtoMember(12, IsRequired = false, Name = @"is_grand_master", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_grand_master
        {
          get { return _is_grand_master; }
          set { _is_grand_master = value; }
        }

        private int _rank_level = default(int);

        /// <summary>
        /// Tags jump from 12 to 21. The rank fields share the signed TwosComplement encoding, so a
        /// negative value takes ten bytes.
        /// </summary>
        [ProtoMember(21, IsRequired = false, Name = @"rank_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank_level
        {
          get { return _rank_level; }
          set { _rank_level = value; }
        }
        private int _rank_star = default(int);

        [ProtoMember(22, IsRequired = false, Name = @"rank_star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank_star
        {
          get { return _rank_star; }
          set { _rank_star = value; }
        }
        private int _rankv2_dan = default(int);

        /// <summary>
        /// Signed like the other rank fields and omitted when 0.
        /// </summary>
        [ProtoMember(23, IsRequired = false, Name = @"rankv2_dan", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rankv2_dan
        {
          get { return _rankv2_dan; }
          set { _rankv2_dan = value; }
        }

        private uint _conn_bus_id = default(uint);

        /// <summary>
        /// Tag 100 makes a key of (100 &lt;&lt; 3) | 0 = 800, which needs a two-byte varint, unlike
        /// the one-byte keys of tags 1 to 15.
        /// </summary>
        [ProtoMember(100, IsRequired = false, Name = @"conn_bus_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint conn_bus_id
        {
          get { return _conn_bus_id; }
          set { _conn_bus_id = value; }
        }
        private uint _mainsvr_bus_id = default(uint);

        [ProtoMember(101, IsRequired = false, Name = @"mainsvr_bus_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint mainsvr_bus_id
        {
          get { return _mainsvr_bus_id; }
          set { _mainsvr_bus_id = value; }
        }
        private uint _zone = default(uint);

        /// <summary>
        /// Last declared tag. Values 0 through 127 take one byte after the key.
        /// </summary>
        [ProtoMember(102, IsRequired = false, Name = @"zone", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint zone
        {
          get { return _zone; }
          set { _zone = value; }
        }
        /// <summary>
        /// Extension hook for undeclared summary fields, kept so they survive a round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore 1591, 0612
