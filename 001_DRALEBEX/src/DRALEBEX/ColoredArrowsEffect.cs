using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The thin arrow that shows how far a shot really goes: tinted up to the reachable length,
    /// grey from there on to the full radius.
    /// </summary>
    public class ColoredArrowsEffect : ArrowsEffect
    {
        private bool mIsGrey;

        public void SetGrey(bool isGrey)
        {
            mIsGrey = isGrey;
            Init();
            if (meshRenderer.material != null)
            {
                meshRenderer.material.SetColor("_TintColor", isGrey ? NewTargetSign.COLOR_GRAY : NewTargetSign.COLOR_BLUE);
            }
        }

        /// <summary>
        /// reach is where the shot stops (an obstacle may cut it short of radius); fireWidth is
        /// the strip's width.
        /// </summary>
        public void UpdateRadius(float radius, float reach, float fireWidth)
        {
            BeginMesh();
            Color reachColor = mIsGrey ? NewTargetSign.COLOR_GRAY : NewTargetSign.COLOR_BLUE;
            if (reach >= radius)
            {
                AddPart(0, radius, fireWidth, texLength * texTailRatio, texLength * texHeadRatio, reachColor);
            }
            else
            {
                AddPart(0, reach, fireWidth, texLength * texTailRatio, texLength * texHeadRatio, reachColor);
                AddPart(reach, radius, fireWidth, 0, 0, NewTargetSign.COLOR_GRAY);
            }
            EndMesh();
        }
    }
}
