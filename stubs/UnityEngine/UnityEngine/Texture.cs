// Stand-in of the Unity engine: Texture, Texture2D (pixels held in memory, PNG encoding), RenderTexture.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int mWidth;
		internal int mHeight;

		public virtual int width { get { return mWidth; } set { mWidth = value; } }
		public virtual int height { get { return mHeight; } set { mHeight = value; } }
	}

	public sealed class Texture2D : Texture
	{
		Color32[] mPixels;
		byte[] mEncoded;
		bool mEncodedIsPng;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			format = textureFormat;
			Resize(width, height);
		}

		public TextureFormat format { get; private set; }

		internal override Object CloneAsset()
		{
			Texture2D copy = (Texture2D)base.CloneAsset();
			copy.mPixels = (Color32[])mPixels.Clone();
			return copy;
		}

		public static Texture2D whiteTexture
		{
			get
			{
				// A new texture on every get, where Unity returns one shared built-in texture.
				Texture2D t = new Texture2D(4, 4, TextureFormat.RGBA32, false);
				Color32[] p = t.GetPixels32();
				for (int i = 0; i < p.Length; i++) p[i] = new Color32(255, 255, 255, 255);
				t.SetPixels32(p);
				return t;
			}
		}

		internal void Resize(int width, int height)
		{
			mWidth = Math.Max(0, width);
			mHeight = Math.Max(0, height);
			mPixels = new Color32[mWidth * mHeight];
			mEncoded = null;
		}

		public Color32[] GetPixels32() { return (Color32[])mPixels.Clone(); }

		public void SetPixels32(Color32[] colors)
		{
			Array.Copy(colors, mPixels, Math.Min(colors.Length, mPixels.Length));
			mEncoded = null;
		}

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < colors.Length && i < mPixels.Length; i++) mPixels[i] = colors[i];
			mEncoded = null;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= mWidth || y >= mHeight) return;
			mPixels[y * mWidth + x] = color;
			mEncoded = null;
		}

		// Reads from the screen: the stand-in draws nothing, so the screen is black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
			}
		}

		/// <summary>
		/// Empty: pixels are read straight from memory, while Unity's Apply uploads them to the
		/// GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		// Keeps the image file and reads its size from the PNG or JPEG header.
		internal bool LoadImage(byte[] data)
		{
			int w, h;
			bool png;
			if (!ImageSize(data, out w, out h, out png)) return false;
			// Pixels are not decoded: they stay transparent black, while Unity fills them from the
			// image.
			Resize(w, h);
			mEncoded = (byte[])data.Clone();
			mEncodedIsPng = png;
			return true;
		}

		internal static bool ImageSize(byte[] d, out int w, out int h, out bool png)
		{
			w = h = 0;
			png = false;
			if (d == null || d.Length < 24) return false;
			if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				png = true;
				return true;
			}
			if (d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte marker = d[i + 1];
					int len = (d[i + 2] << 8) | d[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}

		public byte[] EncodeToPNG()
		{
			if (mEncoded != null && mEncodedIsPng) return (byte[])mEncoded.Clone();
			return Png.Encode(mPixels, mWidth, mHeight);
		}

		// The stand-in has no JPEG encoder: an image loaded from a JPEG file comes back as it was, else as PNG.
		public byte[] EncodeToJPG()
		{
			if (mEncoded != null && !mEncodedIsPng) return (byte[])mEncoded.Clone();
			return Png.Encode(mPixels, mWidth, mHeight);
		}
	}

	static class Png
	{
		static uint[] sCrcTable;

		static uint Crc(byte[] buf, int offset, int count)
		{
			if (sCrcTable == null)
			{
				uint[] t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				sCrcTable = t;
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = offset; i < offset + count; i++) crc = sCrcTable[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}

		static void WriteBE(Stream s, uint v)
		{
			s.WriteByte((byte)(v >> 24));
			s.WriteByte((byte)(v >> 16));
			s.WriteByte((byte)(v >> 8));
			s.WriteByte((byte)v);
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteBE(s, (uint)data.Length);
			byte[] buf = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) buf[i] = (byte)type[i];
			Array.Copy(data, 0, buf, 4, data.Length);
			s.Write(buf, 0, buf.Length);
			WriteBE(s, Crc(buf, 0, buf.Length));
		}

		// RGBA, 8 bits a channel; the engine keeps rows bottom-up, PNG top-down.
		internal static byte[] Encode(Color32[] pixels, int w, int h)
		{
			MemoryStream ms = new MemoryStream();
			ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			MemoryStream hdr = new MemoryStream();
			WriteBE(hdr, (uint)w);
			WriteBE(hdr, (uint)h);
			hdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(ms, "IHDR", hdr.ToArray());
			MemoryStream raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color32 c = pixels[y * w + x];
					raw.WriteByte(c.r);
					raw.WriteByte(c.g);
					raw.WriteByte(c.b);
					raw.WriteByte(c.a);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
			{
				raw.Position = 0;
				raw.CopyTo(zs);
			}
			Chunk(ms, "IDAT", z.ToArray());
			Chunk(ms, "IEND", new byte[0]);
			return ms.ToArray();
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			mWidth = width;
			mHeight = height;
			this.depth = depth;
			this.format = format;
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
	}
}
