/*
 * Reactivates both battle UI canvases, then ends the guide.
 */
using UnityEngine;
namespace DRALEBEX
{
	public class ShowAllUIGuideObserve : InstantGuideObserve
	{
		public ShowAllUIGuideObserve()
		{

		}
		protected override void DoGuide()
		{
			GameObject uiBattle = UICanvasManager.Instance.Canvas;
			GameObject uiBattle2 = UICanvasManager.Instance.Canvas2;
			// If either canvas is still missing, the method returns without calling EndGuide.
			if (null == uiBattle || null == uiBattle2)
			{
				//扔到这里的时候开战斗界面有点慢
				return;
			}
			uiBattle.SetActive2(true);
			uiBattle2.SetActive2(true);
			this.EndGuide(true);
		}
	}
}
