// Stand-in of the Unity engine: Sprite (a rectangle of a texture).
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Texture2D mTexture;
		Rect mRect;
		Vector2 mPivot;
		Vector4 mBorder;
		float mPixelsPerUnit = 100f;

		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero); }

		// pivot is given in parts of the rect; the sprite keeps it in pixels, as the engine does.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			Sprite s = new Sprite();
			s.mTexture = texture;
			s.mRect = rect;
			s.mPivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.mPixelsPerUnit = pixelsPerUnit;
			s.mBorder = border;
			if ((object)texture != null) s.name = texture.name;
			return s;
		}

		// A blank sprite for art the repo lacks.
		internal static Sprite CreatePlaceholder(string name)
		{
			Texture2D tex = new Texture2D(4, 4);
			tex.name = name;
			Sprite s = Create(tex, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
			s.name = name;
			s.mPlaceholder = true;
			return s;
		}

		public Texture2D texture { get { return mTexture; } }
		public Texture2D associatedAlphaSplitTexture { get { return null; } }
		public Rect rect { get { return mRect; } }
		public Rect textureRect { get { return mRect; } }
		public Vector2 textureRectOffset { get { return Vector2.zero; } }
		public Vector2 pivot { get { return mPivot; } }
		public Vector4 border { get { return mBorder; } }
		public float pixelsPerUnit { get { return mPixelsPerUnit; } }
		public bool packed { get { return false; } }

		public Bounds bounds
		{
			get
			{
				Vector2 size = mRect.size / mPixelsPerUnit;
				Vector2 center = (mRect.size * 0.5f - mPivot) / mPixelsPerUnit;
				return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
			}
		}
	}

	public enum SpriteMeshType
	{
		FullRect = 0,
		Tight = 1
	}
}
