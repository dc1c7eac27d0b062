using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// A building in the battle scene: its UniID and the boxes it blocks. It is shown while it
    /// stands and hidden when it is gone.
    /// </summary>
    public class VBuildingCtrl : MonoBehaviour
    {
        public int UniID;
        public BoxCollider[] vecCollider;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Disappeared()
        {
            Hide();
        }
    }
}
