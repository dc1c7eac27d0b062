/*
 * Declares a protobuf-net message of nine optional integer fields under tags 1 through 9; the two
 * time fields are unsigned and the other seven are signed. Every property wraps a private backing
 * field that starts at zero. Every field is non-required with a zero default, so protobuf-net
 * leaves a zero value off the wire, and a receiver reads any absent field back as zero. As a
 * result, an explicit zero and an omitted field cannot be told apart. Fields with tags not
 * declared here are kept in the extension object, so they survive a decode followed by a
 * re-encode.
 */
using ProtoBuf;
using System;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMAddMysteryBoxGroupReq")]
    public class GMAddMysteryBoxGroupReq : IExtensible
    {
		private int _id = default(int);
		/// <summary>
		/// Tag 1 uses varint encoding: an id of 300 writes key byte 0x08 and then two payload
		/// bytes. A negative id is sign-extended under TwosComplement and takes ten payload bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		private uint _start_time_dt = default(uint);
		/// <summary>
		/// Unsigned with TwosComplement, so the value is written as a plain varint: values up to
		/// 127 take one byte, and the largest value, 4294967295, takes five.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"start_time_dt", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]		
        public uint start_time_dt
		{
			get { return _start_time_dt; }
			set { _start_time_dt = value; }
		}

		private uint _end_time_dt = default(uint);
		[ProtoMember(3, IsRequired = false, Name=@"end_time_dt", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]		
        public uint end_time_dt
		{
			get { return _end_time_dt; }
			set { _end_time_dt = value; }
		}

		private int _group_id = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"group_id", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int group_id
		{
			get { return _group_id; }
			set { _group_id = value; }
		}

		private int _special_item_price = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"special_item_price", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int special_item_price
		{
			get { return _special_item_price; }
			set { _special_item_price = value; }
		}

		private int _special_item_price_type = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"special_item_price_type", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int special_item_price_type
		{
			get { return _special_item_price_type; }
			set { _special_item_price_type = value; }
		}

		private int _times_before_special_trigger = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"times_before_special_trigger", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int times_before_special_trigger
		{
			get { return _times_before_special_trigger; }
			set { _times_before_special_trigger = value; }
		}

		private int _discount = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"discount", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int discount
		{
			get { return _discount; }
			set { _discount = value; }
		}
		private int _end_flag = default(int);
		/// <summary>
		/// Tag 9 is the highest tag in this message; its key byte is 0x48, which is 9 shifted left
		/// three bits with wire type 0.
		/// </summary>
		[ProtoMember(9, IsRequired = false, Name=@"end_flag", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int end_flag
		{
			get { return _end_flag; }
			set { _end_flag = value; }
		}

        /// <summary>
        /// Created lazily: Extensible.GetExtensionObject allocates it only when createIfMissing is
        /// true, so a message that never met an unknown tag keeps it null.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
