// Stand-in of the Unity engine's UI event system (UnityEngine.EventSystems): sends an event to the handler components of an object or of its nearest parent that has one.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);

		public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);

		public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);

		public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);

		public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);

		public static readonly EventFunction<ISelectHandler> selectHandler = (h, d) => h.OnSelect(d);

		public static readonly EventFunction<IDeselectHandler> deselectHandler = (h, d) => h.OnDeselect(d);

		public static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit(d);

		// The components of target that implement T and are live (an enabled behaviour on an active object).
		private static List<T> GetEventList<T>(GameObject target) where T : IEventSystemHandler
		{
			List<T> handlers = new List<T>();
			if (target == null || !target.activeInHierarchy)
			{
				return handlers;
			}
			foreach (Component component in target.GetComponents<Component>())
			{
				if (!(component is T))
				{
					continue;
				}
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null && !behaviour.isActiveAndEnabled)
				{
					continue;
				}
				handlers.Add((T)(object)component);
			}
			return handlers;
		}

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = GetEventList<T>(target);
			foreach (T handler in handlers)
			{
				// A handler destroyed by an earlier one in this pass is skipped.
				UnityEngine.Object unityObject = handler as UnityEngine.Object;
				if (unityObject == null)
				{
					continue;
				}
				try
				{
					functor(handler, eventData);
				}
				catch (Exception e)
				{
					// The engine logs a failing handler and goes on with the others.
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			return GetEventList<T>(go).Count > 0;
		}

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null)
			{
				return null;
			}
			Transform t = root.transform;
			while (t != null)
			{
				if (CanHandleEvent<T>(t.gameObject))
				{
					return t.gameObject;
				}
				t = t.parent;
			}
			return null;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			GameObject handler = GetEventHandler<T>(root);
			if (handler != null)
			{
				Execute(handler, eventData, callbackFunction);
			}
			return handler;
		}
	}
}
