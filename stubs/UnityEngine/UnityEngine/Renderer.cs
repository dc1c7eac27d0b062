// Stand-in of the Unity engine: Renderer and its kinds (values held, nothing drawn).
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mMaterials = new Material[0];
		MaterialPropertyBlock mBlock;
		bool mEnabled = true;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isVisible { get { return mEnabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material sharedMaterial
		{
			get { return mMaterials.Length > 0 ? mMaterials[0] : null; }
			set
			{
				if (mMaterials.Length == 0) mMaterials = new Material[1];
				mMaterials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])mMaterials.Clone(); }
			set { mMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		// The renderer's own copy of its material, made on first use, as the engine does.
		public Material material
		{
			get
			{
				if (mMaterials.Length == 0) mMaterials = new Material[] { new Material(Shader.Find("Standard")) };
				else if ((object)mMaterials[0] != null && !mOwned[0]) mMaterials[0] = new Material(mMaterials[0]);
				mOwned[0] = true;
				return mMaterials[0];
			}
			set { sharedMaterial = value; }
		}

		readonly bool[] mOwned = new bool[1];

		public Material[] materials
		{
			get
			{
				if (!mOwned[0])
				{
					for (int i = 0; i < mMaterials.Length; i++)
					{
						if ((object)mMaterials[i] != null) mMaterials[i] = new Material(mMaterials[i]);
					}
					mOwned[0] = true;
				}
				return (Material[])mMaterials.Clone();
			}
			set { sharedMaterials = value; }
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties) { mBlock = properties; }

		public void GetPropertyBlock(MaterialPropertyBlock dest)
		{
			dest.Clear();
			if (mBlock == null) return;
			foreach (System.Collections.Generic.KeyValuePair<int, object> kv in mBlock.mValues) dest.mValues[kv.Key] = kv.Value;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Bounds localBounds { get; set; }
		public Transform rootBone { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool emitting { get; set; } = true;

		public void Clear() { }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] mPositions = new Vector3[0];

		public int positionCount
		{
			get { return mPositions.Length; }
			set { System.Array.Resize(ref mPositions, value); }
		}

		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool useWorldSpace { get; set; } = true;

		public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
		public Vector3 GetPosition(int index) { return mPositions[index]; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		Mesh mMesh;

		public Mesh sharedMesh { get { return mMesh; } set { mMesh = value; } }

		public Mesh mesh
		{
			get
			{
				if ((object)mMesh == null) mMesh = new Mesh();
				return mMesh;
			}
			set { mMesh = value; }
		}
	}
}
