using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// An InputField that tells when it gains and loses the focus.
	/// </summary>
	public class UGUIInputFieldExtern : InputField
	{
		public Action<BaseEventData> OnSelectCallBack;
		public Action<BaseEventData> OnDeSelectCallBack;

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			if (OnSelectCallBack != null)
			{
				OnSelectCallBack(eventData);
			}
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			base.OnDeselect(eventData);
			if (OnDeSelectCallBack != null)
			{
				OnDeSelectCallBack(eventData);
			}
		}
	}
}
