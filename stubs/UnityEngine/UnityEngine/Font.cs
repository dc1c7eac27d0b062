// Stand-in of the Unity engine: Font and CharacterInfo (glyph advances from a fixed-width measure).
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Font() { }

		public Font(string name) { this.name = name; }

		public Material material { get; set; }

		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

		// The stand-in lays text out on a grid: a wide (CJK) character takes a full em, others half of one.
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
		{
			if (size <= 0) size = 14;
			info = new CharacterInfo();
			info.advance = Mathf.RoundToInt(IsWide(ch) ? size : size * 0.5f);
			return true;
		}

		internal static bool IsWide(char ch)
		{
			return ch >= 0x1100 && (ch <= 0x115F || (ch >= 0x2E80 && ch <= 0xA4CF) || (ch >= 0xAC00 && ch <= 0xD7A3) || (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFF00 && ch <= 0xFF60) || (ch >= 0xFFE0 && ch <= 0xFFE6));
		}
	}

	public struct CharacterInfo
	{
		public int advance { get; set; }
	}
}
