// Stand-in of the Unity engine's UI (UnityEngine.UI): a Graphic that shows a texture through a UV rect.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		[SerializeField]
		private Texture m_Texture;

		[SerializeField]
		private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		protected RawImage()
		{
			useLegacyMeshGeneration = false;
		}

		public override Texture mainTexture
		{
			get
			{
				if (m_Texture == null)
				{
					if (material != null && material.mainTexture != null)
					{
						return material.mainTexture;
					}
					return base.mainTexture;
				}
				return m_Texture;
			}
		}

		public Texture texture
		{
			get { return m_Texture; }
			set
			{
				if (m_Texture == value)
				{
					return;
				}
				m_Texture = value;
				SetVerticesDirty();
				SetMaterialDirty();
			}
		}

		public Rect uvRect
		{
			get { return m_UVRect; }
			set
			{
				if (m_UVRect == value)
				{
					return;
				}
				m_UVRect = value;
				SetVerticesDirty();
			}
		}

		// Sizes the rect to the shown part of the texture.
		public override void SetNativeSize()
		{
			Texture tex = mainTexture;
			RectTransform rt = rectTransform;
			if (tex == null || rt == null)
			{
				return;
			}
			int w = Mathf.RoundToInt(tex.width * uvRect.width);
			int h = Mathf.RoundToInt(tex.height * uvRect.height);
			rt.anchorMax = rt.anchorMin;
			rt.sizeDelta = new Vector2(w, h);
		}

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = GetPixelAdjustedRect();
			Rect uv = m_UVRect;
			Color32 color32 = color;
			vh.Clear();
			vh.AddVert(new Vector3(r.x, r.y), color32, new Vector2(uv.xMin, uv.yMin));
			vh.AddVert(new Vector3(r.x, r.yMax), color32, new Vector2(uv.xMin, uv.yMax));
			vh.AddVert(new Vector3(r.xMax, r.yMax), color32, new Vector2(uv.xMax, uv.yMax));
			vh.AddVert(new Vector3(r.xMax, r.y), color32, new Vector2(uv.xMax, uv.yMin));
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}
	}
}
