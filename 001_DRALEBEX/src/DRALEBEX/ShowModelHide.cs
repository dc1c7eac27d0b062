using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// On a hero's show model: while enabled (the show animation plays) the listed parts are
    /// hidden, and shown again when it is disabled.
    /// </summary>
    public class ShowModelHide : MonoBehaviour
    {
        public GameObject[] mHideObjs;

        void OnEnable()
        {
            SetShown(false);
        }

        void OnDisable()
        {
            SetShown(true);
        }

        void SetShown(bool shown)
        {
            if (mHideObjs == null)
            {
                return;
            }
            for (int i = 0; i < mHideObjs.Length; i++)
            {
                if (mHideObjs[i] != null)
                {
                    mHideObjs[i].SetActive(shown);
                }
            }
        }
    }
}
