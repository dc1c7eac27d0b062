/*
 * Defines a protobuf-net message holding a rank record for one uid: several signed counters and
 * times, plus a nested list of RankV2Settlement messages. Each scalar is a plain get/set over a
 * private field that starts at zero. Because of that, a fresh or partly decoded instance reads
 * zero for every field that was not on the wire. The settlement list is created once with the
 * object and the serializer fills it in place. Any unrecognised tags read from the wire go to the
 * extension object, so serializing the object again does not drop them.
 */
namespace proto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankV2UserData")]
	public class RankV2UserData : global::ProtoBuf.IExtensible
	{
        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject below. It stays null until an unknown
        /// field is read or an extension is requested with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
		public RankV2UserData() {}

		private ulong _uid = default(ulong);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		private int _season = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int season
		{
			get { return _season; }
			set { _season = value; }
		}
		private int _dan = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dan
		{
			get { return _dan; }
			set { _dan = value; }
		}
		private int _group = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int group
		{
			get { return _group; }
			set { _group = value; }
		}
		private int _last_dan = default(int);
		/// <summary>
		/// Tag 6 follows tag 4 directly and no member here uses tag 5. A field 5 arriving on the
		/// wire therefore lands in the extension object instead of a property.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"last_dan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int last_dan
		{
			get { return _last_dan; }
			set { _last_dan = value; }
		}
		private long _last_login_time = default(long);
		/// <summary>
		/// Tags from 16 upward need a two-byte key. For tag 101 the key is 101*8 = 808, which is
		/// above 127, so every value written here costs two key bytes plus its varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"last_login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long last_login_time
		{
			get { return _last_login_time; }
			set { _last_login_time = value; }
		}
		private int _win_rounds = default(int);
		[global::ProtoBuf.ProtoMember(102, IsRequired = false, Name=@"win_rounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int win_rounds
		{
			get { return _win_rounds; }
			set { _win_rounds = value; }
		}
		/// <summary>
		/// This property has no setter, so deserialization appends each incoming settlement to this
		/// same list. Decoding into an object that already holds settlements adds to them rather
		/// than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<RankV2Settlement> _settlements = new global::System.Collections.Generic.List<RankV2Settlement>();
		[global::ProtoBuf.ProtoMember(200, Name=@"settlements", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RankV2Settlement> settlements
		{
			get { return _settlements; }
		}
  
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
}
