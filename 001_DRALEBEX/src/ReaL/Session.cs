/*
 * Wraps one TCP connection. SetListener starts a chain of asynchronous reads: each completion
 * hands the bytes to the listener and starts the next read, and a zero-byte or failed read closes
 * the session. The listener passes the bytes back to OnReceived, which frames them through a
 * PacketBuffer and decodes them with ProtocolBroker. Sends serialise a message into a pooled
 * Packet and write it synchronously to the stream.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace ReaL
{
public class Session
{
	private SessionListener _Listener;
	private TcpClient _TCPClient;
	/// <summary>
	/// Each asynchronous read fills at most this many bytes.
	/// </summary>
	private byte[] _receivedBuffer = new byte[163850];
	private PacketBuffer _PacketBuffer = new PacketBuffer();
	public Int64 _SessionNum;
	/// <summary>
	/// Pool of packets reused by sends and receives; access is locked because the read callback can
	/// run on another thread.
	/// </summary>
	private Queue<Packet> _PacketList = new Queue<Packet>();
	
	public Object _Tag = null;

	public Session( String ip, int port, Int64 sessionNum )
	{
		_TCPClient = new TcpClient( ip, port );
		_SessionNum = sessionNum;
	}

	public Session( TcpClient client, Int64 sessionNum )
	{
		_TCPClient = client;
		_SessionNum = sessionNum;
	}

	~Session()
	{
		System.Console.WriteLine("Delete Session Num:{0}" , _SessionNum);
	}

	public void SetListener( SessionListener listener )
	{
		_Listener = listener;
		BeginRead();
	}

	public void Close()
	{
		try
		{
			_TCPClient.GetStream().Close();
		}
		catch(Exception e)
		{
			e.ToString();
		}
		// The listener is cleared after notifying, so repeated Close calls report the close only
		// once.
		if (_Listener != null)
		{
			_Listener.OnClosed( this );
			_Listener = null;
		}
	}

	/// <summary>
	/// Any failure closes the session; the packet goes back to the pool either way.
	/// </summary>
	public void Send(Protocol protocol)
	{
		Packet packet = GetPacket();
		try
		{ 
			protocol.WritePacket(packet);
			packet.setValidPacket(true);
			Send(packet);
		}
		catch (System.Exception a)
		{
			System.Console.WriteLine(a);
			this.Close();
		}
		PutPacket( packet );
	}

	public void Send(Packet packet)
	{
		try
		{ 
			// Only the frame's length is written from the start of the buffer, not the whole
			// backing array.
			this._TCPClient.GetStream().Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
		catch (System.Exception a)
		{
			a.ToString();
			this.Close();
		}
	}

	public void AsyncSend(IAsyncResult ir)
	{
	}

	Packet GetPacket()
	{
		Packet packet=null;
		lock (_PacketList)
		{
			if (_PacketList.Count > 0)
			{
				packet = _PacketList.Dequeue();
			}
		}
		if (packet == null)
		{
			packet = new Packet();
		}
		return packet;
	}
	
	void PutPacket(Packet packet)
	{
		if (packet == null)
		{
			return;
		}
		lock (_PacketList)
		{
			_PacketList.Enqueue( packet );
		}
	}

	public List<Protocol> OnReceived( byte[] buffer, int size )
	{
		List<Protocol> protocols = new List<Protocol>();
		Packet receivedPacket = GetPacket();
		// This is the same object PacketBuffer locks on, and the monitor is reentrant, so the
		// nested locks do not block.
		lock( _PacketBuffer )
		{
			_PacketBuffer.addBuffer( buffer, size );
			try
			{
				// Extracts frames until none is complete; messages that fail to decode come back
				// null and are dropped, and an exception ends the loop with the remaining bytes
				// left buffered.
				while( _PacketBuffer.readPacket( ref receivedPacket ) )
				{
					Protocol protocol =ProtocolBroker.createProtocol( receivedPacket );
					if (protocol != null)
					{
						protocols.Add( protocol );
					}
				} 
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e);
			}
		}
		PutPacket( receivedPacket );
		return protocols;
	}

	void BeginRead()
	{
		try
		{
			_TCPClient.GetStream().BeginRead(_receivedBuffer, 0, _receivedBuffer.Length, new AsyncCallback(Read), null);
		}
		catch (System.Exception e)
		{
			e.ToString();
			// A failed BeginRead reports the close but, unlike Close, leaves the listener set.
			if (_Listener != null)
			{
				_Listener.OnClosed( this );
			}
		}
	}
	
	void Read(IAsyncResult ir)
	{
		int	iReceived = 0;
		try
		{
			// A failed EndRead leaves the count at 0, which falls into the close path below.
			iReceived = _TCPClient.GetStream().EndRead(ir);
		}
		catch (System.Exception e)
		{
			e.ToString();
		}
		if (iReceived <= 0)
		{
			this.Close();
			return;
		}
		_Listener.OnRecevied( this, _receivedBuffer, iReceived );
		
		// The next read starts only after the listener returns, so callbacks for one session do
		// not overlap.
		BeginRead();
	}
}
}
