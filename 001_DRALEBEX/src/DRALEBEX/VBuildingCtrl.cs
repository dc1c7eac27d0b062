using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// A building in the battle scene that heroes can enter. UniID is the id that the kernel's hide
    /// info names when the player is inside; vecCollider are its walls. Show and Hide switch its
    /// renderers as the player goes in and out, and Disappeared removes it at the battle's end.
    /// </summary>
    public class VBuildingCtrl : MonoBehaviour
    {
        public int UniID;
        public BoxCollider[] vecCollider;

        public void Show()
        {
            SetRenderers(true);
        }

        public void Hide()
        {
            SetRenderers(false);
        }

        public void Disappeared()
        {
            this.gameObject.SetActive(false);
        }

        private void SetRenderers(bool visible)
        {
            Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renderers.Length; ++i)
            {
                if (renderers[i].enabled != visible)
                {
                    renderers[i].enabled = visible;
                }
            }
        }
    }
}
