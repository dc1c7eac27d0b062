using DG.Tweening;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Fades that start from a given alpha rather than the group's current one.
    /// </summary>
    public static class CanvasGroupTweenExt
    {
        public static Tweener DOFade(this CanvasGroup target, float from, float to, float duration)
        {
            target.alpha = from;
            return target.DOFade(to, duration);
        }
    }
}
