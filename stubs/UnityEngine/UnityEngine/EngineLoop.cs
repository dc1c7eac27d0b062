// Stand-in of the Unity engine: the player loop the engine runs (scenes, frames, messages, coroutines, Invoke,
// destroy) and the typed commands of the player (click PATH, type PATH TEXT, key NAME, wait N, dump, quit).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	// What the UI part of the engine adds to the player's commands: a description of an object for `dump`,
	// and what `click` and `type` do on it. Classes of this assembly that implement it are found by the loop;
	// others can be added with EngineLoop.AddCommandHandler.
	public interface IEngineCommandHandler
	{
		// Text to print after the object's name in `dump` (null or empty when it has nothing to show).
		string Describe(GameObject go);

		// True when the click was taken.
		bool Click(GameObject go);

		// True when the text was taken.
		bool Type(GameObject go, string text);
	}

	public static class EngineLoop
	{
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static readonly List<GameObject> sRoots = new List<GameObject>();
		static readonly List<IEngineCommandHandler> sHandlers = new List<IEngineCommandHandler>();
		static bool sHandlersFound;
		static string sActiveScene = "";
		static string sPendingScene;
		static readonly List<AsyncOperation> sSceneOperations = new List<AsyncOperation>();
		static bool sInFrame;
		static bool sQuit;
		static int sWaitFrames;

		static int sMainThread = -1;

		// The thread that runs the loop (the first to hand it scenes or frames).
		internal static bool OnMainThread
		{
			get { return sMainThread < 0 || sMainThread == Environment.CurrentManagedThreadId; }
		}

		static void ClaimMainThread()
		{
			if (sMainThread < 0) sMainThread = Environment.CurrentManagedThreadId;
		}

		// ---- scenes ----
		public static void RegisterScene(string name, Action build)
		{
			ClaimMainThread();
			sScenes[name] = build;
		}

		// An object of a scene file that the repo lacks, as the host's scene table builds it: a blank placeholder, so the
		// scripts added to it get blank placeholders for the serialized object fields that the table leaves unset, by the
		// walk that binds a placeholder prefab's.
		public static GameObject ScenePlaceholder(string name)
		{
			GameObject go = new GameObject(name);
			go.mPlaceholder = true;
			return go;
		}

		public static bool HasScene(string name)
		{
			return sScenes.ContainsKey(name);
		}

		public static string ActiveScene { get { return sActiveScene; } }

		// Loads at once outside a frame, else at the end of the current frame (as the engine does).
		public static void LoadScene(string name)
		{
			if (sInFrame) sPendingScene = name;
			else DoLoadScene(name);
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			op.mSceneName = name;
			sSceneOperations.Add(op);
			return op;
		}

		static void DoLoadScene(string name)
		{
			Action build;
			if (!sScenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in sRoots.ToArray())
			{
				if (!root.mDontDestroy) DestroyNow(root);
			}
			sActiveScene = name;
			build();
			SceneManagement.SceneManager.RaiseLoaded(name);
		}

		// ---- objects ----
		internal static void RegisterRoot(GameObject go)
		{
			if (!go.mIsAsset && !sRoots.Contains(go)) sRoots.Add(go);
		}

		internal static void UnregisterRoot(GameObject go)
		{
			sRoots.Remove(go);
		}

		internal static int RootIndex(GameObject go)
		{
			return sRoots.IndexOf(go);
		}

		internal static void SetRootIndex(GameObject go, int index)
		{
			if (!sRoots.Remove(go)) return;
			if (index < 0) index = 0;
			if (index > sRoots.Count) index = sRoots.Count;
			sRoots.Insert(index, go);
		}

		// The scene's root objects, in order.
		public static IList<GameObject> Roots { get { return sRoots.AsReadOnly(); } }

		// Every live object in the scene, parents before children.
		public static List<GameObject> AllGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in sRoots) Collect(root, list);
			return list;
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(go, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			if (go.mDestroyed) return;
			list.Add(go);
			foreach (Transform child in go.transform.mChildren) Collect(child.gameObject, list);
		}

		// GameObject.Find: a name anywhere, or a path from a root ("/A/B" or "A/B"); active objects only.
		internal static GameObject FindActive(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.IndexOf('/') >= 0)
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject root in sRoots)
				{
					if (root.name != first || !root.activeInHierarchy) continue;
					if (slash < 0) return root;
					Transform t = root.transform.Find(path.Substring(slash + 1));
					if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in AllGameObjects())
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		// The path `dump` prints: names from the root, "Name#k" for the k-th active sibling of that name.
		public static string PathOf(GameObject go)
		{
			StringBuilder sb = new StringBuilder();
			for (Transform t = go.transform; (object)t != null; t = t.mParent)
			{
				string seg = Segment(t.gameObject);
				sb.Insert(0, sb.Length == 0 ? seg : seg + "/");
			}
			return sb.ToString();
		}

		static IList<GameObject> Siblings(GameObject go)
		{
			Transform p = go.transform.mParent;
			if ((object)p == null) return sRoots;
			List<GameObject> list = new List<GameObject>();
			foreach (Transform c in p.mChildren) list.Add(c.gameObject);
			return list;
		}

		static string Segment(GameObject go)
		{
			int k = 0;
			foreach (GameObject s in Siblings(go))
			{
				if (s.name != go.name || !s.activeInHierarchy) continue;
				k++;
				if ((object)s == go) break;
			}
			return k <= 1 ? go.name : go.name + "#" + k;
		}

		static GameObject Pick(IList<GameObject> candidates, string seg)
		{
			string name = seg;
			int index = 1;
			bool exact = false;
			foreach (GameObject c in candidates)
			{
				if (c.name == seg && c.activeInHierarchy) { exact = true; break; }
			}
			int hash = seg.LastIndexOf('#');
			if (!exact && hash > 0 && int.TryParse(seg.Substring(hash + 1), out index))
			{
				name = seg.Substring(0, hash);
			}
			else
			{
				index = 1;
			}
			int k = 0;
			foreach (GameObject c in candidates)
			{
				if (c.name != name || c.mDestroyed || !c.activeInHierarchy) continue;
				if (++k == index) return c;
			}
			return null;
		}

		// Finds the active object at a path that `dump` prints.
		public static GameObject FindByPath(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string[] segs = path.Trim().Trim('/').Split('/');
			GameObject cur = Pick(sRoots, segs[0]);
			for (int i = 1; i < segs.Length && (object)cur != null; i++)
			{
				List<GameObject> children = new List<GameObject>();
				foreach (Transform c in cur.transform.mChildren) children.Add(c.gameObject);
				cur = Pick(children, segs[i]);
			}
			return cur;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

		// The message method of that name with no parameter, looked up once per type.
		static MethodInfo FindMessage(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsAbstract || m.ContainsGenericParameters) continue;
					if (m.GetParameters().Length == 0) { found = m; break; }
				}
			}
			sMethods[key] = found;
			return found;
		}

		internal static bool HasMessage(MonoBehaviour mb, string name)
		{
			return FindMessage(mb.GetType(), name) != null;
		}

		static object Invoke(MethodInfo m, MonoBehaviour mb, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, mb);
			}
			catch (Exception e)
			{
				Debug.LogException(e, mb);
			}
			return null;
		}

		// Calls a message such as Awake or Update; one that returns IEnumerator runs as a coroutine.
		internal static void CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMessage(mb.GetType(), name);
			if (m == null) return;
			object r = Invoke(m, mb, null);
			IEnumerator routine = r as IEnumerator;
			if (routine != null && mb.IsLive) StartCoroutine(mb, routine, name);
		}

		// A message to the awake scripts of an object (the engine's notices about its transform).
		internal static void SendToAwake(GameObject go, string name)
		{
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && mb.mAwoken && mb.IsLive) CallMessage(mb, name);
			}
		}

		internal static IEnumerator InvokeForEnumerator(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMessage(mb.GetType(), name);
			if (m == null) return null;
			return m.Invoke(mb, null) as IEnumerator;
		}

		// ---- coroutines ----
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.IsLive || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine, methodName);
			sCoroutines.Add(co);
			Advance(co, false, true);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in sCoroutines)
			{
				if ((object)co.mOwner == owner && co.mRoot == routine) co.mDone = true;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in sCoroutines)
			{
				if ((object)co.mOwner != owner) continue;
				if (methodName == null || co.mMethodName == methodName) co.mDone = true;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.mWait;
			if (w is WaitForEndOfFrame)
			{
				return endOfFrame && (Time.frameCount > co.mYieldFrame || !co.mYieldedAtEnd);
			}
			if (endOfFrame) return false;
			if (Time.frameCount <= co.mYieldFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.mWaitUntil;
			Coroutine other = w as Coroutine;
			if (other != null) return other.mDone;
			CustomYieldInstruction custom = w as CustomYieldInstruction;
			if (custom != null) return !custom.keepWaiting;
			AsyncOperation op = w as AsyncOperation;
			if (op != null) return op.isDone;
			return true;
		}

		static void Advance(Coroutine co, bool endOfFrame, bool first)
		{
			if (co.mDone) return;
			if (!co.mOwner.IsLive)
			{
				co.mDone = true;
				return;
			}
			if (!first && !Ready(co, endOfFrame)) return;
			co.mWait = null;
			while (!co.mDone)
			{
				IEnumerator top = co.mStack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, co.mOwner);
					co.mDone = true;
					return;
				}
				if (co.mDone) return;
				if (!moved)
				{
					co.mStack.Pop();
					if (co.mStack.Count == 0)
					{
						co.mDone = true;
						return;
					}
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null && !(y is CustomYieldInstruction))
				{
					co.mStack.Push(nested);
					continue;
				}
				co.mWait = y;
				co.mYieldFrame = Time.frameCount;
				co.mYieldedAtEnd = endOfFrame;
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null) co.mWaitUntil = Time.time + ws.m_Seconds;
				return;
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in sCoroutines.ToArray()) Advance(co, endOfFrame, false);
			sCoroutines.RemoveAll(c => c.mDone);
		}

		// ---- Invoke ----
		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
			public bool cancelled;
		}

		static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.at = Time.time + Math.Max(0f, time);
			e.repeat = repeat;
			sInvokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in sInvokes)
			{
				if ((object)e.owner == owner && (method == null || e.method == method)) e.cancelled = true;
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in sInvokes.ToArray())
			{
				if (e.cancelled) continue;
				if (!e.owner.IsLive)
				{
					e.cancelled = true;
					continue;
				}
				if (Time.time < e.at) continue;
				if (e.repeat > 0f) e.at += e.repeat;
				else e.cancelled = true;
				MethodInfo m = FindMessage(e.owner.GetType(), e.method);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
					e.cancelled = true;
					continue;
				}
				Invoke(m, e.owner, null);
			}
			sInvokes.RemoveAll(e => e.cancelled);
		}

		// ---- destroy ----
		static readonly List<Object> sPendingDestroy = new List<Object>();

		internal static void ScheduleDestroy(Object obj)
		{
			if (obj.mDestroyPending) return;
			obj.mDestroyPending = true;
			sPendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (sPendingDestroy.Count > 0)
			{
				Object[] batch = sPendingDestroy.ToArray();
				sPendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				if (go.activeInHierarchy) go.HierarchyActiveChanged(false);
				List<GameObject> all = Subtree(go);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.mComponents.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if ((object)mb == null || mb.mDestroyed) continue;
						StopCoroutines(mb, null);
						CancelInvoke(mb, null);
						if (mb.mAwoken) CallMessage(mb, "OnDestroy");
					}
				}
				Transform p = go.transform.mParent;
				if ((object)p != null) p.mChildren.Remove(go.transform);
				else UnregisterRoot(go);
				foreach (GameObject g in all) g.OnDestroyNow();
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if ((object)mb != null)
				{
					mb.DoDisable();
					StopCoroutines(mb, null);
					CancelInvoke(mb, null);
					if (mb.mAwoken) CallMessage(mb, "OnDestroy");
				}
				if ((object)comp.mGameObject != null) comp.mGameObject.mComponents.Remove(comp);
				comp.mDestroyed = true;
				return;
			}
			obj.OnDestroyNow();
		}

		// ---- the frame ----
		static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in sRoots.ToArray()) CollectBehaviours(root, list);
			return list;
		}

		static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.mActiveSelf || go.mDestroyed) return;
			foreach (Component c in go.mComponents)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && mb.mEnabled && !mb.mDestroyed) list.Add(mb);
			}
			foreach (Transform child in go.transform.mChildren) CollectBehaviours(child.gameObject, list);
		}

		static void CallAll(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (mb.mStarted && mb.isActiveAndEnabled) CallMessage(mb, message);
			}
		}

		// Runs one frame: Start, Update, Invoke, coroutines, LateUpdate, destroy, canvases, OnGUI, end of frame.
		public static void Step()
		{
			ClaimMainThread();
			FindHandlers();
			Application.DeliverOtherThreadLogs();
			sInFrame = true;
			try
			{
				// Time advances by a fixed 1/FrameRate each frame, whatever the wall clock did:
				// 1/30 s at the default rate. Unity measures the time that really elapsed.
				float dt = 1f / FrameRate;
				Time.BeginFrame(dt);
				Input.BeginFrame();
				List<MonoBehaviour> list = ActiveBehaviours();
				foreach (MonoBehaviour mb in list)
				{
					if (mb.mStarted || !mb.isActiveAndEnabled) continue;
					mb.mStarted = true;
					CallMessage(mb, "Start");
				}
				// No FixedUpdate or physics step runs in this frame, unlike Unity's player loop.
				CallAll(list, "Update");
				RunInvokes();
				StepCoroutines(false);
				CallAll(list, "LateUpdate");
				ProcessDestroys();
				Canvas.RaiseWillRender();
				list = ActiveBehaviours();
				GUI.BeginFrame();
				// OnGUI is called once a frame here. Unity calls it at least twice a frame, once
				// for layout and once for repaint, and once more for each input event.
				foreach (MonoBehaviour mb in list)
				{
					if (mb.mStarted && mb.isActiveAndEnabled && HasMessage(mb, "OnGUI")) CallMessage(mb, "OnGUI");
				}
				GUI.EndFrame();
				StepCoroutines(true);
				ProcessDestroys();
				foreach (AsyncOperation op in sSceneOperations.ToArray())
				{
					if (!op.allowSceneActivation)
					{
						op.mProgress = 0.9f;
						continue;
					}
					sSceneOperations.Remove(op);
					DoLoadScene(op.mSceneName);
					op.Finish();
				}
				if (sPendingScene != null)
				{
					string name = sPendingScene;
					sPendingScene = null;
					DoLoadScene(name);
				}
			}
			finally
			{
				sInFrame = false;
			}
		}

		// Frames a second the loop runs at: Application.targetFrameRate, else 30.
		public static int FrameRate
		{
			get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; }
		}

		public static bool QuitRequested { get { return sQuit; } }

		internal static void RequestQuit() { sQuit = true; }

		// Runs frames at the frame rate until `quit`, Application.Quit or the end of the input;
		// the player's commands are read from input, one a line, and run between frames.
		public static void Run(TextReader input)
		{
			ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
			bool inputEnded = false;
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null) lines.Enqueue(line);
				inputEnded = true;
			});
			reader.IsBackground = true;
			reader.Start();
			Stopwatch clock = Stopwatch.StartNew();
			double next = 0;
			while (!sQuit)
			{
				string command;
				while (sWaitFrames == 0 && !sQuit && lines.TryDequeue(out command)) RunCommand(command);
				if (sQuit) break;
				if (sWaitFrames == 0 && inputEnded && lines.IsEmpty) break;
				Step();
				if (sWaitFrames > 0) sWaitFrames--;
				next += 1.0 / FrameRate;
				double wait = next - clock.Elapsed.TotalSeconds;
				if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
				else if (wait < -1.0) next = clock.Elapsed.TotalSeconds;
			}
			Quit();
		}

		// The end of the program: OnApplicationQuit to every behaviour.
		public static void Quit()
		{
			sQuit = true;
			// Only OnApplicationQuit is sent here. Unity then disables and destroys the scene's
			// objects, which also calls OnDisable and OnDestroy.
			foreach (MonoBehaviour mb in ActiveBehaviours()) CallMessage(mb, "OnApplicationQuit");
		}

		// ---- the player's commands ----
		public static void AddCommandHandler(IEngineCommandHandler handler)
		{
			FindHandlers();
			sHandlers.Add(handler);
		}

		static void FindHandlers()
		{
			if (sHandlersFound) return;
			sHandlersFound = true;
			foreach (Type t in typeof(EngineLoop).Assembly.GetTypes())
			{
				if (t.IsAbstract || t.IsInterface || !typeof(IEngineCommandHandler).IsAssignableFrom(t)) continue;
				if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) continue;
				sHandlers.Add((IEngineCommandHandler)Activator.CreateInstance(t, true));
			}
		}

		// Runs one command line: click PATH, type PATH TEXT, key NAME, wait N, dump, quit.
		public static void RunCommand(string line)
		{
			FindHandlers();
			if (line == null) return;
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (verb)
			{
				case "click":
				{
					if (rest.StartsWith(GuiRoot + "/"))
					{
						GUI.sPendingClicks.Add(rest.Substring(GuiRoot.Length + 1));
						return;
					}
					GameObject go = FindByPath(rest);
					if ((object)go == null)
					{
						Console.WriteLine("click: no active object at " + rest);
						return;
					}
					bool taken = false;
					foreach (IEngineCommandHandler h in sHandlers.ToArray())
					{
						if (h.Click(go)) { taken = true; break; }
					}
					if (!taken) Console.WriteLine("click: nothing takes a click at " + rest);
					return;
				}
				case "type":
				{
					GameObject go = null;
					string text = "";
					string[] words = rest.Split(' ');
					for (int n = words.Length; n >= 1 && (object)go == null; n--)
					{
						go = FindByPath(string.Join(" ", words, 0, n));
						if ((object)go != null) text = n < words.Length ? string.Join(" ", words, n, words.Length - n) : "";
					}
					if ((object)go == null)
					{
						Console.WriteLine("type: no active object at " + rest);
						return;
					}
					bool taken = false;
					foreach (IEngineCommandHandler h in sHandlers.ToArray())
					{
						if (h.Type(go, text)) { taken = true; break; }
					}
					if (!taken) Console.WriteLine("type: nothing takes text at " + PathOf(go));
					return;
				}
				case "key":
				{
					KeyCode key;
					if (!Enum.TryParse(rest, true, out key) || int.TryParse(rest, out _))
					{
						Console.WriteLine("key: no key named " + rest);
						return;
					}
					Input.Press(key);
					return;
				}
				case "wait":
				{
					int n;
					if (!int.TryParse(rest, out n) || n < 0)
					{
						Console.WriteLine("wait: give a number of frames");
						return;
					}
					sWaitFrames = n;
					return;
				}
				case "dump":
					Dump(Console.Out);
					return;
				case "quit":
					sQuit = true;
					return;
				default:
					Console.WriteLine("unknown command: " + verb + " (click PATH, type PATH TEXT, key NAME, wait N, dump, quit)");
					return;
			}
		}

		// The active objects as a tree, two spaces a level, each with what the handlers tell of it.
		public static void Dump(TextWriter writer)
		{
			FindHandlers();
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in sRoots.ToArray())
			{
				if (root.activeInHierarchy) DumpObject(root, 0, sb);
			}
			if (GUI.sLastFrame.Count > 0)
			{
				sb.Append(GuiRoot).Append('\n');
				foreach (string control in GUI.sLastFrame) sb.Append("  ").Append(control).Append('\n');
			}
			writer.Write(sb.ToString());
			writer.Flush();
		}

		// The immediate-mode controls of the last OnGUI pass, as `dump` lists them; `click OnGUI/LABEL` presses one.
		const string GuiRoot = "OnGUI";

		static void DumpObject(GameObject go, int depth, StringBuilder sb)
		{
			sb.Append(' ', depth * 2).Append(Segment(go));
			foreach (IEngineCommandHandler h in sHandlers)
			{
				string d = h.Describe(go);
				if (!string.IsNullOrEmpty(d)) sb.Append(' ').Append(d);
			}
			sb.Append('\n');
			foreach (Transform child in go.transform.mChildren.ToArray())
			{
				if (child.gameObject.activeInHierarchy) DumpObject(child.gameObject, depth + 1, sb);
			}
		}
	}
}
