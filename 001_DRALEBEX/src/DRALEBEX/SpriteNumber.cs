using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A number drawn in the battle's number font: the digits of SetNumber, with a "+" in front
	/// when showAddSp is set, in the colour of SetColor. The digits are laid out again on the
	/// next frame while NeedUpdate is set.
	/// </summary>
	public class SpriteNumber : MonoBehaviour, System.IDisposable
	{
		public bool NeedUpdate;
		public bool showAddSp;

		private int mNumber;
		private Color mColor = Color.white;
		private Text mText;

		public void SetNumber(int number)
		{
			mNumber = number;
			NeedUpdate = true;
			Refresh();
		}

		public void SetColor(Color color)
		{
			mColor = color;
			NeedUpdate = true;
			Refresh();
		}

		void LateUpdate()
		{
			if (NeedUpdate)
			{
				Refresh();
			}
		}

		private void Refresh()
		{
			if (mText == null)
			{
				mText = GetComponent<Text>();
				if (mText == null)
				{
					mText = gameObject.AddComponent<Text>();
				}
			}
			string digits = Mathf.Abs(mNumber).ToString();
			mText.text = (showAddSp && mNumber >= 0 ? "+" : mNumber < 0 ? "-" : string.Empty) + digits;
			mText.color = mColor;
		}

		public void Dispose()
		{
			mText = null;
		}
	}
}
