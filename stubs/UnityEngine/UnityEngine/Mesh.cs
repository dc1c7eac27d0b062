// Stand-in of the Unity engine: Mesh (vertex data held in memory).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] mVertices = new Vector3[0];
		int[] mTriangles = new int[0];
		Vector2[] mUv = new Vector2[0];
		Vector2[] mUv2 = new Vector2[0];
		Color[] mColors = new Color[0];
		Bounds mBounds;

		public Mesh() { }

		public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])mTriangles.Clone(); } set { mTriangles = (int[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])mUv.Clone(); } set { mUv = (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])mUv2.Clone(); } set { mUv2 = (Vector2[])value.Clone(); } }
		internal Bounds bounds { get { return mBounds; } }

		public void Clear()
		{
			mVertices = new Vector3[0];
			mTriangles = new int[0];
			mUv = new Vector2[0];
			mUv2 = new Vector2[0];
			mColors = new Color[0];
		}

		public void SetVertices(List<Vector3> inVertices) { mVertices = inVertices.ToArray(); }
		public void SetColors(List<Color> inColors) { mColors = inColors.ToArray(); }

		public void SetUVs(int channel, List<Vector2> uvs)
		{
			if (channel == 0) mUv = uvs.ToArray();
			else if (channel == 1) mUv2 = uvs.ToArray();
		}

		/// <summary>
		/// The submesh index is ignored in this stub, which keeps one index list; Unity sets only
		/// that submesh's triangles.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh) { mTriangles = (int[])triangles.Clone(); }
		public void SetTriangles(List<int> triangles, int submesh) { mTriangles = triangles.ToArray(); }

		public void RecalculateBounds()
		{
			if (mVertices.Length == 0)
			{
				mBounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(mVertices[0], Vector3.zero);
			foreach (Vector3 v in mVertices) b.Encapsulate(v);
			mBounds = b;
		}

		public void UploadMeshData(bool markNoLongerReadable) { }
	}
}
