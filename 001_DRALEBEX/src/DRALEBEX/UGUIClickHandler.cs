using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	/// <summary>
	/// Click callbacks on a UI object. The EventSystem hands the object's clicks to it as an
	/// IPointerClickHandler; a callback returns whether it handled the click.
	/// </summary>
	public class UGUIClickHandler : MonoBehaviour, IPointerClickHandler
	{
		public delegate bool PointerEvetCallBackFunc(GameObject go, PointerEventData eventData);

		public PointerEvetCallBackFunc onPointerClick;
		public PointerEvetCallBackFunc onPointerBtnBackClick;
		public PointerEvetCallBackFunc onPointerPanelClick;

		/// <summary>
		/// Seconds after an accepted click during which further clicks are ignored; 0 for none.
		/// </summary>
		public float m_iCDTime = 0;
		private float mLastClickTime = -1f;

		public static UGUIClickHandler Get(GameObject go)
		{
			UGUIClickHandler handler = go.GetComponent<UGUIClickHandler>();
			if (handler == null)
			{
				handler = go.AddComponent<UGUIClickHandler>();
			}
			return handler;
		}

		public static UGUIClickHandler Get(Transform tr)
		{
			return Get(tr.gameObject);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (m_iCDTime > 0 && mLastClickTime >= 0 && Time.realtimeSinceStartup - mLastClickTime < m_iCDTime)
			{
				return;
			}
			mLastClickTime = Time.realtimeSinceStartup;

			if (onPointerClick != null)
			{
				onPointerClick(gameObject, eventData);
			}
			if (onPointerBtnBackClick != null)
			{
				onPointerBtnBackClick(gameObject, eventData);
			}
			if (onPointerPanelClick != null)
			{
				onPointerPanelClick(gameObject, eventData);
			}
		}

		/// <summary>
		/// Removes every callback. bAll is accepted for the callers that pass it; every list is
		/// cleared either way.
		/// </summary>
		public void RemoveAllHandler(bool bAll = true)
		{
			onPointerClick = null;
			onPointerBtnBackClick = null;
			onPointerPanelClick = null;
		}

		void OnDestroy()
		{
			RemoveAllHandler(true);
		}
	}
}
