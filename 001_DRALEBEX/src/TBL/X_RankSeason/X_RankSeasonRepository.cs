/*
 * Loads, saves and rebuilds the rank-season table, in which each record has an id, a Name number,
 * begin and end time strings, ShowRes and MinDivistion. Loader drives the cycle through Data: Init
 * registers the factory and clears the tables, ExcelLoad reads the spreadsheet, WriteFile stores
 * packets in a .bytes file, and ReadFile adds records back from that file. Data keeps the records
 * in a static list, in load order, and in an id-keyed map, and ExcelLoad reads only from the
 * "Data" sheet. The factory must be registered before factoryObject yields anything but null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_RankSeason
{
	public class Loader:ILoader
	{
		
		public Loader()
		{
		}
		
		/// <summary>
		/// Resets both collections and makes sure the factory is registered before records are read
		/// back.
		/// </summary>
		public void Init ()
		{
			Data.Values.Factory.Init();
			Data.list.Clear();
			
			Data.map.Clear();
		}

		public void ExcelLoad (string path)
		{
			Data.ExcelLoad(path);
			
		}
		
		/// <summary>
		/// Leaves fileName untouched when its bytes already equal the temp file's; otherwise it
		/// creates or overwrites it.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				bool isMatch = true;
				using(BinaryReader oldStream = new BinaryReader(File.OpenRead(fileName)))
				using(BinaryReader newStream = new BinaryReader(File.OpenRead(tempFileName)))
				{
					if(oldStream.BaseStream.Length != newStream.BaseStream.Length)
					{
						isMatch = false;
					}
					
					// The length check above guarantees both streams end together while this loop
					// runs.
					while(isMatch && oldStream.BaseStream.Length > oldStream.BaseStream.Position)
					{
						if(oldStream.ReadByte()!=newStream.ReadByte())
						{
							isMatch= false;
							break;
						}
					}
					
					oldStream.BaseStream.Close();
					newStream.BaseStream.Close();	
				}
				
				if(isMatch == false)
				{	
					File.Copy(tempFileName,fileName,true);
				}
			}
			else
			{
				File.Copy(tempFileName,fileName,true);
			}
		}
		

		public void WriteFile (string path)
		{	
			string tempFilePath = Path.GetTempFileName();
			FileStream fs = new FileStream(tempFilePath , FileMode.Create);
			Data.WriteFile(fs);
			fs.Close();
			
			// The trailing separator makes GetDirectoryName keep path as the directory, so C:\out
			// yields C:\out\X_RankSeason.bytes; the temp file is deleted after the compare.
			CheckReplaceFile(tempFilePath, Path.GetDirectoryName(path+"\\")+"\\"+GetFileName()+".bytes");
			File.Delete(tempFilePath);
		}
		
		

		public string GetFileName ()
		{
			return "X_RankSeason";
		}

		public void ReadFile (Stream stream, string language)
		{  
			// Only the Length of language is read, so null throws before any data is read.
			if (language.Length > 0)
			{
			}

		    byte[] ReadData = new byte[1024];
		    Packet Receive_Packet = new Packet();
		    PacketBuffer receive_packet_buffer = new PacketBuffer();
		    receive_packet_buffer.Init();
	
		    // Primed to 1 to enter the loop; it stops once a Read returns 0 or an exception sets
		    // it to 0.
		    int ReadSize = 1;
	
		    while (ReadSize > 0)
		    {
		        try
		        {
		            ReadSize = stream.Read(ReadData, 0, ReadData.GetLength(0));
		            receive_packet_buffer.addBuffer(ReadData, ReadSize);
		            while (receive_packet_buffer.readPacket(ref Receive_Packet))
		            {
		            	Protocol task = ProtocolBroker.createProtocol(Receive_Packet);
		                // A null result leaves this packet loop; the outer loop goes on reading.
		                if (task == null)
		                    break;
		            	switch(task.repository_id())
		            	{
		            		// Only records of this table are added; other ids fall through the
		            		// switch.
		            		case "TBL.X_RankSeason.Data":
		            			Data.Add((Data.Values)task);
		            			break;
		            	}
		            }
		        }
		        catch (Exception error)
		        {
		            Console.WriteLine(error.ToString());
		            // Failures are printed, and reading stops with whatever was added so far kept.
		            ReadSize = 0;
		        }
		    }
		    // The stream passed in is closed before returning.
		    stream.Close();
		}
	}
	
	public class Data
	{		
		[Serializable]
		public class Values : Protocol
        {
			public int id;
    		public int Name;
    		/// <summary>
    		/// Both time strings start empty, not null, and Init resets them to empty.
    		/// </summary>
    		public string begin_time_dt = string.Empty;
    		public string end_time_dt = string.Empty;
    		public int ShowRes;
    		public int MinDivistion;
			
			public Values() : base ()
			{
			}
			
			public override Protocol Create()
			{
			    return new Values();
			}

        	public override string repository_id()
            {
            	return "TBL.X_RankSeason.Data";
            }
			
			public override void Init()
			{
				Init(this);
			}
			
			public static void Init(Values self)
			{
				self.id = 0;
	    		self.Name = 0;
	    		self.begin_time_dt = string.Empty;
	    		self.end_time_dt = string.Empty;
	    		self.ShowRes = 0;
	    		self.MinDivistion = 0;
			}
			
			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			
			/// <summary>
			/// String fields copy the reference; since strings are immutable, later changes to arg
			/// cannot alter this record.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
	    		Name = arg.Name;
	    		begin_time_dt = arg.begin_time_dt;
	    		end_time_dt = arg.end_time_dt;
	    		ShowRes = arg.ShowRes;
	    		MinDivistion = arg.MinDivistion;
			}
			
			public bool Compare(Values arg)
			{
				// String fields use value equality, so two records with the same text compare
				// equal.
				bool equals = true;
				equals &= id == arg.id;
	    		equals &= Name == arg.Name;
	    		equals &= begin_time_dt == arg.begin_time_dt;
	    		equals &= end_time_dt == arg.end_time_dt;
	    		equals &= ShowRes == arg.ShowRes;
	    		equals &= MinDivistion == arg.MinDivistion;
				return equals;
			}
			
			public override void WritePacket(Packet packet)
			{
				Write(packet, (Protocol)this);
				Write(packet, this);
			}
			
			public override void ReadPacket(Packet packet)
			{
				Values tempthis = this;
				Read(packet, ref tempthis);
			}
			
			/// <summary>
			/// Unlike the reward tables, no length prefixes are needed; Read must take the six
			/// fields in this same order.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.id);
	    		Protocol.Write(packet, arg.Name);
	    		Protocol.Write(packet, arg.begin_time_dt);
	    		Protocol.Write(packet, arg.end_time_dt);
	    		Protocol.Write(packet, arg.ShowRes);
	    		Protocol.Write(packet, arg.MinDivistion);
			}
			
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.id);
	    		Protocol.Read(packet, ref arg.Name);
	    		Protocol.Read(packet, ref arg.begin_time_dt);
	    		Protocol.Read(packet, ref arg.end_time_dt);
	    		Protocol.Read(packet, ref arg.ShowRes);
	    		Protocol.Read(packet, ref arg.MinDivistion);
			}

            public class Factory : ProtocolFactory
            {
            	/// <summary>
            	/// Null until Init registers the factory, so Instance returns null before that.
            	/// </summary>
            	public static Values.Factory selfInstance = null;

                public Factory()
                {
                }

                public static void Init()
                {
                    // Returns early after the first registration.
                    if (selfInstance != null)
                        return;

                    selfInstance = (Values.Factory) ProtocolBroker.registProtocolFactory("X_RankSeason", 0, new Values.Factory());
                }

                public static Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.X_RankSeason.Data";
                }

                public override Protocol Create()
                {
                    return new Values();
                }
            }
		}
		
		public static List<Values> list = new List<Values>();
		
    	/// <summary>
    	/// Later records with an id already present replace the earlier one here; list keeps both.
    	/// </summary>
    	public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
			map[item.id] = item;
		}
		
		public static void ExcelLoad(string path)
		{
			int counter = 0;
			int subcounter = 0;
			ExcelImporter importer = new ExcelImporter();
			
			try
			{
				importer.Open(path);
				string[,] sheet = importer.GetSheet("Data");
				// Only the list is reset; map entries from before remain until overwritten by the
				// same id.
				list.Clear();
				
				// Records begin at row index 3, below three skipped rows.
				for(counter = 3; counter < sheet.GetLength(0); counter++)
				{
					Values item = new Values();
					subcounter = 0;
					
					// An empty first cell or "EOF" in any case ends the table.
					if(sheet[counter, 0].ToUpper() == "EOF" || sheet[counter, 0].Length == 0)
					{
						break;
					}
				    item.id = Convert.ToInt32(sheet[counter, 0]);
				    subcounter++;
				    // Columns 0 to 5 are read in order, so the column letter in the error message
				    // matches the sheet column.
				    item.Name = Convert.ToInt32(sheet[counter, 1]);
				    subcounter++;
				    // Convert.ToString returns the string unchanged, so time text is stored as
				    // written, without parsing or checks.
				    item.begin_time_dt = Convert.ToString(sheet[counter, 2]);
				    subcounter++;
				    item.end_time_dt = Convert.ToString(sheet[counter, 3]);
				    subcounter++;
				    item.ShowRes = Convert.ToInt32(sheet[counter, 4]);
				    subcounter++;
				    item.MinDivistion = Convert.ToInt32(sheet[counter, 5]);
				    subcounter++;
				    
				    // Duplicates are only logged; the row is still added.
				    foreach (var Item in list)
				    {
				    	if (Item.id == item.id)
				    	{
				    		Console.WriteLine("Data.id:"+Item.id.ToString()+") Duplicated!!");
				    	}
				    }
					Add(item);
				}
			}
			catch (Exception error)
			{
				// For example, a bad ShowRes in the second record (counter 4) gives row:5 col:E.
				throw new Exception(" convert failure : excel(X_RankSeason).sheet(Data) row:" + (counter + 1) + " col:" + Convert.ToChar(subcounter + 65) + "\n" + error);
			}
			finally
			{
				// Disposed on every path, including a rethrown conversion error.
				importer.Dispose();
			}
		}
		
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			
			foreach (var it in list)
			{
				// The shared packet is cleared per record, and each record is written to the
				// stream as one packet.
				packet.clear();
				it.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
