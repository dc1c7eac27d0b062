/*
 * Defines protobuf-net message contracts for request and response pairs. Each request carries
 * filter fields, such as an id and sometimes a start_time/end_time window. Each response carries a
 * required ret field plus a repeated list of records, some of them nested types. The classes hold
 * no logic: protobuf-net reads the ProtoMember tags to encode and decode them, so the tag numbers,
 * not the property names or their order, form the wire contract shared with the other side. Every
 * class implements IExtensible, so fields with tags it does not declare survive a decode and
 * re-encode.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto
{
    /// <summary>
    /// Reply that pairs a ret value with zero or more PaymentRecordFlow entries. The list starts
    /// empty and only grows while decoding, so a reply that carries no tag-2 entries reads back as
    /// an empty list, never null.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMGetPaymentRecordByTimeRsp")]
    [Serializable]
    public class GMGetPaymentRecordByTimeRsp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net builds instances through this parameterless constructor before filling
        /// fields, so field initializers such as the empty list run on every decode. Adding another
        /// constructor without keeping this one would stop deserialization.
        /// </summary>
        public GMGetPaymentRecordByTimeRsp() {}

        /// <summary>
        /// Starts null until a handler assigns it. Tag 1 is declared required, and unlike the
        /// optional members elsewhere it carries no DefaultValue.
        /// </summary>
        private Ret _ret;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Readonly and exposed without a setter. protobuf-net adds each decoded tag-2 item to this
        /// existing list, so decoding into an instance that already holds items appends to them
        /// rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PaymentRecordFlow> _payment_record_flow_list = new global::System.Collections.Generic.List<PaymentRecordFlow>();
        [global::ProtoBuf.ProtoMemberAttribute(2, Name = "payment_record_flow_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PaymentRecordFlow> payment_record_flow_list
        {
            get { return _payment_record_flow_list; }
        }
        /// <summary>
        /// Holds fields whose tags this class does not declare. Extensible.GetExtensionObject
        /// creates it lazily only when createIfMissing is true, so it stays null for messages that
        /// arrive with no unknown fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request naming a gm_uid and an activity_id. Both are optional, so a value of 0 looks the
    /// same on the wire as leaving the field unset.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMDeleteTipsUrlReq")]
    [Serializable]
    public class GMDeleteTipsUrlReq : global::ProtoBuf.IExtensible
    {
        public GMDeleteTipsUrlReq() {}

        /// <summary>
        /// With DefaultValue 0, protobuf-net skips writing this field when it holds 0. A decoded
        /// message missing tag 1 keeps this initializer value.
        /// </summary>
        private int _gm_uid = default(int);
        /// <summary>
        /// TwosComplement means a plain varint. For example, 300 encodes as two bytes after the
        /// tag, while any negative gm_uid, such as -1, is sign-extended to 64 bits and takes ten
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "gm_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gm_uid
        {
            get { return _gm_uid; }
            set { _gm_uid = value; }
        }
        /// <summary>
        /// Unsigned, so no negative id can be expressed. Values up to uint.MaxValue fit in at most
        /// five varint bytes, and 0 is omitted as the default.
        /// </summary>
        private uint _activity_id = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint activity_id
        {
            get { return _activity_id; }
            set { _activity_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply whose only declared field is ret at tag 1. Anything else a sender adds under another
    /// tag ends up in the extension object on decode.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMDeleteTipsUrlRsp")]
    [Serializable]
    public class GMDeleteTipsUrlRsp : global::ProtoBuf.IExtensible
    {
        public GMDeleteTipsUrlRsp() {}
        
        private Ret _ret;
        /// <summary>
        /// Required tag 1. A reader of this reply has no other declared field to consult for the
        /// outcome.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request filtered by a single item_context_type integer. Sending 0 omits tag 1 entirely, so
    /// the receiver sees the same bytes as an empty request.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMGetMallItemListReq")]
    [Serializable]
    public class GMGetMallItemListReq : global::ProtoBuf.IExtensible
    {
        public GMGetMallItemListReq() {}
        
        private int _item_context_type = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "item_context_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int item_context_type
        {
            get { return _item_context_type; }
            set { _item_context_type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply listing mall items. Inside this class the name MallItemInfo resolves to the nested
    /// type below, so the list holds that nested contract.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMGetMallItemListRsp")]
    [Serializable]
    public class GMGetMallItemListRsp : global::ProtoBuf.IExtensible
    {
        public GMGetMallItemListRsp() {}
        
        private Ret _ret;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Appended to during decoding. An empty list writes no tag-2 entries, and each item is
        /// written as its own length-delimited tag-2 record.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MallItemInfo> _mall_item_info_list = new global::System.Collections.Generic.List<MallItemInfo>();
        [global::ProtoBuf.ProtoMemberAttribute(2, Name = "mall_item_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MallItemInfo> mall_item_info_list
        {
            get { return _mall_item_info_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Nested contract holding a mall_conf_id and a free-form context string. Outside the
        /// enclosing class it must be referred to as GMGetMallItemListRsp.MallItemInfo.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name = "MallItemInfo")]
        [Serializable]
        public class MallItemInfo : global::ProtoBuf.IExtensible
        {
            public MallItemInfo() {}

            /// <summary>
            /// Signed int with TwosComplement. A mall_conf_id of 0 is not written, and a negative
            /// one costs ten bytes.
            /// </summary>
            private int _mall_conf_id = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int mall_conf_id
            {
                get { return _mall_conf_id; }
                set { _mall_conf_id = value; }
            }
            /// <summary>
            /// Initialized to the empty string, so a decoded item without tag 2 reads back as an
            /// empty string rather than null. An empty value is not written, since it equals the
            /// DefaultValue.
            /// </summary>
            private string _context = "";
            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "context", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string context
            {
                get { return _context; }
                set { _context = value; }
            }

            /// <summary>
            /// Same lazy unknown-field store as the outer class. Each nested item keeps its own, so
            /// unknown fields stay attached to the item they came with.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }

    /// <summary>
    /// Request for sales of one mall_conf_id within a start_time to end_time window. These classes
    /// do not check that start_time is not after end_time, or that either is non-zero, so any such
    /// rule belongs to the receiver.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMGetMallSaleFlowByItemIdReq")]
    [Serializable]
    public class GMGetMallSaleFlowByItemIdReq : global::ProtoBuf.IExtensible
    {
        public GMGetMallSaleFlowByItemIdReq() {}
        
        private int _mall_conf_id = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mall_conf_id
        {
            get { return _mall_conf_id; }
            set { _mall_conf_id = value; }
        }
        /// <summary>
        /// Zero is the default and is left off the wire, so a receiver cannot tell an explicit 0
        /// from an absent start_time.
        /// </summary>
        private uint _start_time = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        /// <summary>
        /// Same encoding as start_time: an unsigned varint at tag 3, omitted when 0.
        /// </summary>
        private uint _end_time = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply listing sale records for the requested mall_conf_id. The records use this class's own
    /// nested MallSaleInfo with four fields.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMGetMallSaleFlowByItemIdRsp")]
    [Serializable]
    public class GMGetMallSaleFlowByItemIdRsp : global::ProtoBuf.IExtensible
    {
        public GMGetMallSaleFlowByItemIdRsp() {}
        
        private Ret _ret;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Appended to while decoding, like the other reply lists. The getter always returns this
        /// same instance, so callers add records to it instead of assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MallSaleInfo> _mall_sale_info_list = new global::System.Collections.Generic.List<MallSaleInfo>();
        [global::ProtoBuf.ProtoMemberAttribute(2, Name = "mall_sale_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MallSaleInfo> mall_sale_info_list
        {
            get { return _mall_sale_info_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Four signed int fields, all TwosComplement and optional. A record with every field 0
        /// encodes as zero bytes but still occupies one entry in the enclosing list.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name = "MallSaleInfo")]
        [Serializable]
        public class MallSaleInfo : global::ProtoBuf.IExtensible
        {
            public MallSaleInfo() {}

            private int _mall_conf_id = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int mall_conf_id
            {
                get { return _mall_conf_id; }
                set { _mall_conf_id = value; }
            }
            /// <summary>
            /// A negative item_count would still be accepted and sent as a ten-byte varint, since
            /// nothing here limits the range.
            /// </summary>
            private int _item_count = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int item_count
            {
                get { return _item_count; }
                set { _item_count = value; }
            }
            private int _consume_item_id = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "consume_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int consume_item_id
            {
                get { return _consume_item_id; }
                set { _consume_item_id = value; }
            }
            /// <summary>
            /// Pairs with consume_item_id. Both default to 0 and are omitted independently, so
            /// either can be present without the other.
            /// </summary>
            private int _consume_item_count = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "consume_item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int consume_item_count
            {
                get { return _consume_item_count; }
                set { _consume_item_count = value; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }

    /// <summary>
    /// Request for one uid's purchases in a time window. uid is ulong, which makes it the one field
    /// in these requests that can exceed the int and uint ranges.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMGetMallSaleFlowByUidReq")]
    [Serializable]
    public class GMGetMallSaleFlowByUidReq : global::ProtoBuf.IExtensible
    {
        public GMGetMallSaleFlowByUidReq() {}

        /// <summary>
        /// Values at or above 2^63 still encode, as ten-byte varints. A uid of 0 is omitted like
        /// any default.
        /// </summary>
        private ulong _uid = default(ulong);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private uint _start_time = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        /// <summary>
        /// Tag 3 here as in the item-id request. The two requests share field layout for the
        /// window, but tag 1 differs in type (ulong here, int there).
        /// </summary>
        private uint _end_time = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply listing sale records for one uid. It uses a separate nested MallSaleInfo that adds a
    /// purchase time.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = "GMGetMallSaleFlowByUidRsp")]
    [Serializable]
    public class GMGetMallSaleFlowByUidRsp : global::ProtoBuf.IExtensible
    {
        public GMGetMallSaleFlowByUidRsp() {}
        
        private Ret _ret;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Tag-2 list of this class's nested MallSaleInfo. It is appended to during decoding and
        /// starts empty on each new instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MallSaleInfo> _mall_sale_info_list = new global::System.Collections.Generic.List<MallSaleInfo>();
        [global::ProtoBuf.ProtoMemberAttribute(2, Name = "mall_sale_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MallSaleInfo> mall_sale_info_list
        {
            get { return _mall_sale_info_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Shares the contract name MallSaleInfo and tags 1 to 4 with the nested type in
        /// GMGetMallSaleFlowByItemIdRsp, but it is a distinct C# type and adds buy_time at tag 5.
        /// Bytes from one decode into the other: tag 5 read by the four-field type lands in its
        /// extension object rather than being lost.
        /// </summary>
        [global::ProtoBuf.ProtoContractAttribute(Name = "MallSaleInfo")]
        [Serializable]
        public class MallSaleInfo : global::ProtoBuf.IExtensible
        {
            public MallSaleInfo() {}

            private int _mall_conf_id = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int mall_conf_id
            {
                get { return _mall_conf_id; }
                set { _mall_conf_id = value; }
            }
            private int _item_count = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int item_count
            {
                get { return _item_count; }
                set { _item_count = value; }
            }
            private int _consume_item_id = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "consume_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int consume_item_id
            {
                get { return _consume_item_id; }
                set { _consume_item_id = value; }
            }
            private int _consume_item_count = default(int);
            [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "consume_item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int consume_item_count
            {
                get { return _consume_item_count; }
                set { _consume_item_count = value; }
            }
            /// <summary>
            /// Optional like the rest, so a record with buy_time 0 carries no tag 5. Its unit and
            /// time base are fixed only by whoever fills it.
            /// </summary>
            private uint _buy_time = default(uint);
            [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "buy_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint buy_time
            {
                get { return _buy_time; }
                set { _buy_time = value; }
            }
            /// <summary>
            /// Keeps unknown tags for this record. A tag 6 added by a newer sender would be stored
            /// here and written back out on re-encode.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
