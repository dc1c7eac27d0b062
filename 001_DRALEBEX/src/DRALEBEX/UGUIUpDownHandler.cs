using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	/// <summary>
	/// Press and release callbacks on a UI object, handed over by the EventSystem.
	/// </summary>
	public class UGUIUpDownHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public delegate void PointerEvetCallBackFunc(GameObject go, PointerEventData eventData);

		public PointerEvetCallBackFunc onPointerDown;
		public PointerEvetCallBackFunc onPointerUp;

		/// <summary>
		/// One handler per object, so callbacks added with += pile up.
		/// </summary>
		public static UGUIUpDownHandler Get(GameObject go)
		{
			UGUIUpDownHandler handler = go.GetComponent<UGUIUpDownHandler>();
			if (handler == null)
			{
				handler = go.AddComponent<UGUIUpDownHandler>();
			}
			return handler;
		}

		public static UGUIUpDownHandler Get(Transform t)
		{
			return Get(t.gameObject);
		}

		/// <summary>
		/// Unity sends the up to the object that got the down, even if the pointer has since left
		/// it.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
			if (onPointerDown != null)
			{
				onPointerDown(gameObject, eventData);
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (onPointerUp != null)
			{
				onPointerUp(gameObject, eventData);
			}
		}

		public void RemoveAllHandler(bool bAll = true)
		{
			onPointerDown = null;
			onPointerUp = null;
		}
	}
}
