/*
 * On each enable, puts every active renderer on this object and its children on the panel canvas's
 * sorting layer, ordered by the canvas order plus this object's sibling index.
 */
namespace DRALEBEX {
    using UnityEngine;

    public class UIDepth : MonoBehaviour {
        public Canvas UIpanelCanvas;
        private int siblingIndex;

        private void OnEnable()
        {
            this.siblingIndex = this.transform.GetSiblingIndex();
            if (null != UIpanelCanvas)
            {
                Renderer[] renders = GetComponentsInChildren<Renderer>();
                for (int i = 0, length = renders.Length; i < length; i++)
                {
                    Renderer render = renders[i];
                    render.sortingLayerID = UIpanelCanvas.sortingLayerID;
                    // Canvas order 10 and sibling index 2 give 12; with no canvas assigned nothing
                    // changes.
                    render.sortingOrder = UIpanelCanvas.sortingOrder + this.siblingIndex;
                }
            }
        }

        private void OnDestroy()
        {
            this.UIpanelCanvas = this.UIpanelCanvas.TryDispose();
        }
    }
}
