/*
 * Drives the X_RuneSlot table through TBL.X_RuneSlot.Data as its ILoader entry point. Init
 * registers that table's factory and clears its list and map. ExcelLoad hands a spreadsheet path
 * over, and ReadFile adds each record read from a packet stream. WriteFile writes the records to a
 * temp file and copies that file to X_RuneSlot.bytes only when its bytes differ.
 */
using System;
using ReaL;

namespace TBL.X_RuneSlot {
public class Loader : ILoader
{
	public Loader() : base()
	{
	}
	public void Init()
	{
		TBL.X_RuneSlot.Data.Values.Factory.Init();
		TBL.X_RuneSlot.Data.list.Clear();
		TBL.X_RuneSlot.Data.map.Clear();
	}
	public void ExcelLoad(string path)
	{
		TBL.X_RuneSlot.Data.ExcelLoad(path);
	}
	public void CheckReplaceFile(string tempFileName, string fileName)
	{
		
		// An existing target is replaced only if its length or any byte differs. A missing target
		// is always created from the temp file.
		if( System.IO.File.Exists(fileName) )
		{
			bool isSame = true;
			System.IO.BinaryReader rfs = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
			System.IO.BinaryReader rHfs = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
			if (rfs.BaseStream.Length != rHfs.BaseStream.Length)
				isSame = false;
			while(isSame && rfs.BaseStream.Length > rfs.BaseStream.Position)
			{
				if(rfs.ReadByte() != rHfs.ReadByte())
				{
					isSame = false;
					break;
				}
			}
			rfs.BaseStream.Close();
			rHfs.BaseStream.Close();
			if(isSame == false)
				System.IO.File.Copy(tempFileName, fileName, true);
		}
		else
		{
			System.IO.File.Copy(tempFileName, fileName, true);
		}
	}
	public void WriteFile(string path)
	{
		string tempFileName = System.IO.Path.GetTempFileName();				
		System.IO.FileStream fs = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);		
		TBL.X_RuneSlot.Data.WriteFile(fs);		
		fs.Close();
		// The appended backslash makes GetDirectoryName return path itself, so a path of out
		// targets out\X_RuneSlot.bytes.
		CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName(path+"\\")+"\\"+"X_RuneSlot.bytes"  );
		System.IO.File.Delete( tempFileName );
	}
	public string GetFileName()
	{
		return "X_RuneSlot";
	}
	public void ReadFile(System.IO.Stream stream, string language)
	{
		if( language.Length > 0 )
		{
		}
		byte[] buff = new byte[ 1024 ];
		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
		buffer.Init();

		// Reading ends when Read returns 0 or when any exception is caught, and the stream is then
		// closed.
		int size = 1;
		while( size > 0 )
		{
			try 
			{
				size = stream.Read( buff, 0, buff.GetLength(0) );
				buffer.addBuffer( buff, size );
				while( buffer.readPacket( ref packet ) == true )
				{
					ReaL.Protocol newProtocol = ReaL.ProtocolBroker.createProtocol(packet);
					if( newProtocol== null )
						break;				
					switch(newProtocol.repository_id())
					{					
					// Other repository ids are skipped. Add appends, so calling Init first keeps
					// earlier records out.
					case "TBL.X_RuneSlot.Data": { TBL.X_RuneSlot.Data.Add((TBL.X_RuneSlot.Data.Values)newProtocol); } break;
					}
				}
			}
			catch( System.Exception e)
			{
				System.Console.WriteLine(e.ToString());
				size = 0;
			}
		}
		stream.Close();
	}
}
}
