// Stand-in of the Unity engine: Camera (projection maths real; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		/// <summary>
		/// In this stub the near plane is a fixed private 0.3. In Unity nearClipPlane is a public
		/// settable property whose default is 0.3.
		/// </summary>
		const float nearClipPlane = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public DepthTextureMode depthTextureMode { get; set; }
		public bool allowHDR { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
				{
					if (c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in EngineLoop.AllGameObjects())
				{
					if (!go.activeInHierarchy) continue;
					foreach (Component c in go.mComponents)
					{
						Camera cam = c as Camera;
						if ((object)cam != null && cam.IsLive && cam.enabled) list.Add(cam);
					}
				}
				return list.ToArray();
			}
		}

		public int pixelWidth { get { return (object)targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (object)targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }
		Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }

		float mAspect = -1f;

		public float aspect
		{
			get { return mAspect > 0f ? mAspect : (pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight); }
			set { mAspect = value; }
		}

		/// <summary>
		/// Render does nothing in this stub. In Unity it renders the camera once.
		/// </summary>
		public void Render() { }

		// Half extents of the view at distance 1 (perspective) or of the view box (orthographic).
		Vector2 HalfExtents(float distance)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
			return new Vector2(h * aspect, h);
		}

		Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector3 v = local;
			Vector2 ext = HalfExtents(orthographic ? 1f : v.z);
			float x = ext.x == 0f ? 0.5f : v.x / ext.x * 0.5f + 0.5f;
			float y = ext.y == 0f ? 0.5f : v.y / ext.y * 0.5f + 0.5f;
			return new Vector3(x, y, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 vp = WorldToViewportPoint(position);
			Rect pr = pixelRect;
			return new Vector3(pr.x + vp.x * pr.width, pr.y + vp.y * pr.height, vp.z);
		}

		Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 ext = HalfExtents(orthographic ? 1f : position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * ext.x, (position.y - 0.5f) * 2f * ext.y, position.z);
			return transform.position + transform.rotation * local;
		}

		Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect pr = pixelRect;
			return new Vector3(pr.width == 0f ? 0f : (position.x - pr.x) / pr.width, pr.height == 0f ? 0f : (position.y - pr.y) / pr.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				Vector3 o = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
				return new Ray(o, transform.forward);
			}
			// A perspective ray starts at the camera position in this stub. In Unity the ray
			// starts on the near plane.
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}
}
