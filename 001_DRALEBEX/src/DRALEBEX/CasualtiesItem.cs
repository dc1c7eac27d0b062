/*
 * Holds the UI references for one kill-feed style entry: note backgrounds for four team cases,
 * attacker and defender icons with borders, kill and assist texts, an assist item creator and a
 * multi-kill icon. Its only behavior is caching its own RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class CasualtiesItem : MonoBehaviour
    {
        public GameObject TeamerKillNoteBg;
        public GameObject OtherTeamerKillNoteBg;
        public GameObject AllKillMyTeamNoteBg;
        public GameObject AllKillOtherTeamNoteBg;

        public Image mAttackerIcon;
        public Image mDefenderIcon;
        public Image mAttakerBorder;
        public Image mDefenderBorder;

        public Text mKillNoteText;
        public GameObject AssistNoteObj;
        public Text AssistNote;
        public GameObject MyMultiKillInfo;
        public Image mMultiKillIcon;

        public MultplyItem AssistItemCreater;

        public bool IsMyTeam;
        public bool IsTeamerAllBeKilled;

        /// <summary>
        /// Hidden from the Inspector and starts at 0; nothing in this class sets or reads it.
        /// </summary>
        [HideInInspector]
        public int AuidoId = 0;

        public RectTransform rectTrans;
        /// <summary>
        /// Caches the RectTransform once on Awake so callers can use rectTrans without repeated
        /// GetComponent calls; it is null if read before Awake has run.
        /// </summary>
        private void Awake()
        {
            rectTrans = GetComponent<RectTransform>();
        }
    }
}
