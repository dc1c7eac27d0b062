/*
 * Converts between world positions and minimap UI positions using a map's bounding box, kept in
 * static fields that every caller shares. LoadMapConfig has to run first: it decodes the current
 * map's bounds file, and until that succeeds GetMiniMapPos returns zero. GetMiniMapPos turns a
 * world X/Z point into a proportion of the bounds and interpolates between two UI anchor
 * positions. GetMapPosByUIPos turns a UI point back into a world position clamped to the bounds.
 * Both flip the proportions when the camera is mirrored.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    public class MapConfigData : IDisposable
    {
        public static MapInfo mapInfo = null;
        public static Vector3 miniMapBgSize;
        public static Vector3 offset = Vector3.zero;
        public static Vector3 minPoint;
        public static Vector3 maxPoint;
        /// <summary>
        /// Index 0 is the UI position that matches minPoint and index 1 the one that matches
        /// maxPoint, as GetMiniMapPos reads them.
        /// </summary>
        public static Vector3[] miniMapMovePos = new Vector3[2];

        private bool mDisposed;

        public static void LoadMapConfig()
        {
            // Cleared first so that an empty map name or a failed decode leaves mapInfo null,
            // which GetMiniMapPos treats as having no map.
            mapInfo = null;
            string mapName = DataManager.Instance.GlobalData.MapName;
            if (string.IsNullOrEmpty(mapName)) return;
            string path = DirTool.PersistantPath;
            try
            {
                mapInfo = MapInfo.Decode(path + "/" + mapName + ".bytes");
                minPoint = mapInfo.minPoint;
                maxPoint = mapInfo.maxPoint;
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }

        public static Vector3 GetMiniMapPos(Transform tf)
        {
            return GetMiniMapPos(tf.position);
        }

        public static Vector3 GetMiniMapPos(Vector3 pos)
        {
            if (mapInfo == null) return Vector3.zero;
            //先计算百分比
            var bgSize = miniMapBgSize;
            // Only X and Z are used, so world height is ignored. Example: minPoint.x 0, maxPoint.x
            // 100 and pos.x 25 give 0.25. With anchors at -50 and 50 that becomes -25, or 25 when
            // mirrored (1 - 0.25).
            var percenX = (pos.x - minPoint.x) / (maxPoint.x - minPoint.x);
            var persentZ = (pos.z - minPoint.z) / (maxPoint.z - minPoint.z);
            var miniMapPos = new Vector3(bgSize.x * percenX - bgSize.x / 2, bgSize.y * persentZ - bgSize.y / 2, 0);
            //然后做差值返回
            var minPos = miniMapMovePos[0];
            var maxPos = miniMapMovePos[1];
            if (GameConfig.MirroredCamera)
            {
                miniMapPos.x = minPos.x + (maxPos.x - minPos.x) * (1 - percenX);
                miniMapPos.y = minPos.y + (maxPos.y - minPos.y) * (1 - persentZ);
            }
            else
            {
                miniMapPos.x = minPos.x + (maxPos.x - minPos.x) * percenX;
                miniMapPos.y = minPos.y + (maxPos.y - minPos.y) * persentZ;
            }

            return miniMapPos + offset;
        }


        public static Vector3 GetMapPosByUIPos(Vector3 uiPos)
        {
            var tmpUIPos = uiPos - offset;

            var bgSize = miniMapBgSize;
            tmpUIPos.x += bgSize.x / 2;
            tmpUIPos.y += bgSize.y / 2;

            // Example: bgSize.x 200, uiPos.x 50 and no offset shift to 150, a proportion of 0.75.
            // With minPoint.x 0 and a width of 100 the world x is 75, or 25 when mirrored.
            var percentX = tmpUIPos.x / bgSize.x;
            var percentZ = tmpUIPos.y / bgSize.y;
            var width = (float)Fix.ToFix(Mathf.Abs(maxPoint.x - minPoint.x));
            var height = (float)Fix.ToFix(Mathf.Abs(maxPoint.z - minPoint.z));

            if (GameConfig.MirroredCamera)
            {
                tmpUIPos.x = maxPoint.x - width * percentX;
                tmpUIPos.z = maxPoint.z - height * percentZ;
            }
            else
            {
                tmpUIPos.x = minPoint.x + width * percentX;
                tmpUIPos.z = minPoint.z + height * percentZ;
            }

            // Clamped to the bounds so that a UI point outside the image still yields a point on
            // the map.
            tmpUIPos.x = tmpUIPos.x > maxPoint.x ? maxPoint.x : tmpUIPos.x;
            tmpUIPos.x = tmpUIPos.x < minPoint.x ? minPoint.x : tmpUIPos.x;

            tmpUIPos.z = tmpUIPos.z > maxPoint.z ? maxPoint.z : tmpUIPos.z;
            tmpUIPos.z = tmpUIPos.z < minPoint.z ? minPoint.z : tmpUIPos.z;

            return tmpUIPos;
        }

        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            // Although this is called on an instance, it clears the static mapInfo that every
            // caller shares.
            mapInfo = mapInfo.TryDispose();
        }
    }
}
