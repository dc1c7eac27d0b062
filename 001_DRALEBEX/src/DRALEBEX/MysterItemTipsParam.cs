/*
 * Carries the screen position and MysterId that PanelMysterItemTipsView reads to fill its tip and
 * place it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class MysterItemTipsParam
    {
        public Vector2 ScreenPos;
        public int MysterId;
    }
}
