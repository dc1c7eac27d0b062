/*
 * Builds a flat ring in the XZ plane between radii R1 and R2, made of split quads, and renders it
 * with a new material created from shader and tex. SetValue takes a progress value f, passes it to
 * the shader as _UV_Offset, and can move a marker transform onto the ring's centre line at the
 * matching angle. Start builds everything once, and SetValue only does work after Start has
 * created the material. Dispose runs at most once, releases the texture, material, mesh,
 * components, shader and GameObject through TryDispose, and is called from OnDestroy.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
public class CirculusMesh : MonoBehaviour, IDisposable
{
    public Texture tex;
    private Mesh mesh;
    private MeshFilter meshFilter;
    private MeshRenderer meshRenderer;
    private GameObject go;
    public Shader shader;

    /// <summary>
    /// 细分量
    /// </summary>
    public int split = 180;
    public float R1 = 9.5f;
    public float R2 = 10f;

    private bool mHasResetRotation = false;
    void Start()
    {
        // A non-null go means Start has already run, so the mesh and components are not built a
        // second time.
        if (null != go)
        {
            return;
        }
        go = this.gameObject;
        mesh = new Mesh();
        InitVertex();
        meshFilter = go.AddComponent<MeshFilter>();
        meshRenderer = go.AddComponent<MeshRenderer>();
        meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        meshRenderer.receiveShadows = false;
        meshFilter.mesh = mesh;

        mat = new Material(shader);
        mat.mainTexture = tex;
        meshRenderer.material = mat;
        // Passing isStartCall as true stops the one-time rotation reset from firing during setup,
        // which leaves that reset for the first call from outside.
        SetValue(0.0f, null, true);
    }

    public void SetValue(float f,Transform ratioPointEffect , bool isStartCall = false)
    {
        // On the first call from outside after Start, the ring's world rotation is set once to 0
        // or 180 degrees about Y, depending on GameConfig.MirroredCamera.
        if (null != go && !mHasResetRotation && !isStartCall)
        {
            mHasResetRotation = true;
            transform.rotation = Quaternion.Euler(new Vector3(0, GameConfig.MirroredCamera?180:0, 0));
        }
        if (null != mat)
        {
            mat.SetFloat("_UV_Offset", f);

            //计算方向变换
            Vector3 t = transform.position;
            // The marker rides on the middle of the band; with the default radii this is (9.5 +
            // 10) / 2 = 9.75.
            float r = (R1 + R2) / 2.0f;

            //计算旋转矩阵
            float angle = 360 * f;
            angle = GameConfig.MirroredCamera ? angle + 180 : angle;
            Quaternion q = Quaternion.Euler( 0 , angle , 0);

            if (null != ratioPointEffect)
            {
                ratioPointEffect.position = t + (q * Vector3.forward) * r;
                ratioPointEffect.rotation = q;
            }
        }
    }

    /// <summary>
    /// 初始化顶点
    /// </summary>
    private void InitVertex()
    {
        // The ring needs split + 1 pairs of vertices, because the last pair closes the loop, and
        // two triangles per quad. With split = 180 that is 362 vertices and 1080 indices.
        vert = new Vector3[split * 2 + 2];
        uv = new Vector2[split * 2 + 2];
        uv2 = new Vector2[split * 2 + 2];
        idx = new int[split * 6];

        float _radAngle = 360.0f / split;
        float uv2Interval = 1 * 1.0f / split;
        for (int i = 0; i < split; i++)
        {
            //方向顺逆问题
            float angle = 360 - (i * _radAngle);
            //派生四边形顶点
            Quaternion q = Quaternion.Euler(0, 360 - angle, 0);
            {
                int index = i * 2;
                // Even indices hold the outer radius R2 and odd indices the inner R1, and the
                // triangle indices below rely on that order.
                vert[index + 0] = (q * Vector3.forward) * R2;
                vert[index + 1] = (q * Vector3.forward) * R1;

                // U runs from 0 on the outer edge to 1 on the inner edge. Interior pairs use V =
                // 0.5, and the closing step below overwrites pair 0 and the last pair.
                uv[index + 0].x = 0;
                uv[index + 1].x = 1;
                uv[index + 1].y = uv[index + 0].y = 0.5f;


                // The second UV's V is i / split, raised to at least 1 / split, so pairs 0 and 1
                // both get 1 / split. With split = 180 that is about 0.0056.
                float v2= 1 * 1.0f * i / split;
                if (v2 < uv2Interval)
                {
                    v2 = uv2Interval;
                }
                uv2[index + 1].y = uv2[index + 0].y = v2;
            }

            //添加triangle数据
            {
                int index = i * 6;
                int vIndex = i * 2;

                // Quad i joins pair i to pair i + 1 with the triangles (outer i, inner i, inner
                // i+1) and (outer i, inner i+1, outer i+1). The last quad therefore uses the
                // closing pair at index split.
                idx[index + 0] = vIndex;
                idx[index + 1] = vIndex + 1;
                idx[index + 2] = vIndex + 3;
                idx[index + 3] = vIndex;
                idx[index + 4] = vIndex + 3;
                idx[index + 5] = vIndex + 2;

            }
        }

        //闭环
        {
            // The closing pair lies at the same place as pair 0, at angle 0, but has V = 1 while
            // pair 0 gets V = 0. This gives the texture a seam where it runs from 0 to 1 once
            // around the ring.
            int i = split;
            int index = i * 2;

            vert[index + 0] = (Vector3.forward) * R2;
            vert[index + 1] = (Vector3.forward) * R1;

            uv[index + 0].x = 0;
            uv[index + 1].x = 1;
            uv[index + 0].y = 1;
            uv[index + 1].y = 1;

            uv[0].x = 0;
            uv[1].x = 1;
            uv[0].y = 0;
            uv[1].y = 0;

            uv2[index + 1].y = uv2[index + 0].y = 1;
            // The last interior pair (index split - 1) also gets a second-UV V of 1, so the final
            // quad has a flat value of 1 across it.
            uv2[index - 1].y = uv2[index - 2].y = 1;
        }
        mesh.vertices = vert;
        mesh.uv = uv;
        mesh.uv2 = uv2;
        mesh.triangles = idx;

        // Passing true to UploadMeshData makes the mesh no longer readable, so later script
        // changes to the vertex data are not possible.
        mesh.UploadMeshData(true);
    }

    Vector3[] vert;
    Vector2[] uv;
    Vector2[] uv2;
    int[] idx;
    Material mat;

    bool mDispose;
    public void Dispose()
    {
        // The flag makes a second Dispose, for example from OnDestroy after an explicit call,
        // return at once.
        if (!mDispose)
        {
            mDispose = true;
        }
        else
        {
            return;
        }
        // Each field is replaced by whatever TryDispose returns.
        tex= tex.TryDispose();
        mat = mat.TryDispose();
        mesh = mesh.TryDispose();
        meshFilter = meshFilter.TryDispose();
        meshRenderer = meshRenderer.TryDispose();
        shader = shader.TryDispose();
        go = go.TryDispose();
    }
    void OnDestroy()
    {
        Dispose();        
    }
    
}
}
