using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// Sets shader properties on the materials of renderers (one or a list).
	/// </summary>
	public static class MeshRenderExt
	{
		public static void ChangeColor(this Renderer r, string property, Color color)
		{
			if (r != null && r.material != null)
			{
				r.material.SetColor(property, color);
			}
		}

		public static void ChangeColor(this IList<Renderer> rs, string property, Color color)
		{
			for (int i = 0; rs != null && i < rs.Count; i++)
			{
				rs[i].ChangeColor(property, color);
			}
		}

		public static void ChangeFloat(this Renderer r, string property, float value)
		{
			if (r != null && r.material != null)
			{
				r.material.SetFloat(property, value);
			}
		}

		public static void ChangeFloat(this IList<Renderer> rs, string property, float value)
		{
			for (int i = 0; rs != null && i < rs.Count; i++)
			{
				rs[i].ChangeFloat(property, value);
			}
		}

		/// <summary>
		/// Sets a texture's scale-and-offset vector (a "_ST" property): x, y the scale, z, w the
		/// offset.
		/// </summary>
		public static void ChangeVectorOffect(this Renderer r, string property, Vector4 value)
		{
			if (r != null && r.material != null)
			{
				// A four-float property: the engine keeps colours and vectors alike.
				r.material.SetColor(property, new Color(value.x, value.y, value.z, value.w));
			}
		}

		/// <summary>
		/// Sets only the scale part of a "_ST" property, keeping its offset.
		/// </summary>
		public static void ChangeVectorScale(this Renderer r, string property, Vector2 scale)
		{
			if (r != null && r.material != null)
			{
				Color v = r.material.GetColor(property);
				r.material.SetColor(property, new Color(scale.x, scale.y, v.b, v.a));
			}
		}
	}
}
