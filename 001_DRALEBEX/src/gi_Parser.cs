/*
 * Dispatches a decoded message to a typed handler chosen by its repository_id string, passing a
 * caller-defined context value of type T. Subclasses override the virtual Parse methods for the
 * messages they handle, and every default only logs that no parser exists. The case strings must
 * match what each message's repository_id returns, including the "GI." prefix on namespaced types,
 * or the message falls through to the default branch.
 */
using System;
using System.Collections.Generic;
using ReaL;
using GI;

public class gi_Parser<T>
{
	private static Dictionary<String,int> so = null;
	public gi_Parser()
	{
	}
	/// <summary>
	/// Returns false only for an unrecognised id; a known id returns true even when its handler is
	/// the logging default.
	/// </summary>
	public bool ProtocolParse( Protocol protocol, T arg )
	{
		bool result = true;
		switch( protocol.repository_id() )
		{
			case "ServerStatusInfo":
			// Each cast trusts the id; a message whose id names another type would throw
			// InvalidCastException here.
			ParseServerStatusInfo( ( ServerStatusInfo )protocol, arg );
			break;
			case "WSServerStatusReq":
			ParseWSServerStatusReq( ( WSServerStatusReq )protocol, arg );
			break;
			case "SWServerStatusAck":
			ParseSWServerStatusAck( ( SWServerStatusAck )protocol, arg );
			break;
			case "WSServerCommandReq":
			ParseWSServerCommandReq( ( WSServerCommandReq )protocol, arg );
			break;
			case "SWServerCommandAck":
			ParseSWServerCommandAck( ( SWServerCommandAck )protocol, arg );
			break;
			case "GI.Property":
			ParseProperty( ( Property )protocol, arg );
			break;
			case "GI.GIAuthReq":
			ParseGIAuthReq( ( GIAuthReq )protocol, arg );
			break;
			case "GI.IGAuthedAck":
			ParseIGAuthedAck( ( IGAuthedAck )protocol, arg );
			break;
			case "GI.GIRegistNameNotify":
			ParseGIRegistNameNotify( ( GIRegistNameNotify )protocol, arg );
			break;
			default:
			Console.WriteLine("no parser " + protocol.repository_id());
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Default handlers log and ignore the message; a subclass overrides only the ones it needs.
	/// </summary>
	public virtual void ParseServerStatusInfo( ServerStatusInfo protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseWSServerStatusReq( WSServerStatusReq protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSWServerStatusAck( SWServerStatusAck protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseWSServerCommandReq( WSServerCommandReq protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSWServerCommandAck( SWServerCommandAck protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseProperty( Property protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGIAuthReq( GIAuthReq protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseIGAuthedAck( IGAuthedAck protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseGIRegistNameNotify( GIRegistNameNotify protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

}
