/*
 * Connects to a server and asks for the status of two named servers. On the reply it sends each
 * one a command that flips its state: a running server is told to stop and a stopped one to start.
 * Replies arrive on the session's read callback, are decoded through Session.OnReceived and are
 * routed by repository_id.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using ReaL;

namespace ReaL
{
public class PropertyLink : SessionListener
{
	public String _ServerType = System.String.Empty;
	public Session _Session;
	public TcpClient _TcpClient;
	public System.Threading.WaitCallback _callback;
	public Packet _SendPacket = new Packet();

	public PropertyLink( )
	{
	}


	/// <summary>
	/// Returns false if connecting, building or sending throws; the exception is printed, not
	/// rethrown.
	/// </summary>
	public bool Auth( System.Threading.WaitCallback callback, String ip, int port, String machineName, String name )
	{
		try
		{
			// The Session constructor connects synchronously, so an unreachable host throws here.
			_Session = new Session( ip, port, 1);
			// SetListener also starts the asynchronous read loop, so it runs before the request to
			// make sure the reply is read.
			_Session.SetListener( this );
			_callback = callback;

				WSServerStatusReq req = WSServerStatusReq.CreateInstance();
				ServerStatusInfo req1 = new ServerStatusInfo();
				req1.m_Name = "PELVEFEN_PropertyServer";
				req.m_Servers.elementVector.Add( req1 );
				ServerStatusInfo req2 = new ServerStatusInfo();
				req2.m_Name = "PELVEFEN_Router";
				req.m_Servers.elementVector.Add( req2 );
				// WritePacket writes header and body into the shared _SendPacket;
				// setValidPacket(true) then compresses it and adds the tail.
				req.WritePacket( _SendPacket );
				_SendPacket.setValidPacket( true);
				_Session.Send(_SendPacket);
		}
		catch (System.Exception sx)
		{
			System.Console.WriteLine(sx);
			return false;
		}
		return true;
	}

	#region SessionListener{

	public void OnClosed( Session session )
	{
		System.Console.WriteLine("close {0}", session._SessionNum);
	}
	
	public void OnRecevied( Session session, byte[] bytes, int size )
	{
		// The received bytes may hold several frames or part of one; only complete, decodable
		// messages come back.
		List<Protocol> protocols = session.OnReceived( bytes, size );
		for( int i = 0; i < protocols.Count; ++i )
		{
			Protocol protocol = protocols[i];
			// Messages with any other id are ignored.
			switch( protocol.repository_id() )
			{
			case "SWServerStatusAck":
				ParseSWServerStatusAck( ( SWServerStatusAck )protocol );
				break;
			case "SWServerCommandAck":
				ParseSWServerCommandAck( ( SWServerCommandAck )protocol );
				break;
			}
		}
	}

	#endregion}

	public void ParseSWServerStatusAck( SWServerStatusAck protocol )
	{
		for (int i = 0;i < protocol.m_Servers.elementVector.Count;++i)
		{
			ServerStatusInfo info = protocol.m_Servers.elementVector[i];
			Console.WriteLine(info.m_Name + "." + info.m_eServerStatus );
			// Servers in any other status get no command.
			if ( info.m_eServerStatus == eServerStatus.eSERVER_STATUS_RUNNING)
			{
				WSServerCommandReq ack = WSServerCommandReq.CreateInstance();
				ack.m_Name = info.m_Name;
				ack.m_eCommand = eServerCommand.eSERVER_COMMAND_STOP;
				// Session.Send builds each command in a pooled packet and compresses it before
				// writing.
				_Session.Send(ack);
			}else if (info.m_eServerStatus == eServerStatus.eSERVER_STATUS_STOPPED)
			{
				WSServerCommandReq ack = WSServerCommandReq.CreateInstance();
				ack.m_Name = info.m_Name;
				ack.m_eCommand = eServerCommand.eSERVER_COMMAND_START;
				_Session.Send(ack);
			}
		}
	}

	public void ParseSWServerCommandAck( SWServerCommandAck protocol )
	{
		Console.WriteLine(protocol.m_Name + "." + protocol.m_eCommand + "=" + protocol.m_eResult);
	}
}
}
