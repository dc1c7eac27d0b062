/*
 * Shows a click effect at the mouse position whenever the panel handler on this object reports a
 * click, subscribing in Start and unsubscribing once on Dispose.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class ShowClickScreenEffect : MonoBehaviour
    {
        private bool bDisposed = false;

        void Start()
        {
            UGUIClickHandler.Get(gameObject).onPointerPanelClick += OnClickScreen;
        }

        public void Dispose()
        {
            if (!this.bDisposed)
            {
                this.bDisposed = true;
                UGUIClickHandler.Get(gameObject).onPointerPanelClick -= OnClickScreen;
            }
        }

        private bool OnClickScreen(GameObject obj, PointerEventData data)
        {
            // Uses Input.mousePosition rather than the event data's position.
            UIGlobalFunction.Instance.ShowClickScreenEffect(Input.mousePosition);

            return true;
        }
    }
}
