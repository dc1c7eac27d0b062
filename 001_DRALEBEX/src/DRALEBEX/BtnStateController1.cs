/*
 * Gives a button two looks by switching separate normal and pressed background objects on and off
 * instead of swapping one sprite, then recolors the label and swaps each sub-image's sprite.
 * Dispose clears the references once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class BtnStateController1 : MonoBehaviour, IDisposable
    {
        public enum E_BtnState
        {
            NORMAL,
            PRESSED
        }
        public Color btnLabelNormalColor = Color.white;
        public Color btnLabelPressedColor = Color.white;

        [Serializable]
        public struct Objs
        {
           public Image image;
           public Sprite normal;
           public Sprite pressed;
        }
        public Objs[] subImages;
        public Text btnLabel;
        /// <summary>
        /// Each listed background is shown in one state and hidden in the other; null entries are
        /// skipped.
        /// </summary>
        public Image[] NormalBgs;
        public Image[] PressedBgs;
        void Awake()
        {
        }
        /// <summary>
        /// PRESSED and any other value take the else branch. Unlike the background loops, the
        /// sub-image loops do not check for a null sprite, so a missing sprite clears that image's
        /// sprite.
        /// </summary>
        public void SetState(E_BtnState state)
        {
            if (E_BtnState.NORMAL == state)
            {
                foreach (Image img in NormalBgs)
                {
                    if (null != img)
                    {
                        img.gameObject.SetActive2(true);
                    }
                }
                foreach (Image img in PressedBgs)
                {
                    if (null != img)
                    {
                        img.gameObject.SetActive2(false);
                    }
                }
                if (null != btnLabel)
                {
                    btnLabel.color = btnLabelNormalColor;
                }
                // subImages must be non-null here and each entry's image must be set, or the loop
                // throws.
                foreach (Objs objs in subImages)
                {
                    objs.image.sprite = objs.normal;
                }
            }
            else
            {
                foreach (Image img in NormalBgs)
                {
                    if (null != img)
                    {
                        img.gameObject.SetActive2(false);
                    }
                }
                foreach (Image img in PressedBgs)
                {
                    if (null != img)
                    {
                        img.gameObject.SetActive2(true);
                    }
                }
                if (null != btnLabel)
                {
                    btnLabel.color = btnLabelPressedColor;
                }
                foreach (Objs objs in subImages)
                {
                    objs.image.sprite = objs.pressed;
                }
            }
        }
        public void OnDestory()
        {
            Dispose();
        }
        bool mDisposed;
        /// <summary>
        /// A second call returns at once. btnLabel takes back its TryDispose result, while the two
        /// background arrays are passed to TryDispose and kept in their fields.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.mDisposed)
            {
                return;
            }
            mDisposed = true;
            if(subImages!=null)
            {
                subImages = null;
            }
            btnLabel = btnLabel.TryDispose();
            NormalBgs.TryDispose();
            PressedBgs.TryDispose();
        }
    }
}
