/*
 * Defines protobuf-net message contracts for a player role: a flat record of counters and
 * settings, an extended record of novice-guide progress and timed effects, and a hero collection
 * whose entries nest skin, card and rune-color lists. Each class only holds data, and its tag
 * numbers, not its property names, fix the wire layout. Serializing a root object walks down
 * through the nested messages and repeated lists. Scalars left at zero or false are not written,
 * because they equal their DefaultValue. Fields whose tags match no member are kept in each
 * object's extension store rather than dropped.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto
{
    
    /// <summary>
    /// Flat role summary made only of scalar counters and settings, with no nested messages. Its
    /// tags jump from 3 to 6, from 11 to 50, from 51 to 100 and from 106 to 200. If a payload
    /// carries an in-between number such as 4, protobuf-net keeps it in the extension object
    /// instead of failing or mapping it to a property.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleBasicInfo")]
    public class PbRoleBasicInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1 with DefaultValue 0, so serializing gold = 0 writes nothing, and a reader cannot
        /// tell 0 from absent; both come back as 0. TwosComplement means a plain varint: gold = 300
        /// costs the key byte 0x08 plus two value bytes, while any negative value costs ten bytes.
        /// </summary>
        private int _gold = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        /// <summary>
        /// Same encoding as gold under tag 2, whose key is (2 &lt;&lt; 3) | 0 = 16, one byte.
        /// </summary>
        private int _diamond = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        private int _coupon = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"coupon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int coupon
        {
            get { return _coupon; }
            set { _coupon = value; }
        }
        /// <summary>
        /// Tag 6 follows tag 3 directly in this class; the numbers only need to stay unique, and
        /// changing one breaks compatibility with any data already encoded with the old number.
        /// </summary>
        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _exp = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        /// <summary>
        /// A uint with TwosComplement is an unsigned varint: 127 fits in one byte, and
        /// uint.MaxValue takes five. The key for tag 8 is (8 &lt;&lt; 3) | 0 = 64, still a single
        /// byte.
        /// </summary>
        private uint _default_zone = default(uint);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"default_zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint default_zone
        {
            get { return _default_zone; }
            set { _default_zone = value; }
        }
        private uint _language = default(uint);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint language
        {
            get { return _language; }
            set { _language = value; }
        }
        private uint _cur_action = default(uint);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"cur_action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint cur_action
        {
            get { return _cur_action; }
            set { _cur_action = value; }
        }
        /// <summary>
        /// Tag 11 gives key 88; keys stay one byte for tags up to 15, which covers every field
        /// above this one.
        /// </summary>
        private uint _last_match_action_time = default(uint);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"last_match_action_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint last_match_action_time
        {
            get { return _last_match_action_time; }
            set { _last_match_action_time = value; }
        }
        /// <summary>
        /// Tag 50 gives key (50 &lt;&lt; 3) | 0 = 400, which needs two varint bytes. False equals
        /// the default and is omitted; true is written as the single value byte 1.
        /// </summary>
        private bool _reject_friend = default(bool);
        [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"reject_friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool reject_friend
        {
            get { return _reject_friend; }
            set { _reject_friend = value; }
        }
        /// <summary>
        /// Int counter under tag 51, with zero omitted like the others. It is stored independently
        /// of any list, so nothing here keeps it in step with a friend collection.
        /// </summary>
        private int _friend_count = default(int);
        [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"friend_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int friend_count
        {
            get { return _friend_count; }
            set { _friend_count = value; }
        }
        /// <summary>
        /// Tags 100 to 106 hold further int counters with the same zero-omission rule. Each key
        /// needs two bytes; for example tag 106 gives (106 &lt;&lt; 3) | 0 = 848.
        /// </summary>
        private int _rune_chip = default(int);
        [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"rune_chip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rune_chip
        {
            get { return _rune_chip; }
            set { _rune_chip = value; }
        }
        private int _rune2_rainbow_token = default(int);
        [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"rune2_rainbow_token", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rune2_rainbow_token
        {
            get { return _rune2_rainbow_token; }
            set { _rune2_rainbow_token = value; }
        }
        private int _silver_key = default(int);
        [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name=@"silver_key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int silver_key
        {
            get { return _silver_key; }
            set { _silver_key = value; }
        }
        private int _gold_key = default(int);
        [global::ProtoBuf.ProtoMember(103, IsRequired = false, Name=@"gold_key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gold_key
        {
            get { return _gold_key; }
            set { _gold_key = value; }
        }
        private int _essence = default(int);
        [global::ProtoBuf.ProtoMember(104, IsRequired = false, Name=@"essence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int essence
        {
            get { return _essence; }
            set { _essence = value; }
        }
        private int _energy = default(int);
        [global::ProtoBuf.ProtoMember(105, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int energy
        {
            get { return _energy; }
            set { _energy = value; }
        }
        private int _universal_runes_token = default(int);
        [global::ProtoBuf.ProtoMember(106, IsRequired = false, Name=@"universal_runes_token", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int universal_runes_token
        {
            get { return _universal_runes_token; }
            set { _universal_runes_token = value; }
        }
        /// <summary>
        /// Tag 200 gives key 1600. This still fits in two varint bytes, because two bytes cover
        /// keys up to 16383, that is, tags up to 2047.
        /// </summary>
        private int _data_version = default(int);
        [global::ProtoBuf.ProtoMember(200, IsRequired = false, Name=@"data_version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int data_version
        {
            get { return _data_version; }
            set { _data_version = value; }
        }
        /// <summary>
        /// Backing store for IExtensible. protobuf-net fills it with fields whose tags match no
        /// ProtoMember here and writes them back out on serialization, so such data survives a
        /// read-modify-write cycle. GetExtensionObject(false) yields null until something has been
        /// stored. Passing true creates the store on demand, and the ref argument places it in this
        /// field. The explicit interface implementation keeps the method off the class's public
        /// surface.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A group_id and value pair; in this file it appears only as the element type of
    /// PbRoleExtendedInfo.novice_weak_guides. An element with both fields zero has an empty body,
    /// but it is still written as its own list entry: key (3 &lt;&lt; 3) | 2 = 26 followed by
    /// length byte 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleNoviceWeakGuideData")]
    public class PbRoleNoviceWeakGuideData : global::ProtoBuf.IExtensible
    {
        private int _group_id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int group_id
        {
            get { return _group_id; }
            set { _group_id = value; }
        }
        /// <summary>
        /// Inside the setter below, bare value binds to the implicit setter parameter, not to this
        /// property of the same name. Reading the current property value there would need
        /// this.value.
        /// </summary>
        private int _value = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// Holds unknown-tag fields for this message; it works the same as the extension store in
        /// PbRoleBasicInfo.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A single timed-effect entry, used as the element type of PbRoleEffectInfo.items. Its times
    /// are long here, whereas PbSkin, PbCard and PbHero use uint; both are varints on the wire, but
    /// the C# types do not convert implicitly in both directions.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleEffectItem")]
    public class PbRoleEffectItem : global::ProtoBuf.IExtensible
    {
        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// A long with TwosComplement is an int64 varint: small positive values take few bytes, and
        /// any negative value takes ten.
        /// </summary>
        private long _get_time = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"get_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long get_time
        {
            get { return _get_time; }
            set { _get_time = value; }
        }
        private long _expire_time = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long expire_time
        {
            get { return _expire_time; }
            set { _expire_time = value; }
        }
        /// <summary>
        /// Here red_point is a bool, while the other types in this file use uint. Both encode as
        /// varints, so 0 and 1 read the same either way. A bool member decodes any nonzero varint
        /// as true.
        /// </summary>
        private bool _red_point = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"red_point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool red_point
        {
            get { return _red_point; }
            set { _red_point = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Container with two repeated fields and no scalars; an empty instance serializes to zero
    /// bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleEffectInfo")]
    public class PbRoleEffectInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A readonly list exposed through a getter only, so callers change its contents with Add,
        /// Remove or Clear and never replace it. protobuf-net adds decoded elements to this same
        /// instance, so merging into an object that already holds items appends rather than
        /// overwrites. Each element is written as a length-delimited sub-message with key (1
        /// &lt;&lt; 3) | 2 = 10.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto.PbRoleEffectItem> _items = new global::System.Collections.Generic.List<proto.PbRoleEffectItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto.PbRoleEffectItem> items
        {
            get { return _items; }
        }
  
        /// <summary>
        /// Not packed, so each id carries its own key. The ids 1, 2 and 3 encode as key 16 plus one
        /// value byte each, six bytes in all. Duplicates are kept as separate entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _current_effect_id = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"current_effect_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> current_effect_id
        {
            get { return _current_effect_id; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Role settings and guide progress. It owns the weak-guide list, a list of ints and an
    /// optional nested effect container. Unlike the collections, effect_infos starts out null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleExtendedInfo")]
    public class PbRoleExtendedInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Int under tag 1 with zero omitted; the code gives its values no meaning beyond the
        /// stored number.
        /// </summary>
        private int _novice_guide = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"novice_guide", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int novice_guide
        {
            get { return _novice_guide; }
            set { _novice_guide = value; }
        }
        /// <summary>
        /// A bool flag stored next to the int list novice_guide_reward_redeemed_v2 under tag 4. The
        /// two fields encode independently, and nothing here keeps them consistent.
        /// </summary>
        private bool _novice_guide_reward_redeemed = default(bool);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"novice_guide_reward_redeemed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool novice_guide_reward_redeemed
        {
            get { return _novice_guide_reward_redeemed; }
            set { _novice_guide_reward_redeemed = value; }
        }
        /// <summary>
        /// Repeated sub-messages under tag 3. Decoding appends to the existing list, so
        /// deserializing into a reused instance concatenates old and new entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto.PbRoleNoviceWeakGuideData> _novice_weak_guides = new global::System.Collections.Generic.List<proto.PbRoleNoviceWeakGuideData>();
        [global::ProtoBuf.ProtoMember(3, Name=@"novice_weak_guides", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto.PbRoleNoviceWeakGuideData> novice_weak_guides
        {
            get { return _novice_weak_guides; }
        }
  
        /// <summary>
        /// Repeated ints under tag 4, unpacked, with each element written with its own key byte 32.
        /// An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _novice_guide_reward_redeemed_v2 = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name=@"novice_guide_reward_redeemed_v2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> novice_guide_reward_redeemed_v2
        {
            get { return _novice_guide_reward_redeemed_v2; }
        }
  
        /// <summary>
        /// Null by default, and nothing is written while it stays null. On read, the presence of
        /// tag 5 creates a PbRoleEffectInfo, so consumers must null-check before touching its
        /// lists. If tag 5 appears twice, protobuf-net merges the second occurrence into the first
        /// object, and the two sets of lists concatenate.
        /// </summary>
        private proto.PbRoleEffectInfo _effect_infos = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"effect_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto.PbRoleEffectInfo effect_infos
        {
            get { return _effect_infos; }
            set { _effect_infos = value; }
        }
        /// <summary>
        /// Tag 16 is the smallest tag in this class that needs a two-byte key: (16 &lt;&lt; 3) | 0
        /// = 128, one more than a single varint byte can hold.
        /// </summary>
        private bool _is_link_twitch_account = default(bool);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"is_link_twitch_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_link_twitch_account
        {
            get { return _is_link_twitch_account; }
            set { _is_link_twitch_account = value; }
        }
        /// <summary>
        /// Unknown-tag store for this message; it works the same as the one in PbRoleBasicInfo.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A single skin entry, used as the element type of PbHero.skin_list. Its get_reason is an int,
    /// unlike its uint neighbours, so a negative reason costs ten bytes on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbSkin")]
    public class PbSkin : global::ProtoBuf.IExtensible
    {
        private uint _id = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Tag 2 here, but in PbCard expire_time uses tag 3 and get_time uses tag 2. The messages
        /// are therefore not interchangeable on the wire, even though their properties look alike.
        /// </summary>
        private uint _expire_time = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint expire_time
        {
            get { return _expire_time; }
            set { _expire_time = value; }
        }
        private uint _red_point = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint red_point
        {
            get { return _red_point; }
            set { _red_point = value; }
        }
        private int _get_reason = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"get_reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int get_reason
        {
            get { return _get_reason; }
            set { _get_reason = value; }
        }
        /// <summary>
        /// get_time sits under tag 5 in this class, after get_reason, rather than under tag 2 as in
        /// PbCard and PbHero.
        /// </summary>
        private uint _get_time = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"get_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint get_time
        {
            get { return _get_time; }
            set { _get_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A single card entry, used as the element type of PbHero.card_list, with four unsigned varint
    /// fields. A card with every field zero still appears in the list as an empty sub-message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbCard")]
    public class PbCard : global::ProtoBuf.IExtensible
    {
        private uint _id = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _get_time = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"get_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint get_time
        {
            get { return _get_time; }
            set { _get_time = value; }
        }
        private uint _expire_time = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint expire_time
        {
            get { return _expire_time; }
            set { _expire_time = value; }
        }
        private uint _red_point = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint red_point
        {
            get { return _red_point; }
            set { _red_point = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Per-color rune data, used as the element type of PbHero.rune2_color_list. It has no id
    /// field, so the only thing that tells entries apart is their position in the list, and code
    /// that reorders the list changes which entry is which.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRune2Color")]
    public class PbRune2Color : global::ProtoBuf.IExtensible
    {
        private int _total_level = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"total_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int total_level
        {
            get { return _total_level; }
            set { _total_level = value; }
        }
        /// <summary>
        /// Int under tag 2; it is separate from PbRoleBasicInfo.rune2_token_rainbow-style counters,
        /// and nothing here sums or compares them.
        /// </summary>
        private int _token = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int token
        {
            get { return _token; }
            set { _token = value; }
        }
        private uint _red_point = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint red_point
        {
            get { return _red_point; }
            set { _red_point = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A single hero record, mixing scalar ids and times with three nested repeated lists.
    /// Serializing one hero writes all of its skins, cards and colors inside that hero's length
    /// prefix. The size of a hero therefore grows with the number of entries it holds.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbHero")]
    public class PbHero : global::ProtoBuf.IExtensible
    {
        private uint _id = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _get_time = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"get_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint get_time
        {
            get { return _get_time; }
            set { _get_time = value; }
        }
        private uint _expire_time = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint expire_time
        {
            get { return _expire_time; }
            set { _expire_time = value; }
        }
        /// <summary>
        /// skin_id and card_id are scalars stored next to skin_list and card_list. Nothing in this
        /// class checks that the ids appear in those lists.
        /// </summary>
        private uint _skin_id = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint skin_id
        {
            get { return _skin_id; }
            set { _skin_id = value; }
        }
        private uint _weapon_id = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"weapon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint weapon_id
        {
            get { return _weapon_id; }
            set { _weapon_id = value; }
        }
        private uint _card_id = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        private uint _red_point = default(uint);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint red_point
        {
            get { return _red_point; }
            set { _red_point = value; }
        }
        /// <summary>
        /// Int rather than uint, matching PbSkin.get_reason and using the same ten-byte cost for
        /// negative values.
        /// </summary>
        private int _get_reason = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"get_reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int get_reason
        {
            get { return _get_reason; }
            set { _get_reason = value; }
        }
        private uint _limit_free_end_time = default(uint);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"limit_free_end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint limit_free_end_time
        {
            get { return _limit_free_end_time; }
            set { _limit_free_end_time = value; }
        }
        /// <summary>
        /// Each PbSkin is written as a length-delimited sub-message with key (10 &lt;&lt; 3) | 2 =
        /// 82. The list is readonly and is filled by appending during decoding.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto.PbSkin> _skin_list = new global::System.Collections.Generic.List<proto.PbSkin>();
        [global::ProtoBuf.ProtoMember(10, Name=@"skin_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto.PbSkin> skin_list
        {
            get { return _skin_list; }
        }
  
        /// <summary>
        /// Tag 11 gives key 90 for each card sub-message. Cards with the same id are kept as
        /// separate entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto.PbCard> _card_list = new global::System.Collections.Generic.List<proto.PbCard>();
        [global::ProtoBuf.ProtoMember(11, Name=@"card_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto.PbCard> card_list
        {
            get { return _card_list; }
        }
  
        /// <summary>
        /// A bool under tag 12 declared between the list members; its wire identity comes from the
        /// tag, not from where it sits in the source.
        /// </summary>
        private bool _is_open = default(bool);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"is_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_open
        {
            get { return _is_open; }
            set { _is_open = value; }
        }
        /// <summary>
        /// Tag 13 gives key 106 for each color sub-message; an empty list adds no bytes to the
        /// hero.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto.PbRune2Color> _rune2_color_list = new global::System.Collections.Generic.List<proto.PbRune2Color>();
        [global::ProtoBuf.ProtoMember(13, Name=@"rune2_color_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto.PbRune2Color> rune2_color_list
        {
            get { return _rune2_color_list; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Root of the hero tree: a list of PbHero and one uint flag. Decoding fills hero_list and then
    /// each hero's nested lists by appending, so reusing an instance for a second decode duplicates
    /// entries.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleHeroInfo")]
    public class PbRoleHeroInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each PbHero is written with key 10 and a length prefix that covers all of its nested
        /// lists. Removing a hero from this list removes its skins, cards and colors with it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto.PbHero> _hero_list = new global::System.Collections.Generic.List<proto.PbHero>();
        [global::ProtoBuf.ProtoMember(1, Name=@"hero_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto.PbHero> hero_list
        {
            get { return _hero_list; }
        }
  
        /// <summary>
        /// Top-level uint under tag 2 with zero omitted. It is separate from each PbHero.red_point,
        /// and nothing here derives one from the other.
        /// </summary>
        private uint _red_point = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint red_point
        {
            get { return _red_point; }
            set { _red_point = value; }
        }
        /// <summary>
        /// Unknown-tag store for this message; it works the same as the one in PbRoleBasicInfo.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
