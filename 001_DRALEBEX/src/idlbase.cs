/// <summary>
/// Registers the DirtyFlag and SystemDateTime factories with the protocol broker, and routes a
/// received protocol to a typed Parse method by its repository_id string.
/// </summary>
public class idlbase_Init
{
	public idlbase_Init()
	{
	}

	public static void Init()
	{
		IDL.DirtyFlag.Factory.Init();
		IDL.SystemDateTime.Factory.Init();
	}
}

public class idlbase_Parser<T>
{
	public idlbase_Parser()
	{
	}

	public bool ProtocolParse( ReaL.Protocol protocol, T arg )
	{
		bool retValue = true;
		// Unknown ids print a notice and return false; the base Parse methods only print, and
		// ProtocolParse still returns true for them.
		switch( protocol.repository_id() )
		{
			case "IDL.DirtyFlag":
				ParseDirtyFlag( (IDL.DirtyFlag)protocol, arg );
				break;
			case "IDL.SystemDateTime":
				ParseSystemDateTime( (IDL.SystemDateTime)protocol, arg );
				break;
			default:
				System.Console.WriteLine("no parser " + protocol.repository_id() );
				retValue = false;
				break;
		}
		return retValue;
	}

	public virtual void ParseDirtyFlag( IDL.DirtyFlag protocol, T arg )
	{
		System.Console.WriteLine("no parser " + protocol.repository_id() );
	}

	public virtual void ParseSystemDateTime( IDL.SystemDateTime protocol, T arg )
	{
		System.Console.WriteLine("no parser " + protocol.repository_id() );
	}
}
