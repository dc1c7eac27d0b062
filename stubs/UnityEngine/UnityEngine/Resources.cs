// Stand-in of the Unity engine: Resources (reads Assets/Resources, prefab files too; art the repo lacks loads as a blank
// placeholder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] sTextExtensions = { ".bytes", ".txt", ".xml", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt", ".lua" };
		static readonly string[] sImageExtensions = { ".png", ".jpg", ".jpeg", ".tga" };
		static readonly string[] sPrefabExtensions = { ".prefab" };
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		internal static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			string key = systemTypeInstance.FullName + ":" + path;
			Object cached;
			if (sCache.TryGetValue(key, out cached) && cached) return cached;
			Object o = LoadFrom(Root, path, systemTypeInstance);
			if ((object)o != null) sCache[key] = o;
			return o;
		}

		// Every asset of that type in the folder at path under Assets/Resources, its subfolders included.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> all = new List<Object>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return all.ToArray();
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
			{
				if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
				Object o = Load(Path.GetRelativePath(Root, file), systemTypeInstance);
				if (systemTypeInstance.IsInstanceOfType(o)) all.Add(o);
			}
			return all.ToArray();
		}

		// An asset from files under root: a data file gives a TextAsset, an image a Texture2D or Sprite, a prefab file
		// its objects (PrefabFile); anything else that is art gives a blank placeholder. Data (TextAsset) that is missing gives null.
		internal static Object LoadFrom(string root, string path, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(path);
			string basePath = Path.Combine(root, path);
			bool wantsText = type == typeof(TextAsset) || type == typeof(Object);
			if (wantsText)
			{
				string file = FindFile(basePath, sTextExtensions);
				if (file != null) return new TextAsset(name, File.ReadAllBytes(file));
				if (type == typeof(TextAsset)) return null;
			}
			if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Sprite) || type == typeof(Object))
			{
				string file = FindFile(basePath, sImageExtensions);
				if (file != null)
				{
					Texture2D tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
					tex.LoadImage(File.ReadAllBytes(file));
					tex.name = name;
					if (type != typeof(Sprite)) return tex;
					Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
					s.name = name;
					return s;
				}
			}
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				string file = FindFile(basePath, sPrefabExtensions);
				if (file != null) return PrefabFile.Read(file);
			}
			return Placeholder(name, type);
		}

		static string FindFile(string basePath, string[] extensions)
		{
			if (File.Exists(basePath) && Array.IndexOf(extensions, Path.GetExtension(basePath).ToLowerInvariant()) >= 0) return basePath;
			foreach (string ext in extensions)
			{
				if (File.Exists(basePath + ext)) return basePath + ext;
			}
			return null;
		}

		// A blank stand-in for art the repo lacks.
		internal static Object Placeholder(string name, Type type)
		{
			Object o;
			if (type == typeof(Object) || type == typeof(GameObject)) return GameObject.CreatePlaceholder(name);
			if (type == typeof(Sprite)) return Sprite.CreatePlaceholder(name);
			if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(4, 4, TextureFormat.RGBA32, false);
			else if (type == typeof(Material)) o = new Material(Shader.Find("Standard"));
			else if (type == typeof(Shader)) o = Shader.Find(name);
			else if (type == typeof(Font)) o = new Font(name);
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else if (type == typeof(AnimationClip)) o = new AnimationClip();
			else if (type == typeof(RuntimeAnimatorController)) o = new RuntimeAnimatorController();
			else if (type == typeof(Mesh)) o = new Mesh();
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return GameObject.CreatePlaceholder(name).AddComponent(type);
			else return null;
			o.name = name;
			o.mPlaceholder = true;
			return o;
		}

		// Loads at once; the request is done when it is handed back.
		public static ResourceRequest LoadAsync(string path)
		{
			ResourceRequest r = new ResourceRequest();
			r.mAsset = Load(path, typeof(Object));
			r.Finish();
			return r;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Finish();
			return op;
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object mAsset;

		public Object asset { get { return mAsset; } }
	}
}
