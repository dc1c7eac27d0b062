/*
 * Replaces a UI graphic's mesh with a six-point polygon in one colour, whose corners are set one
 * at a time through SetPointsPos.
 */
using UnityEngine.UI;
using UnityEngine;

namespace DRALEBEX
{
    public class PaintPolygon : BaseMeshEffect
    {
        Vector3[] pointsPos = new Vector3[6];
        public Color pointColor = Color.white;
        private Vector2 uv = new Vector2(0.5f, 0.5f);
        public override void ModifyMesh(VertexHelper vh)
        {
            if (pointsPos == null || pointsPos.Length < 6)
                return;
            vh.Clear();
            vh.AddVert(pointsPos[0], pointColor, uv);
            vh.AddVert(pointsPos[1], pointColor, uv);
            vh.AddVert(pointsPos[2], pointColor, uv);
            vh.AddVert(pointsPos[3], pointColor, uv);
            vh.AddVert(pointsPos[4], pointColor, uv);
            vh.AddVert(pointsPos[5], pointColor, uv);

            // The triangles fan around vertex 0, running through vertices 1 to 5 and back to 1.
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
            vh.AddTriangle(3, 4, 0);
            vh.AddTriangle(4, 5, 0);
            vh.AddTriangle(5, 1, 0);
        }

        public void SetPointsPos(int index, Vector3 pos)
        {
            if (index > 0 && index < pointsPos.Length)
            {
                pointsPos[index] = pos;
                // Marking vertices dirty makes the graphic call ModifyMesh again with the new
                // point.
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }
    }
}
