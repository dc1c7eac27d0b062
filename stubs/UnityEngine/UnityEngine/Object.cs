// Stand-in of the Unity engine: UnityEngine.Object (names, instance ids, destroy, instantiate, lookup).
#pragma warning disable SYSLIB0050
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId = 1;
		readonly int mInstanceId;
		string mName = "";
		internal bool mDestroyed;
		internal bool mDestroyPending;
		internal bool mPlaceholder;

		public Object()
		{
			mInstanceId = sNextId++;
		}

		public virtual string name
		{
			get { return mName; }
			set { mName = value ?? ""; }
		}

		public int GetInstanceID() { return mInstanceId; }

		public override int GetHashCode() { return mInstanceId; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object)) return false;
			return CompareBaseObjects(this, o);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal virtual bool IsLive { get { return !mDestroyed; } }

		static bool CompareBaseObjects(Object a, Object b)
		{
			bool aNull = (object)a == null || !a.IsLive;
			bool bNull = (object)b == null || !b.IsLive;
			if (aNull && bNull) return true;
			if (aNull || bNull) return false;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
		public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

		// ---- destroy ----
		// The object goes at the end of the frame, as in the engine.
		public static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.mDestroyed) return;
			EngineLoop.ScheduleDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj == null || obj.mDestroyed) return;
			EngineLoop.DestroyNow(obj);
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		internal virtual void OnDestroyNow()
		{
			mDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			// Unity keeps only a root object, or a component on one, and warns for any other; this
			// stub marks the root of the given object's hierarchy instead.
			if ((object)go != null) go.transform.root.gameObject.mDontDestroy = true;
		}

		// ---- lookup ----
		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EnumerateLive(type)) return o;
			return null;
		}

		static IEnumerable<Object> EnumerateLive(Type type)
		{
			foreach (GameObject go in EngineLoop.AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { yield return go; continue; }
				foreach (Component c in go.mComponents.ToArray())
				{
					if (c.IsLive && type.IsInstanceOfType(c)) yield return c;
				}
			}
		}

		// ---- instantiate ----
		public static Object Instantiate(Object original)
		{
			return CloneObject(original);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return CloneObject(original, parent, false);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return CloneObject(original, parent, instantiateInWorldSpace);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)CloneObject(original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)CloneObject(original, parent, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)CloneObject(original, parent, worldPositionStays);
		}

		static Object CloneObject(Object original)
		{
			return CloneObject(original, null, false);
		}

		static Object CloneObject(Object original, Transform parent, bool worldStays)
		{
			if ((object)original == null || !original.IsLive)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if ((object)srcComp != null) srcGo = srcComp.gameObject;
			if ((object)srcGo == null)
			{
				Object copy = original.CloneAsset();
				copy.ResetIdentity(original.name + "(Clone)");
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = srcGo.CloneHierarchy(map, pairs);
			clone.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> pair in pairs) CopySerialized(pair.Key, pair.Value, map);
			clone.mIsAsset = false;
			if ((object)parent != null) clone.transform.SetParent(parent, worldStays);
			else EngineLoop.RegisterRoot(clone);
			clone.WakeHierarchy();
			if ((object)srcComp != null) return map[srcComp];
			return clone;
		}

		// A copy of an asset (not a scene object); kinds that hold buffers copy them.
		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

		void ResetIdentity(string newName)
		{
			FieldInfo f = typeof(Object).GetField("mInstanceId", BindingFlags.Instance | BindingFlags.NonPublic);
			f.SetValue(this, sNextId++);
			mName = newName;
			mDestroyed = false;
			mDestroyPending = false;
		}

		static readonly Dictionary<Type, FieldInfo[]> sFieldCache = new Dictionary<Type, FieldInfo[]>();

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool IsUnityEvent(Type t)
		{
			for (Type b = t; b != null; b = b.BaseType)
			{
				if (b.Name == "UnityEventBase" && IsEngineType(b)) return true;
			}
			return false;
		}

		// The fields the engine copies on Instantiate: a script's public and [SerializeField] fields; the engine's
		// own components keep all their state but their event listeners and what they mark [NonSerialized].
		static FieldInfo[] CopiedFields(Type t)
		{
			FieldInfo[] fields;
			lock (sFieldCache)
			{
				if (sFieldCache.TryGetValue(t, out fields)) return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type cur = t; cur != null && cur != typeof(MonoBehaviour) && cur != typeof(Behaviour) && cur != typeof(Component); cur = cur.BaseType)
			{
				bool engine = IsEngineType(cur);
				foreach (FieldInfo f in cur.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (engine && IsUnityEvent(f.FieldType)) continue;
					if (f.IsNotSerialized) continue;
					if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			lock (sFieldCache) sFieldCache[t] = fields;
			return fields;
		}

		// The engine copies through its serializer, so a script that listens to it hears both ends.
		static void CopySerialized(Component src, Component dst, Dictionary<Object, Object> map)
		{
			ISerializationCallbackReceiver before = src as ISerializationCallbackReceiver;
			if (before != null) before.OnBeforeSerialize();
			foreach (FieldInfo f in CopiedFields(src.GetType()))
			{
				object v = f.GetValue(src);
				object nv;
				if (CopyValue(v, f.FieldType, map, 0, out nv)) f.SetValue(dst, nv);
			}
			ISerializationCallbackReceiver after = dst as ISerializationCallbackReceiver;
			if (after != null) after.OnAfterDeserialize();
		}

		// Copies one serialized value, pointing references into the copied hierarchy at their copies;
		// false when the engine would not copy it.
		static bool CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			// A null string or plain class stays null in this stub; Unity's serializer gives an
			// empty string or a new instance.
			if (v == null) return true;
			Object ov = v as Object;
			if ((object)ov != null)
			{
				Object mapped;
				if (map.TryGetValue(ov, out mapped)) result = mapped;
				return true;
			}
			Type vt = v.GetType();
			// Any struct is copied here whether it is [Serializable] or not, unlike Unity, which
			// skips script structs without it.
			if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return true;
			if (v is Delegate) return false;
			if (depth > 7) return false;
			// The copied event comes out with no persistent listeners in this stub, unlike Unity,
			// whose copy keeps them.
			if (IsUnityEvent(vt))
			{
				result = Activator.CreateInstance(vt, true);
				return true;
			}
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = Array.CreateInstance(vt.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
				{
					object e;
					if (CopyValue(arr.GetValue(i), vt.GetElementType(), map, depth + 1, out e)) copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				System.Collections.IList src = (System.Collections.IList)v;
				System.Collections.IList dst = (System.Collections.IList)Activator.CreateInstance(vt);
				foreach (object e in src)
				{
					object ne;
					dst.Add(CopyValue(e, vt.GetGenericArguments()[0], map, depth + 1, out ne) ? ne : null);
				}
				result = dst;
				return true;
			}
			if (!vt.IsSerializable && !IsEngineType(vt)) return false;
			if (IsEngineType(vt)) return true;
			object obj;
			try
			{
				// The value's runtime type is kept here, where Unity, without
				// [SerializeReference], rebuilds the field's declared type.
				obj = Activator.CreateInstance(vt, true);
			}
			catch (MissingMethodException)
			{
				obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
			}
			for (Type cur = vt; cur != null && cur != typeof(object); cur = cur.BaseType)
			{
				foreach (FieldInfo f in cur.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsLiteral) continue;
					object fv;
					if (CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out fv)) f.SetValue(obj, fv);
				}
			}
			result = obj;
			return true;
		}
	}
}
