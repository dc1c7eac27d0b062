/*
 * Declares a protobuf-net response message: a Ret under tag 1 and, under tag 2, a list of per-hero
 * entries. Each entry holds an int hero_id and four float figures for each of six skill slots.
 * Inside an entry the tags follow a fixed pattern: skill k uses 4k−2 for cast, 4k−1 for hit, 4k
 * for damage_hero and 4k+1 for heal, so skill 6's heal is 25. Each entry is a separate
 * length-prefixed tag-2 record, the list keeps arrival order, and zero or null members are left
 * out when writing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatHeroSkillRsp")]
    public partial class GMGetStatHeroSkillRsp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null omits tag 1 on write, and a reply with no tag 1 reads back with null here.
        /// </summary>
        private proto.Ret _ret = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(proto.Ret))]
        public proto.Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Entries are appended in wire order. Nothing here checks hero_id for duplicates, so two
        /// entries for the same hero both stay in the list, and merging into a used instance adds
        /// to the old entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<StatHeroSkill> _stat_hero_skill_list = new global::System.Collections.Generic.List<StatHeroSkill>();
        [global::ProtoBuf.ProtoMember(2, Name=@"stat_hero_skill_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<StatHeroSkill> stat_hero_skill_list
        {
            get { return _stat_hero_skill_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StatHeroSkill")]
        public partial class StatHeroSkill : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Varint int under key 0x08. Zero equals the default and is not written, so an entry
            /// for hero 0 cannot be told apart from one with no hero_id set.
            /// </summary>
            private int _hero_id = default(int);
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int hero_id
            {
                get { return _hero_id; }
                set { _hero_id = value; }
            }

            /// <summary>
            /// Key 0x15 (2&lt;&lt;3 | 5) plus four bytes. Every float member up to tag 15 costs
            /// five bytes in this fixed form, and exactly 0 is not written.
            /// </summary>
            private float _skill1_cast = default(float);
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill1_cast", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill1_cast
            {
                get { return _skill1_cast; }
                set { _skill1_cast = value; }
            }

            /// <summary>
            /// Tag 3 = 4×1−1 in the slot pattern; hit and cast are independent floats with no check
            /// between them.
            /// </summary>
            private float _skill1_hit = default(float);
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"skill1_hit", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill1_hit
            {
                get { return _skill1_hit; }
                set { _skill1_hit = value; }
            }

            /// <summary>
            /// Tag 4 = 4×1, the damage_hero position for slot 1.
            /// </summary>
            private float _skill1_damage_hero = default(float);
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"skill1_damage_hero", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill1_damage_hero
            {
                get { return _skill1_damage_hero; }
                set { _skill1_damage_hero = value; }
            }

            /// <summary>
            /// Tag 5 = 4×1+1 closes slot 1; slot 2 starts right after it.
            /// </summary>
            private float _skill1_heal = default(float);
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"skill1_heal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill1_heal
            {
                get { return _skill1_heal; }
                set { _skill1_heal = value; }
            }

            /// <summary>
            /// Slot 2 begins at 4×2−2 = 6, and its four fields run through tag 9.
            /// </summary>
            private float _skill2_cast = default(float);
            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"skill2_cast", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill2_cast
            {
                get { return _skill2_cast; }
                set { _skill2_cast = value; }
            }

            private float _skill2_hit = default(float);
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"skill2_hit", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill2_hit
            {
                get { return _skill2_hit; }
                set { _skill2_hit = value; }
            }

            private float _skill2_damage_hero = default(float);
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"skill2_damage_hero", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill2_damage_hero
            {
                get { return _skill2_damage_hero; }
                set { _skill2_damage_hero = value; }
            }

            private float _skill2_heal = default(float);
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"skill2_heal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill2_heal
            {
                get { return _skill2_heal; }
                set { _skill2_heal = value; }
            }

            /// <summary>
            /// Slot 3 begins at 4×3−2 = 10, key 0x55 (10&lt;&lt;3 | 5).
            /// </summary>
            private float _skill3_cast = default(float);
            [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"skill3_cast", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill3_cast
            {
                get { return _skill3_cast; }
                set { _skill3_cast = value; }
            }

            private float _skill3_hit = default(float);
            [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"skill3_hit", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill3_hit
            {
                get { return _skill3_hit; }
                set { _skill3_hit = value; }
            }

            private float _skill3_damage_hero = default(float);
            [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"skill3_damage_hero", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill3_damage_hero
            {
                get { return _skill3_damage_hero; }
                set { _skill3_damage_hero = value; }
            }

            private float _skill3_heal = default(float);
            [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"skill3_heal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill3_heal
            {
                get { return _skill3_heal; }
                set { _skill3_heal = value; }
            }

            /// <summary>
            /// Slot 4 begins at 14, key 0x75 (14&lt;&lt;3 | 5 = 117), still a single byte.
            /// </summary>
            private float _skill4_cast = default(float);
            [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"skill4_cast", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill4_cast
            {
                get { return _skill4_cast; }
                set { _skill4_cast = value; }
            }

            /// <summary>
            /// Tag 15 gives key 0x7D (125), the last key that fits in one byte.
            /// </summary>
            private float _skill4_hit = default(float);
            [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"skill4_hit", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill4_hit
            {
                get { return _skill4_hit; }
                set { _skill4_hit = value; }
            }

            /// <summary>
            /// Tag 16 gives key 16&lt;&lt;3 | 5 = 133, which no longer fits in seven bits, so this
            /// and every later float costs six bytes (0x85 0x01 plus four).
            /// </summary>
            private float _skill4_damage_hero = default(float);
            [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"skill4_damage_hero", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill4_damage_hero
            {
                get { return _skill4_damage_hero; }
                set { _skill4_damage_hero = value; }
            }

            /// <summary>
            /// Tag 17 = 4×4+1; its key is 0x8D 0x01.
            /// </summary>
            private float _skill4_heal = default(float);
            [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"skill4_heal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill4_heal
            {
                get { return _skill4_heal; }
                set { _skill4_heal = value; }
            }

            /// <summary>
            /// Slot 5 begins at 4×5−2 = 18, with a two-byte key like every field from here to the
            /// end.
            /// </summary>
            private float _skill5_cast = default(float);
            [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"skill5_cast", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill5_cast
            {
                get { return _skill5_cast; }
                set { _skill5_cast = value; }
            }

            private float _skill5_hit = default(float);
            [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"skill5_hit", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill5_hit
            {
                get { return _skill5_hit; }
                set { _skill5_hit = value; }
            }

            private float _skill5_damage_hero = default(float);
            [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"skill5_damage_hero", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill5_damage_hero
            {
                get { return _skill5_damage_hero; }
                set { _skill5_damage_hero = value; }
            }

            private float _skill5_heal = default(float);
            [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"skill5_heal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill5_heal
            {
                get { return _skill5_heal; }
                set { _skill5_heal = value; }
            }

            /// <summary>
            /// Slot 6 begins at 4×6−2 = 22 and ends at tag 25.
            /// </summary>
            private float _skill6_cast = default(float);
            [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"skill6_cast", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill6_cast
            {
                get { return _skill6_cast; }
                set { _skill6_cast = value; }
            }

            private float _skill6_hit = default(float);
            [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"skill6_hit", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill6_hit
            {
                get { return _skill6_hit; }
                set { _skill6_hit = value; }
            }

            private float _skill6_damage_hero = default(float);
            [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"skill6_damage_hero", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill6_damage_hero
            {
                get { return _skill6_damage_hero; }
                set { _skill6_damage_hero = value; }
            }

            /// <summary>
            /// With all 24 floats non-zero, an entry holds 14 five-byte fields (tags 2 to 15) and
            /// 10 six-byte ones (tags 16 to 25), 130 bytes, plus hero_id's key and varint.
            /// </summary>
            private float _skill6_heal = default(float);
            [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"skill6_heal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float skill6_heal
            {
                get { return _skill6_heal; }
                set { _skill6_heal = value; }
            }
            /// <summary>
            /// Per-entry storage for tags outside 1 to 25, left null until one is met.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Returns the entry's own storage, separate from the enclosing response's, so unknown
            /// tags stay with the entry they arrived in.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }
    }
}
