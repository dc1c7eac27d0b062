/*
 * Prepares two arrow meshes for a shader and derives sample points along the arrow's curve. Init
 * runs first, or lazily from GetDetectPoints. It measures the left arrow's length and half-width
 * and writes each vertex's z, divided by that length, into uv2 on both meshes. It also pushes a
 * _ValidPercent of 1 and front and back colours through one MaterialPropertyBlock per renderer.
 * SetGrey and UpdateArrowColor reuse those blocks and renderers, so Init must have run before
 * either is called. GetDetectPoints places mirrored point pairs on one sine period scaled by the
 * measured length and width.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class ColoredSnakeIndicator : MonoBehaviour
    {
        /// <summary>
        /// Both arrows need a MeshFilter and a MeshRenderer, and Init reads them with GetComponent.
        /// The left arrow's mesh also sets the length and width used for both arrows.
        /// </summary>
        [SerializeField] private GameObject leftArrow, rightArrow;

        /// <summary>
        /// Measured from the left arrow's vertices in Init. maxLength normalizes z for both meshes,
        /// and maxWidth bounds the sideways swing of the detect points.
        /// </summary>
        private float maxLength, maxWidth;
        /// <summary>
        /// Taken off maxWidth so the detect points sit half a unit inside the arrow's widest edge.
        /// </summary>
        private const float SkinWidth = 0.5f;

        /// <summary>
        /// Recomputed on every GetDetectPoints call as maxLength rounded to a whole number, so a
        /// value set from outside is overwritten.
        /// </summary>
        public int detectPointCount;

        /// <summary>
        /// Shader property IDs are cached once in Init so that later updates avoid string lookups.
        /// </summary>
        private int idValidPercent;
        private int idFrontColor;
        private int idBackColor;

        private MeshRenderer leftMeshRenderer;
        private MeshRenderer rightMeshRenderer;
        private MaterialPropertyBlock leftPropertyBlock;
        private MaterialPropertyBlock rightPropertyBlock;

        /// <summary>
        /// Lets GetDetectPoints run Init on demand. SetGrey and UpdateArrowColor do not check this
        /// flag.
        /// </summary>
        private bool isInit = false;
        private bool greyIndicator = false;

        private Color frontColor;//中间指向的箭头的颜色
        private Color backColor;//末端箭头的颜色

        /// <summary>
        /// Reading MeshFilter.mesh gives each renderer its own mesh instance, so writing uv2 here
        /// does not change the shared mesh asset.
        /// </summary>
        public void Init()
        {
            idValidPercent = Shader.PropertyToID("_ValidPercent");
            idFrontColor = Shader.PropertyToID("_FrontColor");
            idBackColor = Shader.PropertyToID("_BackColor");

            //自身箭头//
            Mesh selfMesh = leftArrow.GetComponent<MeshFilter>().mesh;
            Vector3[] pos = selfMesh.vertices;
            maxLength = Mathf.Max(pos[0].z, pos[1].z);//只取连续两个顶点的z值求最大值就能求出箭头的总长度
            Vector2[] uv2 = new Vector2[pos.Length];
            for (int i = 0; i < pos.Length; i++)
            {
                Vector3 p = pos[i];
                // For example, with maxLength 4, a vertex at z = 1 gets uv2 (0.25, 0.25) and the
                // tip vertex gets (1, 1).
                float l = p.z / maxLength;
                uv2[i] = Vector2.one * l;
                maxWidth = Mathf.Max(Mathf.Abs(p.x), maxWidth);//只取一个顶点的x值求最大值就能求出箭头一边的宽度
            }
            // Normalized length is written to both uv2 channels, so the shader can compare it with
            // _ValidPercent.
            selfMesh.uv2 = uv2;
            leftMeshRenderer = leftArrow.GetComponent<MeshRenderer>();

            //地方箭头，只需要更新uv2
            Mesh rivalMesh = rightArrow.GetComponent<MeshFilter>().mesh;
            Vector3[] rivalPos = rivalMesh.vertices;
            Vector2[] rivalUV2 = new Vector2[rivalPos.Length];
            for (int i = 0; i < rivalPos.Length; i++)
            {
                Vector3 p = rivalPos[i];
                // The right arrow is divided by the left arrow's maxLength, so both meshes share
                // one scale only if they are the same length.
                float l = p.z / maxLength;
                rivalUV2[i] = Vector2.one * l;
            }
            rivalMesh.uv2 = rivalUV2;
            rightMeshRenderer = rightArrow.GetComponent<MeshRenderer>();

            // Each renderer gets its own block so the two arrows can show different percents.
            leftPropertyBlock = new MaterialPropertyBlock();
            rightPropertyBlock = new MaterialPropertyBlock();

            frontColor = NewTargetSign.COLOR_RED;
            backColor = NewTargetSign.COLOR_BLUE;

            // Starting at 1 with red front and blue back; SetGrey restores these same colours when
            // grey is turned off.
            leftPropertyBlock.SetFloat(idValidPercent, 1);//箭头指向的百分比
            leftPropertyBlock.SetColor(idFrontColor, frontColor);//箭头前端的颜色
            leftPropertyBlock.SetColor(idBackColor, backColor);//箭头后端的颜色
            leftMeshRenderer.SetPropertyBlock(leftPropertyBlock);

            rightPropertyBlock.SetFloat(idValidPercent, 1);//箭头指向的百分比
            rightPropertyBlock.SetColor(idFrontColor, frontColor);//箭头前端的颜色
            rightPropertyBlock.SetColor(idBackColor, backColor);//箭头后端的颜色
            rightMeshRenderer.SetPropertyBlock(rightPropertyBlock);

            isInit = true;
        }

        public void SetGrey(bool isGrey)
        {
            // Grey overrides both colours on both arrows. Turning it off restores the colours
            // stored in Init, and _ValidPercent is left as it is.
            greyIndicator = isGrey;
            if (isGrey)
            {
                leftPropertyBlock.SetColor(idBackColor, NewTargetSign.COLOR_GRAY);
                leftPropertyBlock.SetColor(idFrontColor, NewTargetSign.COLOR_GRAY);
                rightPropertyBlock.SetColor(idBackColor, NewTargetSign.COLOR_GRAY);
                rightPropertyBlock.SetColor(idFrontColor, NewTargetSign.COLOR_GRAY);
            }
            else
            {
                leftPropertyBlock.SetColor(idBackColor, backColor);
                leftPropertyBlock.SetColor(idFrontColor, frontColor);
                rightPropertyBlock.SetColor(idBackColor, backColor);
                rightPropertyBlock.SetColor(idFrontColor, frontColor);
            }
            // The blocks only hold values; nothing changes on screen until they are set on the
            // renderers again.
            leftMeshRenderer.SetPropertyBlock(leftPropertyBlock);
            rightMeshRenderer.SetPropertyBlock(rightPropertyBlock);
        }

        /// <summary>
        /// 获取探测点
        /// </summary>
        /// <param name="leftDetectPositions">左侧探测点</param>
        /// <param name="rightDetectPositions">右侧探测点</param>
        public void GetDetectPoints(out Vector3[] leftDetectPositions, out Vector3[] rightDetectPositions)
        {
            if (!isInit)
            {
                Init();
            }
            // Gives about one point per unit of length, for example maxLength 6.4 gives 6 points.
            // A length under 0.5 gives 0 points, the loop never runs, and both arrays are empty.
            detectPointCount = Mathf.RoundToInt(maxLength / 1f);
            leftDetectPositions = new Vector3[detectPointCount];
            rightDetectPositions = new Vector3[detectPointCount];
            // With 6 points over 6.4, the interval is about 1.067. Because i starts at 1, the
            // points run from z ≈ 1.067 to z = 6.4 and skip z = 0.
            float interval = maxLength / detectPointCount;
            for (int i = 1; i <= detectPointCount; i++)
            {
                float z = interval * i;
                float percent = z / maxLength;
                // One full sine period spans the length. At percent 0.25 the offset peaks at
                // maxWidth − 0.5, and at percent 1 (the last point) it returns to about 0. The
                // left point is the mirror of the right one.
                float x = Mathf.Sin(percent * 2 * Mathf.PI) * (maxWidth - SkinWidth);
                Vector3 leftPos = new Vector3(-x, 0, z);
                Vector3 rightPos = new Vector3(x, 0, z);
                leftDetectPositions[i - 1] = leftPos;
                rightDetectPositions[i - 1] = rightPos;
            }
        }

        /// <summary>
        /// Only _ValidPercent changes here. The colours already in each block, normal or grey, are
        /// sent again along with it.
        /// </summary>
        public void UpdateArrowColor(float leftPercent, float rightPercent)
        {
            leftPropertyBlock.SetFloat(idValidPercent, leftPercent);
            leftMeshRenderer.SetPropertyBlock(leftPropertyBlock);
            rightPropertyBlock.SetFloat(idValidPercent, rightPercent);
            rightMeshRenderer.SetPropertyBlock(rightPropertyBlock);
        }
    }
}
