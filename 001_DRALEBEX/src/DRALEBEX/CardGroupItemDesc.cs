/*
 * Holds Inspector-assigned references for one card-group entry: inactive and active root objects,
 * a used tag with text, a header text, and parallel per-card arrays of objects, icons, frames and
 * names.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class CardGroupItemDesc : MonoBehaviour
    {
        public GameObject UnActiveObj;
        public GameObject ActiveObj;

        public Text UnActiveNote;
        public GameObject UsedTag;
        public Text UsedTagText;
        public Text CardGroupTopText;
        public GameObject[] Card;
        public Image[] CardIcon;
        public Image[] CardWorthFrame;
        public Text[] CardName;
    }
}
