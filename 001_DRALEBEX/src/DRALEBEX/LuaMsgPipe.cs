using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using proto;
using ProtoBuf;
using LuaInterface;

namespace DRALEBEX
{
	/// <summary>
	/// 与Lua交互的消息本地监听路由器(以下简称-消息路由器)
	/// 原理：底层消息传递功能是由Lua来完成，这里只需要实现应用级别的消息开关
	/// </summary>
	public class LuaMsgPipe
	{
		/// <summary>
		/// 消息路由器
		/// </summary>
		public static readonly MsgPipe m_MsgPipe = MsgPipe.Create();

		private static LuaFunction g_sendToLua = null;
		private static LuaFunction g_LuaUpdate = null;
		private static LuaFunction g_LuaLateUpdate = null;


		/// <summary>
		/// 发送消息给 CS 监听者
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="data">Data.</param>
		public static void SendToCSharp(string type, object data)
		{
			m_MsgPipe.DispatchCmd(type, data);
		}

		public static void InitLuaMsgFunction(LuaFunction fn)
		{
			g_sendToLua = fn;
		}

		public static void InitLuaUpdate(LuaFunction update, LuaFunction lateUpdate)
		{
			g_LuaUpdate = update;
			g_LuaLateUpdate = lateUpdate;
		}

		/// <summary>
		/// CS 发送消息给 Lua 
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="data">Data.</param>
		public static void SendToLua(string type, object data)
		{
			//call lua function: Fn_SendToLua(type,d)
			if (g_sendToLua != null)
			{
				g_sendToLua.Call(type, data);
			}
		}

		public static void LuaUpdate(float t)
		{
			if(g_LuaUpdate != null)
			{
				g_LuaUpdate.Call(t);
			}
		}
		
		public static void LuaLateUpdate(float t)
		{
			if(g_LuaLateUpdate != null)
			{
				g_LuaLateUpdate.Call(t);
			}
		}


	}



	/// <summary>
	/// An Abstract MsgPipe
	/// 消息管道：使用者接口类(最高抽象)
	/// 能力：消息广播
	/// </summary>
	public abstract class MsgPipe
	{
		/// <summary>
		/// Implementations keep a set of handlers per message type and broadcast each dispatch to
		/// every handler of that type.
		/// </summary>
		public delegate void MsgPipeHandler( MsgPipe sender, string type, object data);

		public abstract void Regist( string type, MsgPipeHandler fn );

		public abstract void Remove( string type, MsgPipeHandler fn );

		public abstract void RemoveType(string type);

		public abstract void Clear();

		public abstract void DispatchCmd( string cmd, object data);

		protected MsgPipe() 
		{
		}

		public static MsgPipe Create()
		{
			return new LuaMsgPipeImpl();
		}

	}
	
	/// <summary>
	/// A Implementation For MsgPipe  
	/// 消息管道：实现类
	/// </summary>
	public class LuaMsgPipeImpl : MsgPipe
	{
		//消息集合
		Dictionary<string,HashSet<MsgPipe.MsgPipeHandler>> m_Map = new Dictionary<string, HashSet<MsgPipe.MsgPipeHandler>>();
		
		/// <summary>
		/// 监听消息
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="fn">Fn.</param>
		public override void Regist(string type, MsgPipe.MsgPipeHandler fn)
		{
			if (false == m_Map.ContainsKey(type))
			{
				m_Map.Add(type, new HashSet<MsgPipe.MsgPipeHandler>());
			}
			
			HashSet<MsgPipe.MsgPipeHandler> handlers = m_Map[type];
			handlers.Add(fn);
		}
		
		/// <summary>
		/// 解除监听
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="fn">Fn.</param>
		public override void Remove(string type, MsgPipe.MsgPipeHandler fn)
		{
			HashSet<MsgPipe.MsgPipeHandler> handlers = m_Map.Find(type);
			if (null != handlers)
				handlers.Remove(fn);
		}

		public override void RemoveType(string type)
		{
			m_Map.Delete(type);
		}
		
		public override void Clear()
		{
			m_Map.Clear();
		}
		
		/// <summary>
		/// CS 发送消息给 CS
		/// </summary>
		/// <param name="cmd">Cmd.</param>
		/// <param name="data">Data.</param>
		public override void DispatchCmd(string cmd, object data)
		{
			var calls = m_Map.Find(cmd);
			if( null != calls )
			{
				// A handler may register or remove a handler for the same type during dispatch,
				// so a snapshot of the set is enumerated.
				foreach(var recv in new List<MsgPipe.MsgPipeHandler>(calls))
				{
					recv(this, cmd, data);
				}
			}
		}
	}




}
