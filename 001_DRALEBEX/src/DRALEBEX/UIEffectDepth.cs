/*
 * Lifts every renderer under this object, inactive ones included, one sorting order above a canvas
 * and onto that canvas's sorting layer, each time it starts or is enabled.
 */
namespace DRALEBEX
{
    using UnityEngine;

    public class UIEffectDepth : MonoBehaviour
    {
        public Canvas UIpanelCanvas;
        private Canvas mParentCanvas;

        void Start()
        {
            SetSortingOrder();
        }

        void OnEnable()
        {
            SetSortingOrder();
        }

        /// <summary>
        /// An assigned UIpanelCanvas wins; otherwise the nearest Canvas on this object or its
        /// parents is used, and with neither, renderers keep their settings.
        /// </summary>
        void SetSortingOrder()
        {
            if (null != UIpanelCanvas)
            {
                mParentCanvas = UIpanelCanvas;
            }
            else
            {
                mParentCanvas = this.GetComponentInParent<Canvas>();
            }

            if (null != mParentCanvas)
            {
                Renderer[] renders = transform.GetComponentsInChildren<Renderer>(true);
                for (int i = 0, iMax = renders.Length; i < iMax; i++)
                {
                    Renderer render = renders[i];
                    // Canvas order 5 gives 6 for every renderer alike.
                    render.sortingOrder = mParentCanvas.sortingOrder + 1;
                    render.sortingLayerID = mParentCanvas.sortingLayerID;
                }
            }
        }

        void OnDestroy()
        {
            this.UIpanelCanvas = this.UIpanelCanvas.TryDispose();
        }
    }
}
