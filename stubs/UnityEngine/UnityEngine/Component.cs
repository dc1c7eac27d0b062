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

		public bool CompareTag(string tag) { return mGameObject.CompareTag(tag); }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public bool TryGetComponent<T>(out T component) { return mGameObject.TryGetComponent(out component); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public void GetComponents<T>(List<T> results) { mGameObject.GetComponents(results); }
		public Component[] GetComponents(Type type) { return mGameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(List<T> results) { mGameObject.GetComponentsInChildren(results); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { mGameObject.GetComponentsInChildren(includeInactive, results); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return mGameObject.GetComponentInParent(type); }
		public T[] GetComponentsInParent<T>() { return mGameObject.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return mGameObject.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { mGameObject.BroadcastMessage(methodName, parameter, options); }
	}
}
