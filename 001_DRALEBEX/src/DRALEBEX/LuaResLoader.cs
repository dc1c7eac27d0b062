/*
 * Loads Lua UI prefabs and Lua scripts for the module system. LoadView reuses a panel
 * UIPanelManager already holds, or else instantiates the prefab at RES_PREFIX/module/fileName, and
 * names the object after the file. The script loaders build a path under SCRIPT_PREFIX and read it
 * with GetLuaFileMsg. That method returns plain text in LOCAL_TEST mode and LuaEncryption-decoded
 * text otherwise. The loaders then run the text in LuaEntrance's shared LuaScriptMgr, and a
 * missing file yields an empty string, so the script is skipped.
 */
using UnityEngine;
using System.IO;
using proto;
using LuaInterface;

namespace DRALEBEX
{
	public class LuaResLoader
	{
		
		/// <summary>
		/// Called By Lua
		/// </summary>
		/// <returns>The view.</returns>
		/// <param name="module">Module.</param>
		/// <param name="fileName">File name.</param>
		public static GameObject LoadView(string module, string fileName)
		{
			string path = string.Format("{0}/{1}/{2}", LuaConfig.RES_PREFIX, module, fileName);
			GameObject content = UIPanelManager.GetLuaPanel(fileName);
			if(content == null)
			{
				ResLoader res = SimpleSingleton<ResManager>.Instance.Load(path, false);
				if (res != null && res.mMainAsset != null)
				{
					content = GameObject.Instantiate(res.mMainAsset) as GameObject;
				}
			}
			if (content != null)
			{
				content.name = fileName;
			}

			return content;
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		/// <param name="module">Module.</param>
		/// <param name="fileName">File name.</param>
		public static void LoadLuaScript(string module, string fileName,GameObject content = null)
		{
			string path = string.Format("{0}/Module/{1}/{2}.lua",LuaConfig.SCRIPT_PREFIX, module, fileName);
			string msg = GetLuaFileMsg(path);
			if (StringExt.Filled(msg))
			{
				LuaScriptMgr mLS = LuaEntrance.GetLuaScriptMgr();

				mLS.DoString(msg);

				if (content != null)
				{
					// After backslashes become slashes, StringExt.SubStrAt cuts the name at "/"
					// and _InitView is appended; if Lua defines that function, it is called with
					// the view object.
					string temp = fileName;
					temp = temp.Replace("\\", "/");
					temp = StringExt.SubStrAt(temp, "/");

					LuaFunction lua = mLS.GetLuaFunction(temp + "_InitView");
					if (lua != null)
						lua.Call(content);
				}
			}
		}

		/// <summary>
		/// Gets the lua file message.
		/// </summary>
		/// <returns>The lua file message.</returns>
		/// <param name="path">Relative Path</param>
		public static string GetLuaFileMsg(string path)
		{
			string msg = string.Empty;

			if (File.Exists(path))
			{
				if (LuaConfig.LOCAL_TEST)
				{
					//直接从Lua文件读取
					byte[] bytes = StreamTool.OpenRead(path);
					msg = System.Text.Encoding.UTF8.GetString(bytes);
				}
				else
				{
					///读取加密lua文件
					using (StreamTool stream = new StreamTool(path, false))
					{
						stream.Position = 0;
						byte[] src = new byte[stream.BytesAvaliable];
						stream.In.Read(src, 0, src.Length);
						msg = LuaEncryption.Decode2(src);
					}

				}
			} 
			else
			{
				Debug.Log("LuaResLoader.GetLuaFileMsg-----Script Not Found：" + path);
			}

			return msg;
		}

		/// <summary>
		/// Called By Lua
		/// ImportLua("Module/Activity/ActivityCache");
		/// 这里path传的是相对路径
		/// </summary>
		/// <param name="path">Lua path.</param>
		public static object[] ImportLuaScript(string path)
		{
			// The relative path gets SCRIPT_PREFIX in front and .lua appended; the values DoString
			// returns go back to the Lua caller, or null is returned when the file is missing or
			// its text is empty.
			path = string.Format("{0}/{1}.lua",LuaConfig.SCRIPT_PREFIX, path);
			
			string msg = GetLuaFileMsg (path);
			if (StringExt.Filled (msg))
			{
				LuaScriptMgr mgr = LuaEntrance.GetLuaScriptMgr ();
				object[] ret = mgr.DoString (msg);
				return ret;
			}

			return null;
		}

	}
}
