using UnityEngine;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	/// <summary>
	/// Long-press callbacks: onPress runs once the object has been held EffectiveTime seconds,
	/// onPressUp when a press that reached onPress is released.
	/// </summary>
	public class UGUIPressHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
	{
		public delegate void PointerEvetCallBackFunc(GameObject go, PointerEventData eventData);

		public PointerEvetCallBackFunc onPress;
		public PointerEvetCallBackFunc onPressUp;

		public float EffectiveTime = 0.5f;

		private bool mIsDown;
		private bool mPressed;
		private float mDownTime;
		private PointerEventData mData;

		public static UGUIPressHandler Get(GameObject go)
		{
			UGUIPressHandler handler = go.GetComponent<UGUIPressHandler>();
			if (handler == null)
			{
				handler = go.AddComponent<UGUIPressHandler>();
			}
			return handler;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			mIsDown = true;
			mPressed = false;
			// Real time is used, so a changed timeScale does not stretch or shorten the hold.
			mDownTime = Time.realtimeSinceStartup;
			mData = eventData;
			// The check runs at once, so an EffectiveTime of zero or less fires on the down
			// itself.
			CheckPress();
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			Release(eventData);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			// Leaving the object ends the press just as lifting the pointer does.
			Release(eventData);
		}

		void Update()
		{
			CheckPress();
		}

		private void CheckPress()
		{
			if (mIsDown && !mPressed && Time.realtimeSinceStartup - mDownTime >= EffectiveTime)
			{
				mPressed = true;
				if (onPress != null)
				{
					onPress(gameObject, mData);
				}
			}
		}

		private void Release(PointerEventData eventData)
		{
			// An up that follows an exit finds no press and is ignored, so onPressUp fires at most
			// once per press.
			if (!mIsDown)
			{
				return;
			}
			mIsDown = false;
			if (mPressed && onPressUp != null)
			{
				onPressUp(gameObject, eventData);
			}
			mPressed = false;
		}

		public void RemoveAllHandler(bool bAll = true)
		{
			onPress = null;
			onPressUp = null;
		}
	}
}
