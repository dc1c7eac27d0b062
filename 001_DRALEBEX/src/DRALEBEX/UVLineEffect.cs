/*
 * Effect that, on each UpdateSelf, passes ChangeVectorScale the _MainTex_ST property with a scale
 * of (1, local z scale).
 */
using UnityEngine;

namespace DRALEBEX
{
    public class UVLineEffect : VTransCtrlEffect
    {
        public MeshRenderer mRenderer;
        private Material mMaterial;

        #region Monobehaviour event
        private void Awake()
        {
            mMaterial = mRenderer.materials[0];
        }

        public override void UpdateSelf()
        {
            mRenderer.ChangeVectorScale("_MainTex_ST", new Vector2(1, transform.localScale.z));
        }

        public override void Release()
        {

        }
        #endregion
    }
}
