/*
 * Holds a skill's power gauge images and labels. Start hides the red gauge, shows the normal one
 * and points powerValue at it. Dispose, which OnDestroy also calls, releases each reference once,
 * and the mDisposed flag stops later calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX {
    public class SkillPowerShower : MonoBehaviour, IDisposable
    {
        private Image powerValue;
        public Image PowerRed;
        public Image PowerNormal;

        public Text SkillName;

        public Text PowerProcess;

        bool mDisposed = false;
        public virtual void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
            powerValue = powerValue.TryDispose();
            PowerRed = PowerRed.TryDispose();
            PowerNormal = PowerNormal.TryDispose();
            SkillName = SkillName.TryDispose();
            PowerProcess = PowerProcess.TryDispose();
        }

        private void OnDestroy()
        {
            Dispose();
        }

        private void Start()
        {
            PowerRed.gameObject.SetActive(false);
            PowerNormal.gameObject.SetActive(true);

            powerValue = PowerNormal;
        }


        public void Hide()
        {
        }
    }
}
