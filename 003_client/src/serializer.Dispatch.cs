namespace client
{
	/// <summary>
	/// The model's dispatch: the key of a type is its entry in knownTypes, and a key reaches the
	/// typed Write/Read where the model has one. A known type without a typed writer is written and
	/// read by RuntimeTypeModel.Default, which works from the type's contract attributes.
	/// </summary>
	public sealed partial class serializer : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Type to key, filled once by the static constructor.
		/// </summary>
		private static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> knownTypes;

		/// <summary>
		/// Key to type, the reverse of knownTypes, built on first use.
		/// </summary>
		private static global::System.Type[] typesByKey;

		protected override int GetKeyImpl(global::System.Type key)
		{
			int k;
			return knownTypes.TryGetValue(key, out k) ? k : -1;
		}

		protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
		{
			if (value is global::proto.CMD.MainSvrCmd) { Write((global::proto.CMD.MainSvrCmd)value, dest); return; }
			if (value is global::proto.PbRankHistoryItem) { Write((global::proto.PbRankHistoryItem)value, dest); return; }
			if (value is global::proto.PbRankRewardSeasonInfo) { Write((global::proto.PbRankRewardSeasonInfo)value, dest); return; }
			if (value is global::proto.PbRoleActivityInfo) { Write((global::proto.PbRoleActivityInfo)value, dest); return; }
			if (value is global::proto.PbRoleBasicInfo) { Write((global::proto.PbRoleBasicInfo)value, dest); return; }
			if (value is global::proto.PbGameHeroStat) { Write((global::proto.PbGameHeroStat)value, dest); return; }
			if (value is global::proto.PbActivity7days) { Write((global::proto.PbActivity7days)value, dest); return; }
			if (value is global::proto.PbActivityDaily) { Write((global::proto.PbActivityDaily)value, dest); return; }
			if (value is global::proto.PbGrowthFundInfo) { Write((global::proto.PbGrowthFundInfo)value, dest); return; }
			if (value is global::proto.PbBattleCard) { Write((global::proto.PbBattleCard)value, dest); return; }
			if (value is global::proto.PbChallenge) { Write((global::proto.PbChallenge)value, dest); return; }
			if (value is global::proto.PbRoleMission) { Write((global::proto.PbRoleMission)value, dest); return; }
			if (value is global::proto.PbRoleBattleCard) { Write((global::proto.PbRoleBattleCard)value, dest); return; }
			// No typed writer: the default model writes the message, and its bytes are copied into
			// dest unchanged.
			global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream();
			global::ProtoBuf.Meta.RuntimeTypeModel.Default.Serialize(ms, value);
			RawFields raw = new RawFields(ms.ToArray());
			global::ProtoBuf.ProtoWriter.AppendExtensionData(raw, dest);
		}

		protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
		{
			global::System.Type type = TypeOfKey(key);
			if (type == typeof(global::proto.CMD.MainSvrCmd)) return Read(default(global::proto.CMD.MainSvrCmd), source);
			if (type == typeof(global::proto.PbRankHistoryItem)) return Read((global::proto.PbRankHistoryItem)value, source);
			if (type == typeof(global::proto.PbRankRewardSeasonInfo)) return Read((global::proto.PbRankRewardSeasonInfo)value, source);
			if (type == typeof(global::proto.PbRoleActivityInfo)) return Read((global::proto.PbRoleActivityInfo)value, source);
			if (type == typeof(global::proto.PbGameHeroStat)) return Read((global::proto.PbGameHeroStat)value, source);
			if (type == typeof(global::proto.PbActivity7days)) return Read((global::proto.PbActivity7days)value, source);
			if (type == typeof(global::proto.PbActivityDaily)) return Read((global::proto.PbActivityDaily)value, source);
			if (type == typeof(global::proto.PbGrowthFundInfo)) return Read((global::proto.PbGrowthFundInfo)value, source);
			if (type == typeof(global::proto.PbBattleCard)) return Read((global::proto.PbBattleCard)value, source);
			if (type == typeof(global::proto.PbChallenge)) return Read((global::proto.PbChallenge)value, source);
			if (type == typeof(global::proto.PbRoleMission)) return Read((global::proto.PbRoleMission)value, source);
			if (type == typeof(global::proto.PbRoleBattleCard)) return Read((global::proto.PbRoleBattleCard)value, source);
			// No typed reader: the fields of this message are gathered unchanged and handed to the
			// default model.
			RawFields raw = new RawFields(null);
			while (source.ReadFieldHeader() > 0)
			{
				source.AppendExtensionData(raw);
			}
			global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(raw.ToArray());
			return global::ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, value, type);
		}

		private static global::System.Type TypeOfKey(int key)
		{
			if (typesByKey == null)
			{
				global::System.Type[] types = new global::System.Type[knownTypes.Count];
				foreach (global::System.Collections.Generic.KeyValuePair<global::System.Type, int> pair in knownTypes)
				{
					types[pair.Value] = pair.Key;
				}
				typesByKey = types;
			}
			return typesByKey[key];
		}

		/// <summary>
		/// Carries already-encoded fields as extension data, so a writer or reader copies them
		/// byte for byte.
		/// </summary>
		private sealed class RawFields : global::ProtoBuf.IExtensible
		{
			private global::ProtoBuf.IExtension extensionObject;

			public RawFields(byte[] data)
			{
				if (data != null && data.Length > 0)
				{
					global::ProtoBuf.IExtension ext = ((global::ProtoBuf.IExtensible)this).GetExtensionObject(true);
					global::System.IO.Stream s = ext.BeginAppend();
					s.Write(data, 0, data.Length);
					ext.EndAppend(s, true);
				}
			}

			public byte[] ToArray()
			{
				global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream();
				if (extensionObject != null)
				{
					global::System.IO.Stream s = extensionObject.BeginQuery();
					s.CopyTo(ms);
					extensionObject.EndQuery(s);
				}
				return ms.ToArray();
			}

			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	}
}
