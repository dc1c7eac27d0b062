/*
 * Instant guide step that finds a UI object by guide_target_name and either locks it or hides it,
 * then ends. The first canvas is searched before the second, so a match there wins. A name found
 * in neither canvas is skipped, and the step still ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary> 关闭指定UI的引导 </summary>
    public class HideTargetUIGuideObserve : InstantGuideObserve
    {
        public HideTargetUIGuideObserve()
            : base()
        {
        }

        protected override void DoGuide()
        {
            GameObject tCanvas = UICanvasManager.Instance.Canvas;
            GameObject tCanvas2 = UICanvasManager.Instance.Canvas2;
            // Both canvases must exist; otherwise it returns before EndGuide.
            if (null == tCanvas || null == tCanvas2)
            {
                return;
            }
            // Transform.Find matches only a direct child or a '/'-separated path below the canvas,
            // not a deeper descendant given by bare name.
            Transform tTf = tCanvas.transform.Find(mConfig.guide_target_name);
            if (tTf != null)
            {
                ExecuteTarget(tTf);
            }
            else
            {
                tTf = tCanvas2.transform.Find(mConfig.guide_target_name);
                if (tTf != null)
                {
                    ExecuteTarget(tTf);
                }
            }
            EndGuide();
        }

        private void ExecuteTarget(Transform tf)
        {
            // is_lock 1 keeps the object visible but grays its Image and disables its Button and
            // UGUIClickHandler, each only if present. Any other value deactivates the whole
            // GameObject.
            if (mConfig.is_lock == 1)
            {
                Image img = tf.GetComponent<Image>();
                if (img != null)
                {
                    GrayUtils.SetImageGray(img, true);
                }
                Button btnClick = tf.GetComponent<Button>();
                if (btnClick != null)
                {
                    btnClick.enabled = false;
                }
                UGUIClickHandler clickHandler = tf.GetComponent<UGUIClickHandler>();
                if (clickHandler != null)
                {
                    clickHandler.enabled = false;
                }
            }
            else
            {
                tf.gameObject.SetActive2(false);
            }
        }
    }
}
