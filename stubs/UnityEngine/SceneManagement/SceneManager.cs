// Stand-in of the Unity engine: SceneManager and Scene (scenes are built from the host's scene table, see EngineLoop).
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string mName;

		internal Scene(string name) { mName = name; }

		public string name { get { return mName ?? ""; } }
		public string path { get { return string.IsNullOrEmpty(mName) ? "" : "Assets/Scenes/" + mName + ".unity"; } }
		public bool isLoaded { get { return !string.IsNullOrEmpty(mName) && mName == EngineLoop.ActiveScene; } }
		public bool IsValid() { return !string.IsNullOrEmpty(mName) && EngineLoop.HasScene(mName); }
		public int buildIndex { get { return -1; } }

		public GameObject[] GetRootGameObjects()
		{
			return new System.Collections.Generic.List<GameObject>(EngineLoop.Roots).ToArray();
		}

		public static bool operator ==(Scene a, Scene b) { return a.name == b.name; }
		public static bool operator !=(Scene a, Scene b) { return a.name != b.name; }
		public override bool Equals(object other) { return other is Scene && ((Scene)other).name == name; }
		public override int GetHashCode() { return name.GetHashCode(); }
	}

	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCount { get { return 1; } }

		public static Scene GetActiveScene() { return new Scene(EngineLoop.ActiveScene); }

		public static Scene GetSceneByName(string name)
		{
			return EngineLoop.HasScene(name) ? new Scene(name) : new Scene(null);
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			EngineLoop.LoadScene(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return EngineLoop.LoadSceneAsync(sceneName);
		}

		internal static void RaiseLoaded(string name)
		{
			if (sceneLoaded != null) sceneLoaded(new Scene(name), LoadSceneMode.Single);
		}
	}
}
