/*
 * Draws m_SplitValue.x vertical bars, each m_SplitValue.y wide and the full rect height. They are
 * spread so the gaps before, between and after the bars are equal. Each bar shows the whole
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Sprites;
public class SplitImage : MaskableGraphic
{
    [SerializeField]
    private Sprite m_Sprite;
    [SerializeField]
    private Vector2 m_SplitValue =  new Vector2(0,0);
    public Sprite sprite
    {
        get { return m_Sprite; }
        set { if (m_Sprite != value) { m_Sprite = value; SetAllDirty(); } }
    }
    public Vector2 spriteValue
    {
        get { return m_SplitValue; }
        set
        {
            if (m_SplitValue != value)
            {
                m_SplitValue = value;
                // Changing the value also activates the GameObject before the mesh is rebuilt.
                gameObject.SetActive(true);
                SetAllDirty();
            }
        }
    }
    public override  Texture mainTexture
    {
        // Without a sprite, the default material's texture is used.
        get { return m_Sprite == null ? defaultMaterial.mainTexture : m_Sprite.texture; }
    }
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        var r = GetPixelAdjustedRect();
        // Gap width: rect width minus total bar width, split into count + 1 gaps. Width 300 with 2
        // bars of 30 gives 80, so the bars start at x + 80 and x + 190.
        float midLineW =( r.width- m_SplitValue.x * m_SplitValue.y) / (m_SplitValue.x + 1);
        var color32 = color;
        Vector4 outerUV = new Vector4(0,0);
        for (var i = 0; i < m_SplitValue.x; i++)
        {
            float cuXpos= r.x + midLineW +(midLineW + m_SplitValue.y) *  i;
            outerUV.x =cuXpos; outerUV.y = r.y; outerUV.z = (cuXpos + m_SplitValue.y); outerUV.w = r.y+ r.height;
            vh.AddVert(new Vector3(outerUV.x,outerUV.y),color32, new Vector2(0, 0));
            vh.AddVert(new Vector3(outerUV.x,outerUV.w),color32, new Vector2(0, 1));
            vh.AddVert(new Vector3(outerUV.z,outerUV.w),color32, new Vector2(1, 1));
            vh.AddVert(new Vector3(outerUV.z,outerUV.y),color32, new Vector2(1, 0));
            // Each bar adds four vertices, so its indices are offset by 4*i.
            vh.AddTriangle(4*i, 1 + 4*i, 2 + 4*i);
            vh.AddTriangle(2 + 4*i, 3 + 4*i, 4*i);
        }
    }
}
