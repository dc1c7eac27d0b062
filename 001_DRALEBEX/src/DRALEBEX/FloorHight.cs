using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Keeps a ground marker on the map's floor height under it each frame. With SetRotation it
    /// also tilts the marker to the slope, sampled one unit ahead and to the side.
    /// </summary>
    public class FloorHight : MonoBehaviour
    {
        public bool SetRotation;

        private void LateUpdate()
        {
            VGameScene scene = SimpleSingleton<VMCache>.Instance.CurScene;
            if (scene == null || scene.mMapHypsogramInfo == null)
            {
                return;
            }
            MapHypsogramInfo mapInfo = scene.mMapHypsogramInfo;
            Transform trans = transform;
            Vector3 pos = trans.position;
            pos.y = (float)mapInfo.GetHeight(Fix.ToFix(pos.x), Fix.ToFix(pos.z));
            trans.position = pos;

            if (SetRotation)
            {
                Vector3 forward = trans.forward;
                forward.y = 0;
                if (forward.sqrMagnitude < 0.0001f)
                {
                    return;
                }
                forward.Normalize();
                Vector3 right = new Vector3(forward.z, 0, -forward.x);
                Vector3 ahead = pos + forward;
                Vector3 side = pos + right;
                ahead.y = (float)mapInfo.GetHeight(Fix.ToFix(ahead.x), Fix.ToFix(ahead.z));
                side.y = (float)mapInfo.GetHeight(Fix.ToFix(side.x), Fix.ToFix(side.z));
                Vector3 up = Vector3.Cross(ahead - pos, side - pos);
                if (up.y < 0)
                {
                    up = -up;
                }
                trans.rotation = Quaternion.LookRotation(ahead - pos, up);
            }
        }
    }
}
