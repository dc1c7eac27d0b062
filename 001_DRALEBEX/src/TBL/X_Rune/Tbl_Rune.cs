/*
 * Moves the X_Rune table between a spreadsheet, an in-memory store and a packet file, with Loader
 * as the ILoader entry point over the static Data collections. Init registers the record factory
 * and empties list and map. ExcelLoad or ReadFile then fill them, and WriteFile writes them to
 * X_Rune.bytes, replacing that file only when its bytes change. Each Data.Values record mixes
 * scalar fields with four arrays of three entries; packets carry each array as a count followed by
 * its elements.
 */
using System;
using ReaL;
using System.Collections.Generic;

namespace TBL.X_Rune {
public class Loader : ILoader
{
	public Loader() : base()
	{
	}
	/// <summary>
	/// Call this before ReadFile. It registers this table's factory with ProtocolBroker before
	/// ReadFile asks the broker for records, and it clears list and map, which Add only appends to.
	/// </summary>
	public void Init()
	{
		TBL.X_Rune.Data.Values.Factory.Init();
		TBL.X_Rune.Data.list.Clear();
		TBL.X_Rune.Data.map.Clear();
	}
	public void ExcelLoad(string path)
	{
		TBL.X_Rune.Data.ExcelLoad(path);
	}
	/// <summary>
	/// Copies tempFileName over fileName only when fileName is missing or differs in length or in
	/// any byte. An identical file is left as it is.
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
			// Both streams are closed before File.Copy, because fileName is still open for reading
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
		// Writes into a temp file first, so the finished output can be compared whole against the
		// existing X_Rune.bytes.
		string tempFileName = System.IO.Path.GetTempFileName();				
		System.IO.FileStream fs = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);		
		TBL.X_Rune.Data.WriteFile(fs);		
		fs.Close();
		// The appended backslash makes GetDirectoryName return path itself, so a path of out
		// targets out\X_Rune.bytes.
		CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName(path+"\\")+"\\"+"X_Rune.bytes"  );
		System.IO.File.Delete( tempFileName );
	}
	public string GetFileName()
	{
		return "X_Rune";
	}
	public void ReadFile(System.IO.Stream stream, string language)
	{
		if( language.Length > 0 )
		{
		}
		// Chunks of up to 1024 bytes are added to the packet buffer, and readPacket takes packets
		// from it.
		byte[] buff = new byte[ 1024 ];
		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
		buffer.Init();

		// Starts at 1 to enter the loop. End of stream (Read returns 0) or any exception sets it
		// to 0; records added before an exception stay in the collections.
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
					// A null protocol stops draining this chunk, and the outer loop reads the next
					// one.
					if( newProtocol== null )
						break;				
					switch(newProtocol.repository_id())
					{					
					// Only records with this table's repository id are kept; others are skipped.
					case "TBL.X_Rune.Data": { TBL.X_Rune.Data.Add((TBL.X_Rune.Data.Values)newProtocol); } break;
					}
				}
			}
			catch( System.Exception e)
			{
				System.Console.WriteLine(e.ToString());
				size = 0;
			}
		}
		// The caller's stream is closed here in every case.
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
		public int name;
		public string desciption = string.Empty;
		public int type;
		public int level;
		public int type2;
		/// <summary>
		/// The four fn_ arrays are created with three slots here and again in Init. ExcelLoad fills
		/// each from three adjacent columns, and Read writes into them by index.
		/// </summary>
		public int[] fn_type = new int[3];
		public float[] fn_value = new float[3];
		public int[] fn_value_type = new int[3];
		public int[] fn_desciption = new int[3];
		public int price1;
		public int price2;
		public string icon = string.Empty;
		
		public Values() : base()
		{
		}
		
		public override ReaL.Protocol Create()
		{
			return new Values();
		}
		
		public override string repository_id()
		{
			return "TBL.X_Rune.Data";
		}
		
		public override void Init()
		{
			Init(this);
		}		
		
		public static void Init(Values self)
		{
			self.id							 = 0;
			self.name						 = 0;
			self.desciption					 = string.Empty;
			self.type						 = 0;
			self.level						 = 0;
			self.type2						 = 0;
			// Fresh zero-filled arrays replace the old ones rather than the old ones being
			// cleared.
			self.fn_type					 = new int[3];
			self.fn_value					 = new float[3];
			self.fn_value_type					 = new int[3];
			self.fn_desciption					 = new int[3];
			self.price1						 = 0;
			self.price2						 = 0;
			self.icon						 = string.Empty;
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
			public static Factory selfInstance = null;
			public static void Init() 
			{ 
				if( selfInstance != null ) return;

				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("X_Rune", 0, new Factory() ) as Factory;
			}
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "TBL.X_Rune.Data";
			}
			
			public override ReaL.Protocol Create()
			{
				return new Values();
			}
		 }
		
		
		/// <summary>
		/// Array entries are copied element by element into this record's own arrays, so the two
		/// records share no array afterwards. Indices 0 to 2 must exist on both records.
		/// </summary>
		public void CopyFrom( Values arg )
		{
			id = arg.id;
			name = arg.name;
			desciption = arg.desciption;
			type = arg.type;
			level = arg.level;
			type2 = arg.type2;
			fn_type[0] = arg.fn_type[0];
			fn_type[1] = arg.fn_type[1];
			fn_type[2] = arg.fn_type[2];
			fn_value[0] = arg.fn_value[0];
			fn_value[1] = arg.fn_value[1];
			fn_value[2] = arg.fn_value[2];
			fn_value_type[0] = arg.fn_value_type[0];
			fn_value_type[1] = arg.fn_value_type[1];
			fn_value_type[2] = arg.fn_value_type[2];
			fn_desciption[0] = arg.fn_desciption[0];
			fn_desciption[1] = arg.fn_desciption[1];
			fn_desciption[2] = arg.fn_desciption[2];
			price1 = arg.price1;
			price2 = arg.price2;
			icon = arg.icon;
		}
		/// <summary>
		/// fn_value entries are compared with exact float equality, and every field is checked with
		/// no early exit.
		/// </summary>
		public bool Compare( Values arg )
		{
			bool isSame = true;
			isSame &= (id == arg.id);
			isSame &= (name == arg.name);
			isSame &= (desciption == arg.desciption);
			isSame &= (type == arg.type);
			isSame &= (level == arg.level);
			isSame &= (type2 == arg.type2);
			isSame &= (fn_type[0] == arg.fn_type[0]);
			isSame &= (fn_type[1] == arg.fn_type[1]);
			isSame &= (fn_type[2] == arg.fn_type[2]);
			isSame &= (fn_value[0] == arg.fn_value[0]);
			isSame &= (fn_value[1] == arg.fn_value[1]);
			isSame &= (fn_value[2] == arg.fn_value[2]);
			isSame &= (fn_value_type[0] == arg.fn_value_type[0]);
			isSame &= (fn_value_type[1] == arg.fn_value_type[1]);
			isSame &= (fn_value_type[2] == arg.fn_value_type[2]);
			isSame &= (fn_desciption[0] == arg.fn_desciption[0]);
			isSame &= (fn_desciption[1] == arg.fn_desciption[1]);
			isSame &= (fn_desciption[2] == arg.fn_desciption[2]);
			isSame &= (price1 == arg.price1);
			isSame &= (price2 == arg.price2);
			isSame &= (icon == arg.icon);
			return isSame;
		}
		public override void WritePacket( ReaL.Packet packet )
		{
	        Protocol.Write(packet, this);
			Write( packet, this );
		}
		public override void ReadPacket( ReaL.Packet packet )
		{
			Values self = this;
			Read( packet, ref self );
		}
		public static void Write( ReaL.Packet packet, Data.Values arg )
		{
      		Protocol.Write( packet, arg.id  );
      		Protocol.Write( packet, arg.name  );
      		Protocol.Write( packet, arg.desciption  );
      		Protocol.Write( packet, arg.type  );
      		Protocol.Write( packet, arg.level  );
      		Protocol.Write( packet, arg.type2  );
			// Each array is prefixed by its length. With three-slot arrays this writes 3 followed
			// by the three values.
			Protocol.Write( packet, arg.fn_type.Length );
			foreach( int val in arg.fn_type )
			{
				Protocol.Write( packet, val );
			}
			Protocol.Write( packet, arg.fn_value.Length );
			foreach( float val in arg.fn_value )
			{
				Protocol.Write( packet, val );
			}
			Protocol.Write( packet, arg.fn_value_type.Length );
			foreach( int val in arg.fn_value_type )
			{
				Protocol.Write( packet, val );
			}
			Protocol.Write( packet, arg.fn_desciption.Length );
			foreach( int val in arg.fn_desciption )
			{
				Protocol.Write( packet, val );
			}
      		Protocol.Write( packet, arg.price1  );
      		Protocol.Write( packet, arg.price2  );
      		Protocol.Write( packet, arg.icon  );
		}
		public static void Read( ReaL.Packet packet, ref Data.Values arg )
		{
      		Protocol.Read( packet, ref arg.id );
      		Protocol.Read( packet, ref arg.name );
      		Protocol.Read( packet, ref arg.desciption );
      		Protocol.Read( packet, ref arg.type );
      		Protocol.Read( packet, ref arg.level );
      		Protocol.Read( packet, ref arg.type2 );
			// The count comes from the packet. A count above the array's length (3 for a record
			// from Create) throws IndexOutOfRangeException, while a smaller count leaves the
			// remaining slots as they were.
			int fn_typeCount = 0;
			Protocol.Read( packet, ref fn_typeCount );
			for( int i=0; i< fn_typeCount; i++ )
			{
      			Protocol.Read( packet, ref arg.fn_type[i] );
			}
			int fn_valueCount = 0;
			Protocol.Read( packet, ref fn_valueCount );
			for( int i=0; i< fn_valueCount; i++ )
			{
      			Protocol.Read( packet, ref arg.fn_value[i] );
			}
			int fn_value_typeCount = 0;
			Protocol.Read( packet, ref fn_value_typeCount );
			for( int i=0; i< fn_value_typeCount; i++ )
			{
      			Protocol.Read( packet, ref arg.fn_value_type[i] );
			}
			int fn_desciptionCount = 0;
			Protocol.Read( packet, ref fn_desciptionCount );
			for( int i=0; i< fn_desciptionCount; i++ )
			{
      			Protocol.Read( packet, ref arg.fn_desciption[i] );
			}
      		Protocol.Read( packet, ref arg.price1 );
      		Protocol.Read( packet, ref arg.price2 );
      		Protocol.Read( packet, ref arg.icon );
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
				tocontents.name 					 = System.Convert.ToInt32(values[row, 1]); col++;
				tocontents.desciption 					 = System.Convert.ToString(values[row, 2]); col++;
				tocontents.type 					 = System.Convert.ToInt32(values[row, 3]); col++;
				tocontents.level 					 = System.Convert.ToInt32(values[row, 4]); col++;
				tocontents.type2 					 = System.Convert.ToInt32(values[row, 5]); col++;
				// Columns 6 to 8 (G to I) fill fn_type, 9 to 11 (J to L) fn_value, 12 to 14 (M to
				// O) fn_value_type and 15 to 17 (P to R) fn_desciption, each in index order.
				tocontents.fn_type[0] 				 = System.Convert.ToInt32(values[row, 6]); col++;
				tocontents.fn_type[1] 				 = System.Convert.ToInt32(values[row, 7]); col++;
				tocontents.fn_type[2] 				 = System.Convert.ToInt32(values[row, 8]); col++;
				// Convert.ToSingle on a string parses with the current culture's number format.
				tocontents.fn_value[0] 				 = System.Convert.ToSingle(values[row, 9]); col++;
				tocontents.fn_value[1] 				 = System.Convert.ToSingle(values[row, 10]); col++;
				tocontents.fn_value[2] 				 = System.Convert.ToSingle(values[row, 11]); col++;
				tocontents.fn_value_type[0] 				 = System.Convert.ToInt32(values[row, 12]); col++;
				tocontents.fn_value_type[1] 				 = System.Convert.ToInt32(values[row, 13]); col++;
				tocontents.fn_value_type[2] 				 = System.Convert.ToInt32(values[row, 14]); col++;
				tocontents.fn_desciption[0] 				 = System.Convert.ToInt32(values[row, 15]); col++;
				tocontents.fn_desciption[1] 				 = System.Convert.ToInt32(values[row, 16]); col++;
				tocontents.fn_desciption[2] 				 = System.Convert.ToInt32(values[row, 17]); col++;
				tocontents.price1 					 = System.Convert.ToInt32(values[row, 18]); col++;
				tocontents.price2 					 = System.Convert.ToInt32(values[row, 19]); col++;
				tocontents.icon 					 = System.Convert.ToString(values[row, 20]); col++;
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
			// col counts the cells already converted, so it indexes the failing one. For example,
			// fn_value[0] failing at row index 10 reports row:11 col:J. The last column, icon at
			// index 20, would report U.
			throw new System.Exception(" convert failure : excel(X_Rune).sheet(Data) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65).ToString()+"\n"+e.ToString());			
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
			// Each record is written as its own packet, and the one Packet is cleared before each
			// item.
			tempPacket.setValidPacket(false); 
			stream.Write( tempPacket.getPacketBuffer(), 0,  tempPacket.getPacketSize());	
		}
	}
}
}
