/*
 * Draws a flat sector indicator around the object's origin using three procedurally built meshes:
 * a fan-shaped fill, an outer head band of depth headLength, and two textured strips along the
 * left and right edges. Callers pass UpdateSectorMesh a list of distances sampled at evenly spaced
 * angles across the sector. The first call, and any call that changes angle or radius, runs Init
 * to rebuild each mesh's vertex slots and triangle indices. Every call then rewrites positions,
 * UVs and colors. Geometry nearer than a sample's distance gets backColor and geometry beyond it
 * gets frontColor, with duplicated vertices giving a hard split.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Expects fillMeshObject, headMeshObject and sideMeshObject to each carry a MeshFilter and a
    /// MeshRenderer; one material and one mesh per object are created on the first Init and kept
    /// across later Inits.
    /// </summary>
    public class ColoredSectorIndicator : MonoBehaviour
    {
        #region Init
        /// <summary>
        /// Set after the first Init; UpdateSectorMesh relies on it to build the topology before the
        /// first geometry update.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Values used by the last Init; UpdateSectorMesh compares incoming values against these
        /// with Mathf.Approximately to decide whether the topology must be rebuilt.
        /// </summary>
        float angle, radius;

        /// <summary>
        /// Bound as _MainTex on the side and head materials; the fill material gets no texture, so
        /// the fill shows only vertex colors.
        /// </summary>
        [SerializeField] private Texture2D sideTex;
        [SerializeField] private Texture2D headTex;

        [SerializeField] private GameObject fillMeshObject;
        MeshFilter fillMeshFilter;
        MeshRenderer fillMeshRenderer;
        Mesh fillMesh;
        List<Vector3> fillVerticeList;
        List<Vector2> fillUvList;
        List<Color> fillColorList;
        int[] fillTriangleIndex;
        /// <summary>
        /// Target wedge width in degrees; Init rounds angle / 1.5 to a wedge count, e.g. 90° gives
        /// 60 wedges and 100° gives round(66.67) = 67, so the actual wedge width is angle /
        /// fillStep, about 1.49° for 100°.
        /// </summary>
        const float FillMeshAngle = 1.5f;
        int fillStep;
        /// <summary>
        /// Center vertex at index 0 plus six slots per wedge w: 6w+1 and 6w+2 at the sampled
        /// distance (back), 6w+3 and 6w+4 at the same spots (front), and 6w+5 and 6w+6 at radius.
        /// </summary>
        int fillMeshVerticeCount;

        [SerializeField] private GameObject headMeshObject;
        MeshFilter headMeshFilter;
        MeshRenderer headMeshRenderer;
        Mesh headMesh;
        List<Vector3> headVerticeList;
        List<Vector2> headUvList;
        List<Color> headColorList;
        int[] headTriangleIndex;
        /// <summary>
        /// Four rows of headRowVerticeCount vertices; each row holds a pair per wedge, so row r of
        /// wedge w starts at r * headRowVerticeCount + 2w and wedges share no head vertices.
        /// </summary>
        int headVerticeCount;
        int headRowVerticeCount;

        [SerializeField] private GameObject sideMeshObject;
        MeshFilter sideMeshFilter;
        MeshRenderer sideMeshRenderer;
        Mesh sideMesh;
        List<Vector3> sideVerticeList;
        List<Vector2> sideUvList;
        List<Color> sideColorList;
        /// <summary>
        /// Always 48 entries: 8 quads of 6 indices, 4 per side.
        /// </summary>
        int[] sideTriangleIndex;

        /// <summary>
        /// Every geometry pass uses totalLength = radius - headLength as the inner edge of the head
        /// band.
        /// </summary>
        private const float headLength = 1f;
        /// <summary>
        /// Strip width, centered on the edge ray: half of it lies inside the sector and half
        /// outside.
        /// </summary>
        private const float SideWidth = .4f;
        /// <summary>
        /// V coordinate where the side strip's head starts; V runs from 1 at the origin down to
        /// this value, then from it to 0 at radius.
        /// </summary>
        private const float sideHeadUv = .7f;

        Transform trans;
        Shader meshShader;
        Material sideMat, fillMat, headMat;
        #endregion

        #region Regular
        /// <summary>
        /// step is the gap count between samples and stepAngle the degrees per gap, e.g. 11 samples
        /// over 90° give step 10 and stepAngle 9.
        /// </summary>
        int step;
        float stepAngle;
        /// <summary>
        /// UpdateSectorMesh overwrites these defaults with NewTargetSign colors before any mesh is
        /// colored.
        /// </summary>
        Color frontColor = new Color(0.823f, 0f, 0f, 0.392f), backColor = new Color(0f, 0.427f, 1f, 0.502f);
        Quaternion leftMostRotate, rightMostRotate;
        /// <summary>
        /// Reference kept from the last Init; updates read this list rather than the argument of
        /// later calls, so a caller that passes a different list with the same angle and radius is
        /// not read until the next rebuild.
        /// </summary>
        private List<float> raycastResultList;

        private bool greyIndicator;
        #endregion

        #region init
        /// <summary>
        /// Stores the sector parameters and edge rotations, then rebuilds the vertex and index
        /// layout of all three meshes; geometry is filled in afterwards by the update methods.
        /// </summary>
        void Init(float radius, float angle, List<float> rayLengthList)
        {
            if (trans == null)
            {
                trans = transform;
            }

            if (meshShader == null)
            {
                // Looked up once and shared by the three materials created in the init helpers,
                // which need it to be set before they run.
                meshShader = Shader.Find("Belvezo/IndicatorMesh");
            }

            this.radius = radius;
            this.angle = angle;

            raycastResultList = rayLengthList;
            step = rayLengthList.Count - 1;
            // Degrees between adjacent samples; 5 samples over 60° give step 4 and stepAngle 15.
            stepAngle = angle / step;

            float rayHalfAngle = angle / 2f;
            // A negative Y rotation turns forward toward the left, so this is the left edge at
            // -angle/2.
            leftMostRotate = Quaternion.Euler(0, -rayHalfAngle, 0);
            // stepAngle * step equals angle when step is at least 1, so this mirrors the left edge
            // at +angle/2.
            rightMostRotate = Quaternion.Euler(0, stepAngle * step / 2f, 0);

            InitFillAndHeadMesh();
            InitSideMesh();

            isInit = true;
        }
        #endregion

        #region Interface
        /// <summary>
        /// Entry point, called whenever the sampled distances change; rebuilds the topology only
        /// when needed, then recomputes every vertex.
        /// </summary>
        public void UpdateSectorMesh(float angle, float radius, List<float> rayLengthList)
        {
            // Null or empty input returns before any state changes, so the meshes keep their
            // previous shape.
            if (rayLengthList == null || rayLengthList.Count == 0) return;
            if (!isInit)
            {
                Init(radius, angle, rayLengthList);
            }
            else if (!Mathf.Approximately(this.radius, radius) || !Mathf.Approximately(this.angle, angle))
            {
                // A changed radius or angle alters wedge count and edge directions, so the layout
                // is rebuilt and the stored list reference is replaced.
                Init(radius, angle, rayLengthList);
            }


            // Colors are picked again on each call, so SetGrey(false) takes effect only at the
            // next UpdateSectorMesh.
            if (greyIndicator)
            {
                frontColor = NewTargetSign.COLOR_GRAY;
                backColor = NewTargetSign.COLOR_GRAY;
            }
            else
            {
                frontColor = NewTargetSign.COLOR_RED;
                backColor = NewTargetSign.COLOR_BLUE;
            }

            // Both updates read the list stored at Init, see raycastResultList.
            UpdateFillAndHeadMesh(raycastResultList);
            UpdateSideMesh(raycastResultList);
        }

        /// <summary>
        /// SetGrey(true) recolors all existing vertices at once and uploads them; SetGrey(false)
        /// only clears the flag, and the normal colors come back on the next update.
        /// </summary>
        public void SetGrey(bool isGrey)
        {
            greyIndicator = isGrey;
            if (isGrey)
            {
                // Before the first Init the lists are null, so only the flag is stored.
                if (sideColorList != null)
                {
                    for (int i = 0, imax = sideColorList.Count; i < imax; i++)
                    {
                        sideColorList[i] = NewTargetSign.COLOR_GRAY;
                    }
                    sideMesh.SetColors(sideColorList);
                }

                if (fillColorList != null)
                {
                    for (int i = 0, imax = fillColorList.Count; i < imax; i++)
                    {
                        fillColorList[i] = NewTargetSign.COLOR_GRAY;
                    }
                    fillMesh.SetColors(fillColorList);
                }

                if (headColorList != null)
                {
                    for (int i = 0, imax = headColorList.Count; i < imax; i++)
                    {
                        headColorList[i] = NewTargetSign.COLOR_GRAY;
                    }
                    headMesh.SetColors(headColorList);
                }
            }
        }
        #endregion

        #region Side

        /// <summary>
        /// Builds the fixed 20-vertex, 8-quad layout of the two edge strips; positions are left at
        /// zero until UpdateSectorMesh runs.
        /// </summary>
        private void InitSideMesh()
        {
            if (sideMat == null)
            {
                sideMat = new Material(meshShader);
                sideMat.SetTexture("_MainTex", sideTex);
                sideMeshFilter = sideMeshObject.GetComponent<MeshFilter>();
                sideMeshRenderer = sideMeshObject.GetComponent<MeshRenderer>();
                sideMeshRenderer.material = sideMat;
                sideMesh = new Mesh();
                sideMeshFilter.mesh = sideMesh;
            }

            // Two halves (left 0–9, right 10–19), each with 5 rows of an outer and inner vertex.
            int vertexCount = 20;
            if (sideVerticeList == null) sideVerticeList = new List<Vector3>();
            else sideVerticeList.Clear();

            if (sideUvList == null) sideUvList = new List<Vector2>();
            else sideUvList.Clear();

            if (sideColorList == null) sideColorList = new List<Color>();
            else sideColorList.Clear();

            sideTriangleIndex = new int[48];

            int triangleIndex = 0;
            // With 20 vertices these are 9 and 19, the last slots of each half.
            int rightHead = vertexCount / 2 - 1;
            int hideTail = vertexCount - 1;
            for (int i = 0; i < vertexCount; i++)
            {
                sideVerticeList.Add(Vector3.zero);
                sideUvList.Add(Vector3.zero);
                sideColorList.Add(Color.white);
                if (i % 2 == 0)
                {
                    // Only even i reach this test, so i = 8 and i = 18 are the ones skipped: their
                    // quads would join the last row of one half to the next half or run past the
                    // end, which leaves 0, 2, 4, 6 on the left and 10, 12, 14, 16 on the right.
                    if (i == rightHead || i == rightHead - 1 || i == hideTail || i == hideTail - 1) continue;
                    // Quad between row (i, i+1) and row (i+2, i+3), split into two triangles with
                    // the same winding.
                    sideTriangleIndex[triangleIndex] = i;
                    sideTriangleIndex[triangleIndex + 1] = i + 2;
                    sideTriangleIndex[triangleIndex + 2] = i + 3;
                    sideTriangleIndex[triangleIndex + 3] = i;
                    sideTriangleIndex[triangleIndex + 4] = i + 3;
                    sideTriangleIndex[triangleIndex + 5] = i + 1;
                    triangleIndex += 6;
                }
            }

            // Clear drops the old triangle list before new vertices are set, so no stale index can
            // refer past the new vertex count.
            sideMesh.Clear();
            sideMesh.SetVertices(sideVerticeList);
            sideMesh.SetUVs(0, sideUvList);
            sideMesh.SetColors(sideColorList);
            sideMesh.SetTriangles(sideTriangleIndex, 0);
        }

        /// <summary>
        /// Places the five rows of each strip along the outer edge rays: origin, a back/front color
        /// split at the edge sample, the head start and the radius, with the split and head rows
        /// swapping order when the sample lies in the head band.
        /// </summary>
        private void UpdateSideMesh(List<float> rayLengthList)
        {
            Vector3 leftRay = leftMostRotate * Vector3.forward;
            // In Unity's left-handed space Cross(forward, up) is (-1, 0, 0), so this points
            // outward, away from the sector's interior.
            Vector3 leftOffsetDir = Vector3.Cross(leftRay, Vector3.up).normalized;

            Vector3 rightRay = rightMostRotate * Vector3.forward;
            // Crossing with -up flips the result, so the right strip's offset also points outward.
            Vector3 rightOffsetDir = Vector3.Cross(rightRay, -Vector3.up).normalized;

            float totalLength = radius - headLength;
            // Shifts the strip half a width inward so that adding SideWidth along leftOffsetDir
            // reaches half a width outward.
            Vector3 leftOffset = -leftOffsetDir * SideWidth / 2f;
            float firstLength = rayLengthList[0];
            // The edge sample decides the row order: within totalLength the split comes before the
            // head row, otherwise it lies inside the head.
            if (firstLength <= totalLength)
            {
                Vector3 v0 = leftOffset;
                Vector3 v1 = leftOffset + leftOffsetDir * SideWidth;
                // Slot 0 is the outer vertex with U 0 and slot 1 the inner one with U 1.
                sideVerticeList[1] = v0;
                sideVerticeList[0] = v1;
                sideUvList[1] = new Vector2(1f, 1f);
                sideUvList[0] = new Vector2(0f, 1f);
                sideColorList[1] = backColor;
                sideColorList[0] = backColor;

                // Rows 1 and 2 share positions, so the quad between them has zero area and only
                // switches from backColor to frontColor.
                Vector3 v2 = leftOffset + leftRay * firstLength;
                Vector3 v3 = v2 + leftOffsetDir * SideWidth;
                // V stays 0.7 from the sample out to totalLength, so that stretch repeats one
                // texture row; e.g. radius 10 with sample 4 maps V 1→0.7 over 0–4 and 0.7→0 over
                // 9–10.
                float yUv = sideHeadUv;
                sideVerticeList[2] = v3;
                sideVerticeList[4] = v3;
                sideVerticeList[3] = v2;
                sideVerticeList[5] = v2;
                sideUvList[2] = new Vector2(0f, yUv);
                sideUvList[4] = new Vector2(0f, yUv);
                sideUvList[3] = new Vector2(1f, yUv);
                sideUvList[5] = new Vector2(1f, yUv);
                sideColorList[2] = backColor;
                sideColorList[3] = backColor;
                sideColorList[4] = frontColor;
                sideColorList[5] = frontColor;

                Vector3 v4 = leftOffset + leftRay * totalLength;
                Vector3 v5 = v4 + leftOffsetDir * SideWidth;
                sideVerticeList[6] = v5;
                sideVerticeList[7] = v4;
                sideUvList[6] = new Vector2(0f, sideHeadUv);
                sideUvList[7] = new Vector2(1f, sideHeadUv);
                sideColorList[6] = frontColor;
                sideColorList[7] = frontColor;

                // Outermost row at radius, V 0.
                Vector3 v6 = leftOffset + leftRay * radius;
                Vector3 v7 = v6 + leftOffsetDir * SideWidth;
                sideVerticeList[8] = v7;
                sideVerticeList[9] = v6;
                sideUvList[8] = new Vector2(0f, 0);
                sideUvList[9] = new Vector2(1f, 0);
                sideColorList[8] = frontColor;
                sideColorList[9] = frontColor;
            }
            else
            {
                Vector3 v0 = leftOffset;
                Vector3 v1 = leftOffset + leftOffsetDir * SideWidth;
                sideVerticeList[1] = v0;
                sideVerticeList[0] = v1;
                sideUvList[1] = new Vector2(1f, 1f);
                sideUvList[0] = new Vector2(0f, 1f);
                sideColorList[1] = backColor;
                sideColorList[0] = backColor;

                // The head row now sits before the split, so V reaches 0.7 at totalLength.
                Vector3 v2 = leftOffset + leftRay * totalLength;
                Vector3 v3 = v2 + leftOffsetDir * SideWidth;
                sideVerticeList[2] = v3;
                sideVerticeList[3] = v2;
                sideUvList[2] = new Vector2(0f, sideHeadUv);
                sideUvList[3] = new Vector2(1f, sideHeadUv);
                sideColorList[2] = backColor;
                sideColorList[3] = backColor;

                Vector3 v4 = leftOffset + leftRay * firstLength;
                Vector3 v5 = v4 + leftOffsetDir * SideWidth;
                // V scales linearly through the head: radius 10 and sample 9.5 give (10 − 9.5) / 1
                // × 0.7 = 0.35, matching the 0.7→0 run from 9 to 10.
                float yUv = (radius - firstLength) / headLength * sideHeadUv;
                sideVerticeList[4] = v5;
                sideVerticeList[5] = v4;
                sideVerticeList[6] = v5;
                sideVerticeList[7] = v4;
                sideUvList[4] = new Vector2(0f, yUv);
                sideUvList[5] = new Vector2(1f, yUv);
                sideUvList[6] = new Vector2(0f, yUv);
                sideUvList[7] = new Vector2(1f, yUv);
                sideColorList[4] = backColor;
                sideColorList[5] = backColor;
                sideColorList[6] = frontColor;
                sideColorList[7] = frontColor;

                Vector3 v6 = leftOffset + leftRay * radius;
                Vector3 v7 = v6 + leftOffsetDir * SideWidth;
                sideVerticeList[8] = v7;
                sideVerticeList[9] = v6;
                sideUvList[8] = new Vector2(0f, 0);
                sideUvList[9] = new Vector2(1f, 0);
                sideColorList[8] = frontColor;
                sideColorList[9] = frontColor;
            }

            //---------------right---------------

            Vector3 rightOffset = -rightOffsetDir * SideWidth / 2f;
            // 20 / 2 = 10, the first slot of the right half.
            int rightStartIndex = sideVerticeList.Count / 2;
            float lastLength = rayLengthList[rayLengthList.Count - 1];
            if (lastLength <= totalLength)
            {
                Vector3 v0 = rightOffset;
                Vector3 v1 = rightOffset + rightOffsetDir * SideWidth;
                // The right pair is mirrored (inner at the even slot, outer at the odd slot) so
                // the shared quad pattern keeps its facing; U is still 0 on the outer edge.
                sideVerticeList[rightStartIndex + 1] = v1;
                sideVerticeList[rightStartIndex] = v0;
                sideUvList[rightStartIndex + 1] = new Vector2(0f, 1f);
                sideUvList[rightStartIndex] = new Vector2(1f, 1f);
                sideColorList[rightStartIndex + 1] = backColor;
                sideColorList[rightStartIndex] = backColor;

                Vector3 v2 = rightOffset + rightRay * lastLength;
                Vector3 v3 = v2 + rightOffsetDir * SideWidth;
                float yUv = sideHeadUv;
                sideVerticeList[rightStartIndex + 2] = v2;
                sideVerticeList[rightStartIndex + 4] = v2;
                sideVerticeList[rightStartIndex + 3] = v3;
                sideVerticeList[rightStartIndex + 5] = v3;
                sideUvList[rightStartIndex + 2] = new Vector2(1f, yUv);
                sideUvList[rightStartIndex + 4] = new Vector2(1f, yUv);
                sideUvList[rightStartIndex + 3] = new Vector2(0f, yUv);
                sideUvList[rightStartIndex + 5] = new Vector2(0f, yUv);
                sideColorList[rightStartIndex + 2] = backColor;
                sideColorList[rightStartIndex + 3] = backColor;
                sideColorList[rightStartIndex + 4] = frontColor;
                sideColorList[rightStartIndex + 5] = frontColor;

                Vector3 v4 = rightOffset + rightRay * totalLength;
                Vector3 v5 = v4 + rightOffsetDir * SideWidth;
                sideVerticeList[rightStartIndex + 6] = v4;
                sideVerticeList[rightStartIndex + 7] = v5;
                sideUvList[rightStartIndex + 6] = new Vector2(1f, sideHeadUv);
                sideUvList[rightStartIndex + 7] = new Vector2(0f, sideHeadUv);
                sideColorList[rightStartIndex + 6] = frontColor;
                sideColorList[rightStartIndex + 7] = frontColor;

                Vector3 v6 = rightOffset + rightRay * radius;
                Vector3 v7 = v6 + rightOffsetDir * SideWidth;
                sideVerticeList[rightStartIndex + 8] = v6;
                sideVerticeList[rightStartIndex + 9] = v7;
                sideUvList[rightStartIndex + 8] = new Vector2(1f, 0);
                sideUvList[rightStartIndex + 9] = new Vector2(0f, 0);
                sideColorList[rightStartIndex + 8] = frontColor;
                sideColorList[rightStartIndex + 9] = frontColor;
            }
            else
            {
                Vector3 v0 = rightOffset;
                Vector3 v1 = rightOffset + rightOffsetDir * SideWidth;
                sideVerticeList[rightStartIndex + 1] = v1;
                sideVerticeList[rightStartIndex] = v0;
                sideUvList[rightStartIndex + 1] = new Vector2(0f, 1f);
                sideUvList[rightStartIndex] = new Vector2(1f, 1f);
                sideColorList[rightStartIndex + 1] = backColor;
                sideColorList[rightStartIndex] = backColor;

                Vector3 v2 = rightOffset + rightRay * totalLength;
                Vector3 v3 = v2 + rightOffsetDir * SideWidth;
                sideVerticeList[rightStartIndex + 2] = v2;
                sideVerticeList[rightStartIndex + 3] = v3;
                sideUvList[rightStartIndex + 2] = new Vector2(1f, sideHeadUv);
                sideUvList[rightStartIndex + 3] = new Vector2(0f, sideHeadUv);
                sideColorList[rightStartIndex + 2] = backColor;
                sideColorList[rightStartIndex + 3] = backColor;

                Vector3 v4 = rightOffset + rightRay * lastLength;
                Vector3 v5 = v4 + rightOffsetDir * SideWidth;
                float yUv = (radius - lastLength) / headLength * sideHeadUv;
                sideVerticeList[rightStartIndex + 4] = v4;
                sideVerticeList[rightStartIndex + 5] = v5;
                sideVerticeList[rightStartIndex + 6] = v4;
                sideVerticeList[rightStartIndex + 7] = v5;
                sideUvList[rightStartIndex + 4] = new Vector2(1f, yUv);
                sideUvList[rightStartIndex + 5] = new Vector2(0f, yUv);
                sideUvList[rightStartIndex + 6] = new Vector2(1f, yUv);
                sideUvList[rightStartIndex + 7] = new Vector2(0f, yUv);
                sideColorList[rightStartIndex + 4] = backColor;
                sideColorList[rightStartIndex + 5] = backColor;
                sideColorList[rightStartIndex + 6] = frontColor;
                sideColorList[rightStartIndex + 7] = frontColor;

                Vector3 v6 = rightOffset + rightRay * radius;
                Vector3 v7 = v6 + rightOffsetDir * SideWidth;
                sideVerticeList[rightStartIndex + 8] = v6;
                sideVerticeList[rightStartIndex + 9] = v7;
                sideUvList[rightStartIndex + 8] = new Vector2(1f, 0);
                sideUvList[rightStartIndex + 9] = new Vector2(0f, 0);
                sideColorList[rightStartIndex + 8] = frontColor;
                sideColorList[rightStartIndex + 9] = frontColor;
            }

            // Only vertex data changes here; the triangles from InitSideMesh stay valid, and
            // bounds are recomputed so culling follows the moved vertices.
            sideMesh.SetVertices(sideVerticeList);
            sideMesh.SetUVs(0, sideUvList);
            sideMesh.SetColors(sideColorList);
            sideMesh.RecalculateBounds();
        }

        #endregion

        #region Fill
        /// <summary>
        /// Builds the index layout of the fill and head meshes for fillStep wedges; every vertex
        /// starts at zero and is placed by UpdateFillAndHeadMesh.
        /// </summary>
        private void InitFillAndHeadMesh()
        {
            if (fillMat == null)
            {
                fillMat = new Material(meshShader);
                fillMeshFilter = fillMeshObject.GetComponent<MeshFilter>();
                fillMeshRenderer = fillMeshObject.GetComponent<MeshRenderer>();
                fillMeshRenderer.material = fillMat;
                fillMesh = new Mesh();
                fillMeshFilter.mesh = fillMesh;
            }
            //扇形的顶点数。
            fillStep = Mathf.RoundToInt(angle / FillMeshAngle);
            // 90° gives fillStep 60 and 1 + 60 × 6 = 361 vertices.
            fillMeshVerticeCount = 1 + fillStep * 6;
            if (fillVerticeList == null) fillVerticeList = new List<Vector3>();
            else fillVerticeList.Clear();

            if (fillUvList == null) fillUvList = new List<Vector2>();
            else fillUvList.Clear();

            if (fillColorList == null) fillColorList = new List<Color>();
            else fillColorList.Clear();

            // 18 entries per wedge, of which 15 are written (3 for the center triangle, 12 for two
            // quads); the trailing 3 × fillStep entries stay 0, all pointing at the center vertex.
            fillTriangleIndex = new int[fillStep * 6 * 3];

            //索引存储
            int triangleIndex = 0;
            for (int i = 0; i < fillMeshVerticeCount; i++)
            {
                //创建顶点数组
                fillVerticeList.Add(Vector3.zero);
                fillUvList.Add(Vector2.zero);
                fillColorList.Add(Color.white);
                // The center triangle of each wedge, (0, 6w+1, 6w+2), is emitted in full while i
                // is 0.
                if (i == 0)
                {
                    //创建索引
                    for (int si = 0; si < fillStep; si++)
                    {
                        fillTriangleIndex[triangleIndex] = 0;
                        fillTriangleIndex[triangleIndex + 1] = si * 6 + 1;
                        fillTriangleIndex[triangleIndex + 2] = si * 6 + 2;
                        triangleIndex += 3;
                    }
                }
                else
                {
                    // Skipping i % 6 of 0 and 5 and keeping odd i leaves 6w+1 and 6w+3: the first
                    // quad joins the duplicated pairs (zero area, color split), the second joins
                    // the front pair to the radius pair.
                    if ((i + 1) % 6 == 0 || i % 6 == 0) continue;
                    if (i % 2 != 0)
                    {
                        fillTriangleIndex[triangleIndex] = i;
                        fillTriangleIndex[triangleIndex + 1] = i + 2;
                        fillTriangleIndex[triangleIndex + 2] = i + 3;
                        fillTriangleIndex[triangleIndex + 3] = i;
                        fillTriangleIndex[triangleIndex + 4] = i + 3;
                        fillTriangleIndex[triangleIndex + 5] = i + 1;
                        triangleIndex += 6;
                    }
                }
            }

            fillMesh.Clear();
            fillMesh.SetVertices(fillVerticeList);
            fillMesh.SetUVs(0, fillUvList);
            fillMesh.SetColors(fillColorList);
            fillMesh.SetTriangles(fillTriangleIndex, 0);

            if (headMat == null)
            {
                headMat = new Material(meshShader);
                headMat.SetTexture("_MainTex", headTex);
                headMeshFilter = headMeshObject.GetComponent<MeshFilter>();
                headMeshRenderer = headMeshObject.GetComponent<MeshRenderer>();
                headMeshRenderer.material = headMat;
                headMesh = new Mesh();
                headMeshFilter.mesh = headMesh;
            }
            // Four rows of two vertices per wedge, e.g. 60 wedges give 480 vertices in rows of
            // 120.
            headVerticeCount = fillStep * 8;
            headRowVerticeCount = fillStep * 2;
            if (headVerticeList == null) headVerticeList = new List<Vector3>();
            else headVerticeList.Clear();

            if (headUvList == null) headUvList = new List<Vector2>();
            else headUvList.Clear();

            if (headColorList == null) headColorList = new List<Color>();
            else headColorList.Clear();

            // 18 indices per wedge, exactly three quads, so the whole array is written.
            headTriangleIndex = new int[fillStep * 6 * 3];
            for (int i = 0; i < headVerticeCount; i++)
            {
                headVerticeList.Add(Vector3.zero);
                headUvList.Add(Vector2.zero);
                headColorList.Add(Color.white);
            }

            triangleIndex = 0;
            for (int i = 0; i < fillStep; i++)
            {
                int vertIndex = i * 2;
                // Quad between rows 0 and 1.
                headTriangleIndex[triangleIndex++] = vertIndex;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount + 1;
                headTriangleIndex[triangleIndex++] = vertIndex;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount + 1;
                headTriangleIndex[triangleIndex++] = vertIndex + 1;

                // Quad between rows 1 and 2; these rows share positions, so it has zero area and
                // only carries the color change.
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 2;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 2 + 1;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 2 + 1;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount + 1;

                // Quad between rows 2 and 3, ending at radius.
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 2;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 3;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 3 + 1;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 2;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 3 + 1;
                headTriangleIndex[triangleIndex++] = vertIndex + headRowVerticeCount * 2 + 1;
            }

            // Cleared first because the vertex count changes with angle and the old triangles
            // could index past the new list.
            headMesh.Clear();
            headMesh.SetVertices(headVerticeList);
            headMesh.SetUVs(0, headUvList);
            headMesh.SetColors(headColorList);
            headMesh.SetTriangles(headTriangleIndex, 0);
        }

        /// <summary>
        /// Places each wedge's fill and head vertices from the sample nearest the wedge's middle
        /// angle; no topology changes here, so the layout from the last Init must match the current
        /// fillStep.
        /// </summary>
        private void UpdateFillAndHeadMesh(List<float> rayLengthList)
        {
            int rayCount = rayLengthList.Count;
            // Differs slightly from FillMeshAngle because fillStep was rounded.
            float deltaAngle = angle / fillStep;
            // Half a wedge; adding it samples each wedge at its middle angle instead of its left
            // edge.
            float indexAngle = deltaAngle / 2;
            Vector3 localCenter = Vector3.zero;

            float totalLength = radius - headLength;
            Vector3 rayUnit = leftMostRotate * Vector3.forward;
            // The fill center sits inside every sample distance, so it is always backColor.
            fillColorList[0] = backColor;

            for (int i = 0; i < fillStep; i++)
            {
                // Positive Y rotations turn clockwise from the left edge, so wedge 0 is leftmost
                // and the last wedge ends at the right edge.
                Vector3 firstDir = Quaternion.Euler(0, deltaAngle * i, 0) * rayUnit;
                Vector3 endDir = Quaternion.Euler(0, deltaAngle * (i + 1), 0) * rayUnit;

                float startAngle = deltaAngle * i + indexAngle;
                // The wedge middle maps linearly onto sample indices: 90°, 60 wedges, 11 samples:
                // wedge 0 → 0.75 / 90 × 10 ≈ 0.08 → 0, wedge 59 → 89.25 / 90 × 10 ≈ 9.92 → 10.
                int startRayIndex = Mathf.RoundToInt(startAngle / angle * (rayCount - 1));
                // Returns before any upload, so the meshes keep their previous shape while the
                // lists hold partly new values.
                if (startRayIndex < 0 || startRayIndex >= rayCount)
                {
                    Debug.LogWarning("扇形指示器，rayindex异常：  " + startRayIndex);
                    return;
                }
                float startLength = rayLengthList[startRayIndex];

                // Both edges of a wedge use the same distance, so the fill boundary is a chord at
                // that distance, stepping from wedge to wedge.
                Vector3 firstSide = localCenter + firstDir * startLength;
                Vector3 endSide = localCenter + endDir * startLength;
                fillVerticeList[i * 6 + 1] = firstSide;
                fillVerticeList[i * 6 + 2] = endSide;
                fillVerticeList[i * 6 + 3] = firstSide;
                fillVerticeList[i * 6 + 4] = endSide;
                // Duplicated pairs: back for the inner triangle, front for the outer quad.
                fillColorList[i * 6 + 1] = backColor;
                fillColorList[i * 6 + 2] = backColor;
                fillColorList[i * 6 + 3] = frontColor;
                fillColorList[i * 6 + 4] = frontColor;

                // Same points as firstHead and endHead below.
                Vector3 firstLast = localCenter + firstDir * radius;
                Vector3 endLast = localCenter + endDir * radius;
                fillVerticeList[i * 6 + 5] = firstLast;
                fillVerticeList[i * 6 + 6] = endLast;
                fillColorList[i * 6 + 5] = frontColor;
                fillColorList[i * 6 + 6] = frontColor;

                Vector3 firstTotal = localCenter + firstDir * totalLength;
                Vector3 firstHead = localCenter + firstDir * radius;

                Vector3 endTotal = localCenter + endDir * totalLength;
                Vector3 endHead = localCenter + endDir * radius;

                // When the sample lies inside the head band, rows 1 and 2 sit at the sample with V
                // = (sample − totalLength) / headLength, e.g. radius 10 and sample 9.4 give 0.4;
                // the band is backColor below it and frontColor above, and U stays 0.5.
                if (startLength > totalLength)
                {
                    //左右两边是从中间凸起的梯形
                    float uvY = (startLength - totalLength) / headLength;
                    // Row 0 at the band's inner edge, V 0.
                    headVerticeList[i * 2] = firstTotal;
                    headVerticeList[1 + i * 2] = endTotal;
                    headUvList[i * 2] = new Vector2(.5f, 0);
                    headUvList[1 + i * 2] = new Vector2(.5f, 0);
                    headColorList[i * 2] = backColor;
                    headColorList[1 + i * 2] = backColor;

                    // Rows 1 and 2 share positions and UVs and differ only in color.
                    headVerticeList[i * 2 + headRowVerticeCount] = firstSide;
                    headVerticeList[1 + i * 2 + headRowVerticeCount] = endSide;
                    headUvList[i * 2 + headRowVerticeCount] = new Vector2(.5f, uvY);
                    headUvList[1 + i * 2 + headRowVerticeCount] = new Vector2(.5f, uvY);
                    headColorList[i * 2 + headRowVerticeCount] = backColor;
                    headColorList[1 + i * 2 + headRowVerticeCount] = backColor;

                    headVerticeList[i * 2 + headRowVerticeCount * 2] = firstSide;
                    headVerticeList[1 + i * 2 + headRowVerticeCount * 2] = endSide;
                    headUvList[i * 2 + headRowVerticeCount * 2] = new Vector2(.5f, uvY);
                    headUvList[1 + i * 2 + headRowVerticeCount * 2] = new Vector2(.5f, uvY);
                    headColorList[i * 2 + headRowVerticeCount * 2] = frontColor;
                    headColorList[1 + i * 2 + headRowVerticeCount * 2] = frontColor;

                    // Row 3 at radius, V 1.
                    headVerticeList[i * 2 + headRowVerticeCount * 3] = firstHead;
                    headVerticeList[1 + i * 2 + headRowVerticeCount * 3] = endHead;
                    headUvList[i * 2 + headRowVerticeCount * 3] = new Vector2(.5f, 1);
                    headUvList[1 + i * 2 + headRowVerticeCount * 3] = new Vector2(.5f, 1);
                    headColorList[i * 2 + headRowVerticeCount * 3] = frontColor;
                    headColorList[1 + i * 2 + headRowVerticeCount * 3] = frontColor;
                }
                else
                {
                    //左右两边是失真的三角形
                    headVerticeList[i * 2] = firstTotal;
                    // With the sample inside totalLength, rows 0–2 collapse onto totalLength, so
                    // the lower two quads have zero area and only the row 2–3 quad shows: fully
                    // frontColor with V from 0 to 1.
                    headVerticeList[1 + i * 2] = endTotal;
                    headUvList[i * 2] = new Vector2(.5f, 0);
                    headUvList[1 + i * 2] = new Vector2(.5f, 0);
                    headColorList[i * 2] = frontColor;
                    headColorList[1 + i * 2] = frontColor;

                    headVerticeList[i * 2 + headRowVerticeCount] = firstTotal;
                    headVerticeList[1 + i * 2 + headRowVerticeCount] = endTotal;
                    headUvList[i * 2 + headRowVerticeCount] = new Vector2(.5f, 0);
                    headUvList[1 + i * 2 + headRowVerticeCount] = new Vector2(.5f, 0);
                    headColorList[i * 2 + headRowVerticeCount] = frontColor;
                    headColorList[1 + i * 2 + headRowVerticeCount] = frontColor;

                    headVerticeList[i * 2 + headRowVerticeCount * 2] = firstTotal;
                    headVerticeList[1 + i * 2 + headRowVerticeCount * 2] = endTotal;
                    headUvList[i * 2 + headRowVerticeCount * 2] = new Vector2(.5f, 0);
                    headUvList[1 + i * 2 + headRowVerticeCount * 2] = new Vector2(.5f, 0);
                    headColorList[i * 2 + headRowVerticeCount * 2] = frontColor;
                    headColorList[1 + i * 2 + headRowVerticeCount * 2] = frontColor;

                    headVerticeList[i * 2 + headRowVerticeCount * 3] = firstHead;
                    headVerticeList[1 + i * 2 + headRowVerticeCount * 3] = endHead;
                    headUvList[i * 2 + headRowVerticeCount * 3] = new Vector2(.5f, 1);
                    headUvList[1 + i * 2 + headRowVerticeCount * 3] = new Vector2(.5f, 1);
                    headColorList[i * 2 + headRowVerticeCount * 3] = frontColor;
                    headColorList[1 + i * 2 + headRowVerticeCount * 3] = frontColor;
                }
            }

            // Fill UVs are never recomputed and keep the zeros set at Init; bounds are recomputed
            // because the vertices move.
            fillMesh.SetVertices(fillVerticeList);
            fillMesh.SetColors(fillColorList);
            fillMesh.RecalculateBounds();

            // Head UVs change with each sample, so they are uploaded along with positions and
            // colors.
            headMesh.SetVertices(headVerticeList);
            headMesh.SetUVs(0, headUvList);
            headMesh.SetColors(headColorList);
            headMesh.RecalculateBounds();
        }
        #endregion
    }
}
