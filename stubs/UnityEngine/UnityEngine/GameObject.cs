// Stand-in of the Unity engine: GameObject (components, activation, lookup, placeholder prefabs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActiveSelf = true;
		internal bool mDontDestroy;
		internal bool mIsAsset;
		string mTag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false, false) { }

		public GameObject(string name, params Type[] components) : this(name, false, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool rect, bool asset)
		{
			this.name = name;
			mIsAsset = asset;
			mTransform = rect ? new RectTransform() : new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (!asset) EngineLoop.RegisterRoot(this);
		}

		// A blank stand-in for a prefab the repo lacks: its children and components appear when asked for.
		internal static GameObject CreatePlaceholder(string name)
		{
			GameObject go = new GameObject(name, true, true);
			go.mPlaceholder = true;
			return go;
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get { return mTag; } set { mTag = value; } }
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!mActiveSelf) return false;
				Transform p = mTransform.mParent;
				return (object)p == null ? !mIsAsset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) HierarchyActiveChanged(now);
		}

		internal void HierarchyActiveChanged(bool now)
		{
			foreach (Component c in mComponents.ToArray())
			{
				Behaviour b = c as Behaviour;
				if ((object)b != null && b.IsLive) b.OnHierarchyActive(now);
			}
			foreach (Transform child in mTransform.mChildren.ToArray())
			{
				if (child.gameObject.mActiveSelf && child.IsLive) child.gameObject.HierarchyActiveChanged(now);
			}
		}

		// Awake and OnEnable for everything active under this object (after Instantiate).
		internal void WakeHierarchy()
		{
			if (activeInHierarchy) HierarchyActiveChanged(true);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(mTransform is RectTransform))
				{
					ReplaceTransform(new RectTransform());
				}
				return mTransform;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			if (mPlaceholder) BindPlaceholderFields(c);
			InitSerializedFields(c);
			foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent rc = (RequireComponent)a;
				foreach (Type t in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
				{
					if (t != null && (object)GetComponentNoCreate(t) == null) AddComponent(t);
				}
			}
			Behaviour b = c as Behaviour;
			if ((object)b != null && activeInHierarchy) b.OnHierarchyActive(true);
			return c;
		}

		// As the engine's serializer leaves a new component: serialized arrays and lists empty, strings "".
		static void InitSerializedFields(Component c)
		{
			foreach (System.Reflection.FieldInfo f in UnsetSerializedFields(c))
			{
				Type ft = f.FieldType;
				if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
			}
		}

		// The game's serialized fields of a component (public or [SerializeField], up to the engine's own types) still unset.
		static IEnumerable<System.Reflection.FieldInfo> UnsetSerializedFields(Component c)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
			{
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && f.GetValue(c) == null) yield return f;
				}
			}
		}

		// A game component on a placeholder prefab gets what the prefab would have bound: each serialized object
		// field (a GameObject, a Transform or a component) is a blank child named after the field, and a serialized
		// array or list of such objects holds PLACEHOLDER_ELEMENTS blank children (the field's name and index), as
		// many as the game's fixed layouts read by position (the battle pass's reward cell: up to six premium
		// rewards). A game component made so binds only engine objects, so that bindings end.
		const int PLACEHOLDER_ELEMENTS = 6;
		static int sBindDepth;

		void BindPlaceholderFields(Component c)
		{
			sBindDepth++;
			try
			{
				BindFields(c);
			}
			finally
			{
				sBindDepth--;
			}
		}

		void BindFields(Component c)
		{
			foreach (System.Reflection.FieldInfo f in UnsetSerializedFields(c))
			{
				Type ft = f.FieldType;
				Type et = ft.IsArray && ft.GetArrayRank() == 1 ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
				if (!Bindable(et ?? ft, c)) continue;
				if (et == null)
				{
					f.SetValue(c, BlankChild(f.Name, ft));
					continue;
				}
				System.Collections.IList list = ft.IsArray ? (System.Collections.IList)Array.CreateInstance(et, PLACEHOLDER_ELEMENTS) : (System.Collections.IList)Activator.CreateInstance(ft);
				for (int i = 0; i < PLACEHOLDER_ELEMENTS; i++)
				{
					if (ft.IsArray) list[i] = BlankChild(f.Name + i, et);
					else list.Add(BlankChild(f.Name + i, et));
				}
				f.SetValue(c, list);
			}
		}

		bool Bindable(Type ft, Component c)
		{
			return !((ft.Assembly != typeof(GameObject).Assembly && sBindDepth > 1) || (ft != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || ft.IsAssignableFrom(c.GetType()))));
		}

		object BlankChild(string name, Type ft)
		{
			GameObject child = mTransform.Find(name).gameObject;
			if (ft == typeof(GameObject)) return child;
			return (object)child.GetComponentNoCreate(ft) ?? child.AddComponent(ft);
		}

		internal void AttachComponent(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
		}

		void ReplaceTransform(Transform t)
		{
			Transform old = mTransform;
			t.mGameObject = this;
			t.CopyFrom(old);
			int idx = mComponents.IndexOf(old);
			mComponents[idx] = t;
			mTransform = t;
			Transform p = old.mParent;
			if ((object)p != null)
			{
				int i = p.mChildren.IndexOf(old);
				p.mChildren[i] = t;
			}
			foreach (Transform child in t.mChildren) child.mParent = t;
			old.mDestroyed = true;
		}

		internal Component GetComponentNoCreate(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (c.IsLive && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			Component c = GetComponentNoCreate(type);
			if ((object)c == null && mPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters && AskedByGame())
			{
				c = AddComponent(type);
			}
			return c;
		}

		// True when the game's code (not the engine's own) asks: only the game's views bind to what they ask for.
		static bool AskedByGame()
		{
			System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(1, false);
			for (int i = 0; i < trace.FrameCount; i++)
			{
				System.Reflection.MethodBase m = trace.GetFrame(i).GetMethod();
				Type t = m == null ? null : m.DeclaringType;
				if (t == null || t == typeof(GameObject) || t == typeof(Component)) continue;
				return t.Assembly != typeof(GameObject).Assembly;
			}
			return true;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			GetComponents(list);
			return list.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in mComponents)
			{
				if (c.IsLive && c is T) results.Add((T)(object)c);
			}
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		internal Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component c = SearchInChildren(type, includeInactive);
			if ((object)c == null && mPlaceholder) c = GetComponent(type);
			return c;
		}

		Component SearchInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !mActiveSelf) return null;
			Component c = GetComponentNoCreate(type);
			if ((object)c != null) return c;
			foreach (Transform child in mTransform.mChildren)
			{
				if (!child.IsLive) continue;
				c = child.gameObject.SearchInChildren(type, includeInactive);
				if ((object)c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(includeInactive, list);
			return list.ToArray();
		}

		void CollectInChildren<T>(bool includeInactive, List<T> results)
		{
			if (!includeInactive && !mActiveSelf) return;
			foreach (Component c in mComponents)
			{
				if (c.IsLive && c is T) results.Add((T)(object)c);
			}
			foreach (Transform child in mTransform.mChildren.ToArray())
			{
				if (child.IsLive) child.gameObject.CollectInChildren(includeInactive, results);
			}
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		internal Component GetComponentInParent(Type type)
		{
			for (Transform t = mTransform; (object)t != null; t = t.mParent)
			{
				Component c = t.gameObject.GetComponentNoCreate(type);
				if ((object)c != null) return c;
			}
			return null;
		}

		// ---- lookup ----
		public static GameObject Find(string name)
		{
			return EngineLoop.FindActive(name);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().mesh = new Mesh();
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			else go.AddComponent<MeshCollider>();
			return go;
		}

		internal override void OnDestroyNow()
		{
			base.OnDestroyNow();
			foreach (Component c in mComponents) c.mDestroyed = true;
		}

		// Copies this object and everything under it; map takes each original object to its copy.
		internal GameObject CloneHierarchy(Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(name, mTransform is RectTransform, true);
			copy.mPlaceholder = mPlaceholder;
			copy.mActiveSelf = mActiveSelf;
			copy.layer = layer;
			copy.mTag = mTag;
			copy.mTransform.CopyLocal(mTransform);
			map[this] = copy;
			map[mTransform] = copy.mTransform;
			foreach (Component c in mComponents)
			{
				if (c is Transform || !c.IsLive) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.AttachComponent(nc);
				Behaviour b = c as Behaviour;
				if ((object)b != null) ((Behaviour)nc).mEnabled = b.mEnabled;
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in mTransform.mChildren)
			{
				if (!child.IsLive) continue;
				GameObject cc = child.gameObject.CloneHierarchy(map, pairs);
				cc.mIsAsset = false;
				cc.mTransform.mParent = copy.mTransform;
				copy.mTransform.mChildren.Add(cc.mTransform);
			}
			return copy;
		}
	}

	public enum PrimitiveType
	{
		Sphere = 0,
		Capsule = 1,
		Cylinder = 2,
		Cube = 3,
		Plane = 4,
		Quad = 5
	}
}
