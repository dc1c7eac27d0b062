// Stand-in of the Unity engine's UI (UnityEngine.UI): the base of everything drawn on a canvas (colour, material, mesh built from the rect).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		private static Material s_DefaultUI;
		private static Texture2D s_WhiteTexture;

		[SerializeField]
		protected Material m_Material;

		[SerializeField]
		private Color m_Color = Color.white;

		[SerializeField]
		private bool m_RaycastTarget = true;

		private bool m_VertsDirty = true;
		private bool m_MaterialDirty = true;

		// The mesh of the last rebuild, as a triangle stream.
		private readonly List<UIVertex> m_Mesh = new List<UIVertex>();

		// The cross-fade tint: it goes from its start to its target over the fade's duration.
		private Color m_FadeFrom = Color.white;
		private Color m_FadeTo = Color.white;
		private float m_FadeStart;
		private float m_FadeDuration;
		private bool m_FadeUnscaled;

		protected Graphic()
		{
			useLegacyMeshGeneration = true;
		}

		public static Material defaultGraphicMaterial
		{
			get
			{
				if (s_DefaultUI == null)
				{
					s_DefaultUI = new Material(Shader.Find("UI/Default"));
					s_DefaultUI.name = "Default UI Material";
				}
				return s_DefaultUI;
			}
		}

		public virtual Color color
		{
			get { return m_Color; }
			set
			{
				if (m_Color == value)
				{
					return;
				}
				m_Color = value;
				SetVerticesDirty();
			}
		}

		public bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		protected bool useLegacyMeshGeneration { get; set; }

		public RectTransform rectTransform
		{
			get
			{
				return transform as RectTransform;
			}
		}

		public virtual Material defaultMaterial
		{
			get { return defaultGraphicMaterial; }
		}

		public virtual Material material
		{
			get { return (m_Material != null) ? m_Material : defaultMaterial; }
			set
			{
				if (m_Material == value)
				{
					return;
				}
				m_Material = value;
				SetMaterialDirty();
			}
		}

		public virtual Material materialForRendering
		{
			get { return material; }
		}

		public virtual Texture mainTexture
		{
			get
			{
				if (s_WhiteTexture == null)
				{
					s_WhiteTexture = Texture2D.whiteTexture;
				}
				return s_WhiteTexture;
			}
		}

		public virtual void SetAllDirty()
		{
			SetLayoutDirty();
			SetVerticesDirty();
			SetMaterialDirty();
		}

		/// <summary>
		/// Unity queues a layout rebuild here; this stub does nothing.
		/// </summary>
		public virtual void SetLayoutDirty()
		{
		}

		/// <summary>
		/// Unity skips this while the graphic is inactive; this stub always marks and registers it.
		/// </summary>
		public virtual void SetVerticesDirty()
		{
			m_VertsDirty = true;
			CanvasUpdateRegistry.RegisterGraphicForRebuild(this);
		}

		/// <summary>
		/// Unity also registers the graphic for rebuild here; this stub only sets the flag.
		/// </summary>
		public virtual void SetMaterialDirty()
		{
			m_MaterialDirty = true;
		}

		protected override void OnRectTransformDimensionsChange()
		{
			SetVerticesDirty();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetAllDirty();
		}

		// Builds the mesh as the canvas does before drawing: the graphic's own mesh, then each mesh modifier on the object.
		public virtual void Rebuild()
		{
			if (m_MaterialDirty)
			{
				m_MaterialDirty = false;
			}
			if (!m_VertsDirty)
			{
				return;
			}
			m_VertsDirty = false;
			VertexHelper vh = new VertexHelper();
			OnPopulateMesh(vh);
			foreach (Component component in GetComponents<Component>())
			{
				IMeshModifier modifier = component as IMeshModifier;
				Behaviour behaviour = component as Behaviour;
				if (modifier != null && (behaviour == null || behaviour.enabled))
				{
					modifier.ModifyMesh(vh);
				}
			}
			vh.GetUIVertexStream(m_Mesh);
		}

		internal List<UIVertex> mesh
		{
			get { return m_Mesh; }
		}

		// One quad over the rect, in the graphic's colour.
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = GetPixelAdjustedRect();
			Vector4 v = new Vector4(r.x, r.y, r.x + r.width, r.y + r.height);
			Color32 color32 = color;
			vh.Clear();
			vh.AddVert(new Vector3(v.x, v.y), color32, new Vector2(0f, 0f));
			vh.AddVert(new Vector3(v.x, v.w), color32, new Vector2(0f, 1f));
			vh.AddVert(new Vector3(v.z, v.w), color32, new Vector2(1f, 1f));
			vh.AddVert(new Vector3(v.z, v.y), color32, new Vector2(1f, 0f));
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}

		/// <summary>
		/// Unity snaps this rect to pixels on a pixel-perfect canvas; this stub returns it
		/// unsnapped.
		/// </summary>
		public Rect GetPixelAdjustedRect()
		{
			RectTransform rt = rectTransform;
			if (rt == null)
			{
				return new Rect(0f, 0f, 0f, 0f);
			}
			return rt.rect;
		}

		public virtual void SetNativeSize()
		{
		}

		// The tint a cross-fade has reached now.
		internal Color crossFadeColor
		{
			get
			{
				if (m_FadeDuration <= 0f)
				{
					return m_FadeTo;
				}
				float now = m_FadeUnscaled ? Time.unscaledTime : Time.time;
				float t = Mathf.Clamp01((now - m_FadeStart) / m_FadeDuration);
				return Color.Lerp(m_FadeFrom, m_FadeTo, t);
			}
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			if (!useRGB && !useAlpha)
			{
				return;
			}
			Color current = crossFadeColor;
			if (!useRGB)
			{
				targetColor = new Color(current.r, current.g, current.b, targetColor.a);
			}
			else if (!useAlpha)
			{
				targetColor = new Color(targetColor.r, targetColor.g, targetColor.b, current.a);
			}
			m_FadeFrom = current;
			m_FadeTo = targetColor;
			m_FadeUnscaled = ignoreTimeScale;
			m_FadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
			m_FadeDuration = duration;
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);
		}
	}
}
