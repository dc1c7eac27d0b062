/*
 * Holds the widget references for one season record row, assigned in the Unity inspector; it has
 * no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DRALEBEX
{
    public class SeasonRecordItemDesc : MonoBehaviour
    {
        public Text SeasonName;
        public Text SeasonTime;
        public Text DivitionName;
        public GameObject BtnIcon;
        public GameObject Btn;
        public Text HerosName;
        public GameObject mDetailObj;

        public Text mBattleIndexNote;
        public Text mBttleIndex;
        public Text mWinNote;
        public Text mWinCount;
        public Text mWinProcessNote;
        public Text mWinProcess;

        public Text LianShengNote;
        public Text LianShengCount;

        public Text HeroNote;                                      //英雄
        /// <summary>
        /// Nothing in this class creates or releases this or any other field.
        /// </summary>
        public MultplyItem mMultHeros;                               //英雄CreateBar
    }
}
