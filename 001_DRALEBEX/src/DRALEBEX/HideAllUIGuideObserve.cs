/*
 * Instant guide step that deactivates both UI canvases and then ends.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary> 关闭所有UI的引导 </summary>
    public class HideAllUIGuideObserve : InstantGuideObserve
    {
        public HideAllUIGuideObserve()
            : base()
        { 
        }

        protected override void DoGuide()
        {
            GameObject tCanvas = UICanvasManager.Instance.Canvas;
            GameObject tCanvas2 = UICanvasManager.Instance.Canvas2;
            // If either canvas is missing, it returns without hiding anything and without calling
            // EndGuide.
            if (null == tCanvas || null == tCanvas2)
            {
                return;
            }
            tCanvas.SetActive2(false);
            tCanvas2.SetActive2(false);
            EndGuide();
        }
    }
}
