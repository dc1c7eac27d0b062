/*
 * Declares the protobuf-net wire contract for a response holding a result value and a list of item
 * records. The serializer maps each property to the field number in its ProtoMember attribute. The
 * records travel as length-delimited submessages repeated under tag 2 of the response, and each
 * record's five scalar fields are independent optional values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetFirstBoughtItemAfterChargingRsp")]
    public partial class GMGetFirstBoughtItemAfterChargingRsp : global::ProtoBuf.IExtensible
    {
        private Ret _ret;
        private readonly global::System.Collections.Generic.List<FirstBoughtItemAfterCharging> _first_bought_item_after_charging_list = new global::System.Collections.Generic.List<FirstBoughtItemAfterCharging>();
        /// <summary>
        /// This is the only member in these files marked IsRequired = true, so the serializer
        /// treats it as always present instead of omitting it when it equals a default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// The list is get-only and readonly: deserialization appends each tag-2 entry to this same
        /// instance, and a message with no entries leaves it empty, never null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"first_bought_item_after_charging_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FirstBoughtItemAfterCharging> first_bought_item_after_charging_list
        {
            get { return _first_bought_item_after_charging_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds any fields whose tags this contract does not declare, so they survive a
        /// read-then-write round trip; with createIfMissing false it can return null when none were
        /// stored.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"FirstBoughtItemAfterCharging")]
    public partial class FirstBoughtItemAfterCharging : global::ProtoBuf.IExtensible
    {
        private int _item_id = default(int);
        /// <summary>
        /// Optional varint field: a value equal to its DefaultValue of 0 is not written, so an
        /// explicit 0 and an unset id read back the same. Under TwosComplement a negative id such
        /// as -1 costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        /// <summary>
        /// Starts as an empty string, matching its DefaultValue, so an absent tag 2 reads back as
        /// empty rather than null.
        /// </summary>
        private string _item_name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"item_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string item_name
        {
            get { return _item_name; }
            set { _item_name = value; }
        }
        private int _item_count = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int item_count
        {
            get { return _item_count; }
            set { _item_count = value; }
        }
        private int _consume_item_count = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"consume_item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int consume_item_count
        {
            get { return _consume_item_count; }
            set { _consume_item_count = value; }
        }
        private int _item_type = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"item_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int item_type
        {
            get { return _item_type; }
            set { _item_type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
