// Stand-in of the Unity engine's UI (UnityEngine.UI): a Graphic that shows a sprite, plain or filled to a fraction.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		[SerializeField]
		private Sprite m_Sprite;

		[System.NonSerialized]
		private Sprite m_OverrideSprite;

		[SerializeField]
		private Type m_Type = Type.Simple;

		[Range(0, 1)]
		[SerializeField]
		private float m_FillAmount = 1.0f;

		protected Image()
		{
			useLegacyMeshGeneration = false;
		}

		public Sprite sprite
		{
			get { return m_Sprite; }
			set
			{
				if (m_Sprite == value)
				{
					return;
				}
				m_Sprite = value;
				SetAllDirty();
			}
		}

		public Sprite overrideSprite
		{
			get { return activeSprite; }
			set
			{
				if (m_OverrideSprite == value)
				{
					return;
				}
				m_OverrideSprite = value;
				SetAllDirty();
			}
		}

		private Sprite activeSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
		}

		public Type type
		{
			get { return m_Type; }
			set
			{
				if (m_Type == value)
				{
					return;
				}
				m_Type = value;
				SetVerticesDirty();
			}
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set
			{
				float clamped = Mathf.Clamp01(value);
				if (m_FillAmount == clamped)
				{
					return;
				}
				m_FillAmount = clamped;
				SetVerticesDirty();
			}
		}

		public override Texture mainTexture
		{
			get
			{
				Sprite s = activeSprite;
				if (s == null || s.texture == null)
				{
					if (material != null && material.mainTexture != null)
					{
						return material.mainTexture;
					}
					return base.mainTexture;
				}
				return s.texture;
			}
		}

		public virtual float preferredWidth
		{
			get { return activeSprite == null ? 0f : activeSprite.rect.width; }
		}

		public virtual float preferredHeight
		{
			get { return activeSprite == null ? 0f : activeSprite.rect.height; }
		}

		// Sizes the rect to the sprite's own pixel size.
		public override void SetNativeSize()
		{
			Sprite s = activeSprite;
			RectTransform rt = rectTransform;
			if (s == null || rt == null)
			{
				return;
			}
			rt.anchorMax = rt.anchorMin;
			rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
			SetAllDirty();
		}

		// A quad over the rect; a filled image covers only its fill fraction, from the left.
		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			// Unity draws sliced and tiled sprites by their borders and fills by fill method and
			// origin; this stub treats every type as one quad.
			toFill.Clear();
			if (m_Type == Type.Filled && m_FillAmount <= 0f)
			{
				return;
			}
			Rect r = GetPixelAdjustedRect();
			float fill = m_Type == Type.Filled ? m_FillAmount : 1f;
			float xMax = r.x + r.width * fill;
			Color32 color32 = color;
			toFill.AddVert(new Vector3(r.x, r.y), color32, new Vector2(0f, 0f));
			toFill.AddVert(new Vector3(r.x, r.yMax), color32, new Vector2(0f, 1f));
			toFill.AddVert(new Vector3(xMax, r.yMax), color32, new Vector2(fill, 1f));
			toFill.AddVert(new Vector3(xMax, r.y), color32, new Vector2(fill, 0f));
			toFill.AddTriangle(0, 1, 2);
			toFill.AddTriangle(2, 3, 0);
		}
	}
}
