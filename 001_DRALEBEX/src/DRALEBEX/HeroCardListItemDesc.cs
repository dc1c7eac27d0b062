/*
 * Holds the inspector-assigned UI references of a hero card list item, such as the attribute icon,
 * lock, name, description, price, cooldown and tips widgets, so other code can fill them in.
 * Dispose runs its body at most once because of mDisposed. It replaces each listed field with the
 * result of TryDispose.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

namespace DRALEBEX
{
    public class HeroCardListItemDesc : MonoBehaviour, IDisposable
    {
        public Image AttributeIcon;
        public GameObject Lock;
        public Text CardName;
        public Text DescText;
        public Image FramBg;
        public GameObject PriceNote;
        public GameObject PriceObj;
        public Text TipsText;
        public Image PriceTypeIcon;
        public Text CostCount;
        public Image PriceTypeIcon1;
        public Text CostCount1;
        public Text GettedNote;
        public Text CdTime;
        public Image CdIcon;

        bool mDisposed = false;
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                AttributeIcon = AttributeIcon.TryDispose(); ;
                Lock = Lock.TryDispose();
                CardName = CardName.TryDispose();
                DescText = DescText.TryDispose();
                FramBg = FramBg.TryDispose();
                PriceNote = PriceNote.TryDispose();
                PriceObj = PriceObj.TryDispose();
                TipsText = TipsText.TryDispose();
                PriceTypeIcon = PriceTypeIcon.TryDispose();
                CostCount = CostCount.TryDispose();
                GettedNote = GettedNote.TryDispose();
                CdTime = CdTime.TryDispose();
                CdIcon = CdIcon.TryDispose();
            }
        }

        /// <summary>
        /// Unity calls this when the GameObject is destroyed, so the references are released then.
        /// If Dispose already ran, this call returns at the guard.
        /// </summary>
        void OnDestroy()
        {
            Dispose();
        }
    }
}
