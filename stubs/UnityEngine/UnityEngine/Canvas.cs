// Stand-in of the Unity engine: Canvas and CanvasGroup (what the UI draws into; values held).

namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public delegate void WillRenderCanvases();

		public static event WillRenderCanvases willRenderCanvases;

		public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
		public Camera worldCamera { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }

		public bool isRootCanvas
		{
			get
			{
				Transform p = transform.parent;
				return (object)p == null || (object)p.GetComponentInParent<Canvas>() == null;
			}
		}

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

		// Each frame before drawing, the engine lets the UI bring its canvases up to date.
		internal static void RaiseWillRender()
		{
			if (willRenderCanvases != null) willRenderCanvases();
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
		public bool blocksRaycasts { get; set; } = true;
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}
}
