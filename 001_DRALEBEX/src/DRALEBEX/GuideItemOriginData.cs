using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Where the weak guide's target item stands in the world, kept by WeakGuideTopView each late
    /// update (less the lock gap while the effect is locked).
    /// </summary>
    public class GuideItemOriginData
    {
        public Vector3 worldPos;
    }
}
