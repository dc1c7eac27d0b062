using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	/// <summary>
	/// The click callback a weak guide puts on the object it points at; kept apart from the
	/// object's own UGUIClickHandler so the guide's RemoveAllHandler leaves the object's clicks.
	/// </summary>
	public class GuideItemClickHandler : MonoBehaviour, IPointerClickHandler
	{
		public UGUIClickHandler.PointerEvetCallBackFunc onPointerClick;

		public static GuideItemClickHandler Get(GameObject go)
		{
			GuideItemClickHandler handler = go.GetComponent<GuideItemClickHandler>();
			if (handler == null)
			{
				handler = go.AddComponent<GuideItemClickHandler>();
			}
			return handler;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (onPointerClick != null)
			{
				onPointerClick(gameObject, eventData);
			}
		}

		public void RemoveAllHandler(bool bAll = true)
		{
			onPointerClick = null;
		}
	}
}
