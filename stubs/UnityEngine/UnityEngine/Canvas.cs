// Stand-in of the Unity engine: Canvas, CanvasGroup, CanvasRenderer (what the UI draws into; values held).
using System.Collections.Generic;

namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public delegate void WillRenderCanvases();

		public static event WillRenderCanvases willRenderCanvases;

		public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public float referencePixelsPerUnit { get; set; } = 100f;
		public bool overrideSorting { get; set; }
		public bool pixelPerfect { get; set; }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int renderOrder { get { return sortingOrder; } }
		public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }

		public bool isRootCanvas
		{
			get
			{
				Transform p = transform.parent;
				return (object)p == null || (object)p.GetComponentInParent<Canvas>() == null;
			}
		}

		public Canvas rootCanvas
		{
			get
			{
				Canvas root = this;
				for (Transform t = transform.parent; (object)t != null; t = t.parent)
				{
					Canvas c = t.gameObject.GetComponentNoCreate(typeof(Canvas)) as Canvas;
					if ((object)c != null) root = c;
				}
				return root;
			}
		}

		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

		// A root canvas drawn on the screen covers the screen: the engine drives its size and place.
		internal override void OnHierarchyActive(bool active)
		{
			if (!active || renderMode == RenderMode.WorldSpace || !isRootCanvas) return;
			RectTransform rt = transform as RectTransform;
			if ((object)rt == null) return;
			rt.anchorMin = new Vector2(0.5f, 0.5f);
			rt.anchorMax = new Vector2(0.5f, 0.5f);
			rt.pivot = new Vector2(0.5f, 0.5f);
			rt.sizeDelta = new Vector2(Screen.width / scaleFactor, Screen.height / scaleFactor);
			rt.anchoredPosition = Vector2.zero;
		}

		public static void ForceUpdateCanvases()
		{
			if (willRenderCanvases != null) willRenderCanvases();
		}

		public static Material GetDefaultCanvasMaterial() { return new Material(Shader.Find("UI/Default")); }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public sealed class CanvasRenderer : Component
	{
		Color mColor = Color.white;
		readonly List<Material> mMaterials = new List<Material>();

		public bool cull { get; set; }
		public bool hasMoved { get { return false; } }
		public int absoluteDepth { get { return 0; } }
		public int materialCount { get { return mMaterials.Count; } set { while (mMaterials.Count < value) mMaterials.Add(null); } }
		public bool cullTransparentMesh { get; set; }
		internal Texture mTexture;
		internal Mesh mMesh;

		public void SetColor(Color color) { mColor = color; }
		public Color GetColor() { return mColor; }
		public void SetAlpha(float alpha) { mColor.a = alpha; }
		public float GetAlpha() { return mColor.a; }
		public float GetInheritedAlpha() { return mColor.a; }
		public void SetMaterial(Material material, int index) { materialCount = index + 1; mMaterials[index] = material; }
		public void SetMaterial(Material material, Texture texture) { SetMaterial(material, 0); mTexture = texture; }
		public Material GetMaterial() { return GetMaterial(0); }
		public Material GetMaterial(int index) { return index < mMaterials.Count ? mMaterials[index] : null; }
		public void SetTexture(Texture texture) { mTexture = texture; }
		public void SetAlphaTexture(Texture texture) { }
		public void SetMesh(Mesh mesh) { mMesh = mesh; }
		public void Clear() { mMesh = null; mTexture = null; }
		public void EnableRectClipping(Rect rect) { }
		public void DisableRectClipping() { }
		public void SetPopMaterial(Material material, int index) { }
	}

	// Lets a UI element say whether a screen point hits it.
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}
