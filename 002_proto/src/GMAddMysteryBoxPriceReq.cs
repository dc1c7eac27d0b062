/*
 * Declares a protobuf-net message of seven optional signed int fields under tags 1 through 7, each
 * backed by a private field that starts at zero. Every field is non-required with a zero default,
 * so a zero is never written and an absent field decodes as zero. A receiver therefore cannot tell
 * an explicit zero from an omitted value. Unknown tags are kept in the extension object, so they
 * round-trip.
 */
using ProtoBuf;
using System;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMAddMysteryBoxPriceReq")]
    public class GMAddMysteryBoxPriceReq : IExtensible
    {
		private int _id = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		private int _times = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"times", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int times
		{
			get { return _times; }
			set { _times = value; }
		}

		private int _price = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"price", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int price
		{
			get { return _price; }
			set { _price = value; }
		}

		private int _price_type = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"price_type", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int price_type
		{
			get { return _price_type; }
			set { _price_type = value; }
		}

		private int _if_double = default(int);
		/// <summary>
		/// Stored as a plain int with no range check in this class, so any value, negatives
		/// included, is encoded exactly as set.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name=@"if_double", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int if_double
		{
			get { return _if_double; }
			set { _if_double = value; }
		}

		private int _group_id = default(int);
		/// <summary>
		/// Here group_id sits under tag 6, while the group request carries its group_id under tag
		/// 4. Tags only have meaning within their own message, so each sender and receiver must
		/// agree on this contract's numbering.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name=@"group_id", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int group_id
		{
			get { return _group_id; }
			set { _group_id = value; }
		}

		private int _end_flag = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"end_flag", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int end_flag
		{
			get { return _end_flag; }
			set { _end_flag = value; }
		}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
