// Stand-in of the Unity engine's UI (UnityEngine.UI): the canvas update before drawing: pending layouts, then the meshes of changed graphics.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	internal static class CanvasUpdateRegistry
	{
		private static readonly HashSet<Graphic> s_GraphicRebuildQueue = new HashSet<Graphic>(ReferenceEqualityComparer.Instance);

		static CanvasUpdateRegistry()
		{
			Canvas.willRenderCanvases += PerformUpdate;
		}

		// Makes sure the registry listens for the canvas update.
		internal static void Touch()
		{
		}

		internal static void RegisterGraphicForRebuild(Graphic graphic)
		{
			s_GraphicRebuildQueue.Add(graphic);
		}

		// Before the canvases are drawn (Canvas.willRenderCanvases), as the engine does once a frame after LateUpdate.
		internal static void PerformUpdate()
		{
			LayoutRebuilder.RebuildPending();
			Graphic[] queue = new Graphic[s_GraphicRebuildQueue.Count];
			s_GraphicRebuildQueue.CopyTo(queue);
			s_GraphicRebuildQueue.Clear();
			foreach (Graphic graphic in queue)
			{
				if (graphic == null || !graphic.IsActive())
				{
					continue;
				}
				try
				{
					graphic.Rebuild();
				}
				catch (Exception e)
				{
					// The engine logs a failing mesh build and goes on with the others.
					Debug.LogException(e);
				}
			}
		}
	}
}
