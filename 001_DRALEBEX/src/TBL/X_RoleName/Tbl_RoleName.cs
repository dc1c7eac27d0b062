/*
 * Moves the X_RoleName table between a spreadsheet, an in-memory store and a packet file. Loader
 * is the ILoader entry point: Init registers the record factory and empties the store, ExcelLoad
 * and ReadFile fill Data.list and Data.map, and WriteFile writes them to X_RoleName.bytes. Each
 * Data.Values record is an id plus eight name strings, written and read in one fixed order. The
 * file on disk is replaced only when the newly written bytes differ from it.
 */
using System;
using ReaL;
using System.Collections.Generic;

namespace TBL.X_RoleName {
public class Loader : ILoader
{
	public Loader() : base()
	{
	}
	/// <summary>
	/// Call this before ReadFile. It registers this table's factory with ProtocolBroker before
	/// ReadFile asks the broker for records, and it clears both collections, since Add only
	/// appends.
	/// </summary>
	public void Init()
	{
		TBL.X_RoleName.Data.Values.Factory.Init();
		TBL.X_RoleName.Data.list.Clear();
		TBL.X_RoleName.Data.map.Clear();
	}
	public void ExcelLoad(string path)
	{
		TBL.X_RoleName.Data.ExcelLoad(path);
	}
	/// <summary>
	/// Leaves fileName untouched when its bytes equal those of tempFileName. It overwrites fileName
	/// with a copy when the bytes differ or when fileName is missing.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName)
	{
		
		if( System.IO.File.Exists(fileName) )
		{
			bool isSame = true;
			System.IO.BinaryReader rfs = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
			System.IO.BinaryReader rHfs = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
			// A length mismatch skips the byte loop. Equal lengths are compared byte by byte up to
			// the first difference.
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
			// Both streams are closed before the copy, because fileName stays open for reading
			// until here.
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
		// Records go to a temp file first, so CheckReplaceFile can compare the whole output
		// against the existing file.
		string tempFileName = System.IO.Path.GetTempFileName();				
		System.IO.FileStream fs = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);		
		TBL.X_RoleName.Data.WriteFile(fs);		
		fs.Close();
		// Appending a backslash makes GetDirectoryName return path itself, so a path of out gives
		// out\X_RoleName.bytes.
		CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName(path+"\\")+"\\"+"X_RoleName.bytes"  );
		// The temp file is removed in either case, after the copy if one was needed.
		System.IO.File.Delete( tempFileName );
	}
	public string GetFileName()
	{
		return "X_RoleName";
	}
	public void ReadFile(System.IO.Stream stream, string language)
	{
		if( language.Length > 0 )
		{
		}
		// Reads the stream in 1024-byte chunks. Each chunk is added to the packet buffer, and
		// readPacket then takes packets from that buffer.
		byte[] buff = new byte[ 1024 ];
		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
		buffer.Init();

		// Starts at 1 so the loop is entered. A Read that returns 0 at end of stream, or any
		// exception, sets it to 0 and ends reading.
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
					// A null protocol stops draining this chunk; reading goes on with the next
					// chunk.
					if( newProtocol== null )
						break;				
					switch(newProtocol.repository_id())
					{					
					// Records of any other repository id are skipped. Add appends, so records read
					// here join whatever the collections already hold.
					case "TBL.X_RoleName.Data": { TBL.X_RoleName.Data.Add((TBL.X_RoleName.Data.Values)newProtocol); } break;
					}
				}
			}
			catch( System.Exception e)
			{
				System.Console.WriteLine(e.ToString());
				size = 0;
			}
		}
		// The caller's stream is closed here, also after an exception, since the catch only ends
		// the loop.
		stream.Close();
	}
}

public class Data
{
	public static System.Collections.Generic.List<Data.Values> list = new System.Collections.Generic.List<Data.Values>();
	public static System.Collections.Generic.Dictionary<int, Data.Values> map = new System.Collections.Generic.Dictionary<int, Data.Values>();
	
	[System.Serializable]
	public class Values : ReaL.Protocol
	{
		public int id;
		/// <summary>
		/// Strings start empty, so a freshly created record holds empty names rather than null.
		/// </summary>
		public string man_name_1_CNH = string.Empty;
		public string man_name_2_CNH = string.Empty;
		public string man_name_1_EN = string.Empty;
		public string man_name_2_EN = string.Empty;
		public string female_name_1_CNH = string.Empty;
		public string female_name_2_CNH = string.Empty;
		public string female_name_1_EN = string.Empty;
		public string female_name_2_EN = string.Empty;
		
		public Values() : base()
		{
		}
		
		public override ReaL.Protocol Create()
		{
			return new Values();
		}
		
		public override string repository_id()
		{
			return "TBL.X_RoleName.Data";
		}
		
		public override void Init()
		{
			Init(this);
		}		
		
		/// <summary>
		/// Resets every field to the same values the field initializers give.
		/// </summary>
		public static void Init(Values self)
		{
			self.id							 = 0;
			self.man_name_1_CNH				 = string.Empty;
			self.man_name_2_CNH				 = string.Empty;
			self.man_name_1_EN				 = string.Empty;
			self.man_name_2_EN				 = string.Empty;
			self.female_name_1_CNH				 = string.Empty;
			self.female_name_2_CNH				 = string.Empty;
			self.female_name_1_EN				 = string.Empty;
			self.female_name_2_EN				 = string.Empty;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		public class Factory : ReaL.ProtocolFactory
		{
			public Factory() : base()
			{
			}
			/// <summary>
			/// Stays null until Init stores the broker's result.
			/// </summary>
			public static Factory selfInstance = null;
			public static void Init() 
			{ 
				if( selfInstance != null ) return;

				// as yields null if the broker returns anything other than a Factory. selfInstance
				// then stays null and the next Init tries again.
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("X_RoleName", 0, new Factory() ) as Factory;
			}
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "TBL.X_RoleName.Data";
			}
			
			public override ReaL.Protocol Create()
			{
				return new Values();
			}
		 }
		
		
		public void CopyFrom( Values arg )
		{
			id = arg.id;
			man_name_1_CNH = arg.man_name_1_CNH;
			man_name_2_CNH = arg.man_name_2_CNH;
			man_name_1_EN = arg.man_name_1_EN;
			man_name_2_EN = arg.man_name_2_EN;
			female_name_1_CNH = arg.female_name_1_CNH;
			female_name_2_CNH = arg.female_name_2_CNH;
			female_name_1_EN = arg.female_name_1_EN;
			female_name_2_EN = arg.female_name_2_EN;
		}
		/// <summary>
		/// Strings compare by value with ==. Every field is checked, with no early exit.
		/// </summary>
		public bool Compare( Values arg )
		{
			bool isSame = true;
			isSame &= (id == arg.id);
			isSame &= (man_name_1_CNH == arg.man_name_1_CNH);
			isSame &= (man_name_2_CNH == arg.man_name_2_CNH);
			isSame &= (man_name_1_EN == arg.man_name_1_EN);
			isSame &= (man_name_2_EN == arg.man_name_2_EN);
			isSame &= (female_name_1_CNH == arg.female_name_1_CNH);
			isSame &= (female_name_2_CNH == arg.female_name_2_CNH);
			isSame &= (female_name_1_EN == arg.female_name_1_EN);
			isSame &= (female_name_2_EN == arg.female_name_2_EN);
			return isSame;
		}
		public override void WritePacket( ReaL.Packet packet )
		{
	        // The Protocol-level write of the whole object goes first. ReadPacket reads back only
	        // the fields written by Write.
	        Protocol.Write(packet, this);
			Write( packet, this );
		}
		public override void ReadPacket( ReaL.Packet packet )
		{
			Values self = this;
			Read( packet, ref self );
		}
		/// <summary>
		/// Order must match Read: id, then the four man names, then the four female names.
		/// </summary>
		public static void Write( ReaL.Packet packet, Data.Values arg )
		{
      		Protocol.Write( packet, arg.id  );
      		Protocol.Write( packet, arg.man_name_1_CNH  );
      		Protocol.Write( packet, arg.man_name_2_CNH  );
      		Protocol.Write( packet, arg.man_name_1_EN  );
      		Protocol.Write( packet, arg.man_name_2_EN  );
      		Protocol.Write( packet, arg.female_name_1_CNH  );
      		Protocol.Write( packet, arg.female_name_2_CNH  );
      		Protocol.Write( packet, arg.female_name_1_EN  );
      		Protocol.Write( packet, arg.female_name_2_EN  );
		}
		public static void Read( ReaL.Packet packet, ref Data.Values arg )
		{
      		Protocol.Read( packet, ref arg.id );
      		Protocol.Read( packet, ref arg.man_name_1_CNH );
      		Protocol.Read( packet, ref arg.man_name_2_CNH );
      		Protocol.Read( packet, ref arg.man_name_1_EN );
      		Protocol.Read( packet, ref arg.man_name_2_EN );
      		Protocol.Read( packet, ref arg.female_name_1_CNH );
      		Protocol.Read( packet, ref arg.female_name_2_CNH );
      		Protocol.Read( packet, ref arg.female_name_1_EN );
      		Protocol.Read( packet, ref arg.female_name_2_EN );
		}
	}

	public static void Add( Data.Values item )
	{
		list.Add(item);
		map[item.id] = item;
	}
	public static void ExcelLoad(string path)
	{
		int row = 0;
		int col = 0;
		ExcelImporter ipt = new ExcelImporter();
		try
		{	
			ipt.Open(path);
			string[,] values = (string[,])ipt.GetSheet("Data");
			list.Clear();
			
			// Starts at index 3, the fourth sheet row. EOF in any case, or an empty id cell, ends
			// the table.
			for(  row = 3; row  < values.GetLength(0) ; row ++)
			{				
				Data.Values tocontents = new Data.Values();
				col = 0;
			
				if(values[row,0].ToUpper() == "EOF" || values[row,0].Length == 0 ) break;
				tocontents.id 					 = System.Convert.ToInt32(values[row, 0]); col++;
				// Convert.ToString of a string returns it unchanged, so name cells are copied as
				// they are.
				tocontents.man_name_1_CNH 					 = System.Convert.ToString(values[row, 1]); col++;
				tocontents.man_name_2_CNH 					 = System.Convert.ToString(values[row, 2]); col++;
				tocontents.man_name_1_EN 					 = System.Convert.ToString(values[row, 3]); col++;
				tocontents.man_name_2_EN 					 = System.Convert.ToString(values[row, 4]); col++;
				tocontents.female_name_1_CNH 					 = System.Convert.ToString(values[row, 5]); col++;
				tocontents.female_name_2_CNH 					 = System.Convert.ToString(values[row, 6]); col++;
				tocontents.female_name_1_EN 					 = System.Convert.ToString(values[row, 7]); col++;
				tocontents.female_name_2_EN 					 = System.Convert.ToString(values[row, 8]); col++;
				// A repeated id is only reported. The record is still added, so list keeps both
				// and map keeps the later one.
				foreach( Data.Values dup in list )
				{
					if( dup.id == tocontents.id )
						System.Console.WriteLine("Data.id:"+dup.id.ToString()+") Duplicated!!");
				}		
				Add(tocontents);
			}
		}
		catch (System.Exception e)
		{
			// col names the column being converted. For example, a failure converting the id at
			// row index 3 reports row:4 col:A.
			throw new System.Exception(" convert failure : excel(X_RoleName).sheet(Data) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65).ToString()+"\n"+e.ToString());			
		}
		finally
		{
			ipt.Dispose();
			ipt = null;
		}		
	}
	
	public static void WriteFile(System.IO.Stream stream)
	{
		Packet tempPacket = new Packet();
		foreach( Data.Values item in list )
		{
			tempPacket.clear();
			item.WritePacket(tempPacket);
			tempPacket.setValidPacket(false); 
			// Each record is written as its own packet, reusing one Packet cleared per item.
			stream.Write( tempPacket.getPacketBuffer(), 0,  tempPacket.getPacketSize());	
		}
	}
}
}
