/*
 * Holds the X_Refresh table as static records. ExcelLoad fills list and map from the sheet named
 * Data, and WriteFile writes each record onto a stream as one packet. Each Values record carries
 * four int fields and moves to and from ReaL packets in one fixed field order, which Write and
 * Read must keep in step. Values.Factory.Init registers the factory with ProtocolBroker once, and
 * until it runs factoryObject returns null.
 */
using ReaL;
namespace TBL.X_Refresh 
{

public class Data
{
	/// <summary>
	/// Records in the order they were added; a repeated id stays here as a separate entry.
	/// </summary>
	public static System.Collections.Generic.List<Data.Values> list = new System.Collections.Generic.List<Data.Values>();
	/// <summary>
	/// Lookup by id. Add overwrites an existing key, so for a repeated id the last record added
	/// wins. ExcelLoad clears list but not this map.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, Data.Values> map = new System.Collections.Generic.Dictionary<int, Data.Values>();
	
	[System.Serializable]
	public class Values : ReaL.Protocol
	{
		public int id;
		public int type;
		public int refresh_time;
		public int refresh_price;
		
		public Values() : base()
		{
		}
		
		public override ReaL.Protocol Create()
		{
			return new Values();
		}
		
		public override string repository_id()
		{
			return "TBL.X_Refresh.Data";
		}
		
		public override void Init()
		{
			Init(this);
		}		
		
		public static void Init(Values self)
		{
			self.id							 = 0;
			self.type						 = 0;
			self.refresh_time				 = 0;
			self.refresh_price				 = 0;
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
			/// Stays null until Init stores the broker's result; Instance and factoryObject return
			/// it as is.
			/// </summary>
			public static Factory selfInstance = null;
			public static void Init() 
			{ 
				// Repeated calls register only once.
				if( selfInstance != null ) return;

				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("X_Refresh", 0, new Factory() ) as Factory;
			}
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "TBL.X_Refresh.Data";
			}
			
			public override ReaL.Protocol Create()
			{
				return new Values();
			}
		 }
		
		
		public void CopyFrom( Values arg )
		{
			id = arg.id;
			type = arg.type;
			refresh_time = arg.refresh_time;
			refresh_price = arg.refresh_price;
		}
		/// <summary>
		/// Returns true only when every field matches.
		/// </summary>
		public bool Compare( Values arg )
		{
			bool isSame = true;
			isSame &= (id == arg.id);
			isSame &= (type == arg.type);
			isSame &= (refresh_time == arg.refresh_time);
			isSame &= (refresh_price == arg.refresh_price);
			return isSame;
		}
		public override void WritePacket( ReaL.Packet packet )
		{
	        // The Protocol-level write of the whole object goes first, then the fields. ReadPacket
	        // reads back only the fields, in the order Write puts them.
	        Protocol.Write(packet, this);
			Write( packet, this );
		}
		public override void ReadPacket( ReaL.Packet packet )
		{
			Values self = this;
			Read( packet, ref self );
		}
		/// <summary>
		/// Field order here must match Read exactly: id, type, refresh_time, refresh_price.
		/// </summary>
		public static void Write( ReaL.Packet packet, Data.Values arg )
		{
      		Protocol.Write( packet, arg.id  );
      		Protocol.Write( packet, arg.type  );
      		Protocol.Write( packet, arg.refresh_time  );
      		Protocol.Write( packet, arg.refresh_price  );
		}
		public static void Read( ReaL.Packet packet, ref Data.Values arg )
		{
      		Protocol.Read( packet, ref arg.id );
      		Protocol.Read( packet, ref arg.type );
      		Protocol.Read( packet, ref arg.refresh_time );
      		Protocol.Read( packet, ref arg.refresh_price );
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
			
			// Data starts at index 3, the fourth sheet row. A first cell of EOF (in any case) or
			// an empty first cell ends the table.
			for(  row = 3; row  < values.GetLength(0) ; row ++)
			{				
				Data.Values tocontents = new Data.Values();
				col = 0;
			
				if(values[row,0].ToUpper() == "EOF" || values[row,0].Length == 0 ) break;
				// col advances only after a cell converts, so on failure it still indexes the cell
				// that failed.
				tocontents.id 					 = System.Convert.ToInt32(values[row, 0]); col++;
				tocontents.type 					 = System.Convert.ToInt32(values[row, 1]); col++;
				tocontents.refresh_time 					 = System.Convert.ToInt32(values[row, 2]); col++;
				tocontents.refresh_price 					 = System.Convert.ToInt32(values[row, 3]); col++;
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
			// The row is reported 1-based and the column as a letter. For example, a failure at
			// row index 5 while converting values[row, 2] reports row:6 col:C.
			throw new System.Exception(" convert failure : excel(X_Refresh).sheet(Data) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65).ToString()+"\n"+e.ToString());			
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
			// Only getPacketSize bytes of the reused buffer are written, so the records land as
			// packets one after another on the stream.
			stream.Write( tempPacket.getPacketBuffer(), 0,  tempPacket.getPacketSize());	
		}
	}
}
}
