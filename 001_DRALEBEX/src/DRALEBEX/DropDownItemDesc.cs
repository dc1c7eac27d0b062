/*
 * Unity component exposing a dropdown item's Slectobj object and ItemLabel text as serialized
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class DropDownItemDesc : MonoBehaviour
    {
        public GameObject Slectobj;
        public Text ItemLabel;
    }
}
