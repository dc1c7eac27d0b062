/*
 * Declares a protobuf-net message with two optional unsigned time values under tags 1 and 2 and
 * one optional signed int under tag 3. Each field starts at zero and is left off the wire while
 * zero, and absent fields decode as zero.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace proto
{
    [Serializable, ProtoContract(Name=@"GMGetFirstBoughtItemAfterChargingReq")]
    public class GMGetFirstBoughtItemAfterChargingReq : IExtensible
    {
		private uint _start_time = default(uint);
		/// <summary>
		/// Zero is both the starting value and the omitted state. A request with start_time 0,
		/// end_time 0 and item_context_type 5 serializes to the tag-3 field alone, and with all
		/// three at zero it serializes to nothing.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"start_time", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]		
        public uint start_time
		{
			get { return _start_time; }
			set { _start_time = value; }
		}
		private uint _end_time = default(uint);
		/// <summary>
		/// This class has no check tying end_time to start_time, so an end earlier than the start
		/// is encoded exactly as given.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"end_time", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]		
        public uint end_time
		{
			get { return _end_time; }
			set { _end_time = value; }
		}

		private int _item_context_type = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"item_context_type", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]

		public int item_context_type
		{
			get { return _item_context_type; }
			set { _item_context_type = value; }
		}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
