// Stand-in of the Unity engine: Sprite (a rectangle of a texture).
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Texture2D mTexture;
		Rect mRect;

		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.mTexture = texture;
			s.mRect = rect;
			if ((object)texture != null) s.name = texture.name;
			return s;
		}

		// A blank sprite for art the repo lacks.
		internal static Sprite CreatePlaceholder(string name)
		{
			Texture2D tex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
			tex.name = name;
			Sprite s = Create(tex, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
			s.name = name;
			s.mPlaceholder = true;
			return s;
		}

		public Texture2D texture { get { return mTexture; } }
		public Rect rect { get { return mRect; } }
	}
}
