using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	/// <summary>
	/// Drag callbacks on a UI object, handed over by the EventSystem.
	/// </summary>
	public class UGUIDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public delegate void PointerEvetCallBackFunc(GameObject go, PointerEventData eventData);

		public PointerEvetCallBackFunc onBeginDrag;
		public PointerEvetCallBackFunc onDrag;
		public PointerEvetCallBackFunc onEndDrag;

		/// <summary>
		/// An existing handler is reused, so callbacks added with += pile up on the one component
		/// per object.
		/// </summary>
		public static UGUIDragHandler Get(GameObject go)
		{
			UGUIDragHandler handler = go.GetComponent<UGUIDragHandler>();
			if (handler == null)
			{
				handler = go.AddComponent<UGUIDragHandler>();
			}
			return handler;
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (onBeginDrag != null)
			{
				onBeginDrag(gameObject, eventData);
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (onDrag != null)
			{
				onDrag(gameObject, eventData);
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (onEndDrag != null)
			{
				onEndDrag(gameObject, eventData);
			}
		}

		/// <summary>
		/// All three callbacks are cleared whatever bAll is.
		/// </summary>
		public void RemoveAllHandler(bool bAll = true)
		{
			onBeginDrag = null;
			onDrag = null;
			onEndDrag = null;
		}
	}
}
