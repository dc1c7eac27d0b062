// Stand-in of the Unity engine: Transform (hierarchy, local and world position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		internal Vector3 mLocalPosition = Vector3.zero;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.mParent != null) t = t.mParent;
				return t;
			}
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= mChildren.Count) throw new System.Exception("Transform child out of bounds");
			return mChildren[index];
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy, so children added or removed during the loop are not seen, unlike
			// Unity, which reads the live children by index.
			return new List<Transform>(mChildren).GetEnumerator();
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == (object)mParent) return;
			for (Transform t = p; (object)t != null; t = t.mParent)
			{
				if ((object)t == this) return;
			}
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			if ((object)mParent != null) mParent.mChildren.Remove(this);
			else EngineLoop.UnregisterRoot(gameObject);
			mParent = p;
			if ((object)p != null)
			{
				p.mChildren.Add(this);
				gameObject.mIsAsset = false;
			}
			else
			{
				gameObject.mIsAsset = false;
				EngineLoop.RegisterRoot(gameObject);
			}
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				mLocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			OnParentChanged();
			bool nowActive = gameObject.activeInHierarchy;
			if (wasActive != nowActive) gameObject.HierarchyActiveChanged(nowActive);
		}

		// OnTransformParentChanged to the scripts of the moved object and of everything under it.
		internal virtual void OnParentChanged()
		{
			if ((object)mGameObject == null || !mGameObject.activeInHierarchy) return;
			foreach (GameObject go in EngineLoop.Subtree(mGameObject)) EngineLoop.SendToAwake(go, "OnTransformParentChanged");
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public int GetSiblingIndex()
		{
			return (object)mParent == null ? EngineLoop.RootIndex(gameObject) : mParent.mChildren.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			if ((object)mParent == null)
			{
				EngineLoop.SetRootIndex(gameObject, index);
				return;
			}
			List<Transform> list = mParent.mChildren;
			list.Remove(this);
			if (index < 0) index = 0;
			if (index > list.Count) index = list.Count;
			list.Insert(index, this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		// Finds a child by name or by path "a/b/c"; on a placeholder object, a missing child is made blank.
		public Transform Find(string n)
		{
			if (n == null) return null;
			Transform cur = this;
			string[] parts = n.Split('/');
			foreach (string part in parts)
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in cur.mChildren)
				{
					if (c.IsLive && c.gameObject.name == part) { next = c; break; }
				}
				if ((object)next == null)
				{
					if (!cur.gameObject.mPlaceholder) return null;
					GameObject child = new GameObject(part, true, true);
					child.mPlaceholder = true;
					child.transform.SetParent(cur, false);
					next = child.transform;
				}
				cur = next;
			}
			return cur;
		}

		public Transform FindChild(string n) { return Find(n); }

		// ---- local values ----
		internal virtual Vector3 GetLocalPosition() { return mLocalPosition; }
		internal virtual void SetLocalPosition(Vector3 v) { mLocalPosition = v; }

		public Vector3 localPosition
		{
			get { return GetLocalPosition(); }
			set { SetLocalPosition(value); }
		}

		public Quaternion localRotation
		{
			get { return mLocalRotation; }
			set { mLocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return mLocalRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		// ---- world values ----
		public Vector3 position
		{
			get { return (object)mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = (object)mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { localRotation = (object)mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			get { return (object)mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mLocalRotation * Vector3.Scale(mLocalScale, p) + localPosition;
			return (object)mParent == null ? v : mParent.TransformPoint(v);
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = (object)mParent == null ? p : mParent.InverseTransformPoint(p);
			v = Quaternion.Inverse(mLocalRotation) * (v - localPosition);
			return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
		}

		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulers)
		{
			localRotation = mLocalRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		internal void CopyLocal(Transform other)
		{
			mLocalPosition = other.mLocalPosition;
			mLocalRotation = other.mLocalRotation;
			mLocalScale = other.mLocalScale;
			CopyLayout(other);
		}

		internal virtual void CopyLayout(Transform other) { }

		// Takes over the place and children of the Transform this one replaces.
		internal void CopyFrom(Transform old)
		{
			mParent = old.mParent;
			CopyLocal(old);
			if (old.GetType() != GetType()) SetLocalPosition(old.GetLocalPosition());
			mChildren.AddRange(old.mChildren);
			name = old.name;
		}
	}
}
