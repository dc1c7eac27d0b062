/*
 * Loads X_MallQuotaReset rows from a spreadsheet, saves them as a packet file and reads that file
 * back. Loader.Init registers the packet factory and empties the static collections; ExcelLoad or
 * ReadFile then fill Data.list and Data.map through Data.Add. WriteFile writes all records to a
 * temporary file. It copies that file over X_MallQuotaReset.bytes only when the bytes differ or
 * the target is absent. Data.Values.Write and Read define the field order of each packet and must
 * stay in step.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_MallQuotaReset
{
	public class Loader : ILoader
	{
		public Loader()
		{
		}

		/// <summary>
		/// Registers the factory before any packets are decoded, and clears both list and map so
		/// that earlier records do not remain.
		/// </summary>
		public void Init()
		{
			TBL.X_MallQuotaReset.Data.Values.Factory.Init();
			Data.list.Clear();
			  Data.map.Clear();
			
		}

		public void ExcelLoad(string path)
		{
			Data.ExcelLoad(path);
		}

		/// <summary>
		/// Leaves fileName untouched when its bytes equal those of tempFileName, so an unchanged
		/// table keeps its file. A missing target, a different length or any differing byte
		/// triggers an overwriting copy.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName)
		{
			if( File.Exists( fileName))
			{
				bool equal = true;
				BinaryReader fileStream1 = new BinaryReader( File.OpenRead(fileName));
				BinaryReader fileStream2 = new BinaryReader( File.OpenRead(tempFileName));
				
				// Checking length first means the byte loop runs only on files of equal size, so
				// both readers reach the end together.
				if(fileStream1.BaseStream.Length != fileStream2.BaseStream.Length)
					equal = false;
				
				while(equal && fileStream1.BaseStream.Length > fileStream1.BaseStream.Position)
				{
					if(fileStream1.ReadByte() != fileStream2.ReadByte())
					{
						equal = false;
						break;
					}
				}
				fileStream1.BaseStream.Close();
				fileStream2.BaseStream.Close();

				if(!equal)
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}
		public void WriteFile(string path)
		{
			string tempFileName = System.IO.Path.GetTempFileName();
			FileStream fs = new FileStream( tempFileName, FileMode.Create);
			Data.WriteFile( fs);
			fs.Close();
			// Appending a backslash makes GetDirectoryName return path itself. For example,
			// out\tables becomes out\tables\, which yields out\tables, so the output lands at
			// out\tables\X_MallQuotaReset.bytes.
			CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName(path+"\\")+@"\X_MallQuotaReset.bytes");
			File.Delete( tempFileName );
		}
		
		public string GetFileName()
		{	return "X_MallQuotaReset";	}

		/// <summary>
		/// Reads the stream in 1024-byte chunks into a PacketBuffer, which yields complete packets
		/// as they arrive. Packets whose repository id is not this table's are skipped.
		/// </summary>
		public void ReadFile(Stream stream, string language)
		{
			if(language.Length>0)
			{
			}
			byte[] buffer = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer MyPacketBuffer = new PacketBuffer();
			MyPacketBuffer.Init();
			int read = 1;
			while(read>0)
			{
				try
				{
					read = stream.Read( buffer, 0, buffer.GetLength(0));
					MyPacketBuffer.addBuffer( buffer, read);

					// A null protocol from the broker stops draining the buffer for this chunk;
					// reading then continues with the next chunk.
					while (MyPacketBuffer.readPacket(ref packet))
					{
				  		ReaL.Protocol pro = ReaL.ProtocolBroker.createProtocol(packet);
						if (pro == null) break;
						switch (pro.repository_id())
						{
						case "TBL.X_MallQuotaReset.Data":
							Data.Add( (Data.Values)pro);
							break;
						}
					}
				}
				catch(Exception e)
				{
					// An exception is logged and ends the read loop. Records added before it stay
					// in Data.
					Console.WriteLine(e.ToString());
					read = 0;
				}
			}
			stream.Close ();
		}
	}

	public class Data
	{
		[System.SerializableAttribute()]
		public class Values : ReaL.Protocol
		{
			public int id;
			public int mall_id;
			public int reset_times;
			public int consume_item_id;
			public int consume_item_count;
	
			public Values()
			{
			}

			public override ReaL.Protocol Create()
			{	return new Values();	}
	
			public override string repository_id()
			{ return "TBL.X_MallQuotaReset.Data"; }
	
			public override void Init()
			{
				Init(this);
			}
	
			public static void Init(Values self)
			{
				self.id = 0;
				self.mall_id = 0;
				self.reset_times = 0;
				self.consume_item_id = 0;
				self.consume_item_count = 0;
			}
			
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}

			public void CopyFrom(Values arg)
			{
				id = arg.id;
				mall_id = arg.mall_id;
				reset_times = arg.reset_times;
				consume_item_id = arg.consume_item_id;
				consume_item_count = arg.consume_item_count;
			}

			public bool Compare(Values arg)
			{
				bool result = true;
				result &= (id == arg.id);
				result &= (mall_id == arg.mall_id);
				result &= (reset_times == arg.reset_times);
				result &= (consume_item_id == arg.consume_item_id);
				result &= (consume_item_count == arg.consume_item_count);
				return result;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			
			public override void ReadPacket(ReaL.Packet packet)
			{
				Values vo = this;
				Read(packet, ref vo);
			}
	
			public static void Write(ReaL.Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.id);
				Protocol.Write(packet, arg.mall_id);
				Protocol.Write(packet, arg.reset_times);
				Protocol.Write(packet, arg.consume_item_id);
				Protocol.Write(packet, arg.consume_item_count);
			}
			
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.id);
				Protocol.Read(packet, ref arg.mall_id);
				Protocol.Read(packet, ref arg.reset_times);
				Protocol.Read(packet, ref arg.consume_item_id);
				Protocol.Read(packet, ref arg.consume_item_count);
			}
			
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public Factory()
				{
				}

				public static void Init()
				{
					if(selfInstance != null)
						return;
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_MallQuotaReset", 0, new Factory());;
				}

				public static Factory Instance()
				{	return selfInstance;	}
		
				public override string repository_id()
				{	return "TBL.X_MallQuotaReset.Data";	}

				public override Protocol Create()
				{	return new Values();	}
			}
		}
		
		public static void Add(Values item)
		{
			list.Add(item);
			  map[item.id] = item;
		}
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// Reads rows from index 3 until the first row whose first cell is empty or EOF. Columns 0
		/// to 4 map to the five fields in order.
		/// </summary>
		public static void ExcelLoad(string path)
		{
			int row = 0;
			int col = 0;
			ExcelImporter excelFile = new ExcelImporter();
			try
			{
				excelFile.Open(path);
				string[,] names = excelFile.GetSheet("Data");
				list.Clear();
				for(row=3; row<names.GetLength(0); row++)
				{
					Data.Values arg = new Data.Values();
					if(names[row,0].ToUpper() == "EOF" || names[row,0].Length==0) break;

					arg.id = Convert.ToInt32(names[row, 0]);
					col++;

					arg.mall_id = Convert.ToInt32(names[row, 1]);
					col++;

					arg.reset_times = Convert.ToInt32(names[row, 2]);
					col++;

					arg.consume_item_id = Convert.ToInt32(names[row, 3]);
					col++;

					arg.consume_item_count = Convert.ToInt32(names[row, 4]);
					col++;

					// Duplicate ids are reported but still added, and map then holds the later
					// row.
					foreach(Data.Values item in list)
					{
						if(item.id==arg.id)
						{
							Console.WriteLine( "Data.id:"+item.id.ToString()+") Duplicated!!");
						}
					}
					Add( arg);
				}
			}
			catch(Exception e)
			{
				throw new Exception(" convert failure : excel(X_MallQuotaReset).sheet(Data) row:"+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+e.ToString());
			}
			finally
			{
				excelFile.Dispose();
			}
		}
		
		/// <summary>
		/// Writes one packet per record, in list order; ReadFile decodes this same layout.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(Data.Values item in list)
			{
				packet.clear();
				item.WritePacket( packet);
				packet.setValidPacket(false);
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
