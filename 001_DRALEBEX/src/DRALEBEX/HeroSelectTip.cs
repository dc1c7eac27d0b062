/*
 * Shows a one-line tip whose background and text colours are picked by type 0, 1 or 2, and whose
 * text comes from a localized string id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class HeroSelectTip : MonoBehaviour
    {
        [SerializeField] private Text mTipText;
        [SerializeField] private Image mTipBg;

        public void ShowTip(int type, int textId)
        {
            switch (type)
            {
                case 0:
                    mTipBg.SetColor(0x7A2B34CC);
                    mTipText.SetColor(0xF26174FF);
                    break;
                case 1:
                    mTipBg.SetColor(0x064C7ACC);
                    mTipText.SetColor(0x80FFFDFF);
                    break;
                case 2:
                    mTipBg.SetColor(0x111E1CCC);
                    mTipText.SetColor(0x0FFFA7FF);
                    break;
                // Any other type keeps the current colours but still sets the text.
                default:
                    break;
            }

            mTipText.SetTextById(textId);
        }
    }
}
