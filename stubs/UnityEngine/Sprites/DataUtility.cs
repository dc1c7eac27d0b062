// Stand-in of the Unity engine: UnityEngine.Sprites.DataUtility (sprite UVs and sizes).
namespace UnityEngine.Sprites
{
	public static class DataUtility
	{
		// The sprite's rectangle as parts of its texture: (xMin, yMin, xMax, yMax).
		public static Vector4 GetOuterUV(Sprite sprite)
		{
			if ((object)sprite == null || (object)sprite.texture == null) return new Vector4(0f, 0f, 1f, 1f);
			Rect r = sprite.textureRect;
			float w = sprite.texture.width, h = sprite.texture.height;
			if (w <= 0f || h <= 0f) return new Vector4(0f, 0f, 1f, 1f);
			return new Vector4(r.xMin / w, r.yMin / h, r.xMax / w, r.yMax / h);
		}

		public static Vector4 GetInnerUV(Sprite sprite)
		{
			if ((object)sprite == null || (object)sprite.texture == null) return new Vector4(0f, 0f, 1f, 1f);
			Rect r = sprite.textureRect;
			Vector4 b = sprite.border;
			float w = sprite.texture.width, h = sprite.texture.height;
			if (w <= 0f || h <= 0f) return new Vector4(0f, 0f, 1f, 1f);
			return new Vector4((r.xMin + b.x) / w, (r.yMin + b.y) / h, (r.xMax - b.z) / w, (r.yMax - b.w) / h);
		}

		public static Vector4 GetPadding(Sprite sprite) { return Vector4.zero; }

		public static Vector2 GetMinSize(Sprite sprite)
		{
			if ((object)sprite == null) return Vector2.zero;
			Vector4 b = sprite.border;
			return new Vector2(b.x + b.z, b.y + b.w);
		}
	}
}
