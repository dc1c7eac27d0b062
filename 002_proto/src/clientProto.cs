/*
 * Defines protobuf-net message contracts for the client's traffic, mostly as request/response
 * pairs in which most responses carry a ret status at tag 1. The classes only hold data. The
 * sender fills the fields, a protobuf-net serializer writes them by the tag numbers in the
 * ProtoMember attributes, and the receiver gets a new instance filled from those tags. There is no
 * shared state. The only behavior is the IExtensible hook, which lets each message keep fields it
 * does not recognize so they survive a read followed by a re-write. Tag numbers, field types and
 * DataFormat settings form the wire contract, so a change to any of them must be matched on the
 * other side.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto
{
    /// <summary>
    /// Response with a required status and an optional role record; role_info stays null when the
    /// sender leaves tag 2 out, so readers need a null check before using it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GetUserInfoRsp")]
    public class GetUserInfoRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        /// <summary>
        /// IsRequired = true makes protobuf-net write ret even when it matches a default, unlike
        /// the optional fields in these classes, which are skipped when they equal their
        /// DefaultValue.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// The null initializer and DefaultValue(null) agree, so an unset role_info is not written,
        /// and a reader that finds no tag 2 keeps the initial null.
        /// </summary>
        private PbRoleInfo _role_info = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"role_info", DataFormat = ProtoBuf.DataFormat.Default)]
        public PbRoleInfo role_info
        {
            get { return _role_info; }
            set { _role_info = value; }
        }
        /// <summary>
        /// Store for unknown fields met while reading; it stays null until GetExtensionObject is
        /// called with createIfMissing true, so messages without extra fields allocate nothing.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible implementation; Extensible.GetExtensionObject creates the store
        /// through the ref only when createIfMissing is true, otherwise it returns whatever was
        /// kept, possibly null.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Single-field request; a card_id of 0 equals its DefaultValue and is not written, so the
    /// receiver cannot tell 0 from an absent field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CardLevelUpReq")]
    public class CardLevelUpReq : ProtoBuf.IExtensible
    {
        private uint _card_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"card_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Status-only response; CardUseGroupRsp, HeroUseSkinRsp, TouchRsp and InappFeedbackRsp have
    /// the same single required field at tag 1 and differ only in contract name.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CardLevelUpRsp")]
    public class CardLevelUpRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request with two unsigned ids at tags 1 and 2; either one left at 0 is omitted from the
    /// output.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CardUseGroupReq")]
    public class CardUseGroupReq : ProtoBuf.IExtensible
    {
        private uint _hero_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"hero_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        private uint _card_group_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"card_group_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint card_group_id
        {
            get { return _card_group_id; }
            set { _card_group_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"CardUseGroupRsp")]
    public class CardUseGroupRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request with four optional fields; each one left at its default (0 or false) is not written,
    /// so a message with only card_id set carries just tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CardUseCardReq")]
    public class CardUseCardReq : ProtoBuf.IExtensible
    {
        private uint _card_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"card_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        private uint _card_group_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"card_group_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint card_group_id
        {
            get { return _card_group_id; }
            set { _card_group_id = value; }
        }
        private uint _idx = default(uint);
        /// <summary>
        /// idx is unsigned, so negative positions cannot be expressed, and 0 is indistinguishable
        /// from an unset index on the wire.
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"idx", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint idx
        {
            get { return _idx; }
            set { _idx = value; }
        }
        private bool _is_cancel = default(bool);
        /// <summary>
        /// A bool is written as a one-byte varint; since false is the default, only is_cancel =
        /// true ever appears at tag 4.
        /// </summary>
        [DefaultValue(default(bool))]
        [ProtoMember(4, IsRequired = false, Name = @"is_cancel", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool is_cancel
        {
            get { return _is_cancel; }
            set { _is_cancel = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Response whose is_cancel sits at tag 2, while the request keeps its is_cancel at tag 4, so
    /// the two classes do not share a layout.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CardUseCardRsp")]
    public class CardUseCardRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private bool _is_cancel = default(bool);
        [DefaultValue(default(bool))]
        [ProtoMember(2, IsRequired = false, Name = @"is_cancel", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool is_cancel
        {
            get { return _is_cancel; }
            set { _is_cancel = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Purchase request combining a nested PbItem message at tag 1 with an unsigned cost_id and a
    /// signed cost_count.
    /// </summary>
    [Serializable, ProtoContract(Name = @"BuyReq")]
    public class BuyReq : ProtoBuf.IExtensible
    {
        private PbItem _item = null;
        /// <summary>
        /// A nested message is written length-prefixed under tag 1; null is the default, so an
        /// unset item is left out.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(1, IsRequired = false, Name = @"item", DataFormat = ProtoBuf.DataFormat.Default)]
        public PbItem item
        {
            get { return _item; }
            set { _item = value; }
        }
        private uint _cost_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"cost_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint cost_id
        {
            get { return _cost_id; }
            set { _cost_id = value; }
        }
        private int _cost_count = default(int);
        /// <summary>
        /// cost_count is a signed int encoded as TwosComplement rather than ZigZag: 3 takes one
        /// byte, but -1 is sign-extended to 64 bits and takes ten bytes, and 0 is skipped as the
        /// default.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"cost_count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int cost_count
        {
            get { return _cost_count; }
            set { _cost_count = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Response with the required status and an optional PbItem at tag 2 that reads back as null
    /// when absent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"BuyRsp")]
    public class BuyRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private PbItem _item = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"item", DataFormat = ProtoBuf.DataFormat.Default)]
        public PbItem item
        {
            get { return _item; }
            set { _item = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Single-field request; a skin_id of 0 is the default and is not sent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"HeroUseSkinReq")]
    public class HeroUseSkinReq : ProtoBuf.IExtensible
    {
        private uint _skin_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"skin_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint skin_id
        {
            get { return _skin_id; }
            set { _skin_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"HeroUseSkinRsp")]
    public class HeroUseSkinRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One id/value pair, used as the element type of the lists in both SettingReq and SettingRsp;
    /// value is signed and shares BuyReq.cost_count's ten-byte cost for negatives.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Setting")]
    public class Setting : ProtoBuf.IExtensible
    {
        private uint _id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _value = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request holding a repeated list of Setting entries at tag 1 and nothing else.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SettingReq")]
    public class SettingReq : ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is readonly with a getter only: callers add Setting items to it instead of
        /// assigning a new list, and protobuf-net appends each repeated tag 1 entry into this same
        /// instance while reading. An empty list writes nothing and reads back as empty, never
        /// null.
        /// </summary>
        private readonly List<Setting> _setting_list = new List<Setting>();
        [ProtoMember(1, Name = @"setting_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<Setting> setting_list
        {
            get { return _setting_list; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Response pairing the required status with a Setting list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SettingRsp")]
    public class SettingRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// The list sits at tag 2 here against tag 1 in SettingReq, so the two messages cannot be
        /// parsed as each other even though the element type is the same.
        /// </summary>
        private readonly List<Setting> _setting_list = new List<Setting>();
        [ProtoMember(2, Name = @"setting_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<Setting> setting_list
        {
            get { return _setting_list; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Request with two unsigned ids at tags 1 and 2, each omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"TouchReq")]
    public class TouchReq : ProtoBuf.IExtensible
    {
        private uint _system_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"system_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint system_id
        {
            get { return _system_id; }
            set { _system_id = value; }
        }
        private uint _item_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TouchRsp")]
    public class TouchRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request with three unsigned fields; cost_cnt is a uint, unlike BuyReq.cost_count, so it
    /// cannot carry a negative amount.
    /// </summary>
    [Serializable, ProtoContract(Name = @"OpenTreasureChestReq")]
    public class OpenTreasureChestReq : ProtoBuf.IExtensible
    {
        private uint _box_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"box_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint box_id
        {
            get { return _box_id; }
            set { _box_id = value; }
        }
        private uint _cost_type = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"cost_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint cost_type
        {
            get { return _cost_type; }
            set { _cost_type = value; }
        }
        private uint _cost_cnt = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"cost_cnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint cost_cnt
        {
            get { return _cost_cnt; }
            set { _cost_cnt = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Response returning the status and a list of PbItem entries.
    /// </summary>
    [Serializable, ProtoContract(Name = @"OpenTreasureChestRsp")]
    public class OpenTreasureChestRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Each PbItem arrives as its own length-prefixed tag 2 entry and is appended in wire
        /// order; a missing list leaves this collection empty rather than null.
        /// </summary>
        private readonly List<PbItem> _item_list = new List<PbItem>();
        [ProtoMember(2, Name = @"item_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<PbItem> item_list
        {
            get { return _item_list; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request carrying one free-text field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"InappFeedbackReq")]
    public class InappFeedbackReq : ProtoBuf.IExtensible
    {
        private string _msg = "";
        /// <summary>
        /// Strings are written as length-prefixed UTF-8; the initializer and DefaultValue agree, so
        /// a msg left at its initial value is not written and reads back the same.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name = @"msg", DataFormat = ProtoBuf.DataFormat.Default)]
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"InappFeedbackRsp")]
    public class InappFeedbackRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request with one unsigned id at tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MatchKeepAliveReq")]
    public class MatchKeepAliveReq : ProtoBuf.IExtensible
    {
        private uint _match_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"match_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint match_id
        {
            get { return _match_id; }
            set { _match_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The only response here without a ret field; tag 1 is match_id, so the returned id is its
    /// whole content.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MatchKeepAliveRsp")]
    public class MatchKeepAliveRsp : ProtoBuf.IExtensible
    {
        private uint _match_id = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"match_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint match_id
        {
            get { return _match_id; }
            set { _match_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has no fields of its own, so it serializes to zero bytes unless extension data kept from an
    /// earlier read is written back.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MatchCheckMatchingReq")]
    public class MatchCheckMatchingReq : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Response whose is_matching is written only when true, because false matches its
    /// DefaultValue.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MatchCheckMatchingRsp")]
    public class MatchCheckMatchingRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private bool _is_matching = default(bool);
        [DefaultValue(default(bool))]
        [ProtoMember(2, IsRequired = false, Name = @"is_matching", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool is_matching
        {
            get { return _is_matching; }
            set { _is_matching = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request with a single unsigned language value at tag 1, omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MatchGameGetPingSvrReq")]
    public class MatchGameGetPingSvrReq : ProtoBuf.IExtensible
    {
        private uint _language = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"language", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint language
        {
            get { return _language; }
            set { _language = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Response returning the status and a list of GameZoneInfo entries defined inside this class.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MatchGameGetPingSvrRsp")]
    public class MatchGameGetPingSvrRsp : ProtoBuf.IExtensible
    {
        private Ret _ret;
        [ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Same getter-only list pattern as the other repeated fields: entries are appended while
        /// reading, and the list is empty rather than null when tag 2 is absent.
        /// </summary>
        private readonly List<GameZoneInfo> _zone_list = new List<GameZoneInfo>();
        [ProtoMember(2, Name = @"zone_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GameZoneInfo> zone_list
        {
            get { return _zone_list; }
        }

        /// <summary>
        /// Nesting only scopes the C# name as MatchGameGetPingSvrRsp.GameZoneInfo; the contract
        /// name stays GameZoneInfo, and each entry is written as a length-prefixed sub-message.
        /// </summary>
        [Serializable, ProtoContract(Name = @"GameZoneInfo")]
        public class GameZoneInfo : ProtoBuf.IExtensible
        {
            private uint _zone_id = default(uint);
            [DefaultValue(default(uint))]
            [ProtoMember(1, IsRequired = false, Name = @"zone_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
            public uint zone_id
            {
                get { return _zone_id; }
                set { _zone_id = value; }
            }
            private string _ip = "";
            /// <summary>
            /// ip, name and hostname all default to the same initial value they are given, so any
            /// of them left untouched is not written.
            /// </summary>
            [DefaultValue("")]
            [ProtoMember(2, IsRequired = false, Name = @"ip", DataFormat = ProtoBuf.DataFormat.Default)]
            public string ip
            {
                get { return _ip; }
                set { _ip = value; }
            }
            private uint _port = default(uint);
            [DefaultValue(default(uint))]
            [ProtoMember(3, IsRequired = false, Name = @"port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
            public uint port
            {
                get { return _port; }
                set { _port = value; }
            }
            private string _name = "";
            [DefaultValue("")]
            [ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = ProtoBuf.DataFormat.Default)]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }
            private string _hostname = "";
            [DefaultValue("")]
            [ProtoMember(5, IsRequired = false, Name = @"hostname", DataFormat = ProtoBuf.DataFormat.Default)]
            public string hostname
            {
                get { return _hostname; }
                set { _hostname = value; }
            }
            private bool _recommend = default(bool);
            /// <summary>
            /// Like the other optional bools, recommend appears on the wire only when true.
            /// </summary>
            [DefaultValue(default(bool))]
            [ProtoMember(6, IsRequired = false, Name = @"recommend", DataFormat = ProtoBuf.DataFormat.Default)]
            public bool recommend
            {
                get { return _recommend; }
                set { _recommend = value; }
            }
            /// <summary>
            /// Each GameZoneInfo keeps its own extension store, so unknown fields inside a zone
            /// entry stay with that entry.
            /// </summary>
            private ProtoBuf.IExtension extensionObject;
            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// This store belongs to the outer response and collects unknown fields at its own level,
        /// separate from the stores of the nested zone entries.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    /// <summary>
    /// Field-less request that, like MatchCheckMatchingReq, serializes to zero bytes when it has no
    /// kept extension data.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MatchGetGroupInfoReq")]
    public class MatchGetGroupInfoReq : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Response with an optional status, a leader id and a repeated list of member ids.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MatchGetGroupInfoRsp")]
    public class MatchGetGroupInfoRsp : ProtoBuf.IExtensible
    {
        private Ret _ret = null;
        /// <summary>
        /// Unlike the other responses, ret here is optional with a null default, so it is not
        /// written when null and a reader must handle a null ret when tag 1 is missing.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private ulong _leader_uid = default(ulong);
        /// <summary>
        /// A ulong varint grows with magnitude: values below 128 take one byte, and values at or
        /// above 2^63 take ten.
        /// </summary>
        [DefaultValue(default(ulong))]
        [ProtoMember(2, IsRequired = false, Name = @"leader_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong leader_uid
        {
            get { return _leader_uid; }
            set { _leader_uid = value; }
        }

        private readonly List<ulong> _member_uids = new List<ulong>();
        /// <summary>
        /// Without an IsPacked setting, each ulong is written as its own tag 3 entry, so ten member
        /// ids cost ten tag prefixes; entries are appended to this readonly list in the order they
        /// arrive.
        /// </summary>
        [ProtoMember(3, Name = @"member_uids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<ulong> member_uids
        {
            get { return _member_uids; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
