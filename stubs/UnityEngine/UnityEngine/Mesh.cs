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
		Vector3[] mNormals = new Vector3[0];
		Bounds mBounds;

		public Mesh() { }

		public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])mTriangles.Clone(); } set { mTriangles = (int[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])mUv.Clone(); } set { mUv = (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])mUv2.Clone(); } set { mUv2 = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])mColors.Clone(); } set { mColors = (Color[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])mNormals.Clone(); } set { mNormals = (Vector3[])value.Clone(); } }
		public int vertexCount { get { return mVertices.Length; } }
		public Bounds bounds { get { return mBounds; } set { mBounds = value; } }
		public bool isReadable { get { return true; } }

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			mVertices = new Vector3[0];
			mTriangles = new int[0];
			mUv = new Vector2[0];
			mUv2 = new Vector2[0];
			mColors = new Color[0];
			mNormals = new Vector3[0];
		}

		public void SetVertices(List<Vector3> inVertices) { mVertices = inVertices.ToArray(); }
		public void SetColors(List<Color> inColors) { mColors = inColors.ToArray(); }

		public void SetColors(List<Color32> inColors)
		{
			mColors = new Color[inColors.Count];
			for (int i = 0; i < mColors.Length; i++) mColors[i] = inColors[i];
		}

		public void SetUVs(int channel, List<Vector2> uvs)
		{
			if (channel == 0) mUv = uvs.ToArray();
			else if (channel == 1) mUv2 = uvs.ToArray();
		}

		public void SetUVs(int channel, List<Vector4> uvs)
		{
			Vector2[] a = new Vector2[uvs.Count];
			for (int i = 0; i < a.Length; i++) a[i] = uvs[i];
			if (channel == 0) mUv = a;
			else if (channel == 1) mUv2 = a;
		}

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

		public void RecalculateNormals()
		{
			mNormals = new Vector3[mVertices.Length];
			for (int i = 0; i + 2 < mTriangles.Length; i += 3)
			{
				Vector3 a = mVertices[mTriangles[i]], b = mVertices[mTriangles[i + 1]], c = mVertices[mTriangles[i + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a);
				for (int k = 0; k < 3; k++) mNormals[mTriangles[i + k]] += n;
			}
			for (int i = 0; i < mNormals.Length; i++) mNormals[i] = mNormals[i].normalized;
		}

		public void UploadMeshData(bool markNoLongerReadable) { }

		public void MarkDynamic() { }
	}
}
