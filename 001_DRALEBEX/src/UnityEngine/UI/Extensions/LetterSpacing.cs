/*
 * Mesh effect that changes the gap between characters of the Text on the same object by moving
 * each character's six vertices along x. It reads the triangle stream, assuming characters appear
 * in text order with six vertices each and one extra slot per line break. It shifts each character
 * by a multiple of spacing scaled by font size and rebuilds the mesh, and horizontal alignment
 * decides which point of each line stays fixed.
 */
using System.Collections.Generic;
using UnityEngine.UI;


namespace UnityEngine.UI.Extensions
{
	[AddComponentMenu("UI/Effects/Extensions/Letter Spacing")]
	public class LetterSpacing : BaseMeshEffect
	{
		[SerializeField]
		private float m_spacing = 0f;

		protected LetterSpacing() { }

		/// <summary>
		/// The setter marks the vertices dirty so ModifyMesh runs again; setting the same value
		/// does nothing.
		/// </summary>
		public float spacing { get { return this.m_spacing; } set { if (this.m_spacing == value) return; this.m_spacing = value; if (graphic != null) graphic.SetVerticesDirty(); } }

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!this.IsActive())
				return;

			List<UIVertex> verts = new List<UIVertex>();

			vh.GetUIVertexStream(verts);

			Text t = GetComponent<Text>();
			if (t == null)
			{
				Debug.LogWarning("LetterSpacing: Missing Text component");
				return;
			}

			string[] lines = t.text.Split('\n');

			Vector3 letterOffset;

			float sizeScale = spacing * t.fontSize / 100.0f;
			float align = 0.0f;
			int charCount = 0;
			switch(t.alignment)
			{
			case TextAnchor.UpperLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.LowerLeft:
				align = 0.0f;
				break;
			case TextAnchor.UpperCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.LowerCenter:
				align = 0.5f;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				align = 1.0f;
				break;
			}

			for (var line = 0; line < lines.Length; line++)
			{

				// E.g. 5 characters, a sizeScale of 3 and centred text give a lineOffset of 6, so
				// the offsets run -6, -3, 0, 3, 6. Right alignment gives -12 to 0, keeping the
				// last character in place.
				var lineOffset = (lines[line].Length - 1) * sizeScale * align;
				for (var i = 0; i < lines[line].Length; i++)
				{

					//we have 6 vertices per character
					var index = charCount * 6;
					var index1 = charCount * 6 + 1;
					var index2 = charCount * 6 + 2;
					var index3 = charCount * 6 + 3;
					var index4 = charCount * 6 + 4;
					var index5 = charCount * 6 + 5;
					// Returning here skips the Clear below, so the mesh keeps its unshifted
					// vertices.
					if (index5 > verts.Count - 1)
					{
						return;
					}
					//work out which way we go
					UIVertex v = verts[index];
					UIVertex v1 = verts[index1];
					UIVertex v2 = verts[index2];
					UIVertex v3 = verts[index3];
					UIVertex v4 = verts[index4];
					UIVertex v5 = verts[index5];
					letterOffset = Vector3.right * (sizeScale * (float)i - lineOffset);
					v.position += letterOffset;
					v1.position += letterOffset;
					v2.position += letterOffset;
					v3.position += letterOffset;
					v4.position += letterOffset;
					v5.position += letterOffset;
					verts[index] = v;
					verts[index1] = v1;
					verts[index2] = v2;
					verts[index3] = v3;
					verts[index4] = v4;
					verts[index5] = v5;
					charCount++;
				}
				// Skips the slot after each line, matching the newline that Split removed.
				charCount++;
			}

			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}
}
