/*
 * Draws a chain of textured arrow strips as one flat mesh, one strip per reflection segment. The
 * first UpdateRadius call sets up the material, the MeshFilter and MeshRenderer, and the vertex
 * lists. Each call then clears the lists, places every segment relative to the first segment's
 * start and heading, and has UpdateOnePartMesh append that segment's vertices, UVs and triangles
 * to the shared lists. The vertex and UV lists are padded with zeros to 8 per segment for
 * reflectCount + 1 segments before they are pushed to the mesh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class ReflectArrowsEffect : MonoBehaviour
    {
        /// <summary>
        /// Input for one segment: its start position, its length along the local forward axis, and
        /// its heading angle.
        /// </summary>
        public class ReflectData
        {
            public Vector3 StartPos;
            public float Radius;
            public float Angle;
        }

        [SerializeField]
        private Texture2D arrowTex;
        [SerializeField]
        private Shader arrowShader;
        [SerializeField]
        private Material arrowMat;
        [SerializeField]
        private GameObject arrowBodyObject;
        [SerializeField]
        private float texLength = 2.0f;
        [SerializeField]
        private float texHeadRatio = 0.4f;
        [SerializeField]
        private float texTailRatio = 0.4f;

        /// <summary>
        /// Buffers are sized for reflectCount + 1 segments of 8 vertices each; UpdateRadius reads
        /// this again on every call for padding.
        /// </summary>
        public int reflectCount;
        
        private MeshFilter meshFilter;
        private MeshRenderer meshRenderer;

        private List<Vector3> verticeList;
        private List<Vector2> uvList;
        private List<int> triangleIndexList;

        private Vector3 curPos;
        private float curAngle;
        
        private bool isInit;
        
        
        /// <summary>
        /// Runs once, lazily, from UpdateRadius. A material is built from arrowShader only when
        /// none is assigned, and the mesh goes on this GameObject when no body object is set.
        /// </summary>
        private void Init()
        {
            if (arrowMat == null)
            {
                arrowMat = new Material(arrowShader);
                arrowMat.SetTexture("_MainTex", arrowTex);
            }

            if (arrowBodyObject == null)
            {
                arrowBodyObject = this.gameObject;
            }

            meshFilter = arrowBodyObject.AddOrGetComponent<MeshFilter>();
            meshRenderer = arrowBodyObject.AddOrGetComponent<MeshRenderer>();
            meshFilter.mesh = new Mesh();
            meshRenderer.material = arrowMat;

            // 8 is the vertex count of a long segment (four rows of two), so reflectCount 2
            // reserves 24.
            int vertexCount = 8 * (reflectCount + 1);
            verticeList = new List<Vector3>(vertexCount);
            uvList = new List<Vector2>(vertexCount);
            triangleIndexList = new List<int>();

            isInit = true;
        }

        public void SetGrey(bool isGrey)
        {
            if (arrowMat != null)
            {
                var color = isGrey ? NewTargetSign.COLOR_GRAY : NewTargetSign.COLOR_BLUE;
                arrowMat.SetColor("_TintColor", color);
            }
        }
        
        /// <summary>
        /// datas must hold at least dataCount entries. The first entry sets the local frame: its
        /// start becomes the mesh origin and its angle becomes zero heading.
        /// </summary>
        public void UpdateRadius(ref List<ReflectData> datas, int dataCount, float width)
        {
            if (!isInit)
            {
                Init();
            }

            // The mesh is rebuilt from scratch on each call; with dataCount 0 it keeps only
            // padding vertices and no triangles.
            verticeList.Clear();
            uvList.Clear();
            triangleIndexList.Clear();

            if (dataCount > 0)
            {
                ReflectData firstData = datas[0];

                // Built from the negated first angle and applied to each start offset below, so
                // offsets are expressed in the first segment's frame.
                Quaternion rotateQuaternion = Quat.At(-firstData.Angle);

                Vector3 origin = Vector3.zero;
                for (int i = 0; i < dataCount; i++)
                {
                    ReflectData curData = datas[i];
                    // Heading relative to the first segment, so the first segment gets a
                    // difference of 0.
                    Quaternion rotation = new Rot(Fix.ToFix(curData.Angle - firstData.Angle));
                    origin = rotateQuaternion * (curData.StartPos - firstData.StartPos);
                    UpdateOnePartMesh(ref origin, curData.Radius, width, ref rotation);
                }
            }

            // Padding keeps the vertex count steady between calls; with reflectCount 1 and one
            // short segment, 4 real vertices are followed by 12 zero ones for 16 in all. If more
            // segments were given, the lists are already longer and nothing is added.
            int maxVertexCount = 8 * (this.reflectCount + 1);
            for (int i = verticeList.Count; i < maxVertexCount; i++)
            {
                verticeList.Add(Vector3.zero);
            }
            for (int i = uvList.Count; i < maxVertexCount; i++)
            {
                uvList.Add(Vector2.zero);
            }
            // Vertices are set before triangles because Unity rejects triangle indices past the
            // current vertex count.
            meshFilter.mesh.SetVertices(verticeList);
            meshFilter.mesh.SetUVs(0, uvList);
            meshFilter.mesh.SetTriangles(triangleIndexList, 0);
            meshFilter.mesh.RecalculateBounds();
        }

        /// <summary>
        /// Appends one strip running along local +Z from 0 to radius, width across X, flat at Y=0,
        /// rotated by rot and then offset by origin. Indices start at the current vertex count, so
        /// all segments share one set of lists.
        /// </summary>
        private void UpdateOnePartMesh(ref Vector3 origin, float radius, float width, ref Quaternion rot)
        {
            int vertexStartIndex = verticeList.Count;

            float halfWidth = width / 2;
            // Example: texLength 2 with both ratios 0.4 and radius 5 gives a tail ending at 0.8
            // and a head starting at 4.2. The middle 0.8 to 4.2 then stretches only V 0.4 to 0.6.
            float radiusHead = radius - texLength * texHeadRatio;
            float radiusTail = texLength * texTailRatio;

            // A segment no longer than the texture gets a single quad that maps the whole V range.
            if (radius <= texLength)
            {
                //前、尾共用四个顶点
                verticeList.Add(rot * new Vector3(-halfWidth, 0, 0) + origin);
                verticeList.Add(rot * new Vector3(halfWidth, 0, 0) + origin);
                verticeList.Add(rot * new Vector3(-halfWidth, 0, radius) + origin);
                verticeList.Add(rot * new Vector3(halfWidth, 0, radius) + origin);

                uvList.Add(new Vector2(0, 0));
                uvList.Add(new Vector2(1, 0));
                uvList.Add(new Vector2(0, 1));
                uvList.Add(new Vector2(1, 1));

                //tri0
                triangleIndexList.Add(vertexStartIndex);
                triangleIndexList.Add(vertexStartIndex + 2);
                triangleIndexList.Add(vertexStartIndex + 1);
                //tri1
                triangleIndexList.Add(vertexStartIndex + 1);
                triangleIndexList.Add(vertexStartIndex + 2);
                triangleIndexList.Add(vertexStartIndex + 3);
            }
            else
            {
                verticeList.Add(rot * new Vector3(-halfWidth, 0, 0) + origin);
                verticeList.Add(rot * new Vector3(halfWidth, 0, 0) + origin);

                verticeList.Add(rot * new Vector3(-halfWidth, 0, radiusTail) + origin);
                verticeList.Add(rot * new Vector3(halfWidth, 0, radiusTail) + origin);

                verticeList.Add(rot * new Vector3(-halfWidth, 0, radiusHead) + origin);
                verticeList.Add(rot * new Vector3(halfWidth, 0, radiusHead) + origin);

                verticeList.Add(rot * new Vector3(-halfWidth, 0, radius) + origin);
                verticeList.Add(rot * new Vector3(halfWidth, 0, radius) + origin);

                uvList.Add(new Vector2(0, 0));
                uvList.Add(new Vector2(1, 0));
                uvList.Add(new Vector2(0, texTailRatio));
                uvList.Add(new Vector2(1, texTailRatio));
                uvList.Add(new Vector2(0, 1 - texHeadRatio));
                uvList.Add(new Vector2(1, 1 - texHeadRatio));
                uvList.Add(new Vector2(0, 1));
                uvList.Add(new Vector2(1, 1));

                // Three stacked quads (tail, middle, head); each pass advances one row of 2
                // vertices, pairing rows 0-1, 1-2 and 2-3.
                for (int i = 0; i < 3; i++)
                {
                    //tri0
                    triangleIndexList.Add(vertexStartIndex);
                    triangleIndexList.Add(vertexStartIndex + 2);
                    triangleIndexList.Add(vertexStartIndex + 1);
                    //tri1
                    triangleIndexList.Add(vertexStartIndex + 1);
                    triangleIndexList.Add(vertexStartIndex + 2);
                    triangleIndexList.Add(vertexStartIndex + 3);

                    vertexStartIndex += 2;
                }
            }
        }
    }
}
