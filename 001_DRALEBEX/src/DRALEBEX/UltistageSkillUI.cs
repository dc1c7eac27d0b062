/*
 * Holds arrays of item objects and icon images. On destroy it resets the current item index and
 * runs Dispose, which passes both arrays through TryDispose while its flag is unset.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
	public class UltistageSkillUI : MonoBehaviour, IDisposable
	{
		private int curItemIndex = 0;
		public GameObject[] items;
		public Image[] mIcons;
		bool mDisposed = false;

		public void AddItem(int skillID)
		{

		}

		public void OnDestroy()
		{
			curItemIndex = 0;
			Dispose();
		}

		public void Dispose()
		{
			if (!mDisposed)
			{
				mDisposed = false;
				items = items.TryDispose();
				mIcons = mIcons.TryDispose();
			}
		}
	}
}
