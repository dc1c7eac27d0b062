// Stand-in of the Unity engine's UI (UnityEngine.UI): sizes its own rect to its content's preferred size on the axes set to fit.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode
		{
			Unconstrained,
			MinSize,
			PreferredSize
		}

		[SerializeField]
		protected FitMode m_HorizontalFit = FitMode.Unconstrained;

		[SerializeField]
		protected FitMode m_VerticalFit = FitMode.Unconstrained;

		protected ContentSizeFitter()
		{
		}

		public FitMode horizontalFit
		{
			get { return m_HorizontalFit; }
			set
			{
				m_HorizontalFit = value;
				SetDirty();
			}
		}

		public FitMode verticalFit
		{
			get { return m_VerticalFit; }
			set
			{
				m_VerticalFit = value;
				SetDirty();
			}
		}

		private RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetDirty();
		}

		protected override void OnRectTransformDimensionsChange()
		{
			SetDirty();
		}

		private void SetDirty()
		{
			if (!IsActive() || rectTransform == null)
			{
				return;
			}
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
		}

		// Called by LayoutRebuilder: the fitted axes take the preferred size (the minimum size here is taken as the preferred one).
		internal void SetLayout()
		{
			RectTransform rect = rectTransform;
			if (rect == null)
			{
				return;
			}
			Vector2 size = rect.sizeDelta;
			if (m_HorizontalFit != FitMode.Unconstrained)
			{
				size.x = LayoutUtility.GetPreferredSize(rect, 0);
			}
			if (m_VerticalFit != FitMode.Unconstrained)
			{
				size.y = LayoutUtility.GetPreferredSize(rect, 1);
			}
			if (size != rect.sizeDelta)
			{
				rect.sizeDelta = size;
			}
		}
	}
}
