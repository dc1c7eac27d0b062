/*
 * Shows a progress value from 0 to 1 as a whole percent in a label, using text id 7010. The label
 * starts at 100, and UpdateHp rewrites it only when the value changes, truncating the percent:
 * 0.456 shows 45. Any value that truncates to 0 or below shows 1 instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class TowerStateLogic : IDisposable
	{
		private Text Process;
		private float oldValue;
		public TowerStateLogic(GameObject content)
		{
			this.Process = content.GetComponent<Text>();
			this.oldValue = 1f;
			this.Process.SetTextById(7010, new string[] { "100" });
		}

		public void UpdateHp(float progress)
		{
			if (this.Process != null && this.oldValue != progress)
			{
				this.oldValue = progress;
				int percent = (int)(progress * 100f);
				if (percent > 0)
				{
					string text = string.Format(ExtensionMethods.GetStringById(7010), percent);
					this.Process.SetText(text);
				}
				else
				{
					this.Process.SetTextById(7010, new string[] { "1" });
				}
			}
		}

        #region IDisposable Support
        private bool mDisposed = false;

        /// <summary>
        /// The guard makes a second call harmless; TryDispose's result replaces the stored label
        /// reference.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;           
            Process = Process.TryDispose();
        }
        #endregion
    }
}
