// Stand-in of the Unity engine: RectTransformUtility. With no camera (an overlay canvas) the screen's centre is
// the world's origin and one pixel is one unit.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if ((object)cam == null) return new Vector2(worldPoint.x + Screen.width * 0.5f, worldPoint.y + Screen.height * 0.5f);
			return cam.WorldToScreenPoint(worldPoint);
		}

		public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
		{
			if ((object)cam != null) return cam.ScreenPointToRay(screenPos);
			Vector3 p = new Vector3(screenPos.x - Screen.width * 0.5f, screenPos.y - Screen.height * 0.5f, 0f);
			return new Ray(p - Vector3.forward * 100f, Vector3.forward);
		}

		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector3.zero;
			Ray ray = ScreenPointToRay(cam, screenPoint);
			Vector3 normal = rect.rotation * Vector3.back;
			float denom = Vector3.Dot(normal, ray.direction);
			if (Mathf.Abs(denom) < 1e-6f) return false;
			float t = Vector3.Dot(normal, rect.position - ray.origin) / denom;
			if (t < 0f) return false;
			worldPoint = ray.GetPoint(t);
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 world;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 local;
			return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
		}

		public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) { return point; }

		public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) { return rectTransform.rect; }

		public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
		{
			RectTransform rt = child as RectTransform;
			if ((object)rt == null) return new Bounds(Vector3.zero, Vector3.zero);
			Vector3[] corners = new Vector3[4];
			rt.GetWorldCorners(corners);
			Bounds b = new Bounds(root.InverseTransformPoint(corners[0]), Vector3.zero);
			for (int i = 1; i < 4; i++) b.Encapsulate(root.InverseTransformPoint(corners[i]));
			return b;
		}

		public static Bounds CalculateRelativeRectTransformBounds(Transform trans) { return CalculateRelativeRectTransformBounds(trans, trans); }

		public static void FlipLayoutOnAxis(RectTransform rect, int axis, bool keepPositioning, bool recursive) { }
		public static void FlipLayoutAxes(RectTransform rect, bool keepPositioning, bool recursive) { }
	}
}
