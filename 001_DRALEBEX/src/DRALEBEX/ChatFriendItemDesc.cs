/*
 * Holds Inspector-assigned references to the parts of one chat friend row, such as head icon,
 * name, level and message count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class ChatFriendItemDesc : MonoBehaviour
    {
        public Image HeadIcon;
        public Text Name;
        public Text Level;
        public Text OnLine;
        public GameObject RedTag;
        public Text MsgCount;
        public BtnStateController HeadImgStateController;
    }
}
