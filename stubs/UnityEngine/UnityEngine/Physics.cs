// Stand-in of the Unity engine: colliders, Rigidbody and Physics (ray casts against boxes, spheres and capsules).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool mEnabled = true;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// Distance along the ray to this collider, when it is hit.
		internal virtual bool Hit(Ray ray, out float distance)
		{
			// Every collider is tested as an axis-aligned box that ignores rotation; Unity tests
			// the exact box, capsule or mesh.
			return HitBox(ray, bounds, out distance);
		}

		internal static bool HitBox(Ray ray, Bounds b, out float distance)
		{
			distance = 0f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Mathf.Max(tmin, t1);
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmax < 0f) return false;
			// A ray that starts inside the box hits it at distance 0 in this stub; Unity does not
			// detect colliders that contain the ray's origin.
			distance = tmin >= 0f ? tmin : 0f;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;

		public override Bounds bounds
		{
			get
			{
				Vector3 size = Vector3.one * (2f * radius);
				size[direction] = Mathf.Max(height, 2f * radius);
				return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
			}
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }

		public override Bounds bounds
		{
			get
			{
				if ((object)sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
				Bounds local = sharedMesh.bounds;
				return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, transform.lossyScale));
			}
		}
	}

	public class Rigidbody : Component
	{
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			float best = maxDistance;
			foreach (GameObject go in EngineLoop.AllGameObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << (go.layer & 31))) == 0) continue;
				foreach (Component c in go.mComponents)
				{
					Collider col = c as Collider;
					if ((object)col == null || !col.IsLive || !col.enabled) continue;
					float d;
					if (col.Hit(ray, out d) && d <= best)
					{
						best = d;
						found = true;
						hitInfo.point = ray.GetPoint(d);
						hitInfo.distance = d;
						hitInfo.collider = col;
					}
				}
			}
			return found;
		}
	}
}
