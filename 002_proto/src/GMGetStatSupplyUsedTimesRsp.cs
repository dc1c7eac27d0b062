/*
 * Protobuf-net contract for a response that pairs an optional Ret result with two repeated lists
 * of the nested SupplyUsedTimes entries. The payload list is field 2 and the death match list is
 * field 3. Each entry pairs an int supply id with a float count. An empty list writes nothing to
 * the stream.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	[Serializable, ProtoContract(Name="GMGetStatSupplyUsedTimesRsp")]
	public class GMGetStatSupplyUsedTimesRsp : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Null unless set. A response decoded without field 1 keeps it null, so readers must check
		/// it before use.
		/// </summary>
		private Ret _ret = null;
		/// <summary>
		/// Both lists are readonly and exposed through getter-only properties, so they are never
		/// null and are filled in place when decoded.
		/// </summary>
		private readonly List<SupplyUsedTimes> _payload_supply_used_times = new List<SupplyUsedTimes>();
		private readonly List<SupplyUsedTimes> _death_match_supply_used_times = new List<SupplyUsedTimes>();

		[global::System.ComponentModel.DefaultValueAttribute(default(Ret))]
		[ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		[ProtoMember(2, Name=@"payload_supply_used_times", DataFormat = DataFormat.Default)]
		public List<SupplyUsedTimes> payload_supply_used_times
		{
			get { return _payload_supply_used_times; }
		}

		[ProtoMember(3, Name=@"death_match_supply_used_times", DataFormat = DataFormat.Default)]
		public List<SupplyUsedTimes> death_match_supply_used_times
		{
			get { return _death_match_supply_used_times; }
		}

		/// <summary>
		/// Protobuf-net creates the extension store lazily, and only when createIfMissing is true.
		/// The store keeps unknown fields so they survive a round trip.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[Serializable, ProtoContract(Name="SupplyUsedTimes")]
		public class SupplyUsedTimes : IExtensible
		{
			private IExtension extensionObject;
			private int _supply_id = default(int);
			/// <summary>
			/// The count is a float rather than an int, so it can hold fractional values.
			/// </summary>
			private float _used_times = default(float);

			[global::System.ComponentModel.DefaultValueAttribute(default(int))]
			[ProtoMember(1, IsRequired = false, Name=@"supply_id", DataFormat = DataFormat.TwosComplement)]
			public int supply_id
			{
				get { return _supply_id; }
				set { _supply_id = value; }
			}

			/// <summary>
			/// FixedSize writes the float as 4 raw bytes on the wire instead of as a varint.
			/// </summary>
			[global::System.ComponentModel.DefaultValueAttribute(default(float))]
			[ProtoMember(2, IsRequired = false, Name=@"used_times", DataFormat = DataFormat.FixedSize)]
			public float used_times
			{
				get { return _used_times; }
				set { _used_times = value; }
			}

			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
	}
}
