// Stand-in of the Unity engine: Font and CharacterInfo (glyph advances from a fixed-width measure).
using System;

namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Font() { }

		public Font(string name) { this.name = name; }

		public static event Action<Font> textureRebuilt;

		public Material material { get; set; }
		public int fontSize { get; set; } = 16;
		public bool dynamic { get { return true; } }
		public int lineHeight { get { return fontSize; } }

		public static Font CreateDynamicFontFromOSFont(string fontname, int size)
		{
			Font f = new Font(fontname);
			f.fontSize = size;
			return f;
		}

		public bool HasCharacter(char c) { return true; }

		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

		// The stand-in lays text out on a grid: a wide (CJK) character takes a full em, others half of one.
		public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 0, FontStyle.Normal); }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			if (size <= 0) size = fontSize;
			info = new CharacterInfo();
			info.index = ch;
			info.size = size;
			info.style = style;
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
		public int index;
		public int size;
		public FontStyle style;

		public int advance { get; set; }
		public int glyphWidth { get { return advance; } }
		public int glyphHeight { get { return size; } }
		public int minX { get { return 0; } }
		public int maxX { get { return advance; } }
		public int minY { get { return 0; } }
		public int maxY { get { return size; } }
	}
}
