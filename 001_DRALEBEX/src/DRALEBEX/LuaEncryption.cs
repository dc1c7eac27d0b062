/*
 * Encrypts and decrypts Lua script bytes by passing them to Encryption.Encode or Encryption.Decode
 * with the three fixed key bytes A, B and C. Each method first writes the input into a StreamTool
 * buffer created with capacity LEN, rewinds it, reads back BytesAvaliable bytes and then
 * transforms that copy. Decode2 decodes and reads the result as UTF-8 text, which is how script
 * sources are loaded. TestCase round-trips one script file through Encode, a write to disk and
 * Decode, and logs the text before and after.
 */
using UnityEngine;
using System.IO;

namespace DRALEBEX
{
	public class LuaEncryption
	{
		public const byte A = 0xE9; //0xE9 == 233     // 1110 1001
		public const byte B = 125;  // 0111 1101
		public const byte C = 213;  // 1101 0101

		const int LEN = 102400;

		public static byte[] Encode(byte[] src)
		{
			byte[] ret = null;

			using (StreamTool stream = new StreamTool(LEN))
			{
				stream.Position = 0;
				stream.Out.Write(src);

				stream.Position = 0;
				int len = stream.BytesAvaliable;
				byte[] tmp = new byte[len];
				stream.In.Read(tmp, 0, len);

				ret = Encryption.Encode(tmp, A, B, C);
			}

			return ret;
		}

		public static byte[] Decode(byte[] src)
		{
			byte[] ret = null;

			using (StreamTool stream = new StreamTool(LEN))
			{
				stream.Position = 0;
				stream.Out.Write(src);

				stream.Position = 0;
				int len = stream.BytesAvaliable;
				byte[] tmp = new byte[len];
				stream.In.Read(tmp, 0, len);

				ret = Encryption.Decode(tmp, A, B, C);
			}


			return ret;
		}

		public static string Decode2(byte[] src)
		{
			byte[] srcArr = Decode(src);
			return System.Text.Encoding.UTF8.GetString(srcArr);
		}

		/// <summary>
		/// 加密结果未对齐 仍可解密
		/// </summary>
		public static void TestCase()
		{
			string path1 = "E:/work/trunk/Development/Client/DRALEBEX/Assets/uLua/Lua/Module/SignIn/PanelSignIn.lua";
			string path2 = "C:/Users/admin/Desktop/Test.lua";

			if (File.Exists(path1))
			{
				if (File.Exists(path2))
				{
					File.Delete(path2);
				}

				byte[] src = StreamTool.OpenRead(path1);
				string tmp1 = System.Text.Encoding.UTF8.GetString(src);
				Debug.Log("加密前解析---\n" + tmp1);

				byte[] arr1 = Encode(src);

				StreamTool.OpenWrite(path2, arr1);

				byte[] arr2 = StreamTool.OpenRead(path2);

				byte[] arr3 = Decode(arr2);

				string tmp2 = System.Text.Encoding.UTF8.GetString(arr3);

				Debug.Log("加密后解析---\n" + tmp2);
			}


		}

	}
}
