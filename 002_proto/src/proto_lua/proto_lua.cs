/*
 * Declares protobuf-net message contracts for a growth fund (its state, its per-level entries and
 * a reward claim), two parallel sets of operation-activity reward and notification messages, an
 * activity configuration row, and red-point requests. Each class only holds data: protobuf-net
 * reads and writes the tagged properties, and each class keeps any field it does not recognise in
 * an extension object, so that field survives a decode and re-encode. Scalars marked with a
 * DefaultValue are left off the wire when they equal it, so a receiver cannot tell an explicit
 * zero or false from a field that was never sent. Collections are get-only lists created with the
 * object, and the deserializer fills them by appending. No method shares state with another
 * message or requires calls in a set order.
 */
namespace proto_lua
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// One growth-fund entry, carried in the items lists of GrowthFundRsp and ClientPushGrowthFund.
    /// The member tags run 1, 2, 4, 5, 6 and 7, so an incoming field with tag 3 has no property to
    /// land in and is kept in the extension object instead.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name="GrowthFunItem")]
    public class GrowthFunItem : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Stays null until the deserializer meets an unknown field or GetExtensionObject is called
        /// with createIfMissing true. It holds those raw fields so that serializing again writes
        /// them back unchanged.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Every field starts at the same value as its DefaultValue attribute, so a newly built
        /// instance serializes to zero bytes until a property is changed.
        /// </summary>
        private int _idx = 0;
        private int _level = 0;
        private uint _reward_item_id = 0;
        private uint _reward_item_cnt = 0;
        private uint _reward_effect_id = 0;
        private bool _is_got = false;

        /// <summary>
        /// This is an explicit interface implementation, so it can only be reached through an
        /// IExtensible reference, which is how protobuf-net calls it. The shared Extensible helper
        /// creates the store on demand only when createIfMissing is true.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement on an int gives a plain varint: 5 takes one byte, while any negative
        /// value is sign-extended to ten bytes. A value of 0 is not written at all.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="idx", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int idx
        {
            get
            {
                return this._idx;
            }
            set
            {
                this._idx = value;
            }
        }

        /// <summary>
        /// Has the same encoding as idx under tag 2. A level of 0 is omitted, so after decoding, an
        /// absent level and an explicit level 0 both read as 0.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired=false, Name="level", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        /// <summary>
        /// A uint with TwosComplement is written as an unsigned varint of at most five bytes. For
        /// example, 300 becomes the two bytes 0xAC 0x02 after the one-byte key for tag 4. A value
        /// of 0 is omitted.
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired=false, Name="reward_item_id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint reward_item_id
        {
            get
            {
                return this._reward_item_id;
            }
            set
            {
                this._reward_item_id = value;
            }
        }

        [ProtoBuf.ProtoMember(5, IsRequired=false, Name="reward_item_cnt", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint reward_item_cnt
        {
            get
            {
                return this._reward_item_cnt;
            }
            set
            {
                this._reward_item_cnt = value;
            }
        }

        /// <summary>
        /// Uses the same unsigned varint rules as reward_item_id, under tag 6.
        /// </summary>
        [ProtoBuf.ProtoMember(6, IsRequired=false, Name="reward_effect_id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint reward_effect_id
        {
            get
            {
                return this._reward_effect_id;
            }
            set
            {
                this._reward_effect_id = value;
            }
        }

        /// <summary>
        /// A bool is written as a varint 0 or 1. Because false is the default it is never written,
        /// so false is also what a receiver sees when tag 7 is absent.
        /// </summary>
        [ProtoBuf.ProtoMember(7, IsRequired=false, Name="is_got", DataFormat=ProtoBuf.DataFormat.Default), DefaultValue(false)]
        public bool is_got
        {
            get
            {
                return this._is_got;
            }
            set
            {
                this._is_got = value;
            }
        }
    }

    /// <summary>
    /// Has no fields of its own. A fresh instance encodes to an empty payload, and any field a peer
    /// does send ends up in the extension object.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="GrowthFundReq"), Serializable]
    public class GrowthFundReq : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Uses the same tags, types and formats (1 to 5) as ClientPushGrowthFund, so the same bytes
    /// decode into either class. The two share no base type, so moving data between them means
    /// copying each property or re-serializing.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="GrowthFundRsp"), Serializable]
    public class GrowthFundRsp : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private uint _cash_cnt = 0;
        private uint _crystal_cnt = 0;
        private bool _is_pay = false;
        /// <summary>
        /// The readonly reference is never replaced. Deserializing appends to it, so merging a
        /// payload into an instance that already holds entries adds to them rather than replacing
        /// them.
        /// </summary>
        private readonly List<GrowthFunItem> _items = new List<GrowthFunItem>();
        private bool _is_receive_all = false;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// cash_cnt and crystal_cnt are independent unsigned varints. A count of 0 is omitted and
        /// reads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="cash_cnt", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cash_cnt
        {
            get
            {
                return this._cash_cnt;
            }
            set
            {
                this._cash_cnt = value;
            }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=false, Name="crystal_cnt", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint crystal_cnt
        {
            get
            {
                return this._crystal_cnt;
            }
            set
            {
                this._crystal_cnt = value;
            }
        }

        [ProtoBuf.ProtoMember(3, IsRequired=false, Name="is_pay", DataFormat=ProtoBuf.DataFormat.Default), DefaultValue(false)]
        public bool is_pay
        {
            get
            {
                return this._is_pay;
            }
            set
            {
                this._is_pay = value;
            }
        }

        /// <summary>
        /// A repeated field with no DefaultValue: each GrowthFunItem is written as its own
        /// length-prefixed entry under tag 4, in list order, and an empty list writes nothing. With
        /// no setter, callers change the contents only through methods such as Add and Clear.
        /// </summary>
        [ProtoBuf.ProtoMember(4, Name="items", DataFormat=ProtoBuf.DataFormat.Default)]
        public List<GrowthFunItem> items
        {
            get
            {
                return this._items;
            }
        }

        /// <summary>
        /// Is a flag independent of is_pay and of the items' is_got values. The class does not
        /// derive it from them.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired=false, Name="is_receive_all", DataFormat=ProtoBuf.DataFormat.Default), DefaultValue(false)]
        public bool is_receive_all
        {
            get
            {
                return this._is_receive_all;
            }
            set
            {
                this._is_receive_all = value;
            }
        }
    }

    /// <summary>
    /// Carries a single reward_idx. It is uint, while GrowthFunItem.idx is int, so assigning one to
    /// the other needs an explicit cast. For values of 0 and up, both produce identical varint
    /// bytes, for example 3 becomes 0x03.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="GrowthFundRewardReq"), Serializable]
    public class GrowthFundRewardReq : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private uint _reward_idx = 0;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A reward_idx of 0 is not written, so a request built for index 0 goes out as an empty
        /// message.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="reward_idx", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint reward_idx
        {
            get
            {
                return this._reward_idx;
            }
            set
            {
                this._reward_idx = value;
            }
        }
    }

    /// <summary>
    /// Pairs an int ret under tag 1 with a list under tag 2. This is the same layout as
    /// OperationActivityGetRewardsRsp and OperationActivityExGetRewardsRsp, so the three are
    /// wire-compatible.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="GrowthFundRewardRsp"), Serializable]
    public class GrowthFundRewardRsp : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Because 0 is the default it is omitted, so a message with no ret field decodes to ret 0.
        /// </summary>
        private int _ret = 0;
        /// <summary>
        /// Is created empty with the object and filled by appending during deserialization. With no
        /// setter, the list reference never changes.
        /// </summary>
        private readonly List<ItemInfo> _items = new List<ItemInfo>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        [ProtoBuf.ProtoMember(2, Name="items", DataFormat=ProtoBuf.DataFormat.Default)]
        public List<ItemInfo> items
        {
            get
            {
                return this._items;
            }
        }
    }

    /// <summary>
    /// Has the same single-field layout as OperationActivityExGetRewardsReq. Since the bytes are
    /// identical, only the class chosen at deserialize time tells the two requests apart.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="OperationActivityGetRewardsReq"), Serializable]
    public class OperationActivityGetRewardsReq : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private uint _conf_id = 0;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A conf_id of 0 is omitted, so that request serializes to zero bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="conf_id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint conf_id
        {
            get
            {
                return this._conf_id;
            }
            set
            {
                this._conf_id = value;
            }
        }
    }

    /// <summary>
    /// Has the same shape and defaults as GrowthFundRewardRsp: ret is omitted when 0, and items is
    /// appended to on decode.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="OperationActivityGetRewardsRsp"), Serializable]
    public class OperationActivityGetRewardsRsp : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private int _ret = 0;
        private readonly List<ItemInfo> _items = new List<ItemInfo>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        [ProtoBuf.ProtoMember(2, Name="items", DataFormat=ProtoBuf.DataFormat.Default)]
        public List<ItemInfo> items
        {
            get
            {
                return this._items;
            }
        }
    }

    /// <summary>
    /// Combines a repeated nested Mission list under tag 1 with a uint under tag 2. Its layout
    /// matches OperationActivityExNotify, except that each class uses its own nested Mission type.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="OperationActivityNotify"), Serializable]
    public class OperationActivityNotify : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Each Mission is written as a separate length-prefixed entry. The list keeps the order in
        /// which entries arrive.
        /// </summary>
        private readonly List<Mission> _activity_operation = new List<Mission>();
        /// <summary>
        /// An unsigned varint that is omitted when 0. Nothing here ties its value to the contents
        /// or length of activity_operation.
        /// </summary>
        private uint _activity_operation_red_point = 0;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, Name="activity_operation", DataFormat=ProtoBuf.DataFormat.Default)]
        public List<Mission> activity_operation
        {
            get
            {
                return this._activity_operation;
            }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=false, Name="activity_operation_red_point", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint activity_operation_red_point
        {
            get
            {
                return this._activity_operation_red_point;
            }
            set
            {
                this._activity_operation_red_point = value;
            }
        }

        /// <summary>
        /// Its contract name "Mission" and its tags 1 to 4 match OperationActivityExNotify.Mission,
        /// so the bytes of one decode into the other. They are still distinct CLR types, though,
        /// and an instance of one cannot be added to the other's list.
        /// </summary>
        [ProtoBuf.ProtoContract(Name="Mission"), Serializable]
        public class Mission : ProtoBuf.IExtensible
        {
            private ProtoBuf.IExtension extensionObject;
            private uint _id = 0;
            private uint _state = 0;
            private uint _progress = 0;
            /// <summary>
            /// Like the other three fields, completed_time is a uint varint that is omitted when 0,
            /// so an unset value and 0 look the same after decoding.
            /// </summary>
            private uint _completed_time = 0;

            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }

            [ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
            public uint id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            [ProtoBuf.ProtoMember(2, IsRequired=false, Name="state", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
            public uint state
            {
                get
                {
                    return this._state;
                }
                set
                {
                    this._state = value;
                }
            }

            /// <summary>
            /// The order of attributes inside the brackets does not matter. Only the tag number and
            /// data format decide how the property is encoded.
            /// </summary>
            [DefaultValue(0L), ProtoBuf.ProtoMember(3, IsRequired=false, Name="progress", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
            public uint progress
            {
                get
                {
                    return this._progress;
                }
                set
                {
                    this._progress = value;
                }
            }

            [DefaultValue(0L), ProtoBuf.ProtoMember(4, IsRequired=false, Name="completed_time", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
            public uint completed_time
            {
                get
                {
                    return this._completed_time;
                }
                set
                {
                    this._completed_time = value;
                }
            }
        }
    }

    /// <summary>
    /// Mirrors OperationActivityGetRewardsReq exactly: a uint conf_id under tag 1, omitted when 0.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="OperationActivityExGetRewardsReq"), Serializable]
    public class OperationActivityExGetRewardsReq : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private uint _conf_id = 0;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoBuf.ProtoMember(1, IsRequired=false, Name="conf_id", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public uint conf_id
        {
            get
            {
                return this._conf_id;
            }
            set
            {
                this._conf_id = value;
            }
        }
    }

    /// <summary>
    /// Uses the same tag 1 ret and tag 2 item list as the other reward responses, and follows the
    /// same rule that ret is omitted when 0.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="OperationActivityExGetRewardsRsp"), Serializable]
    public class OperationActivityExGetRewardsRsp : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private int _ret = 0;
        private readonly List<ItemInfo> _items = new List<ItemInfo>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        [ProtoBuf.ProtoMember(2, Name="items", DataFormat=ProtoBuf.DataFormat.Default)]
        public List<ItemInfo> items
        {
            get
            {
                return this._items;
            }
        }
    }

    /// <summary>
    /// The _ex suffix on the property names only changes the Name metadata. The binary wire format
    /// uses tag numbers alone, so these bytes match OperationActivityNotify.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="OperationActivityExNotify"), Serializable]
    public class OperationActivityExNotify : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds entries of this class's own nested Mission, not OperationActivityNotify.Mission,
        /// even though both encode identically.
        /// </summary>
        private readonly List<Mission> _activity_operation_ex = new List<Mission>();
        private uint _activity_operation_ex_red_point = 0;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, Name="activity_operation_ex", DataFormat=ProtoBuf.DataFormat.Default)]
        public List<Mission> activity_operation_ex
        {
            get
            {
                return this._activity_operation_ex;
            }
        }

        /// <summary>
        /// An unsigned varint under tag 2 that is not written when 0.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired=false, Name="activity_operation_ex_red_point", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint activity_operation_ex_red_point
        {
            get
            {
                return this._activity_operation_ex_red_point;
            }
            set
            {
                this._activity_operation_ex_red_point = value;
            }
        }

        /// <summary>
        /// A copy of OperationActivityNotify.Mission with the same tags, types and defaults.
        /// Changing one without the other would break the byte-level match between the two
        /// notifications.
        /// </summary>
        [Serializable, ProtoBuf.ProtoContract(Name="Mission")]
        public class Mission : ProtoBuf.IExtensible
        {
            private ProtoBuf.IExtension extensionObject;
            private uint _id = 0;
            private uint _state = 0;
            private uint _progress = 0;
            private uint _completed_time = 0;

            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }

            [ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
            public uint id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }

            [ProtoBuf.ProtoMember(2, IsRequired=false, Name="state", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
            public uint state
            {
                get
                {
                    return this._state;
                }
                set
                {
                    this._state = value;
                }
            }

            [DefaultValue(0L), ProtoBuf.ProtoMember(3, IsRequired=false, Name="progress", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
            public uint progress
            {
                get
                {
                    return this._progress;
                }
                set
                {
                    this._progress = value;
                }
            }

            [ProtoBuf.ProtoMember(4, IsRequired=false, Name="completed_time", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
            public uint completed_time
            {
                get
                {
                    return this._completed_time;
                }
                set
                {
                    this._completed_time = value;
                }
            }
        }
    }

    /// <summary>
    /// Has the same layout as GrowthFundRsp: tags 1 to 5 with the same types, zero and false
    /// omitted, and items appended in order.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name="ClientPushGrowthFund")]
    public class ClientPushGrowthFund : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private uint _cash_cnt = 0;
        private uint _crystal_cnt = 0;
        private bool _is_pay = false;
        /// <summary>
        /// Because the list is readonly, resetting it for reuse needs Clear(), since no setter
        /// exists.
        /// </summary>
        private readonly List<GrowthFunItem> _items = new List<GrowthFunItem>();
        private bool _is_receive_all = false;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="cash_cnt", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0L)]
        public uint cash_cnt
        {
            get
            {
                return this._cash_cnt;
            }
            set
            {
                this._cash_cnt = value;
            }
        }

        [DefaultValue(0L), ProtoBuf.ProtoMember(2, IsRequired=false, Name="crystal_cnt", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public uint crystal_cnt
        {
            get
            {
                return this._crystal_cnt;
            }
            set
            {
                this._crystal_cnt = value;
            }
        }

        [ProtoBuf.ProtoMember(3, IsRequired=false, Name="is_pay", DataFormat=ProtoBuf.DataFormat.Default), DefaultValue(false)]
        public bool is_pay
        {
            get
            {
                return this._is_pay;
            }
            set
            {
                this._is_pay = value;
            }
        }

        [ProtoBuf.ProtoMember(4, Name="items", DataFormat=ProtoBuf.DataFormat.Default)]
        public List<GrowthFunItem> items
        {
            get
            {
                return this._items;
            }
        }

        [ProtoBuf.ProtoMember(5, IsRequired=false, Name="is_receive_all", DataFormat=ProtoBuf.DataFormat.Default), DefaultValue(false)]
        public bool is_receive_all
        {
            get
            {
                return this._is_receive_all;
            }
            set
            {
                this._is_receive_all = value;
            }
        }
    }

    /// <summary>
    /// A configuration row with seventeen fields, tags 1 to 17. Fifteen are scalars omitted at
    /// their zero default, and two are repeated int lists. Tags 0x10 and 0x11 are 16 and 17. Their
    /// field keys, (16 &lt;&lt; 3) | 0 = 128 and (17 &lt;&lt; 3) | 0 = 136, each need two varint
    /// bytes, while tag 15's key, 120, fits in one.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="x_operationactivity_conf"), Serializable]
    public class x_operationactivity_conf : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private int _id = 0;
        private int _feature_01 = 0;
        private int _refresh = 0;
        private int _panel_id = 0;
        private int _panel_text_id = 0;
        private int _text_id = 0;
        private int _content_text_id = 0;
        /// <summary>
        /// These ulong fields are written as unsigned varints of up to ten bytes.
        /// </summary>
        private ulong _activity_start_time_dt = 0;
        private ulong _activity_end_time_dt = 0;
        /// <summary>
        /// daily_start_time and daily_end_time are independent ints. The class does not check that
        /// one comes before the other, or that either falls in any range.
        /// </summary>
        private int _daily_start_time = 0;
        private int _daily_end_time = 0;
        private int _rule_id = 0;
        private int _max_progress = 0;
        private int _event_param = 0;
        /// <summary>
        /// reward_item_id and reward_item_count are separate lists. Nothing keeps their lengths
        /// equal, so code that pairs them by index must check both Count values first.
        /// </summary>
        private readonly List<int> _reward_item_id = new List<int>();
        private readonly List<int> _reward_item_count = new List<int>();
        private int _interface_id = 0;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=false, Name="feature_01", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int feature_01
        {
            get
            {
                return this._feature_01;
            }
            set
            {
                this._feature_01 = value;
            }
        }

        [DefaultValue(0), ProtoBuf.ProtoMember(3, IsRequired=false, Name="refresh", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int refresh
        {
            get
            {
                return this._refresh;
            }
            set
            {
                this._refresh = value;
            }
        }

        [ProtoBuf.ProtoMember(4, IsRequired=false, Name="panel_id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int panel_id
        {
            get
            {
                return this._panel_id;
            }
            set
            {
                this._panel_id = value;
            }
        }

        [DefaultValue(0), ProtoBuf.ProtoMember(5, IsRequired=false, Name="panel_text_id", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int panel_text_id
        {
            get
            {
                return this._panel_text_id;
            }
            set
            {
                this._panel_text_id = value;
            }
        }

        [ProtoBuf.ProtoMember(6, IsRequired=false, Name="text_id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int text_id
        {
            get
            {
                return this._text_id;
            }
            set
            {
                this._text_id = value;
            }
        }

        [ProtoBuf.ProtoMember(7, IsRequired=false, Name="content_text_id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int content_text_id
        {
            get
            {
                return this._content_text_id;
            }
            set
            {
                this._content_text_id = value;
            }
        }

        /// <summary>
        /// Under TwosComplement, a ulong is written as its raw unsigned value in varint form. For
        /// example, 1 becomes one byte, and values of 2^63 and up take ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(8, IsRequired=false, Name="activity_start_time_dt", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0f)]
        public ulong activity_start_time_dt
        {
            get
            {
                return this._activity_start_time_dt;
            }
            set
            {
                this._activity_start_time_dt = value;
            }
        }

        [ProtoBuf.ProtoMember(9, IsRequired=false, Name="activity_end_time_dt", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0f)]
        public ulong activity_end_time_dt
        {
            get
            {
                return this._activity_end_time_dt;
            }
            set
            {
                this._activity_end_time_dt = value;
            }
        }

        [DefaultValue(0), ProtoBuf.ProtoMember(10, IsRequired=false, Name="daily_start_time", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int daily_start_time
        {
            get
            {
                return this._daily_start_time;
            }
            set
            {
                this._daily_start_time = value;
            }
        }

        [ProtoBuf.ProtoMember(11, IsRequired=false, Name="daily_end_time", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int daily_end_time
        {
            get
            {
                return this._daily_end_time;
            }
            set
            {
                this._daily_end_time = value;
            }
        }

        [ProtoBuf.ProtoMember(12, IsRequired=false, Name="rule_id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int rule_id
        {
            get
            {
                return this._rule_id;
            }
            set
            {
                this._rule_id = value;
            }
        }

        [ProtoBuf.ProtoMember(13, IsRequired=false, Name="max_progress", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int max_progress
        {
            get
            {
                return this._max_progress;
            }
            set
            {
                this._max_progress = value;
            }
        }

        [ProtoBuf.ProtoMember(14, IsRequired=false, Name="event_param", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int event_param
        {
            get
            {
                return this._event_param;
            }
            set
            {
                this._event_param = value;
            }
        }

        /// <summary>
        /// IsPacked is not set, so each element is written with its own key. A list of three ids
        /// under tag 15 costs three one-byte keys plus each value's varint, and a negative id costs
        /// ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(15, Name="reward_item_id", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public List<int> reward_item_id
        {
            get
            {
                return this._reward_item_id;
            }
        }

        /// <summary>
        /// Follows the same per-element encoding as reward_item_id, but under tag 16, so every
        /// element here carries a two-byte key.
        /// </summary>
        [ProtoBuf.ProtoMember(0x10, Name="reward_item_count", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public List<int> reward_item_count
        {
            get
            {
                return this._reward_item_count;
            }
        }

        /// <summary>
        /// Uses a two-byte key like tag 16, and is omitted when 0.
        /// </summary>
        [DefaultValue(0), ProtoBuf.ProtoMember(0x11, IsRequired=false, Name="interface_id", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int interface_id
        {
            get
            {
                return this._interface_id;
            }
            set
            {
                this._interface_id = value;
            }
        }
    }

    /// <summary>
    /// Has no fields, so a fresh instance encodes to an empty payload. Any fields that arrive are
    /// kept in the extension object.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name="ClientLuaGetOperationAcitivityConfListReq")]
    public class ClientLuaGetOperationAcitivityConfListReq : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries no fields of its own either. Only the message type, chosen by whatever code frames
    /// it, separates it from the other empty messages here.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name="ClientLuaPushUpdateOperationActivityConf")]
    public class ClientLuaPushUpdateOperationActivityConf : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds a single int tab_id. A value of 0 is omitted, and a negative value is sign-extended to
    /// a ten-byte varint.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="LuaSetOperationActivityRedPointReq"), Serializable]
    public class LuaSetOperationActivityRedPointReq : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private int _tab_id = 0;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="tab_id", DataFormat=ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int tab_id
        {
            get
            {
                return this._tab_id;
            }
            set
            {
                this._tab_id = value;
            }
        }
    }

    /// <summary>
    /// Unlike the other responses, whose ret is a plain int, this one carries ret as a Ret object
    /// reference that starts out null.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="LuaSetOperationActivityRedPointRsp"), Serializable]
    public class LuaSetOperationActivityRedPointRsp : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Stays null unless it is assigned or decoded. Readers must check for null before using
        /// it, because a payload without tag 1 leaves it null.
        /// </summary>
        private Ret _ret = null;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// DataFormat.Default on a class-typed member writes it as a length-prefixed sub-message
        /// under tag 1. A null value writes nothing.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public Ret ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }
    }
}
