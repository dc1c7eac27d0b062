// Stand-in of the Unity engine: Component (a part of a GameObject).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		internal override bool IsLive { get { return !mDestroyed && (object)mGameObject != null && !mGameObject.mDestroyed; } }

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return (object)mGameObject == null ? null : mGameObject.transform; } }

		public override string name
		{
			get { return (object)mGameObject == null ? base.name : mGameObject.name; }
			set { if ((object)mGameObject == null) base.name = value; else mGameObject.name = value; }
		}

		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public void GetComponents<T>(List<T> results) { mGameObject.GetComponents(results); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
	}
}
