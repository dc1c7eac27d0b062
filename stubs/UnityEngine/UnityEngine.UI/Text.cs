// Stand-in of the Unity engine's UI (UnityEngine.UI): a text label; its size and mesh come from a simple glyph measure (no font files).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField]
		protected string m_Text = string.Empty;

		// As a label of a prefab or one the editor adds: the built-in font until another is set.
		private static readonly Font sBuiltinFont = new Font("Arial");
		private Font m_Font = sBuiltinFont;
		private int m_FontSize = 14;
		private FontStyle m_FontStyle = FontStyle.Normal;
		private TextAnchor m_Alignment = TextAnchor.UpperLeft;
		private bool m_BestFit;
		private int m_MinSize = 10;
		private int m_MaxSize = 40;
		private readonly bool m_RichText = true;
		private readonly float m_LineSpacing = 1f;

		// A line is this many times the font size high.
		private const float kLineHeight = 1.15f;

		protected Text()
		{
			useLegacyMeshGeneration = false;
		}

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					if (string.IsNullOrEmpty(m_Text))
					{
						return;
					}
					m_Text = "";
					SetVerticesDirty();
				}
				else if (m_Text != value)
				{
					m_Text = value;
					SetVerticesDirty();
					SetLayoutDirty();
				}
			}
		}

		public Font font
		{
			get { return m_Font; }
			set
			{
				if (m_Font == value)
				{
					return;
				}
				m_Font = value;
				SetAllDirty();
			}
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set
			{
				if (m_FontSize == value)
				{
					return;
				}
				m_FontSize = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public FontStyle fontStyle
		{
			get { return m_FontStyle; }
			set
			{
				m_FontStyle = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public TextAnchor alignment
		{
			get { return m_Alignment; }
			set
			{
				m_Alignment = value;
				SetVerticesDirty();
			}
		}

		public bool resizeTextForBestFit
		{
			get { return m_BestFit; }
			set
			{
				m_BestFit = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public int resizeTextMinSize
		{
			get { return m_MinSize; }
			set
			{
				m_MinSize = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public int resizeTextMaxSize
		{
			get { return m_MaxSize; }
			set
			{
				m_MaxSize = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public override Texture mainTexture
		{
			get
			{
				if (font != null && font.material != null && font.material.mainTexture != null)
				{
					return font.material.mainTexture;
				}
				return base.mainTexture;
			}
		}

		// The text as drawn: rich-text tags are markup, not glyphs.
		private string visibleText
		{
			get { return m_RichText ? StripTags(m_Text) : m_Text; }
		}

		private static string StripTags(string s)
		{
			if (string.IsNullOrEmpty(s) || s.IndexOf('<') < 0)
			{
				return s ?? "";
			}
			StringBuilder sb = new StringBuilder(s.Length);
			int i = 0;
			while (i < s.Length)
			{
				if (s[i] == '<')
				{
					int close = s.IndexOf('>', i + 1);
					if (close > i && IsTag(s.Substring(i + 1, close - i - 1)))
					{
						i = close + 1;
						continue;
					}
				}
				sb.Append(s[i]);
				i++;
			}
			return sb.ToString();
		}

		private static bool IsTag(string inner)
		{
			string name = inner.TrimStart('/');
			int eq = name.IndexOf('=');
			if (eq >= 0)
			{
				name = name.Substring(0, eq);
			}
			switch (name)
			{
				case "b":
				case "i":
				case "color":
				case "size":
				case "material":
				case "quad":
					return true;
			}
			return false;
		}

		// The font size used to draw: with best fit, the largest size between min and max at which the text fits the rect.
		private int drawSize
		{
			get
			{
				if (!m_BestFit)
				{
					return m_FontSize;
				}
				Rect r = GetPixelAdjustedRect();
				for (int size = m_MaxSize; size > m_MinSize; size--)
				{
					if (MeasureHeight(size, r.width) <= r.height)
					{
						return size;
					}
				}
				return m_MinSize;
			}
		}

		private static bool IsWide(char c)
		{
			return c >= 0x1100 && (c <= 0x115f || (c >= 0x2e80 && c <= 0xa4cf) || (c >= 0xac00 && c <= 0xd7a3) || (c >= 0xf900 && c <= 0xfaff) || (c >= 0xfe30 && c <= 0xfe4f) || (c >= 0xff00 && c <= 0xff60) || (c >= 0xffe0 && c <= 0xffe6));
		}

		private float GlyphWidth(char c, int size)
		{
			if (c == '\n')
			{
				return 0f;
			}
			float w = IsWide(c) ? size : size * 0.55f;
			if ((m_FontStyle == FontStyle.Bold || m_FontStyle == FontStyle.BoldAndItalic) && !IsWide(c))
			{
				w += size * 0.05f;
			}
			return w;
		}

		// The text broken into lines: at each newline, and where a line would pass the given width (if any).
		private List<string> BreakLines(int size, float width)
		{
			List<string> lines = new List<string>();
			foreach (string raw in visibleText.Split('\n'))
			{
				if (width <= 0f)
				{
					lines.Add(raw);
					continue;
				}
				StringBuilder line = new StringBuilder();
				float lineWidth = 0f;
				foreach (char c in raw)
				{
					float w = GlyphWidth(c, size);
					if (line.Length > 0 && lineWidth + w > width)
					{
						lines.Add(line.ToString());
						line.Length = 0;
						lineWidth = 0f;
					}
					line.Append(c);
					lineWidth += w;
				}
				lines.Add(line.ToString());
			}
			return lines;
		}

		private float LineWidth(string line, int size)
		{
			float w = 0f;
			foreach (char c in line)
			{
				w += GlyphWidth(c, size);
			}
			return w;
		}

		private float MeasureWidest(int size)
		{
			float widest = 0f;
			foreach (string line in BreakLines(size, 0f))
			{
				widest = Mathf.Max(widest, LineWidth(line, size));
			}
			return widest;
		}

		private float MeasureHeight(int size, float width)
		{
			if (visibleText.Length == 0)
			{
				return 0f;
			}
			return BreakLines(size, width).Count * size * kLineHeight * m_LineSpacing;
		}

		public virtual float preferredWidth
		{
			get { return MeasureWidest(m_FontSize); }
		}

		public virtual float preferredHeight
		{
			get { return MeasureHeight(m_FontSize, GetPixelAdjustedRect().width); }
		}

		// A quad for each character (newlines too, as the engine's generator gives), laid out in lines inside the rect by the alignment.
		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			toFill.Clear();
			Rect r = GetPixelAdjustedRect();
			int size = drawSize;
			List<string> lines = BreakLines(size, r.width);
			float lineHeight = size * kLineHeight * m_LineSpacing;
			float blockHeight = lines.Count * lineHeight;
			int column = (int)m_Alignment % 3;
			int row = (int)m_Alignment / 3;
			float top = row == 0 ? r.yMax : (row == 1 ? r.center.y + blockHeight * 0.5f : r.yMin + blockHeight);
			Color32 color32 = color;
			for (int l = 0; l < lines.Count; l++)
			{
				string line = lines[l];
				float width = LineWidth(line, size);
				float x = column == 0 ? r.xMin : (column == 1 ? r.center.x - width * 0.5f : r.xMax - width);
				float yTop = top - l * lineHeight;
				float yBottom = yTop - size;
				string glyphs = l < lines.Count - 1 ? line + "\n" : line;
				foreach (char c in glyphs)
				{
					float w = GlyphWidth(c, size);
					int start = toFill.currentVertCount;
					toFill.AddVert(new Vector3(x, yBottom), color32, new Vector2(0f, 0f));
					toFill.AddVert(new Vector3(x, yTop), color32, new Vector2(0f, 1f));
					toFill.AddVert(new Vector3(x + w, yTop), color32, new Vector2(1f, 1f));
					toFill.AddVert(new Vector3(x + w, yBottom), color32, new Vector2(1f, 0f));
					toFill.AddTriangle(start, start + 1, start + 2);
					toFill.AddTriangle(start + 2, start + 3, start);
					x += w;
				}
			}
		}
	}
}
