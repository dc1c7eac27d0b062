using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// Colours a text from topColor at its top to bottomColor at its bottom.
	/// </summary>
	public class TextGradient : BaseMeshEffect
	{
		public Color32 topColor = Color.white;
		public Color32 bottomColor = Color.white;

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive() || vh.currentVertCount == 0)
			{
				return;
			}
			UIVertex v = new UIVertex();
			// The first pass finds the vertical extent over every vertex, so the whole text shares
			// one gradient.
			float top = float.MinValue;
			float bottom = float.MaxValue;
			for (int i = 0; i < vh.currentVertCount; i++)
			{
				vh.PopulateUIVertex(ref v, i);
				top = Mathf.Max(top, v.position.y);
				bottom = Mathf.Min(bottom, v.position.y);
			}
			float height = top - bottom;
			for (int i = 0; i < vh.currentVertCount; i++)
			{
				vh.PopulateUIVertex(ref v, i);
				// A flat mesh of height zero gets topColor everywhere instead of dividing by zero.
				// For example, a vertex halfway up gets t = 0.5.
				float t = height > 0f ? (v.position.y - bottom) / height : 1f;
				v.color = Color.Lerp(bottomColor, topColor, t);
				vh.SetUIVertex(v, i);
			}
		}
	}
}
