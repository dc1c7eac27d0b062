/*
 * Enlarges this background's size once on Awake when the background aspect adjustment is above 1
 * or below 0.66.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIBgAutoScale : MonoBehaviour
    {
        RectTransform bgRT;

        void Awake()
        {
            bgRT = GetComponent<RectTransform>();

            if (bgRT != null)
            {
                float aspect = UICanvasManager.Instance.AdjustorAspectBg;
                if (aspect > 1)
                {
                    bgRT.sizeDelta = bgRT.sizeDelta * aspect;
                }
                // Between 0.66 and 1 nothing changes; aspect 0.5 scales the size by 1.32.
                if (aspect < 0.66f)
                {
                    bgRT.sizeDelta = bgRT.sizeDelta * (0.66f / aspect);
                }
            }
        }

    }
}
