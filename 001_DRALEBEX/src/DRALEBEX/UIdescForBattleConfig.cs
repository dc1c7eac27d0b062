/*
 * Component exposing one battle display config entry's icon, name, mask, button, lock, red dot and
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class UIdescForBattleConfig : MonoBehaviour
    {
        public Image Icon;
        public Text Name;
        public GameObject Mask;
        public BtnStateController BtnOk;
        public GameObject Lock;
        public GameObject RedPointer;
        public Image Bg;
    }
}
