// Stand-in of the Unity engine: Material, Shader and MaterialPropertyBlock (named values held, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<int, object> mValues = new Dictionary<int, object>();
		readonly HashSet<string> mKeywords = new HashSet<string>();
		int mRenderQueue = -1;

		public Material(Shader shader)
		{
			this.shader = shader;
			if ((object)shader != null) name = shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<int, object> kv in source.mValues) mValues[kv.Key] = kv.Value;
			foreach (string k in source.mKeywords) mKeywords.Add(k);
			mRenderQueue = source.mRenderQueue;
		}

		public Shader shader { get; set; }

		internal override Object CloneAsset() { return new Material(this); }

		public int renderQueue
		{
			// With no queue set this reports 2000, where Unity falls back to the shader's own
			// queue.
			get { return mRenderQueue >= 0 ? mRenderQueue : 2000; }
			set { mRenderQueue = value; }
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void EnableKeyword(string keyword) { mKeywords.Add(keyword); }
		public void DisableKeyword(string keyword) { mKeywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return mKeywords.Contains(keyword); }

		public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
		/// <summary>
		/// True for every name once a shader is set, unlike Unity, which answers from the shader's
		/// own property list.
		/// </summary>
		public bool HasProperty(int nameID) { return (object)shader != null || mValues.ContainsKey(nameID); }

		T Get<T>(int id, T fallback)
		{
			object v;
			return mValues.TryGetValue(id, out v) && v is T ? (T)v : fallback;
		}

		public void SetFloat(string name, float value) { mValues[Shader.PropertyToID(name)] = value; }
		public void SetFloat(int nameID, float value) { mValues[nameID] = value; }
		public void SetInt(string name, int value) { mValues[Shader.PropertyToID(name)] = (float)value; }
		public void SetInt(int nameID, int value) { mValues[nameID] = (float)value; }
		public void SetColor(string name, Color value) { mValues[Shader.PropertyToID(name)] = value; }
		public void SetColor(int nameID, Color value) { mValues[nameID] = value; }
		public Color GetColor(string name) { return Get(Shader.PropertyToID(name), Color.white); }
		public Color GetColor(int nameID) { return Get(nameID, Color.white); }
		public void SetVector(string name, Vector4 value) { mValues[Shader.PropertyToID(name)] = value; }
		public Vector4 GetVector(string name) { return Get(Shader.PropertyToID(name), Vector4.zero); }
		public void SetTexture(string name, Texture value) { mValues[Shader.PropertyToID(name)] = value; }
		public void SetTexture(int nameID, Texture value) { mValues[nameID] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(Shader.PropertyToID(name), null); }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, int> sIds = new Dictionary<string, int>();
		static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();
		static readonly Dictionary<int, object> sGlobals = new Dictionary<int, object>();
		static readonly HashSet<string> sKeywords = new HashSet<string>();

		Shader() { }

		public static int globalMaximumLOD { get; set; } = int.MaxValue;

		// Shaders live in the engine's build; any name gives one (the stand-in draws nothing).
		public static Shader Find(string name)
		{
			Shader s;
			if (!sShaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				sShaders[name] = s;
			}
			return s;
		}

		public static int PropertyToID(string name)
		{
			lock (sIds)
			{
				int id;
				if (!sIds.TryGetValue(name, out id))
				{
					id = sIds.Count + 1;
					sIds[name] = id;
				}
				return id;
			}
		}

		public static void EnableKeyword(string keyword) { sKeywords.Add(keyword); }
		public static void DisableKeyword(string keyword) { sKeywords.Remove(keyword); }
		public static void SetGlobalVector(string name, Vector4 value) { sGlobals[PropertyToID(name)] = value; }
		public static void SetGlobalVector(int nameID, Vector4 value) { sGlobals[nameID] = value; }
		public static void SetGlobalColor(string name, Color value) { sGlobals[PropertyToID(name)] = value; }
		public static void SetGlobalColor(int nameID, Color value) { sGlobals[nameID] = value; }
	}

	public sealed class MaterialPropertyBlock
	{
		internal readonly Dictionary<int, object> mValues = new Dictionary<int, object>();

		public void SetFloat(string name, float value) { mValues[Shader.PropertyToID(name)] = value; }
		public void SetFloat(int nameID, float value) { mValues[nameID] = value; }
		public void SetColor(string name, Color value) { mValues[Shader.PropertyToID(name)] = value; }
		public void SetColor(int nameID, Color value) { mValues[nameID] = value; }
	}
}
