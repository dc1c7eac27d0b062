// Stand-in of the Unity engine's UI (UnityEngine.UI): the vertex and index lists a Graphic fills to build its mesh.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper : IDisposable
	{
		private List<Vector3> m_Positions = new List<Vector3>();
		private List<Color32> m_Colors = new List<Color32>();
		private List<Vector2> m_Uv0S = new List<Vector2>();
		private List<Vector2> m_Uv1S = new List<Vector2>();
		private List<Vector3> m_Normals = new List<Vector3>();
		private List<Vector4> m_Tangents = new List<Vector4>();
		private List<int> m_Indices = new List<int>();

		private static readonly Vector4 s_DefaultTangent = new Vector4(1.0f, 0.0f, 0.0f, -1.0f);
		private static readonly Vector3 s_DefaultNormal = Vector3.back;

		public VertexHelper()
		{
		}

		public void Clear()
		{
			m_Positions.Clear();
			m_Colors.Clear();
			m_Uv0S.Clear();
			m_Uv1S.Clear();
			m_Normals.Clear();
			m_Tangents.Clear();
			m_Indices.Clear();
		}

		public void Dispose()
		{
			Clear();
		}

		public int currentVertCount
		{
			get { return m_Positions.Count; }
		}

		public int currentIndexCount
		{
			get { return m_Indices.Count; }
		}

		public void PopulateUIVertex(ref UIVertex vertex, int i)
		{
			vertex.position = m_Positions[i];
			vertex.color = m_Colors[i];
			vertex.uv0 = m_Uv0S[i];
			vertex.uv1 = m_Uv1S[i];
			vertex.normal = m_Normals[i];
			vertex.tangent = m_Tangents[i];
		}

		public void SetUIVertex(UIVertex vertex, int i)
		{
			m_Positions[i] = vertex.position;
			m_Colors[i] = vertex.color;
			m_Uv0S[i] = vertex.uv0;
			m_Uv1S[i] = vertex.uv1;
			m_Normals[i] = vertex.normal;
			m_Tangents[i] = vertex.tangent;
		}

		public void AddVert(Vector3 position, Color32 color, Vector2 uv0, Vector2 uv1, Vector3 normal, Vector4 tangent)
		{
			m_Positions.Add(position);
			m_Colors.Add(color);
			m_Uv0S.Add(uv0);
			m_Uv1S.Add(uv1);
			m_Normals.Add(normal);
			m_Tangents.Add(tangent);
		}

		public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
		{
			AddVert(position, color, uv0, Vector2.zero, s_DefaultNormal, s_DefaultTangent);
		}

		public void AddVert(UIVertex v)
		{
			AddVert(v.position, v.color, v.uv0, v.uv1, v.normal, v.tangent);
		}

		public void AddTriangle(int idx0, int idx1, int idx2)
		{
			m_Indices.Add(idx0);
			m_Indices.Add(idx1);
			m_Indices.Add(idx2);
		}

		public void AddUIVertexQuad(UIVertex[] verts)
		{
			int startIndex = currentVertCount;
			for (int i = 0; i < 4; i++)
			{
				AddVert(verts[i]);
			}
			AddTriangle(startIndex, startIndex + 1, startIndex + 2);
			AddTriangle(startIndex + 2, startIndex + 3, startIndex);
		}

		public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
		{
			if (verts != null)
			{
				foreach (UIVertex v in verts)
				{
					AddVert(v);
				}
			}
			if (indices != null)
			{
				m_Indices.AddRange(indices);
			}
		}

		// Each three vertices of the stream make one triangle.
		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			if (verts == null)
			{
				return;
			}
			int start = currentVertCount;
			foreach (UIVertex v in verts)
			{
				AddVert(v);
			}
			for (int i = 0; i + 2 < verts.Count; i += 3)
			{
				AddTriangle(start + i, start + i + 1, start + i + 2);
			}
		}

		// The mesh as a triangle stream: three vertices for each triangle, in index order.
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			if (stream == null)
			{
				return;
			}
			stream.Clear();
			for (int i = 0; i < m_Indices.Count; i++)
			{
				UIVertex v = new UIVertex();
				PopulateUIVertex(ref v, m_Indices[i]);
				stream.Add(v);
			}
		}
	}
}
