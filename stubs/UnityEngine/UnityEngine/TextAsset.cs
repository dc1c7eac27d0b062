// Stand-in of the Unity engine: TextAsset (a data file's bytes and text).
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] mBytes;

		public TextAsset() : this("") { }

		public TextAsset(string text)
		{
			mBytes = Encoding.UTF8.GetBytes(text ?? "");
		}

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			mBytes = bytes ?? new byte[0];
		}

		public byte[] bytes { get { return (byte[])mBytes.Clone(); } }

		// UTF-8, without the byte-order mark, as the engine gives it.
		public string text
		{
			get
			{
				int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
			}
		}

		public override string ToString() { return text; }
	}
}
