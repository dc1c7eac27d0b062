// Stand-in of the Unity engine: RectTransformUtility. With no camera (an overlay canvas) a screen point is the
// world point of the same x and y.
namespace UnityEngine
{
	public static class RectTransformUtility
	{

		static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
		{
			if ((object)cam != null) return cam.ScreenPointToRay(screenPos);
			return new Ray(new Vector3(screenPos.x, screenPos.y, -100000f), Vector3.forward);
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
	}
}
