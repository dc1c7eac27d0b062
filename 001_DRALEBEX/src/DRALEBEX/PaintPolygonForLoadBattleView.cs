/*
 * Replaces the graphic's mesh with one fixed four-vertex shape, 420 units tall, whose top edge is
 * shifted 76 units right of its bottom edge, and shears the texture coordinates to match.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PaintPolygonForLoadBattleView : BaseMeshEffect
    {

        public override void ModifyMesh(VertexHelper vh)
        {
            vh.Clear();
            vh.AddVert(new Vector2(-92, 210f), Color.white, new Vector2(0.2f, 1f));
            vh.AddVert(new Vector2(168f, 210f), Color.white, new Vector2(1f, 1f));
            vh.AddVert(new Vector2(92f, -210f), Color.white, new Vector2(0.8f, 0f));
            vh.AddVert(new Vector2(-168f, -210f), Color.white,new Vector2(0f, 0f));

            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);

        }
    }

}
