/*
 * Scales a list item down from 1 toward 0.82 as its anchored X moves away from zero.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class SkinItemUpdator : UnityEngine.MonoBehaviour
    {

        public float MaxOffsetX;

        private void Update()
        {
            // Zero turns scaling off and avoids dividing by zero.
            if (MaxOffsetX == 0)
            {
                return;
            }
            float scale = Mathf.Lerp(1, 0.82f, Mathf.Abs(transform.GetAnchoridPosition().x) / MaxOffsetX);
            transform.localScale = new Vector3(scale, scale, 1.0f);
        }
    }
}
