/*
 * Builds and updates three procedural meshes that draw a sector on the XZ plane around this
 * object. They are a rim band one unit deep inside the radius, a filled fan from the centre, and
 * two narrow strips along the sector's edges. SetData builds the meshes once through Init, then
 * rewrites vertices and triangle indices in fixed-size arrays. The sector spans Angle degrees to
 * each side of forward, with one vertex per degree, so its total width is 2 * Angle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 扇形控制器
/// </summary>
public class SectorCtrl : MonoBehaviour
{
    public MeshFilter SectorRimMeshFilter;
    public MeshFilter LRMeshFilter;
    public MeshFilter SectorFillMeshFilter;

    public Transform SectorRim;
    public Transform LR;
    public Transform SectorFill;

    private bool IsInit;
    private float FireRadius;
    private int Angle;

    private Vector3[] SectorRimVertices;
    private Vector3[] LRVertices;
    private Vector3[] SectorFillVertices;

    private int[] SectorRimTriangles;
    private int[] LRTriangles;
    private int[] SectorFillTriangles;

    /// <summary>
    /// One ring vertex per whole degree; vertex i sits at i degrees of Y rotation from forward.
    /// </summary>
    private const int ringVertexCount = 360;

    private const float ringVertexCountF = 360;

    /// <summary>
    /// The IsInit guard ensures mesh and array creation runs only once, however often SetData calls
    /// it.
    /// </summary>
    private void Init()
    {
        if(IsInit)
        {
            return;
        }
        IsInit = true;
        InitSectorRim();
        InitSectorFill();
        InitLR();
    }


    private void InitSectorRim()
    {
        Mesh mesh = new Mesh();

        // u runs around the ring as i / 360, with v = 1 on the outer ring and v = 0 on the inner
        // ring.
        List<Vector2> SectorRimUv = new List<Vector2>();
        for(int i = 0; i < ringVertexCount; i++)
        {
            SectorRimUv.Add(new Vector2(i / ringVertexCountF, 1));
        }
        for(int i = 0; i < ringVertexCount; i++)
        {
            SectorRimUv.Add(new Vector2(i / ringVertexCountF, 0));
        }

        SectorRimVertices = new Vector3[2 * ringVertexCount];
        for (int i = 0, Length = SectorRimVertices.Length; i < Length; i++)
        {
            SectorRimVertices[i] = Vector3.zero;
        }

        // Room for 360 quads of two triangles each. All-zero indices form degenerate triangles
        // that draw nothing, which keeps unused slots invisible.
        SectorRimTriangles = new int[ringVertexCount * 2 * 3];
        for (int i = 0, Length = SectorRimTriangles.Length; i < Length; i++)
        {
            SectorRimTriangles[i] = 0;
        }

        SectorRimMeshFilter.mesh = mesh;
        mesh.vertices = SectorRimVertices;
        mesh.triangles = SectorRimTriangles;
        mesh.SetUVs(0, SectorRimUv);
    }

    private void InitSectorFill()
    {
        Mesh mesh = new Mesh();

        // Vertex 0 is the centre and vertex i + 1 is the rim point at i degrees, hence 361
        // vertices and room for 360 triangles.
        SectorFillVertices = new Vector3[ringVertexCount + 1];
        SectorFillTriangles = new int[ringVertexCount * 3];
        for (int i = 0, Length = SectorFillTriangles.Length; i < Length; i++)
        {
            SectorFillTriangles[i] = 0;
        }

        SectorFillMeshFilter.mesh = mesh;
        mesh.vertices = SectorFillVertices;
        mesh.triangles = SectorFillTriangles;
    }

    private void InitLR()
    {
        Mesh mesh = new Mesh();
        LRVertices = new Vector3[12];
        for(int i = 0, Length = LRVertices.Length; i < Length; i++)
        {
            LRVertices[i] = Vector3.zero;
        }
        // Each strip has three rows of two vertices: v = 1 at the centre, 0.5 at the back row and
        // 0 at the front row. So the v range 0 to 0.5 always covers the last 2.2 units.
        List<Vector2> Uv = new List<Vector2>();
        Vector2 v = new Vector2(0, 1);
        Uv.Add(v);
        v = new Vector2(1, 1);
        Uv.Add(v);
        v = new Vector2(0, 0.5f);
        Uv.Add(v);
        v = new Vector2(1, 0.5f);
        Uv.Add(v);
        v = new Vector2(0, 0);
        Uv.Add(v);
        v = new Vector2(1, 0);
        Uv.Add(v);
        v = new Vector2(0, 1);
        Uv.Add(v);
        v = new Vector2(1, 1);
        Uv.Add(v);
        v = new Vector2(0, 0.5f);
        Uv.Add(v);
        v = new Vector2(1, 0.5f);
        Uv.Add(v);
        v = new Vector2(0, 0);
        Uv.Add(v);
        v = new Vector2(1, 0);
        Uv.Add(v);
        // Two quads per strip, each made of two triangles; the second strip repeats the first
        // strip's pattern offset by 6.
        LRTriangles = new int[24];

        LRTriangles[0] = 0;
        LRTriangles[1] = 2;
        LRTriangles[2] = 1;
        LRTriangles[3] = 2;
        LRTriangles[4] = 3;
        LRTriangles[5] = 1;
        LRTriangles[6] = 2;
        LRTriangles[7] = 4;
        LRTriangles[8] = 3;
        LRTriangles[9] = 4;
        LRTriangles[10] = 5;
        LRTriangles[11] = 3;
        LRTriangles[12] = 6;
        LRTriangles[13] = 8;
        LRTriangles[14] = 7;
        LRTriangles[15] = 8;
        LRTriangles[16] = 9;
        LRTriangles[17] = 7;
        LRTriangles[18] = 8;
        LRTriangles[19] = 10;
        LRTriangles[20] = 9;
        LRTriangles[21] = 10;
        LRTriangles[22] = 11;
        LRTriangles[23] = 9;
        
        LRMeshFilter.mesh = mesh;
        mesh.vertices = LRVertices;
        mesh.triangles = LRTriangles;
        mesh.SetUVs(0, Uv);
    }

    public void SetData(float fireRadius, int angle)
    {
        if(Mathf.Abs(FireRadius - fireRadius) < 0.01f && Angle == angle)
        {
            return;
        }

        Init();
        SetSectorRim(fireRadius, angle);
        SetSectorFill(fireRadius, angle);
        SetLR(fireRadius, angle);
    }

    /// <summary>
    /// 设置扇形边界
    /// </summary>
    private void SetSectorRim(float fireRadius, int Angle)
    {
        // Clearing first turns any slot not rewritten below into a degenerate triangle, so an
        // Angle smaller than last time leaves no stale faces.
        for(int i = 0, Length = SectorRimTriangles.Length; i < Length; i++)
        {
            SectorRimTriangles[i] = 0;
        }
        if (Angle <= 0)
        {
            return;
        }
        float fireRadiusBack = fireRadius - 1.0f;
        Vector3 v1 = Vector3.forward * fireRadius;
        for (int i = 0; i < ringVertexCount; i++)
        {
            Quaternion q = Quaternion.Euler(0, i, 0);
            Vector3 v = q * v1;
            SectorRimVertices[i] = v;
        }

        // Inner ring, one unit inside the outer ring, stored at indices 360 to 719.
        Vector3 v2 = Vector3.forward * (fireRadius - 1.0f);
        for (int i = 0; i < ringVertexCount; i++)
        {
            Quaternion q = Quaternion.Euler(0, i, 0);
            Vector3 v = q * v2;
            SectorRimVertices[ringVertexCount + i] = v;
        }

        int index = 0;
        // Quads between degree i and i + 1 on the positive side, covering degrees 0 to Angle.
        for (int i = 0; i < Angle; i++)
        {
            SectorRimTriangles[index] = i;
            index++;

            SectorRimTriangles[index] = i + 1;
            index++;

            SectorRimTriangles[index] = i + ringVertexCount;
            index++;

            SectorRimTriangles[index] = i + 1;
            index++;

            SectorRimTriangles[index] = i + ringVertexCount + 1;
            index++;

            SectorRimTriangles[index] = i + ringVertexCount;
            index++;

        }
        // The quad between degree 359 and degree 0 joins the two sides across forward.
        SectorRimTriangles[index] = ringVertexCount - 1;
        index++;

        SectorRimTriangles[index] = 0;
        index++;

        SectorRimTriangles[index] = 2 * ringVertexCount - 1;
        index++;

        SectorRimTriangles[index] = 0;
        index++;

        SectorRimTriangles[index] = ringVertexCount;
        index++;

        SectorRimTriangles[index] = 2 * ringVertexCount - 1;
        index++;

        // Quads on the negative side, from 358-359 down to (360 - Angle)-(361 - Angle). For
        // example, Angle 30 gives 30 + 1 + 29 = 60 quads covering 330 to 30 degrees. Since 2 *
        // Angle quads must fit the 360 slots, Angle must not exceed 180.
        for (int i = 2; i <= Angle; i++)
        {
            SectorRimTriangles[index] = ringVertexCount - i;
            index++;

            SectorRimTriangles[index] = ringVertexCount - i + 1;
            index++;

            SectorRimTriangles[index] = 2 * ringVertexCount - i;
            index++;

            SectorRimTriangles[index] = ringVertexCount - i + 1;
            index++;

            SectorRimTriangles[index] = 2 * ringVertexCount - i + 1;
            index++;

            SectorRimTriangles[index] = 2 * ringVertexCount - i;
            index++;
        }

        SectorRimMeshFilter.mesh.vertices = SectorRimVertices;
        SectorRimMeshFilter.mesh.triangles = SectorRimTriangles;
    }

    /// <summary>
    /// 设置扇形底部
    /// </summary>
    private void SetSectorFill(float fireRadius, int Angle)
    {
        for (int i = 0, Length = SectorFillTriangles.Length; i < Length; i++)
        {
            SectorFillTriangles[i] = 0;
        }
        if (Angle <= 0)
        {
            return;
        }
        float fireRadiusBack = fireRadius - 1.0f;

        SectorFillVertices[0] = Vector3.zero;
        Vector3 v1 = Vector3.forward * fireRadius;
        for (int i = 0; i < ringVertexCount; i++)
        {
            Quaternion q = Quaternion.Euler(0, i, 0);
            Vector3 v = q * v1;
            SectorFillVertices[i + 1] = v;
        }

        int index = 0;
        // Each step adds one wedge on each side: (0, i + 1, i + 2) covers degree i to i + 1, and
        // (0, 360 - i, ...) covers the mirrored wedge. For i = 0, 360 % 360 + 1 gives vertex 1,
        // closing the wedge from 359 to 0 degrees. 2 * Angle triangles must fit the 360 slots, so
        // Angle cannot exceed 180.
        for (int i = 0; i < Angle; i++)
        {
            SectorFillTriangles[index] = 0;
            index++;

            SectorFillTriangles[index] = i + 1;
            index++;

            SectorFillTriangles[index] = i + 2;
            index++;

            SectorFillTriangles[index] = 0;
            index++;

            SectorFillTriangles[index] = ringVertexCount - i;
            index++;

            SectorFillTriangles[index] = (ringVertexCount - i) % ringVertexCount + 1;
            index++;
        }

        SectorFillMeshFilter.mesh.vertices = SectorFillVertices;
        SectorFillMeshFilter.mesh.triangles = SectorFillTriangles;
    }

    private void SetLR(float fireRadius, int Angle)
    {
        float fireRadiusFront = fireRadius;
        // The back row sits a fixed 2.2 units short of the radius, so the front segment keeps its
        // length as the radius changes.
        float fireRadiusBack = fireRadius - 2.2f;
        float fireWidth = 0.4f;
        float halfFireWidth = fireWidth / 2.0f;
        // The left strip is a 0.4-wide band along forward turned by -Angle. The right strip below
        // uses +Angle and lists +x before -x, which mirrors its u coordinate.
        Quaternion q = Quaternion.Euler(0, -Angle, 0);
        Vector3 v = new Vector3(-halfFireWidth, 0, 0);
        v = q * v;
        LRVertices[0] = v;

        v = new Vector3(halfFireWidth, 0, 0);
        v = q * v;
        LRVertices[1] = v;

        v = new Vector3(-halfFireWidth, 0, fireRadiusBack);
        v = q * v;
        LRVertices[2] = v;

        v = new Vector3(halfFireWidth, 0, fireRadiusBack);
        v = q * v;
        LRVertices[3] = v;

        v = new Vector3(-halfFireWidth, 0, fireRadiusFront);
        v = q * v;
        LRVertices[4] = v;

        v = new Vector3(halfFireWidth, 0, fireRadiusFront);
        v = q * v;
        LRVertices[5] = v;

        q = Quaternion.Euler(0, Angle, 0);
        v = new Vector3(halfFireWidth, 0, 0);
        v = q * v;
        LRVertices[6] = v;

        v = new Vector3(-halfFireWidth, 0, 0);
        v = q * v;
        LRVertices[7] = v;

        v = new Vector3(halfFireWidth, 0, fireRadiusBack);
        v = q * v;
        LRVertices[8] = v;

        v = new Vector3(-halfFireWidth, 0, fireRadiusBack);
        v = q * v;
        LRVertices[9] = v;

        v = new Vector3(halfFireWidth, 0, fireRadiusFront);
        v = q * v;
        LRVertices[10] = v;

        v = new Vector3(-halfFireWidth, 0, fireRadiusFront);
        v = q * v;
        LRVertices[11] = v;

        // Only vertices are updated here; the UVs and triangles set in InitLR stay valid because
        // the vertex count never changes.
        LRMeshFilter.mesh.vertices = LRVertices;
    }


}
