/*
 * Sets this object's local scale once at Start from the designer Scale and the canvas aspect
 * adjustment, widening X when the adjustment exceeds 1.
 */
using System;

namespace DRALEBEX
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UI3DObjectAutoScale : MonoBehaviour
    {
        /// <summary>
        /// Object scale
        /// </summary>
        public Vector2 Scale;
        // Use this for initialization
        void Start()
        {
            var adjustorAspect = UICanvasManager.Instance.AdjustorAspect;
            if (adjustorAspect > 1)
            {
                // Reduces to Scale.x * aspect: Scale (2, 3) at 1.25 gives (2.5, 3).
                var scale = Scale.x / Scale.y;
                scale *= adjustorAspect;
                scale *= Scale.y;
                transform.localScale = new Vector3(scale, Scale.y);
            }
            else
            {
                // Here Y becomes Scale.x / aspect: Scale (2, 3) at 0.8 gives (2, 2.5); Z is 0 in
                // both branches.
                var scale = Scale.x / Scale.y;
                scale /= adjustorAspect;
                scale *= Scale.y;
                transform.localScale = new Vector3(Scale.x, scale);
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
