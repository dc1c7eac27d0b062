/*
 * Marker component: images and texts that carry it are left out of BattleCardHomeRewardItem's
 * alpha and gray changes.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class BattleCardIgnoreFind : MonoBehaviour
    {

    }
}
