/*
 * Holds inspector-assigned UI references for one rune entry in the depot list: its name, level,
 * attribute, owned count, icon, lock and owned markers, and merge cost image and text. Dispose
 * releases each of them once through TryDispose, and OnDestroy calls it when Unity destroys the
 * component.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DRALEBEX;


public class DepotRuneUiDesc : MonoBehaviour, IDisposable
{
        #region Inspector
        /// <summary>
        /// 符文的名字
        /// </summary>
        public Text RuneName;
        public GameObject LockBg;
        public GameObject UnLockBg;
        /// <summary>
        /// 拥有的数量
        /// </summary>
        public Text RuneHaveNum;
        /// <summary>
        /// 符文的属性
        /// </summary>
        public Text RuneAttribute;
        /// <summary>
        /// 符文的等级
        /// </summary>
        public Text RuneLevel;
        /// <summary>
        /// 符文的Icon
        /// </summary>
        public Image RuneIcon;
        /// <summary>
        /// 合成花费图标
        /// </summary>
        public Image PriceImg;
        /// <summary>
        /// 合成花费数量
        /// </summary>
        public Text PriceText;
        /// <summary>
        /// 已拥有的图片标记
        /// </summary>
        public GameObject HaveImage;
        /// <summary>
        /// 未拥有的图片标记
        /// </summary>
        public GameObject UnHaveImage;

        #endregion

        /// <summary>
        /// Set on the first Dispose; later calls, such as the one from OnDestroy after an explicit
        /// Dispose, return at once.
        /// </summary>
        private bool IsDispose = false;

        public virtual void Dispose()
        {
            if (IsDispose)
            {
                return;
            }
            IsDispose = true;

            // Each call stores the TryDispose result back into the field it released.
            RuneName = RuneName.TryDispose();
            LockBg = LockBg.TryDispose();
            RuneHaveNum = RuneHaveNum.TryDispose();
            RuneAttribute = RuneAttribute.TryDispose();
            RuneLevel = RuneLevel.TryDispose();
            RuneIcon = RuneIcon.TryDispose();
            HaveImage = HaveImage.TryDispose();
            UnHaveImage = UnHaveImage.TryDispose();
            UnLockBg = UnLockBg.TryDispose();
            PriceImg = PriceImg.TryDispose();
            PriceText = PriceText.TryDispose();
        }

        void OnDestroy()
        {
            Dispose();
        }
}
