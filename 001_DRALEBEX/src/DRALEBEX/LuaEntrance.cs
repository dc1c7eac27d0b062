/*
 * Bridges the C# side and the Lua runtime. Init creates and starts one LuaScriptMgr, runs the
 * entry script, and hands its Fn_SendToLua, Fn_Update and Fn_LateUpdate functions to LuaMsgPipe.
 * It also registers handlers with BridgeZone for the Lua response and notify commands. Incoming
 * messages are unpacked into LuaPbCache as a command and data buffer, then announced to Lua as
 * LUA_NET_MSG_CMD, so Lua reads the payload from that shared cache. Outgoing messages run the
 * other way: Lua fills LuaPbCache and then calls SendPBMsg. Dispose undoes Init, and the IsInited
 * flag makes repeated calls to either one do nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using proto;
using proto_lua;
using ProtoBuf;
using LuaInterface;

namespace DRALEBEX
{
	/// <summary>
	/// 与Lua交互逻辑入口类
	/// </summary>
	public class LuaEntrance
	{
		/// <summary>
		/// Requests leave under CMD_LUA_REQ, replies arrive under CMD_LUA_RSP and server pushes
		/// arrive under CMD_LUA_NOTIFY; each one wraps a Lua command number and a raw payload.
		/// </summary>
		const uint CMD_LUA_REQ = 131584;
		const uint CMD_LUA_RSP = 131585;
		const uint CMD_LUA_NOTIFY = 12301;

		public static bool IsInited = false;
		private static LuaScriptMgr mLS = null;
		private static LuaReq sReq = new LuaReq();

		//消息参数实现方式的调整
		static Action<IExtensible> mOnRecvedMsgFromServer = null;
		static Action<IExtensible> mOnRecvedMsgFromServer2 = null;

		public static void Init()
		{
			if (IsInited)
				return;
			IsInited = true;

			mLS = new LuaScriptMgr();
			mLS.Start();
			// Must run after mLS.Start, because it executes the entry script in that Lua state and
			// looks up its global functions there.
			InitLuaGlobalFunction();

			//新方式
			mOnRecvedMsgFromServer = OnRecvedMsgFromServer;
			mOnRecvedMsgFromServer2 = OnRecvedMsgFromServer2;
			
			SimpleSingleton<BridgeZone>.Instance.Regist(CMD_LUA_RSP,mOnRecvedMsgFromServer);
			SimpleSingleton<BridgeZone>.Instance.Regist(CMD_LUA_NOTIFY,mOnRecvedMsgFromServer2);

		}

		public static void Dispose()
		{
			if (!IsInited)
				return;
			IsInited = false;

			SimpleSingleton<BridgeZone>.Instance.Remove(CMD_LUA_RSP, mOnRecvedMsgFromServer);
			SimpleSingleton<BridgeZone>.Instance.Remove(CMD_LUA_NOTIFY, mOnRecvedMsgFromServer2);

			mOnRecvedMsgFromServer = null;
			mOnRecvedMsgFromServer2 = null;

			if (mLS != null)
			{
				mLS.Destroy();
				mLS = null;
			}
		}

		static void OnRecvedMsgFromServer(IExtensible rsp)
		{
			//原始消息是LuaRsp
			LuaRsp luaRsp = rsp as LuaRsp;

			//消息解析
			LuaPbCache.mCurRspCMD = (int)luaRsp.lua_cmd;
			// Wraps the raw payload bytes so Lua can read them through LuaPbCache.mMsgReceived
			// once ReceivePBMsg notifies it.
			LuaPbCache.mMsgReceived = new LuaStringBuffer(luaRsp.data);

			//消息转发
			ReceivePBMsg();
		}

		static void OnRecvedMsgFromServer2(IExtensible rsp)
		{
			//原始消息是LuaNotify
			LuaNotify luaNotify = rsp as LuaNotify;

			//消息解析
			LuaPbCache.mCurRspCMD = (int)luaNotify.lua_cmd;
			LuaPbCache.mMsgReceived = new LuaStringBuffer(luaNotify.data);

			//消息转发
			ReceivePBMsg();
		}
		
		static void InitLuaGlobalFunction()
		{
			///相关Lua文件路径
			string msg = LuaResLoader.GetLuaFileMsg(LuaConfig.LUA_ENTRANCE_PATH);
			mLS.DoString(msg);
			
			LuaFunction luaSendToLua = mLS.GetLuaFunction("Fn_SendToLua");
			LuaMsgPipe.InitLuaMsgFunction(luaSendToLua);

			LuaFunction luaUpdate = mLS.GetLuaFunction("Fn_Update");
			LuaFunction luaLateUpdate = mLS.GetLuaFunction("Fn_LateUpdate");
			LuaMsgPipe.InitLuaUpdate(luaUpdate, luaLateUpdate);
		}

		public static LuaScriptMgr GetLuaScriptMgr()
		{
			return mLS;
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		public static void SendPBMsg()
		{
			//从Lua层获取封装好的消息内容
			LuaStringBuffer msg = LuaPbCache.mMsgSend;

			//打包发送协议
			sReq.lua_cmd = (uint)LuaPbCache.mCurReqCMD;
			// sReq is one shared request object reused for every send, so each call overwrites the
			// command and data of the previous one.
			sReq.data = msg.buffer;

			// Without a NetworkManager instance the request is dropped silently.
			if (SimpleSingleton<NetworkManager>.HasInstance())
				SimpleSingleton<NetworkManager>.Instance.SendCmd(CMD_LUA_REQ, sReq);
		}

		public static void ReceivePBMsg()
		{
			LuaMsgPipe.SendToLua(LuaPbCache.LUA_NET_MSG_CMD,null);
		}		

		/// <summary>
		/// Called By Lua
		/// </summary>
		public static void OpenPanel(string module, string fileName, int layer)
		{
			GameObject uiObj = LuaResLoader.LoadView(module, fileName);
			if (uiObj != null)
			{
				UIPanelManager.OpenLuaPanel(uiObj, fileName, layer);
                //先加载UI再加载逻辑脚本
				LuaResLoader.LoadLuaScript(module, fileName,uiObj);
			}
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		public static void ShowTips(string msg)
		{
			UIPanelManager.ShowTipsWithText(msg);
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		public static void ShowPopupTips(string msg)
		{
			PanelTipsWithBtn.TipParams par = new PanelTipsWithBtn.TipParams();

			// 重要提示界面类型(只有坐骑方案二一个确定键，的情况)
			par.PanelType = 0;
			par.NoteContent = msg;
			
			UIPanelManager.ShowPanelByCanvas2("PanelTipsWithBtn", par);
		}				
	}
}
