/*
 * Packs every .lua file under Assets/uLua/Lua into one LuaPackage.bytes file. GetLuaFileList walks
 * the directory tree recursively and skips any path containing .meta. It stores each path
 * containing .lua under a key made of "Lua" plus the path relative to PREFIX, with slashes
 * normalised. PackageLuaFiles then deletes any earlier output and writes the file count, followed
 * for each file by its name, its byte length and its raw bytes.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

namespace DRALEBEX
{
	public class LuaUtils
	{
		//要打成一个zip包的目录
		public static string PREFIX = Application.dataPath + "/uLua/Lua";

		//输出文件名
		public const string OUTPUT_FILE_NAME = "LuaPackage.bytes";

		//输出文件路径
		public static string OUTPUT_FILE = Application.dataPath + "/TmpRes/" + OUTPUT_FILE_NAME;

		public const string MATCH_FILE = ".lua";

		public const string FILTER_FILE = ".meta";


		public static void PackageLuaFiles()
		{
			XDictionary<string, byte[]> list = new XDictionary<string, byte[]>();

			GetLuaFileList(list, PREFIX);

			string outPath = OUTPUT_FILE;
			if (File.Exists(outPath))
			{
				File.Delete(outPath);
			}

			int total = list.Count;

			using (StreamTool stream = new StreamTool(outPath, true))
			{
				//写文件个数
				stream.Out.Write(total);

				XList<KeyValuePair<string, byte[]>> data = list.GetList();
				for (int i = 0, imax = data.Count; i < imax; ++i)
				{
					KeyValuePair<string, byte[]> one = data[i];

					string name = one.Key;
					byte[] src = one.Value;

					//写文件名
					stream.Out.Write(name);

					//写文件大小
					stream.Out.Write(src.Length);

					//写文件内容
					stream.Out.Write(src);
				}

				stream.Flush();
			}
		}

		static void GetLuaFileList(XDictionary<string, byte[]> list, string path)
		{
			string[] filePaths = Directory.GetFiles(path);
			for (int i = 0;i < filePaths.Length; ++i)
			{
				string filePath = filePaths[i];

				if (filePath.Contains(FILTER_FILE))
					continue;

				if (filePath.Contains(MATCH_FILE))
				{
					filePath = filePath.Replace("\\", "/");
					// For example, PREFIX/Module/SignIn/PanelSignIn.lua becomes
					// Lua/Module/SignIn/PanelSignIn.lua; PREFIX is matched against the
					// slash-normalised path.
					string name = "Lua" + filePath.Replace(PREFIX, string.Empty);
					byte[] bytes = StreamTool.OpenRead(filePath);
					list.Add(name, bytes);

					continue;
				}
			}

			string[] paths = Directory.GetDirectories(path);
			for (int i = 0, imax = paths.Length; i < imax; ++i)
			{
				string thePath = paths[i];
				GetLuaFileList(list, thePath);
			}
		}
	}
}
