/*
 * Defines a protobuf-net request and response pair: the request carries the shared StatReqBase
 * filter, and the response returns a result value plus a list of per-hero records, each with ten
 * float rate fields. The shape matches the base-data pair in the other file with the nested record
 * type swapped, and the same omit-when-default rule applies to every scalar.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatHeroTalentReq")]
    public partial class GMGetStatHeroTalentReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same optional, null-default filter field as the other two requests, so one StatReqBase
        /// instance can be assigned to any of them.
        /// </summary>
        private global::proto.StatReqBase _stat_req_base = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stat_req_base", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public global::proto.StatReqBase stat_req_base
        {
            get { return _stat_req_base; }
            set { _stat_req_base = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatHeroTalentRsp")]
    public partial class GMGetStatHeroTalentRsp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Optional and null by default, like the base-data response and not required like the shop
        /// response; an unset ret is simply absent on the wire.
        /// </summary>
        private global::proto.Ret _ret = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public global::proto.Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Readonly list: the serializer appends one StateHeroTalentItem per tag-2 entry to this
        /// instance, so merging a second message into the same object adds to the existing entries
        /// instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<StateHeroTalentItem> _talent_list = new global::System.Collections.Generic.List<StateHeroTalentItem>();
        [global::ProtoBuf.ProtoMember(2, Name=@"talent_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<StateHeroTalentItem> talent_list
        {
            get { return _talent_list; }
        }
  
        /// <summary>
        /// Stores unknown-tag fields for round-tripping; the nested item type has its own store.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StateHeroTalentItem")]
        public partial class StateHeroTalentItem : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// The nested type is spelled StateHeroTalentItem, and that exact name is also its
            /// contract name; other code refers to it as
            /// GMGetStatHeroTalentRsp.StateHeroTalentItem. hero_id at tag 1 is an optional varint,
            /// not written when 0.
            /// </summary>
            private int _hero_id = default(int);
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int hero_id
            {
                get { return _hero_id; }
                set { _hero_id = value; }
            }
            /// <summary>
            /// The rate fields use tags 5 to 14, leaving 2 to 4 unused, so talentN_rate sits at tag
            /// N + 4: talent1_rate is tag 5 and talent10_rate is tag 14. Each is a 4-byte fixed32
            /// float dropped when 0, so a zero rate and an absent field read back alike.
            /// </summary>
            private float _talent1_rate = default(float);
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"talent1_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent1_rate
            {
                get { return _talent1_rate; }
                set { _talent1_rate = value; }
            }
            private float _talent2_rate = default(float);
            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"talent2_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent2_rate
            {
                get { return _talent2_rate; }
                set { _talent2_rate = value; }
            }
            private float _talent3_rate = default(float);
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"talent3_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent3_rate
            {
                get { return _talent3_rate; }
                set { _talent3_rate = value; }
            }
            private float _talent4_rate = default(float);
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"talent4_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent4_rate
            {
                get { return _talent4_rate; }
                set { _talent4_rate = value; }
            }
            /// <summary>
            /// Nothing in the class links the ten rates to each other; they are not normalised or
            /// checked to sum to any total, and each is just the value the sender set.
            /// </summary>
            private float _talent5_rate = default(float);
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"talent5_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent5_rate
            {
                get { return _talent5_rate; }
                set { _talent5_rate = value; }
            }
            private float _talent6_rate = default(float);
            [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"talent6_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent6_rate
            {
                get { return _talent6_rate; }
                set { _talent6_rate = value; }
            }
            private float _talent7_rate = default(float);
            [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"talent7_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent7_rate
            {
                get { return _talent7_rate; }
                set { _talent7_rate = value; }
            }
            private float _talent8_rate = default(float);
            [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"talent8_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent8_rate
            {
                get { return _talent8_rate; }
                set { _talent8_rate = value; }
            }
            private float _talent9_rate = default(float);
            [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"talent9_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent9_rate
            {
                get { return _talent9_rate; }
                set { _talent9_rate = value; }
            }
            private float _talent10_rate = default(float);
            [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"talent10_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float talent10_rate
            {
                get { return _talent10_rate; }
                set { _talent10_rate = value; }
            }
            /// <summary>
            /// Extension store for this nested record; fields with undeclared tags, including 2 to
            /// 4, are kept here instead of being discarded.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }

}
