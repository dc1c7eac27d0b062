using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// A UGUIScrollRectControl that places its items in a row, left to right.
	/// </summary>
	public class UGUIScrollRectControlH : UGUIScrollRectControl
	{
		protected override void Layout()
		{
			RectTransform content = Content;
			float x = 0f;
			for (int i = 0; i < mItems.Count; i++)
			{
				RectTransform rt = mItems[i].GetRectTransform();
				float w = rt != null ? rt.rect.width : 0f;
				mItems[i].transform.localPosition = new Vector3(x, 0f, 0f);
				x += w + spacingX;
			}
			content.sizeDelta = new Vector2(x, content.sizeDelta.y);
		}
	}
}
