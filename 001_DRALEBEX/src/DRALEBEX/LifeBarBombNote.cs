/*
 * Component on the pooled bomb note prefab that writes the bomb count into its text and switches a
 * highlight effect by comparing the count with the maximum; LifeBarBombCountNote drives it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarBombNote : MonoBehaviour
    {
        public GameObject mNoteObj;
        public Text mBombCount;
        public GameObject mEffect;

        public void ShowNote(int count, int maxCount)
        {
            if (null != mNoteObj)
            {
                mNoteObj.SetActive2(true);
                // The count text is written only when a note object is assigned.
                mBombCount.SetText(count.ToString());
            }

            // The effect shows only once the count reaches the maximum. With no effect set, the
            // else branch skips it.
            if (null != mEffect && count >= maxCount)
            {
                if (!mEffect.activeSelf)
                {
                    mEffect.SetActive2(true);
                }
            }
            else if (null != mEffect && mEffect.activeSelf)
            {
                mEffect.SetActive2(false);
            }
        }

        /// <summary>
        /// Hide switches off both the note and the effect, but only when a note object is assigned.
        /// </summary>
        public void Hide()
        {
            if (null != mNoteObj)
            {
                mNoteObj.SetActive2(false);
                mEffect.SetActive2(false);
            }
        }
    }
}
