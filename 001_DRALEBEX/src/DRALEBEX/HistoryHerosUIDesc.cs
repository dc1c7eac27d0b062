/*
 * Exposes public Text and Image references so that a view can fill in one hero's name, counts and
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class HistoryHerosUIDesc : MonoBehaviour
    {
        public Text HeroName;
        public Text WinCount;
        public Text WinCountNote;    //胜利次数
        public Text LianShengCountNote;//连胜
        public Text LianShengCount;

        public Image HeroIcon;
    }
}
