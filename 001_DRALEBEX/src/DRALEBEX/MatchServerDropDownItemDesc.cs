/*
 * Holds inspector-assigned references for one server dropdown row's label, ping icon, ping text
 * and selection object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class MatchServerDropDownItemDesc : MonoBehaviour
    {
        public Text ItemLabel;
        public Image ItemPingIcon;

        public Text ItemPingValue;
        public GameObject Slectobj;
    }
}
