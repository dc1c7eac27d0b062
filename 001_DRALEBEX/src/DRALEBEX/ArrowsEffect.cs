using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Draws a straight aiming arrow as one flat mesh along local +Z: a tail, a stretched middle
    /// and a head, so the texture's tip keeps its length however long the arrow is.
    /// </summary>
    public class ArrowsEffect : MonoBehaviour
    {
        [SerializeField]
        protected Material arrowMat;
        [SerializeField]
        protected float texLength = 2.0f;
        [SerializeField]
        protected float texHeadRatio = 0.4f;
        [SerializeField]
        protected float texTailRatio = 0.4f;
        [SerializeField]
        protected float width = 1.0f;

        protected MeshFilter meshFilter;
        protected MeshRenderer meshRenderer;

        protected List<Vector3> verticeList = new List<Vector3>(16);
        protected List<Vector2> uvList = new List<Vector2>(16);
        protected List<Color> colorList = new List<Color>(16);
        protected List<int> triangleIndexList = new List<int>(36);

        private bool isInit;

        protected void Init()
        {
            if (isInit)
            {
                return;
            }
            meshFilter = gameObject.AddOrGetComponent<MeshFilter>();
            meshRenderer = gameObject.AddOrGetComponent<MeshRenderer>();
            meshFilter.mesh = new Mesh();
            if (arrowMat != null)
            {
                meshRenderer.material = arrowMat;
            }
            isInit = true;
        }

        /// <summary>
        /// The arrow at its set width, radius long.
        /// </summary>
        public void UpdateRadius(float radius)
        {
            BeginMesh();
            AddPart(0, radius, width, texLength * texTailRatio, texLength * texHeadRatio, Color.white);
            EndMesh();
        }

        /// <summary>
        /// For an arrow whose transform is scaled widthScale times across: the tail and head are
        /// lengthened as much, so the tip is not squashed by the scale.
        /// </summary>
        public void UpdateRadius(float radius, float widthScale)
        {
            BeginMesh();
            AddPart(0, radius, width, texLength * texTailRatio * widthScale, texLength * texHeadRatio * widthScale, Color.white);
            EndMesh();
        }

        /// <summary>
        /// A side line of an angle indicator, length long; only a line that withHead draws ends
        /// in the arrow head, the others are one plain strip.
        /// </summary>
        public void UpdateArrowLine(float length, bool withHead)
        {
            BeginMesh();
            if (withHead)
            {
                AddPart(0, length, width, texLength * texTailRatio, texLength * texHeadRatio, Color.white);
            }
            else
            {
                AddPart(0, length, width, 0, 0, Color.white);
            }
            EndMesh();
        }

        protected void BeginMesh()
        {
            Init();
            verticeList.Clear();
            uvList.Clear();
            colorList.Clear();
            triangleIndexList.Clear();
        }

        protected void EndMesh()
        {
            Mesh mesh = meshFilter.mesh;
            mesh.SetTriangles(new int[0], 0);
            mesh.SetVertices(verticeList);
            mesh.SetUVs(0, uvList);
            mesh.SetColors(colorList);
            mesh.SetTriangles(triangleIndexList, 0);
            mesh.RecalculateBounds();
        }

        /// <summary>
        /// Adds the strip from start to end along +Z. A strip no longer than tail and head together
        /// gets the whole texture in one quad.
        /// </summary>
        protected void AddPart(float start, float end, float partWidth, float tailLength, float headLength, Color color)
        {
            float halfWidth = partWidth / 2;
            float length = end - start;
            if (length <= 0)
            {
                return;
            }
            if (length <= tailLength + headLength || (tailLength <= 0 && headLength <= 0))
            {
                AddRow(start, halfWidth, 0, color);
                AddRow(end, halfWidth, 1, color);
                AddQuad(verticeList.Count - 4);
                return;
            }
            AddRow(start, halfWidth, 0, color);
            AddRow(start + tailLength, halfWidth, texTailRatio, color);
            AddQuad(verticeList.Count - 4);
            AddRow(end - headLength, halfWidth, 1 - texHeadRatio, color);
            AddQuad(verticeList.Count - 4);
            AddRow(end, halfWidth, 1, color);
            AddQuad(verticeList.Count - 4);
        }

        private void AddRow(float z, float halfWidth, float v, Color color)
        {
            verticeList.Add(new Vector3(-halfWidth, 0, z));
            verticeList.Add(new Vector3(halfWidth, 0, z));
            uvList.Add(new Vector2(0, v));
            uvList.Add(new Vector2(1, v));
            colorList.Add(color);
            colorList.Add(color);
        }

        private void AddQuad(int first)
        {
            triangleIndexList.Add(first);
            triangleIndexList.Add(first + 2);
            triangleIndexList.Add(first + 1);
            triangleIndexList.Add(first + 1);
            triangleIndexList.Add(first + 2);
            triangleIndexList.Add(first + 3);
        }
    }
}
