// Stand-in of the Unity engine: UnityEngine.Sprites.DataUtility (sprite UVs).
namespace UnityEngine.Sprites
{
	public static class DataUtility
	{
		// The sprite's rectangle as parts of its texture: (xMin, yMin, xMax, yMax).
		public static Vector4 GetOuterUV(Sprite sprite)
		{
			if ((object)sprite == null || (object)sprite.texture == null) return new Vector4(0f, 0f, 1f, 1f);
			Rect r = sprite.rect;
			float w = sprite.texture.width, h = sprite.texture.height;
			if (w <= 0f || h <= 0f) return new Vector4(0f, 0f, 1f, 1f);
			return new Vector4(r.xMin / w, r.yMin / h, r.xMax / w, r.yMax / h);
		}
	}
}
