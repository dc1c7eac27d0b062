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

		// The game's serialized fields of a component (public or [SerializeField], up to the engine's own types) still unset;
		// with nullSlots, also an array that the field's initializer sized and left with empty slots only.
		static IEnumerable<System.Reflection.FieldInfo> UnsetSerializedFields(Component c, bool nullSlots = false)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
			{
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && (v == null || nullSlots && v is object[] a && a.Length > 0 && Array.TrueForAll(a, x => x == null))) yield return f;
				}
			}
		}

		// A game component on a placeholder prefab gets what the prefab would have bound: each serialized object
		// field (a GameObject, a Transform or a component) is a blank child named after the field, and a serialized
		// array or list of such objects holds PLACEHOLDER_ELEMENTS blank children (the field's name and index), as
		// many as the game's fixed layouts read by position (the battle pass's reward cell: up to six premium
		// rewards), or, sized by its initializer, one in each slot. A game component made so binds only engine objects,
		// so that bindings end.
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
			foreach (System.Reflection.FieldInfo f in UnsetSerializedFields(c, true))
			{
				Type ft = f.FieldType;
				Type et = ft.IsArray && ft.GetArrayRank() == 1 ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
				if (!Bindable(et ?? ft, c)) continue;
				if (et == null)
				{
					f.SetValue(c, BlankChild(f.Name, ft));
					continue;
				}
				Array sized = f.GetValue(c) as Array;
				System.Collections.IList list = ft.IsArray ? (System.Collections.IList)(sized ?? Array.CreateInstance(et, PLACEHOLDER_ELEMENTS)) : (System.Collections.IList)Activator.CreateInstance(ft);
				for (int i = 0; i < (sized != null ? sized.Length : PLACEHOLDER_ELEMENTS); i++)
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
			if ((object)c == null && mPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters && AskedByGame(type))
			{
				c = AddComponent(type);
			}
			return c;
		}

		// True when the game's code (not the engine's own) asks to use what it gets: only the game's views bind to what
		// they ask for. Code that only tests whether the object holds a T (each GetComponent<T> of the method goes
		// straight into a test against null) gets none: a prefab holds such a component only where it was put (a
		// marker), and the code adds it itself where it needs one (a row's click handler).
		static bool AskedByGame(Type type)
		{
			System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(1, false);
			for (int i = 0; i < trace.FrameCount; i++)
			{
				System.Reflection.MethodBase m = trace.GetFrame(i).GetMethod();
				Type t = m == null ? null : m.DeclaringType;
				if (t == null || t == typeof(GameObject) || t == typeof(Component)) continue;
				return t.Assembly != typeof(GameObject).Assembly && !TestsPresenceOnly(m, type);
			}
			return true;
		}

		static readonly Dictionary<(System.Reflection.MethodBase, Type), bool> sPresenceTests = new Dictionary<(System.Reflection.MethodBase, Type), bool>();
		static Dictionary<short, System.Reflection.Emit.OpCode> sOpCodes;

		// Walks the method's IL: true when it calls GetComponent<type> and every such answer is at once compared with
		// null (== or != against null, or the truth test of an Object).
		static bool TestsPresenceOnly(System.Reflection.MethodBase m, Type type)
		{
			bool only;
			if (sPresenceTests.TryGetValue((m, type), out only)) return only;
			if (sOpCodes == null)
			{
				sOpCodes = new Dictionary<short, System.Reflection.Emit.OpCode>();
				foreach (System.Reflection.FieldInfo f in typeof(System.Reflection.Emit.OpCodes).GetFields())
				{
					System.Reflection.Emit.OpCode op = (System.Reflection.Emit.OpCode)f.GetValue(null);
					sOpCodes[op.Value] = op;
				}
			}
			System.Reflection.MethodBody body = m.GetMethodBody();
			byte[] il = body == null ? new byte[0] : body.GetILAsByteArray();
			List<KeyValuePair<System.Reflection.Emit.OpCode, System.Reflection.MethodBase>> code = new List<KeyValuePair<System.Reflection.Emit.OpCode, System.Reflection.MethodBase>>();
			for (int pos = 0; pos < il.Length; )
			{
				short value = il[pos] == 0xFE ? (short)(0xFE00 | il[pos + 1]) : il[pos];
				pos += il[pos] == 0xFE ? 2 : 1;
				System.Reflection.Emit.OpCode op = sOpCodes[value];
				System.Reflection.MethodBase target = null;
				if (op.OperandType == System.Reflection.Emit.OperandType.InlineMethod)
				{
					try
					{
						target = m.Module.ResolveMethod(BitConverter.ToInt32(il, pos), m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null);
					}
					catch (ArgumentException)
					{
					}
				}
				code.Add(new KeyValuePair<System.Reflection.Emit.OpCode, System.Reflection.MethodBase>(op, target));
				switch (op.OperandType)
				{
					case System.Reflection.Emit.OperandType.InlineNone: break;
					case System.Reflection.Emit.OperandType.ShortInlineBrTarget:
					case System.Reflection.Emit.OperandType.ShortInlineI:
					case System.Reflection.Emit.OperandType.ShortInlineVar: pos += 1; break;
					case System.Reflection.Emit.OperandType.InlineVar: pos += 2; break;
					case System.Reflection.Emit.OperandType.InlineI8:
					case System.Reflection.Emit.OperandType.InlineR: pos += 8; break;
					case System.Reflection.Emit.OperandType.InlineSwitch: pos += 4 + 4 * BitConverter.ToInt32(il, pos); break;
					default: pos += 4; break;
				}
			}
			only = false;
			for (int i = 0; i < code.Count; i++)
			{
				System.Reflection.MethodBase target = code[i].Value;
				if (target == null || target.Name != "GetComponent" || !target.IsGenericMethod || target.GetGenericArguments()[0] != type) continue;
				int next = i + 1 < code.Count && code[i + 1].Key == System.Reflection.Emit.OpCodes.Ldnull ? i + 2 : i + 1;
				System.Reflection.MethodBase test = next < code.Count ? code[next].Value : null;
				only = test != null && test.DeclaringType == typeof(Object) && (test.Name == "op_Equality" || test.Name == "op_Inequality" || test.Name == "op_Implicit");
				if (!only) break;
			}
			sPresenceTests[(m, type)] = only;
			return only;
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
