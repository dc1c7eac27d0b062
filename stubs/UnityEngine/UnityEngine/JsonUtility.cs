// Stand-in of the Unity engine: JsonUtility (public and [SerializeField] fields, through System.Text.Json).
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions sOptions = MakeOptions();

		static JsonSerializerOptions MakeOptions()
		{
			JsonSerializerOptions o = new JsonSerializerOptions();
			o.IncludeFields = true;
			DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info =>
			{
				// Only object types are pruned, so dictionaries still serialize here, whereas
				// Unity's JsonUtility skips Dictionary fields.
				if (info.Kind != JsonTypeInfoKind.Object) return;
				for (int i = info.Properties.Count - 1; i >= 0; i--)
				{
					FieldInfo f = info.Properties[i].AttributeProvider as FieldInfo;
					if (f == null) info.Properties.RemoveAt(i);
				}
				foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				{
					if (!f.IsDefined(typeof(SerializeField), true)) continue;
					JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
					FieldInfo field = f;
					p.Get = obj => field.GetValue(obj);
					p.Set = (obj, v) => field.SetValue(obj, v);
					info.Properties.Add(p);
				}
			});
			o.TypeInfoResolver = resolver;
			return o;
		}

		public static T FromJson<T>(string json)
		{
			return (T)FromJson(json, typeof(T));
		}

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			return JsonSerializer.Deserialize(json, type, sOptions);
		}

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			JsonSerializerOptions o = new JsonSerializerOptions(sOptions);
			o.WriteIndented = prettyPrint;
			return JsonSerializer.Serialize(obj, obj.GetType(), o);
		}
	}
}
