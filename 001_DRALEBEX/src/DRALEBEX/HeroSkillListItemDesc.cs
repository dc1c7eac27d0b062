/*
 * Holds the inspector-assigned references of a skill list entry: name, description, cooldown text,
 * skill image and rect, description background, bottom line, and arrays of button icons and image
 * frames. Dispose releases the references once, guarded by mDispose.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
    public class HeroSkillListItemDesc : MonoBehaviour, IDisposable
    {
        public Text mSkillName;
        public Text mDescText;
        public Text mCD;
        public Image mSkillImage;
        //描述框
        public Image mDescBg;
        public RectTransform mSkillImageRect;
        //比较线
        public GameObject BottomLine;
        //按钮类型
        public GameObject[] mSkillBtnIcon;
        //技能图片框
        public GameObject[] Bgs;
        bool mDispose = false;

        public void Dispose()
        {
            if (!mDispose)
            {
                mDispose = true;
                mSkillName = mSkillName.TryDispose();
                mDescText = mDescText.TryDispose();
                mCD = mCD.TryDispose();
                mSkillImage = mSkillImage.TryDispose();
                BottomLine = BottomLine.TryDispose();
                mSkillBtnIcon = mSkillBtnIcon.TryDispose();
                Bgs = Bgs.TryDispose();
            }
        }

        /// <summary>
        /// Runs when Unity destroys the GameObject. An earlier explicit Dispose makes this a no-op.
        /// </summary>
        void OnDestroy()
        {
            Dispose();
        }
    }
}
