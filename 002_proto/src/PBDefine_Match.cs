/*
 * Defines protobuf-net contracts for GM ban, achievement and mission operations. These are a ban
 * request carrying a signed duration, a lift-ban request with no members, and queries that return
 * lists of AchievementItem rows. AchievementItem is the shared row type: both the completed-time
 * response and the mission-list response use it under the name achievement_list at tag 2. Each
 * response starts with a required tag 1 ret. The other members are optional, and protobuf-net
 * omits them when they equal their DefaultValue. The classes only store data, and each keeps an
 * extension object for undeclared fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace proto
{
	[Serializable, ProtoContract(Name="GMBanUidReq")]
	public class GMBanUidReq : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Signed int with TwosComplement, so a negative ban_time is sign-extended to 64 bits and
		/// costs ten varint bytes. For example, -1 becomes 08 followed by nine FF bytes and a final
		/// 01, while 0 is omitted entirely.
		/// </summary>
		private int _ban_time = default(int);
		[ProtoMember(1, IsRequired = false, Name="ban_time", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int ban_time
		{
			get { return _ban_time; }
			set { _ban_time = value; }
		}
		/// <summary>
		/// Returns the lazily created store for fields this class does not declare, so they are
		/// kept through a decode and re-encode.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMBanUidRsp")]
	public class GMBanUidRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMLiftBanUidReq")]
	public class GMLiftBanUidReq : IExtensible
	{
		/// <summary>
		/// Declares no members, so an instance encodes to zero bytes unless its extension object
		/// holds fields captured on decode.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMLiftBanUidRsp")]
	public class GMLiftBanUidRsp : IExtensible
	{
		/// <summary>
		/// Required like every response ret, so even a default value is written and the message is
		/// never empty.
		/// </summary>
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="AchievementItem")]
	public class AchievementItem : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// An id of 0 equals the DefaultValue and is skipped, so an entry decoded without tag 1
		/// cannot be told apart from one whose id was 0.
		/// </summary>
		private uint _achievement_id = default(uint);
		[ProtoMember(1, IsRequired = false, Name="achievement_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint achievement_id
		{
			get { return _achievement_id; }
			set { _achievement_id = value; }
		}
		/// <summary>
		/// Empty title is the default and is not sent. A non-empty one is length-prefixed UTF-8
		/// under key byte 0x12.
		/// </summary>
		private string _title = "";
		[ProtoMember(2, IsRequired = false, Name="title", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string title
		{
			get { return _title; }
			set { _title = value; }
		}
		/// <summary>
		/// Unsigned varint at tag 3 under key byte 0x18 (3 &lt;&lt; 3 | 0). Its 0 default is not
		/// written, so an entry with no value here decodes as 0.
		/// </summary>
		private uint _completed_time = default(uint);
		[ProtoMember(3, IsRequired = false, Name="completed_time", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint completed_time
		{
			get { return _completed_time; }
			set { _completed_time = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMGetAchievementCompletedTimeReq")]
	public class GMGetAchievementCompletedTimeReq : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// The only input. Left at 0 it is omitted, so the request goes out as an empty message.
		/// </summary>
		private uint _item_context_type = default(uint);
		[ProtoMember(1, IsRequired = false, Name="item_context_type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint item_context_type
		{
			get { return _item_context_type; }
			set { _item_context_type = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMGetAchievementCompletedTimeRsp")]
	public class GMGetAchievementCompletedTimeRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Readonly list created up front and never null. protobuf-net appends each decoded
		/// AchievementItem, so decoding into an instance that already holds entries adds to them
		/// rather than replacing them.
		/// </summary>
		private readonly List<AchievementItem> _achievement_list = new List<AchievementItem>();
		[ProtoMember(2, Name="achievement_list", DataFormat = DataFormat.Default)]
		public List<AchievementItem> achievement_list
		{
			get { return _achievement_list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMActivateAchievementByIdReq")]
	public class GMActivateAchievementByIdReq : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Same tag and format as achievement_id in AchievementItem, so 0 is again omitted and a
		/// decoded request without tag 1 reads as 0.
		/// </summary>
		private uint _achievement_id = default(uint);
		[ProtoMember(1, IsRequired = false, Name="achievement_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint achievement_id
		{
			get { return _achievement_id; }
			set { _achievement_id = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMActivateAchievementByIdRsp")]
	public class GMActivateAchievementByIdRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMGetMissionListReq")]
	public class GMGetMissionListReq : IExtensible
	{
		private IExtension extensionObject;
		private uint _item_context_type = default(uint);
		[ProtoMember(1, IsRequired = false, Name="item_context_type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint item_context_type
		{
			get { return _item_context_type; }
			set { _item_context_type = value; }
		}
		/// <summary>
		/// Signed, unlike item_context_type. As with ban_time, a negative value takes ten varint
		/// bytes under key byte 0x10, while 0 is left out.
		/// </summary>
		private int _type = default(int);
		[ProtoMember(2, IsRequired = false, Name="type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	[Serializable, ProtoContract(Name="GMGetMissionListRsp")]
	public class GMGetMissionListRsp : IExtensible
	{
		private Ret _ret;
		[ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.Default)]
		public Ret ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Reuses AchievementItem under the same name and tag as GMGetAchievementCompletedTimeRsp,
		/// so both responses share one wire layout after ret.
		/// </summary>
		private readonly List<AchievementItem> _achievement_list = new List<AchievementItem>();
		[ProtoMember(2, Name="achievement_list", DataFormat = DataFormat.Default)]
		public List<AchievementItem> achievement_list
		{
			get { return _achievement_list; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
