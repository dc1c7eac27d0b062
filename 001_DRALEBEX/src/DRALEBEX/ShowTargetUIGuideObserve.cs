/*
 * Finds a named child of the first battle canvas, or of the second if the first lacks it, then
 * unlocks or shows it and ends the guide. While either canvas is missing, it returns without
 * ending.
 */
using UnityEngine;
namespace DRALEBEX
{
	public class ShowTargetUIGuideObserve : InstantGuideObserve
	{
		public ShowTargetUIGuideObserve()
		{

		}
		protected override void DoGuide()
		{
			GameObject uiBattle = UICanvasManager.Instance.Canvas;
			GameObject uiBattle2 = UICanvasManager.Instance.Canvas2;
			if (null == uiBattle || null == uiBattle2)
			{
				//扔到这里的时候开战斗界面有点慢
				return;
			}
			Transform tf = uiBattle.transform;
			// Transform.Find takes a path relative to the canvas, so guide_target_name can name a
			// nested child using slashes.
			Transform child = tf.Find(this.mConfig.guide_target_name);
			if (child != null)
			{
				ExecuteTarget(child);
			}
			else
			{
				tf = uiBattle2.transform;
				child = tf.Find(this.mConfig.guide_target_name);
				if (child != null)
				{
					ExecuteTarget(child);
				}
			}
			this.EndGuide(true);
		}

		void ExecuteTarget(Transform tf)
		{
			// With is_lock 1, the target's image is un-greyed and its Button and click handler are
			// enabled, but it is not activated. Any other value only activates the target.
			if (mConfig.is_lock == 1)
			{
				var transformImg = tf.GetComponent<UnityEngine.UI.Image>();
				if (transformImg != null)
				{
					GrayUtils.SetImageGray(transformImg, false);
				}
				var transformBtn = tf.GetComponent<UnityEngine.UI.Button>();
				if (transformBtn != null)
				{
					transformBtn.enabled = true;
				}
				var customHandler = tf.GetComponent<UGUIClickHandler>();
				if (customHandler != null)
				{
					customHandler.enabled = true;
				}
			}
			else
			{
				tf.gameObject.SetActive2(true);
			}
		}
	}
}
