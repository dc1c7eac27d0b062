/*
 * Converts attachment-point enum values to byte codes and back, and defines EditorInfo, the
 * binary-serializable record of skill-editor parameters. Properties tagged with ActionAttribute
 * are read and written by field name through XProperty, and their types pick how each value is
 * turned into text. OnSave rebuilds the derived buff ID lists from the designer's comma-separated
 * strings and collects buff effect resource paths from the X_Buff and X_CardEffect tables into
 * mSkillRes and SkillEffectConfigDic. Write and Read frame a formatter blob behind its Int32
 * length, while GetSave2Info and Decode2 produce and parse a text form of FieldName%value pairs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using TBL;
using System.Linq;
using System.Reflection;

namespace DRALEBEX
{
	/// <summary>
	/// 附着点的标签
	/// </summary>
	public static class AttachPointConvertor
	{
		/// <summary>
		/// Codes 0 to 9 are what ToInt returns and what the ToAttachPoint overloads accept.
		/// </summary>
		public const byte HEAD = (byte)0;
		public const byte FIRE = (byte)1;
		public const byte BODY_1 = (byte)2;
		public const byte BODY_2 = (byte)3;
		public const byte BODY_3 = (byte)4;
		public const byte BODY_4 = (byte)5;
		public const byte BODY_5 = (byte)6;
		public const byte BODY_6 = (byte)7;
		public const byte BODY_7 = (byte)8;
		public const byte NULL = (byte)9;
		/// <summary>
		/// Dynamic codes are 100 plus the enum's underlying value; e.g. DYNAMIC_1 is 100 +
		/// (byte)E_AttachPoint.FIRE. Neither ToAttachPoint overload has a case for them, so they
		/// convert to NULL.
		/// </summary>
		public const byte DYNAMIC_OFFSET = 100;
		public const byte DYNAMIC_0 = DYNAMIC_OFFSET + (byte)E_AttachPoint.HEAD;
		public const byte DYNAMIC_1 = DYNAMIC_OFFSET + (byte)E_AttachPoint.FIRE;
		public const byte DYNAMIC_2 = DYNAMIC_OFFSET + (byte)E_AttachPoint.BODY_1;
		public const byte DYNAMIC_3 = DYNAMIC_OFFSET + (byte)E_AttachPoint.BODY_2;
		public const byte DYNAMIC_4 = DYNAMIC_OFFSET + (byte)E_AttachPoint.BODY_3;
		public const byte DYNAMIC_5 = DYNAMIC_OFFSET + (byte)E_AttachPoint.BODY_4;

		public static byte ToInt(this E_AttachPoint e)
		{
			// An enum value with no case, including one outside the named members, falls through
			// to NULL (9).
			switch (e)
			{
				case E_AttachPoint.HEAD:
					return HEAD;
				case E_AttachPoint.FIRE:
					return FIRE;
				case E_AttachPoint.BODY_1:
					return BODY_1;
				case E_AttachPoint.BODY_2:
					return BODY_2;
				case E_AttachPoint.BODY_3:
					return BODY_3;
				case E_AttachPoint.BODY_4:
					return BODY_4;
				case E_AttachPoint.BODY_5:
					return BODY_5;
				case E_AttachPoint.BODY_6:
					return BODY_6;
				case E_AttachPoint.BODY_7:
					return BODY_7;
				case E_AttachPoint.NULL:
					return NULL;
			}

			return NULL;
		}

		public static E_AttachPoint ToAttachPoint(this int i)
		{
			// Only codes 0 to 8 map to a named point; 9 and every other int, such as 100 or -1,
			// give E_AttachPoint.NULL.
			switch (i)
			{
				case HEAD:
					return E_AttachPoint.HEAD;
				case FIRE:
					return E_AttachPoint.FIRE;
				case BODY_1:
					return E_AttachPoint.BODY_1;
				case BODY_2:
					return E_AttachPoint.BODY_2;
				case BODY_3:
					return E_AttachPoint.BODY_3;
				case BODY_4:
					return E_AttachPoint.BODY_4;
				case BODY_5:
					return E_AttachPoint.BODY_5;
				case BODY_6:
					return E_AttachPoint.BODY_6;
				case BODY_7:
					return E_AttachPoint.BODY_7;
			}

			return E_AttachPoint.NULL;
		}

		public static E_AttachPoint ToAttachPoint(this byte i)
		{
			// Same table as the int overload, for byte input.
			switch (i)
			{
				case HEAD:
					return E_AttachPoint.HEAD;
				case FIRE:
					return E_AttachPoint.FIRE;
				case BODY_1:
					return E_AttachPoint.BODY_1;
				case BODY_2:
					return E_AttachPoint.BODY_2;
				case BODY_3:
					return E_AttachPoint.BODY_3;
				case BODY_4:
					return E_AttachPoint.BODY_4;
				case BODY_5:
					return E_AttachPoint.BODY_5;
				case BODY_6:
					return E_AttachPoint.BODY_6;
				case BODY_7:
					return E_AttachPoint.BODY_7;
			}

			return E_AttachPoint.NULL;
		}
	}

	/// <summary>
	/// Serialized whole by Write; properties carrying ActionAttribute form the editable, text-saved
	/// set, while plain lists such as RemoveBuffList are derived from them in OnSave.
	/// </summary>
	[Serializable]
	public class EditorInfo
	{
		/// <summary>
		/// 参数的编辑分类：策划、程序、美术
		/// </summary>
		public enum EditIndex
		{
			designer,
			coder,
			artist,
		}

		/// <summary>
		/// 技能的ID
		/// </summary>
		public int mSkillID;

		//动作Res引用（技能中所有出现的Res均要添加到这里）
		List<string> mActionVoiceRes;

		/// <summary>
		/// Written as the first token of GetSave2Info's header; Decode2 does not read it back.
		/// </summary>
		public int mId;

		/// <summary>
		/// Separator for the buff and card-effect ID strings parsed in OnSave and
		/// SetCardEffectToList.
		/// </summary>
		private const char SPLIT = ',';

		/// <summary>
		/// RemoveBuffEffectIDList is not created here; OnSave checks it for null before clearing
		/// it.
		/// </summary>
		public EditorInfo()
		{
			NextCount = 1;
			SkillEffectConfigDic = new Dictionary<string, SkillEffectConfig>();
			mSkillRes = new List<string>();
			mActionVoiceRes = new List<string>();

			RemoveBuff = string.Empty;
			RemoveBuffList = new List<int>();

			AddBuff = string.Empty;
			AddBuffList = new List<int>();

			AddBuffEffectIDList = new List<int>();

			CasterShakeID = 0;
			DefenderShakeID = 0;

			Interval = LFixed._02;

			this.SeqID = -1;
		}

		/// <summary>
		/// 施放技能的时候的震动类型
		/// </summary>
		[Action("施放技能的时候的震动类型", "designer", "CasterShakeID", E_EditType.INPUT)]
		public int CasterShakeID { get; set; }

		/// <summary>
		///技能受击的时候的震动类型
		///0:没有震动
		///1:有方向性的震动
		/// </summary>
		[Action("技能受击的时候的震动类型", "designer", "DefenderShakeID", E_EditType.INPUT)]
		public int DefenderShakeID { get; set; }

		/// <summary>
		/// 后续创建原子个数
		/// </summary>
		[Action("后续创建原子个数", "后续创建原子个数", "NextCount", E_EditType.INPUT)]
		public int NextCount { get; set; }

		/// <summary>
		/// Keyed by the full resource path passed to AddSkillEffectConfig, not by the shortened
		/// table key.
		/// </summary>
		public Dictionary<string, SkillEffectConfig> SkillEffectConfigDic { get; set; }

		public static string GetResKeyInSkillResConfig(string resName)
		{
			// The table key is derived in two steps: SkillResNameTool.GetGroupName first, then
			// StringExt.SubStrAt with "/".
			resName = SkillResNameTool.GetGroupName(resName);
			string key = StringExt.SubStrAt(resName, "/");
			return key;
		}

		public void AddSkillEffectConfig(string path)
		{
			string key = GetResKeyInSkillResConfig(path);
			TBL.X_SkillResConfig.Data.Values v;
			// A path whose key has no X_SkillResConfig row is skipped without error; adding the
			// same path again overwrites its earlier config.
			if (TBL.X_SkillResConfig.Data.map.TryGetValue(key, out v))
			{
				SkillEffectConfig config = new SkillEffectConfig(v);
				SkillEffectConfigDic[path] = config;
			}
		}

		/// <summary>
		/// 序列ID【剪辑工具生成】
		/// </summary>
		[Action("序列ID", "designer", "SeqID", E_EditType.INPUT)]
		public int SeqID { get; set; }

		/// <summary>
		/// 技能资源
		/// </summary>
		public List<string> mSkillRes { get; set; }

		/// <summary>
		/// 表演用的路径
		/// </summary>
		public List<string> ActionVoiceRes
		{
			get
			{
				// Recreates the list when it is null, so callers never receive null.
				if (mActionVoiceRes == null)
				{
					mActionVoiceRes = new List<string>();
				}
				return mActionVoiceRes;
			}
		}

		/// <summary>
		/// 原子结束时需要移除Buff集合
		/// </summary>
		[Action("原子结束时需要移除Buff集合", "designer", "RemoveBuff", E_EditType.INPUT)]
		public string RemoveBuff { get; set; }

		/// <summary>
		/// 逻辑服务器使用的参数,消除看时候使用这个ID
		/// </summary>
		public List<int> RemoveBuffList { get; set; }
		/// <summary>
		/// 原子结束时需要移除Buff【卡牌效果集合】
		/// </summary>
		[Action("原子结束时需要移除Buff卡牌效果集合", "designer", "RemoveBuffCardEffect", E_EditType.INPUT)]
		public string RemoveBuffCardEffect { get; set; }

		/// <summary>
		/// 逻辑服务器使用的参数,消除看时候使用这个ID
		/// </summary>
		public List<int> RemoveBuffEffectIDList { get; set; }

		/// <summary>
		/// 原子开始阶段添加Buff集合
		/// </summary>
		[Action("原子开始阶段添加Buff集合", "designer", "AddBuff", E_EditType.INPUT)]
		public string AddBuff { get; set; }


		/// <summary>
		/// 原子开始阶段添加的Buff ID列表
		/// </summary>
		public List<int> AddBuffList { get; set; }
		/// <summary>
		/// 原子开始阶段添加Buff【卡牌效果集合】
		/// </summary>
		[Action("原子开始阶段添加Buff卡牌效果集合", "designer", "AddBuffCardEffect", E_EditType.INPUT)]
		public string AddBuffCardEffect { get; set; }

		/// <summary>
		/// 添加Buff的时候需要一个连续添加的时间【单位 Frame】
		/// </summary>
		[Action("添加Buff的时间间隔", "designer", "Interval", E_EditType.INPUT)]
		public LFixed Interval { get; set; }


		public List<int> AddBuffEffectIDList { get; set; }

		public void SetData(ActionAttribute attribute, object value)
		{
			// Decode2 converts each text value to the property's type before calling this.
			XProperty.Set(this, attribute.FieldName, value);
		}

		public T GetData<T>(ActionAttribute attribute) { return XProperty.Get<T>(this, attribute.FieldName); }
		public object GetData(ActionAttribute attribute) { return XProperty.Get(this, attribute.FieldName); }


		public Type TypeOf(string field)
		{
			// The Is* helpers below compare this exact Type with Equals, so a derived or nullable
			// type does not match.
			return XProperty.GetType(this, field);
		}

		public Type TypeOf(ActionAttribute attribute)
		{
			return TypeOf(attribute.FieldName);
		}

		private bool Is(ActionAttribute attribute, Type type)
		{
			return TypeOf(attribute).Equals(type);
		}

		public bool IsInt(ActionAttribute attribute)
		{
			return Is(attribute, typeof(int));
		}

		public bool IsFloat(ActionAttribute attribute)
		{
			return Is(attribute, typeof(float));
		}

		public bool IsDouble(ActionAttribute attribute)
		{
			return Is(attribute, typeof(double));
		}

		public bool IsString(ActionAttribute attribute)
		{
			return Is(attribute, typeof(string));
		}

		public bool IsBool(ActionAttribute attribute)
		{
			return Is(attribute, typeof(bool));
		}

		public bool IsEnum(ActionAttribute atrribute)
		{
			// Unlike the other checks, this one tests the attribute's EditType instead of the
			// property's type.
			return atrribute.EditType == E_EditType.ENUM;
		}

		public bool IsVector3(ActionAttribute attribute)
		{
			return Is(attribute, typeof(Serializable_Vector3));
		}

		public bool IsLFixed(ActionAttribute attribute)
		{
			return Is(attribute, typeof(LFixed));
		}


		public void Write(StreamTool stream)
		{
			// The framing is an Int32 length followed by the formatter bytes; Read and
			// EditorInfoNew.ReadFromStream consume the same layout.
			MemoryStream memoryStream = new MemoryStream();

			SerializeTool.sFormatter.Serialize(memoryStream, this);

			byte[] data = memoryStream.ToArray();

			stream.Out.Write(data.Length);
			stream.Out.Write(data, 0, data.Length);//put data into buffer

		}

		/// <summary>
		/// 只做读取 id = -1 空数据
		/// </summary>
		public static object Read(StreamTool stream)
		{
			// Reads exactly the length-prefixed block that Write produced, leaving the stream at
			// the next record.
			int length = stream.In.ReadInt32();
			byte[] data = stream.In.ReadBytes(length);
			MemoryStream memoryStream = new MemoryStream(data);

			object obj = SerializeTool.sFormatter.Deserialize(memoryStream);

			return obj;
		}

		public virtual void OnSave()
		{
			#region 新算法移除的受技能效果影响的资源

			#region mSkillRes
			// Resets the resource collections, then rebuilds each ID list from its string and
			// gathers the effect paths of added buffs. EditorInfoNew runs this first and then
			// parses childrenDesc.
			if (mSkillRes != null)
			{
				mSkillRes.Clear();
			}
			#endregion
			#region 动作音效mActionVoiceRes集合
			if (this.mActionVoiceRes != null)
			{
				this.mActionVoiceRes.Clear();
			}
			#endregion
			#region SkillRes表对应到外部路径ResPath配置
			if (SkillEffectConfigDic != null)
			{
				this.SkillEffectConfigDic.Clear();
			}
			#endregion

			#endregion


			#region Buff表操作
			#region 原子结束移除Buff集合【增删改后更新数据RemoveBuffList 】
			if (this.RemoveBuffList != null)
			{
				this.RemoveBuffList.Clear();
			}
			if (StringExt.Filled(this.RemoveBuff))
			{
				// Every entry goes through int.Parse, so "3,5" yields [3,5], while an empty entry
				// as in "3,,5" throws.
				var datalist = this.RemoveBuff.Split(SPLIT);
				foreach (var id in datalist)
				{
					this.RemoveBuffList.Add(int.Parse(id));
				}
			}
			#endregion
			#region  原子结束移除Buff【卡牌Buff集合】
			if (this.RemoveBuffEffectIDList != null)
			{
				this.RemoveBuffEffectIDList.Clear();
			}
			if (StringExt.Filled(this.RemoveBuffCardEffect))
			{
				// Assigns a new list instead of filling the cleared one, so anything still holding
				// the old list sees it empty.
				this.RemoveBuffEffectIDList = StringExt.SplitToIntList(this.RemoveBuffCardEffect, SPLIT);
			}
			#endregion


			#region 原子开始阶段添加Buff集合【卡牌效果】
			// Kept non-null because AddBuffEffectIDList.Count is read below even when no card
			// effects are set.
			if (this.AddBuffEffectIDList == null)
			{
				this.AddBuffEffectIDList = new List<int>();
			}
			else
			{
				this.AddBuffEffectIDList.Clear();
			}

			if (StringExt.Filled(this.AddBuffCardEffect))
			{
				this.AddBuffEffectIDList = StringExt.SplitToIntList(this.AddBuffCardEffect, SPLIT);
			}
			#endregion
			#region 原子开始阶段添加Buff集合【增删改后更新数据AddBuffList 】
			if (this.AddBuffList != null)
			{
				this.AddBuffList.Clear();
			}
			if (StringExt.Filled(this.AddBuff))
			{
				var datalist = this.AddBuff.Split(SPLIT);
				foreach (var id in datalist)
				{
					this.AddBuffList.Add(int.Parse(id));
				}

				// i records the buff ID being looked up so a failing X_Buff lookup can be logged;
				// the exception ends the loop, so IDs after it add no resources.
				int i = -1;
				try
				{
					var dict = TBL.X_Buff.Data.map;
					foreach (var v in AddBuffList)
					{
						i = v;
						var buffData = dict[v];
						if (StringExt.Filled(buffData.atr_effect))
						{
							this.mSkillRes.Add(buffData.atr_effect);
							this.AddSkillEffectConfig(buffData.atr_effect);
						}
					}
				}
				catch (Exception exp)
				{
					Debug.LogError("X_Buff查表出错:" + i);
					Debug.LogError(exp.ToString());
				}
			}
			// Card effects resolve through X_CardEffect to their add_buff row in X_Buff; a failure
			// is logged and skips the remaining IDs.
			if (AddBuffEffectIDList.Count > 0)
			{
				try
				{
					AddCardEffectBuffRes(AddBuffEffectIDList);
				}
				catch (Exception exp)
				{
					Debug.LogError("X_CardEffect查表出错");
					Debug.LogError(exp.ToString());
				}
			}
			#endregion
			#endregion
		}

		public void AddBuffRes(List<int> buffList)
		{
			// Lookup failures are not caught here, so they reach the caller.
			var data = TBL.X_Buff.Data.map;
			foreach (int id in buffList)
			{
				TBL.X_Buff.Data.Values v = data[id];

				if (StringExt.Filled(v.atr_effect))
				{
					this.mSkillRes.Add(v.atr_effect);
					this.AddSkillEffectConfig(v.atr_effect);
				}
			}
		}

		public void AddCardEffectBuffRes(List<int> list)
		{
			var data = TBL.X_Buff.Data.map;
			var cardDatas = TBL.X_CardEffect.Data.map;

			foreach (var id in list)
			{
				// ID 0 and a card effect whose add_buff is 0 are skipped; e.g. card 7 with
				// add_buff 12 adds buff 12's atr_effect.
				if (id == 0)
				{
					continue;
				}

				TBL.X_CardEffect.Data.Values v = cardDatas[id];

				if (v.add_buff == 0)
				{
					continue;
				}

				TBL.X_Buff.Data.Values tmpValue = data[v.add_buff];

				if (StringExt.Filled(tmpValue.atr_effect))
				{
					this.mSkillRes.Add(tmpValue.atr_effect);
					this.AddSkillEffectConfig(tmpValue.atr_effect);
				}
			}
		}

		/// <summary>
		/// 添加天赋buff资源
		/// </summary>
		/// <param name="list"></param>
		public void AddTalentBuffRes(List<int> list)
		{
			// Missing talents and buffs are skipped through TryGetValue. Only ADD_BUFF talents
			// contribute, with paramString split into buff IDs by the one-argument SplitToIntList
			// overload.
			var buffs = TBL.X_Buff.Data.map;
			var talents = TBL.X_Talent.Data.map;

			foreach (var id in list)
			{
				if (id == 0)
				{
					continue;
				}

				TBL.X_Talent.Data.Values talentCfg = null;
				if (talents.TryGetValue(id, out talentCfg))
				{
					if (talentCfg.talent_type == (int)E_TalentType.ADD_BUFF)
					{
						var buffids = StringExt.SplitToIntList(talentCfg.paramString);

						for (int i = 0; i < buffids.Count; ++i)
						{
							int buffid = buffids[i];

							TBL.X_Buff.Data.Values buffValue = null;
							if (buffs.TryGetValue(buffid, out buffValue))
							{
								if (buffValue != null && StringExt.Filled(buffValue.atr_effect))
								{
									this.mSkillRes.Add(buffValue.atr_effect);
									this.AddSkillEffectConfig(buffValue.atr_effect);
								}
							}

						}
					}
				}
			}
		}

		/// <summary>
		/// Empty virtual hook that subclasses may override.
		/// </summary>
		public virtual void OnRead() { }


		public string GetSave2Info()
		{
			var type = this.GetType();
			// Header is mId#, CRLF, the type's full name#, CRLF; then one FieldName%value per
			// tagged property, joined by $ plus CRLF with none after the last, e.g.
			// "5#\r\nNS.T#\r\nA%1$\r\nB%x".
			string save = this.mId.ToString() + "#" + "\r\n" + type.FullName + "#" + "\r\n";
			var actionAtrrList = GetAttributesList();

			if (actionAtrrList != null && actionAtrrList.Count > 0)
			{
				int count = actionAtrrList.Count;
				int lastIndex = count - 1;

				string value = string.Empty;

				for (int i = 0; i < count; i++)
				{
					ActionAttribute v = actionAtrrList[i];
					string saveItem = v.FieldName + '%' + GetActionAttributeValue(v);
					value += saveItem;

					if (i < lastIndex)
					{
						value += "$" + "\r\n";
					}
				}

				save += value;
			}

			return save;
		}

		private List<ActionAttribute> GetAttributesList()
		{
			// Takes only the first ActionAttribute on each public property and binds it to that
			// property through SetProperty; properties without one are dropped.
			IEnumerable<PropertyInfo> props = this.GetType().GetProperties();

			IEnumerable<ActionAttribute> atrrProps = props
			.Select(p =>
				 {
					 object[] attrs = p.GetCustomAttributes(typeof(ActionAttribute), false);
					 if (attrs.Length > 0)
					 {
						 ActionAttribute attr = attrs[0] as ActionAttribute;
						 attr.SetProperty(p);
						 return attr;
					 }
					 return null;

				 })
			.Where(x => x != null);

			var actionAtrrList = atrrProps.ToList<ActionAttribute>();

			return actionAtrrList;
		}


		private string GetActionAttributeValue(ActionAttribute attrInfo)
		{
			// Branch order decides the format: float, int, string, bool, enum (by EditType),
			// vector, LFixed; a property of any other type saves as an empty string.
			if (IsFloat(attrInfo))
			{
				var ftmp = GetData<float>(attrInfo);
				return ftmp.ToString();
			}
			else if (IsInt(attrInfo))
			{
				var itmp = GetData<int>(attrInfo);
				return itmp.ToString();
			}
			else if (IsString(attrInfo))
			{
				var stmp = GetData<string>(attrInfo);
				return stmp;
			}
			else if (IsBool(attrInfo))
			{
				var btmp = GetData<bool>(attrInfo);
				return btmp.ToString();
			}
			else if (IsEnum(attrInfo))
			{
				var enumData = attrInfo.EnumEDVO;

				// The enum's field list, names and current index are cached on EnumEDVO only when
				// FieldInfoList is null; the saved text is the value name, '=', and the enum
				// type's full name.
				if (enumData.FieldInfoList == null)
				{
					Type EnumType = attrInfo.mPropertyInfo.PropertyType;
					FieldInfo[] vec = EnumType.GetFields(BindingFlags.Public | BindingFlags.Static);

					enumData.FieldInfoList = vec;
					enumData.EnumStringArray = vec.Select<FieldInfo, string>(x => x.Name).ToArray<string>();

					var curValue = GetData(attrInfo);
					enumData.CurSelectedIndex = GetEnumValueIndex(this, curValue, vec);
				}
				string[] strs = enumData.EnumStringArray;

				string selectStr = strs[enumData.CurSelectedIndex];

				var enumValue = GetEnumValue(this, selectStr, enumData.FieldInfoList).ToString();

				return enumValue + '=' + attrInfo.mPropertyInfo.PropertyType.FullName;
			}
			else if (IsVector3(attrInfo))
			{
				var vtmp = GetData<Serializable_Vector3>(attrInfo);
				return vtmp.Encode();
			}
			else if (IsLFixed(attrInfo))
			{
				var vtmp = GetData<LFixed>(attrInfo);
				return vtmp.Encode();
			}

			return string.Empty;
		}


		private int GetEnumValueIndex(object owner, object value, FieldInfo[] vec)
		{
			// Returns -1 when the current value matches no public static field.
			for (int i = 0; i < vec.Length; i++)
			{
				object vi = vec[i].GetValue(owner);
				if (vi.Equals(value))
				{
					return i;
				}
			}
			return -1;
		}

		private object GetEnumValue(object owner, string selected, FieldInfo[] vec)
		{
			// Falls back to the first field when no name matches.
			foreach (FieldInfo fi in vec)
			{
				if (fi.Name == selected)
				{
					return fi.GetValue(owner);
				}
			}
			return vec[0].GetValue(owner);
		}

		private string GetSaveStringListValue(List<string> dataList)
		{
			// Joins with ';', e.g. ["a","b"] gives "a;b"; an empty list gives an empty string.
			string result = string.Empty;

			int count = dataList.Count;
			int lastIndex = count - 1;

			for (int i = 0; i < count; i++)
			{
				result += dataList[i];

				if (i < lastIndex)
				{
					result += ';';
				}
			}

			return result;
		}

		private string GetSaveIntListValue(List<int> dataList)
		{
			// Joins with ';', e.g. [1,2,3] gives "1;2;3"; an empty list gives an empty string.
			string result = string.Empty;

			int count = dataList.Count;
			int lastIndex = count - 1;

			for (int i = 0; i < count; i++)
			{
				result += dataList[i].ToString();

				if (i < lastIndex)
				{
					result += ';';
				}
			}

			return result;
		}

		//解析
		public void Decode2(string info)
		{
			// Expects only the field lines of GetSave2Info's output: if the id and type header
			// stay attached, the first segment's key includes them and that field is skipped.
			var ActionPropDict = GetAttrListProperties();



			// Normalises the separator so each segment is one FieldName%value pair; segments with
			// unknown names are ignored.
			info = info.Replace("$" + "\r\n", "$");
			string[] res = info.Split('$');

			foreach (var value in res)
			{
				string[] valueArray = value.Split('%');
				var key = valueArray[0];

				var data = DictionaryExt.Find(ActionPropDict, key);

				if (data != null)
				{
					// A known key with no '%' in its segment makes valueArray[1] throw.
					string valueStr = valueArray[1];

					if (IsString(data))
					{
						SetData(data, valueStr);
					}
					else if (IsEnum(data))
					{
						string strtt = valueStr;

						string[] strs = strtt.Split('=');

						// Type.GetType with a bare full name resolves only types in the calling
						// assembly or the core library.
						Type type = Type.GetType(strs[1]);

						object target = Enum.Parse(type, strs[0]);

						SetData(data, target);
					}
					else if (IsVector3(data))
					{
						SetData(data, Serializable_Vector3.Decode(valueStr));
					}
					else if (IsBool(data))
					{
						SetData(data, bool.Parse(valueStr));
					}
					else if (IsInt(data))
					{
						SetData(data, int.Parse(valueStr));
					}
					else if (IsFloat(data))
					{
						SetData(data, float.Parse(valueStr));
					}
					else if (IsLFixed(data))
					{
						SetData(data, LFixed.Decode(valueStr));
					}
				}
			}
		}

		private Dictionary<string, ActionAttribute> GetAttrListProperties()
		{
			var actionAtrrList = GetAttributesList();

			Dictionary<string, ActionAttribute> ActionPropDict = new Dictionary<string, ActionAttribute>();

			foreach (var v in actionAtrrList)
			{
				// A later attribute with the same FieldName overwrites an earlier one.
				ActionPropDict[v.FieldName] = v;
			}
			return ActionPropDict;
		}

		protected List<int> SetCardEffectToList(string cardEffectStr, List<int> list)
		{
			// The caller must store the returned list: a newly parsed list when the string is
			// filled, otherwise the given list cleared, or a new empty list if it was null.
			if (StringExt.Filled(cardEffectStr))
			{
				list = StringExt.SplitToIntList(cardEffectStr, SPLIT);
			}
			else if (list == null)
			{
				list = new List<int>();
			}
			else
			{
				list.Clear();
			}

			return list;
		}
	}

}
