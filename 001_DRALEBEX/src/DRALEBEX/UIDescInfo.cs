/*
 * Item slot holding references to its icons, frames, texts and tag objects, with a mark toggle and
 * one-time teardown. markActive caches a constant string on first use and turns MarkObj on when
 * the id's digits appear in it. Dispose passes most reference fields through TryDispose, stores
 * each result back and clears the cached string; OnDestroy calls it, so teardown happens even
 * without an explicit Dispose.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class UIDescInfo : MonoBehaviour, IDisposable
    {
        public GameObject Content;

        public Image Icon;
        public Image Icon2;
        public Image Frame;
        public Image unActiveFrame;
        public Image labrl;
        public Text Name;
        public Text Count;
        public Text DescInfo;
        public RectTransform RectTransformImage;
        public GameObject CanNotSelectTag;
        public GameObject UnActiveTag;
        public GameObject ActiveTag;
        public GameObject MarkObj;

        private bool mDispose = false;

        string markidstr;
        /// <summary>
        /// This is a substring test on text, so id 5 also matches when the string holds 15 or 50.
        /// </summary>
        public void markActive(int id)
        {
            // Loaded once per object and reused until Dispose clears it.
            if (markidstr == null)
            {
                markidstr = E_ConstantValue.GetValue(500);
            }
            if (markidstr.Contains(id.ToString()))
            {
                this.MarkObj.SetActive2(true);
            }
            else
            {
                this.MarkObj.gameObject.SetActive2(false);
            }

        }

        /// <summary>
        /// Virtual, so subclasses can extend teardown; the flag makes repeated calls, including the
        /// one from OnDestroy, return at once.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.mDispose)
            {
                return;
            }
            else
            {
                this.mDispose = true;
            }

            this.Icon = this.Icon.TryDispose();
            this.MarkObj = this.MarkObj.TryDispose();
            this.Frame = this.Frame.TryDispose();
            this.unActiveFrame = this.unActiveFrame.TryDispose();
            this.labrl = this.labrl.TryDispose();
            this.Name = this.Name.TryDispose();
            this.Count = this.Count.TryDispose();
            this.DescInfo = this.DescInfo.TryDispose();
            this.RectTransformImage = this.RectTransformImage.TryDispose();
            this.CanNotSelectTag = this.CanNotSelectTag.TryDispose();
            this.UnActiveTag = this.UnActiveTag.TryDispose();
            this.ActiveTag = this.ActiveTag.TryDispose();


            // Cleared so a later markActive reloads GetValue(500).
            markidstr = null;
        }

        void OnDestroy()
        {
            this.Dispose();
        }
    }
}
