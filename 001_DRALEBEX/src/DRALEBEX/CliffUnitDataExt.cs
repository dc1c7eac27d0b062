using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Fills a CliffUnitData from a scene box collider: the four corners in the xz plane, clockwise
    /// seen from above, starting so that the side b to c points towards the play area (the same
    /// rule by which CliffUnitData.Decode takes inner from c - b).
    /// </summary>
    public static class CliffUnitDataExt
    {
        public static void Calculate(CliffUnitData cud, BoxCollider box, Transform center)
        {
            Vector3 half = box.size * 0.5f;
            Vector3[] corners = new Vector3[4];
            corners[0] = box.transform.TransformPoint(box.center + new Vector3(-half.x, 0, half.z));
            corners[1] = box.transform.TransformPoint(box.center + new Vector3(half.x, 0, half.z));
            corners[2] = box.transform.TransformPoint(box.center + new Vector3(half.x, 0, -half.z));
            corners[3] = box.transform.TransformPoint(box.center + new Vector3(-half.x, 0, -half.z));

            Vector3 mid = (corners[0] + corners[1] + corners[2] + corners[3]) * 0.25f;
            Vector3 toCenter = (center != null ? center.position : Vector3.zero) - mid;
            toCenter.y = 0;

            int start = 0;
            float best = float.MinValue;
            for (int k = 0; k < 4; ++k)
            {
                Vector3 side = corners[(k + 2) % 4] - corners[(k + 1) % 4];
                side.y = 0;
                float dot = Vector3.Dot(side.normalized, toCenter);
                if (dot > best)
                {
                    best = dot;
                    start = k;
                }
            }

            for (int k = 0; k < 4; ++k)
            {
                corners[k].y = 0;
            }
            cud.a = corners[start];
            cud.b = corners[(start + 1) % 4];
            cud.c = corners[(start + 2) % 4];
            cud.d = corners[(start + 3) % 4];
            cud.inner = (cud.c - cud.b).normalized;
        }
    }
}
