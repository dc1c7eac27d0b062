/*
 * Replaces the mesh of the Image on the same object with a filled circle or sector drawn as a
 * triangle fan. ModifyMesh throws away the incoming vertices, adds a centre vertex at the local
 * origin, then rim vertices at radius r stepping counterclockwise, and joins neighbours to the
 * centre. Because positions are measured from the origin, the circle is centred on the pivot. UVs
 * map each position into the sprite's outer UV rectangle, with the origin landing on that
 * rectangle's middle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Sprites;
namespace DRALEBEX
{
    public class CircleImage : BaseMeshEffect
    {
        Sprite overrideSprite;
        RectTransform rectTransform;
        [Tooltip("圆形或扇形填充比例")]
        [Range(0f,1f)]
        public float fillPercent = 1f;
        public int segements = 20;
        [Tooltip("是否以水平半径作为圆的半径")]
        public bool Horizontal = true;
        public override void ModifyMesh(VertexHelper vh)
        {
            // Clearing discards the Image's own quad, so only the fan is drawn.
            vh.Clear();
            overrideSprite = GetComponent<Image>().overrideSprite;
            // Angle step per segment; 20 segments give 2π/20, about 0.314 rad or 18 degrees.
            float rad = (Mathf.PI * 2) / segements;
            // Filled segments, truncated; 20 segments at 0.55 fill give 11.
            int percent = (int)(segements * fillPercent);
            if (null == rectTransform)
            {
                rectTransform = transform as RectTransform;
            }
           float conHorizontal =   rectTransform.rect.width;
           float conVertical = rectTransform.rect.height;
            float r = 0f;
            if (Horizontal)
            {
                // With pivot 0.5 and width 200, r is 100.
                r = rectTransform.pivot.x * conHorizontal;
            }
            else 
            {
                r = rectTransform.pivot.y * conVertical;
            }
            // Without a sprite every UV is zero.
            Vector4 uvCenter = overrideSprite != null ? DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;
            float uvCenterX = (uvCenter.x + uvCenter.z) * 0.5f;
            float uvCenterY = (uvCenter.y + uvCenter.w) * 0.5f;
            // A point at half the width from the origin lands exactly on the outer UV edge:
            // uvCenterX + (w/2)(z-x)/w = z.
            float uvScaleX = (uvCenter.z - uvCenter.x) / (conHorizontal*1f);
            float uvScaleY = (uvCenter.w - uvCenter.y) / (conVertical*1f);
            float Rad = 0.0f;
            // Counts the centre plus rim vertices. Partial fill needs one extra rim point to close
            // its last segment: 20 segments at 0.5 give points 12 and 10 triangles. Full fill
            // gives 21 points and 19 loop triangles.
            int points = fillPercent < 1f ? percent + 2 : percent + 1;
            UIVertex uiv = new UIVertex();
            Vector2 v2 = Vector2.zero;
            uiv.color = Color.white;
            uiv.position = v2;
            uiv.uv0 = new Vector2(v2.x * uvScaleX + uvCenterX, v2.y * uvScaleY + uvCenterY);
            vh.AddVert(uiv);
            // Adds points-1 rim points, one segment apart, counterclockwise from angle 0.
            for (int i = 1; i < points; i++)
            {
                float cos = Mathf.Cos(Rad);
                float sin = Mathf.Sin(Rad);
                v2 = new Vector2(cos * r, sin * r);
                Rad += rad;
                uiv = new UIVertex();
                uiv.color = Color.white;
                uiv.uv0 = new Vector2(v2.x * uvScaleX + uvCenterX, v2.y * uvScaleY + uvCenterY);
                uiv.position = v2;
                vh.AddVert(uiv);
            }
            int TripTectImg = (points - 1) * 3;
            int TripTect = 0;
            int CNT = 1;
            // Joins neighbouring rim points, so n rim points give n-1 triangles. For
            // example, 10 points cover nine segments.
            for (TripTect = 0, CNT = 1; TripTect < (TripTectImg-3); TripTect += 3, CNT++)
	            { vh.AddTriangle(CNT,0,CNT+1); }
            if (fillPercent == 1f)
            {
                // Full fill closes the gap from the last rim point back to the first.
                vh.AddTriangle(points - 1, 0, 1);
            }
        }
    }
}
