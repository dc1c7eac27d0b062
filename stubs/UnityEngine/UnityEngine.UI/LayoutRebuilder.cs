// Stand-in of the Unity engine's UI (UnityEngine.UI): runs the layout of a rect and everything under it (content size fitters, then layout groups), innermost first.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class LayoutRebuilder
	{
		private static readonly List<RectTransform> s_Pending = new List<RectTransform>();

		// Queues a rect; queued layouts run on the next forced rebuild or layout pass.
		public static void MarkLayoutForRebuild(RectTransform rect)
		{
			if (rect != null && !s_Pending.Contains(rect))
			{
				s_Pending.Add(rect);
				CanvasUpdateRegistry.Touch();
			}
		}

		// Runs every queued layout.
		internal static void RebuildPending()
		{
			RectTransform[] pending = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (RectTransform rect in pending)
			{
				if (rect != null)
				{
					ForceRebuildLayoutImmediate(rect);
				}
			}
		}

		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			if (layoutRoot == null)
			{
				return;
			}
			s_Pending.Remove(layoutRoot);
			Rebuild(layoutRoot);
		}

		private static void Rebuild(Transform t)
		{
			if (!t.gameObject.activeInHierarchy)
			{
				return;
			}
			for (int i = 0; i < t.childCount; i++)
			{
				Rebuild(t.GetChild(i));
			}
			ContentSizeFitter fitter = t.GetComponent<ContentSizeFitter>();
			if (fitter != null && fitter.enabled)
			{
				fitter.SetLayout();
			}
			LayoutGroup group = t.GetComponent<LayoutGroup>();
			if (group != null && group.enabled)
			{
				group.SetLayout();
			}
		}
	}
}
