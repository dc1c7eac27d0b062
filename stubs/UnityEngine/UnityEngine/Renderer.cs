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
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;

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

		/// <summary>
		/// The block is only held here and changes nothing, where Unity applies it to how the
		/// renderer draws.
		/// </summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties) { mBlock = properties; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Bounds localBounds { get; set; }
	}

	public class TrailRenderer : Renderer
	{

		/// <summary>
		/// Empty: the stub keeps no trail points, while Unity's Clear removes them.
		/// </summary>
		public void Clear() { }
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
