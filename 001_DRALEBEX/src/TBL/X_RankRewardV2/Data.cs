/*
 * Holds the second rank-reward table as Values records with four award slots each. ExcelLoad reads
 * rows of the "Data" sheet into Values objects and passes them to Add, which stores them in the
 * static list and the id-keyed map. WriteFile turns every list entry into a packet through
 * WritePacket. Values.Factory.Init has to be called before factoryObject yields a factory, since
 * Instance returns only what Init stored. CopyFrom, Compare and ExcelLoad all assume exactly four
 * slots per array.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_RankRewardV2
{
	public class Data
	{		
		[Serializable]
		public class Values : Protocol
        {
			public int id;
    		public int Dan;
    		public int Rank_Start;
    		public int Rank_End;
    		/// <summary>
    		/// Awards[i] and AwardsCount[i] describe one award slot; both arrays hold four.
    		/// </summary>
    		public int[] Awards = new int[4];
    		public int[] AwardsCount = new int[4];
			
			public Values() : base ()
			{
			}
			
			public override Protocol Create()
			{
			    return new Values();
			}

        	public override string repository_id()
            {
            	return "TBL.X_RankRewardV2.Data";
            }
			
			public override void Init()
			{
				Init(this);
			}
			
			public static void Init(Values self)
			{
				self.id = 0;
	    		self.Dan = 0;
	    		self.Rank_Start = 0;
	    		self.Rank_End = 0;
	    		// New arrays are allocated rather than zeroed in place, so outside references to
	    		// the old arrays keep their values.
	    		self.Awards = new int[4];
	    		self.AwardsCount = new int[4];
			}
			
			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			
			/// <summary>
			/// Copies values into this record's existing arrays, so the two records never share an
			/// array; arg must have at least four slots in each.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
	    		Dan = arg.Dan;
	    		Rank_Start = arg.Rank_Start;
	    		Rank_End = arg.Rank_End;
	    		Awards[0] = arg.Awards[0];
	    		AwardsCount[0] = arg.AwardsCount[0];
	    		Awards[1] = arg.Awards[1];
	    		AwardsCount[1] = arg.AwardsCount[1];
	    		Awards[2] = arg.Awards[2];
	    		AwardsCount[2] = arg.AwardsCount[2];
	    		Awards[3] = arg.Awards[3];
	    		AwardsCount[3] = arg.AwardsCount[3];
			}
			
			public bool Compare(Values arg)
			{
				// Every comparison runs even after a mismatch; true only when all twelve fields
				// are equal.
				bool equals = true;
				equals &= id == arg.id;
	    		equals &= Dan == arg.Dan;
	    		equals &= Rank_Start == arg.Rank_Start;
	    		equals &= Rank_End == arg.Rank_End;
	    		equals &= Awards[0] == arg.Awards[0];
	    		equals &= AwardsCount[0] == arg.AwardsCount[0];
	    		equals &= Awards[1] == arg.Awards[1];
	    		equals &= AwardsCount[1] == arg.AwardsCount[1];
	    		equals &= Awards[2] == arg.Awards[2];
	    		equals &= AwardsCount[2] == arg.AwardsCount[2];
	    		equals &= Awards[3] == arg.Awards[3];
	    		equals &= AwardsCount[3] == arg.AwardsCount[3];
				return equals;
			}
			
			public override void WritePacket(Packet packet)
			{
				// The Protocol-typed overload is chosen by the cast and writes first; this type's
				// fields are appended after it.
				Write(packet, (Protocol)this);
				Write(packet, this);
			}
			
			public override void ReadPacket(Packet packet)
			{
				Values tempthis = this;
				Read(packet, ref tempthis);
			}
			
			/// <summary>
			/// With four slots the fields go out as id, Dan, Rank_Start, Rank_End, then 4 and the
			/// four Awards, then 4 and the four AwardsCount values.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.id);
	    		Protocol.Write(packet, arg.Dan);
	    		Protocol.Write(packet, arg.Rank_Start);
	    		Protocol.Write(packet, arg.Rank_End);
	    		Protocol.Write(packet, arg.Awards.Length);
	    		for(int index = 0; index < arg.Awards.Length; index++)
	    		{
	    			Protocol.Write(packet, arg.Awards[index]);
	    		}
	    		Protocol.Write(packet, arg.AwardsCount.Length);
	    		for(int index = 0; index < arg.AwardsCount.Length; index++)
	    		{
	    			Protocol.Write(packet, arg.AwardsCount[index]);
	    		}
			}
			
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.id);
	    		Protocol.Read(packet, ref arg.Dan);
	    		Protocol.Read(packet, ref arg.Rank_Start);
	    		Protocol.Read(packet, ref arg.Rank_End);
	    		// The slot count read from the packet drives the loop: fewer than 4 leaves the
	    		// remaining slots as they were, and more than 4 throws IndexOutOfRangeException.
	    		int ArgAwardsCount = 0;
	    		Protocol.Read(packet, ref ArgAwardsCount);
	    		for(int index1 = 0; index1 < ArgAwardsCount; index1++)
	    		{
	    			Protocol.Read(packet, ref arg.Awards[index1]);
	    		}
	    		int ArgAwardsCountCount = 0;
	    		Protocol.Read(packet, ref ArgAwardsCountCount);
	    		for(int index1 = 0; index1 < ArgAwardsCountCount; index1++)
	    		{
	    			Protocol.Read(packet, ref arg.AwardsCount[index1]);
	    		}
			}

            public class Factory : ProtocolFactory
            {
            	/// <summary>
            	/// Stays null until Init registers a factory with the broker.
            	/// </summary>
            	public static Values.Factory selfInstance = null;

                public Factory()
                {
                }

                public static void Init()
                {
                    // A second call does nothing, so registration happens once.
                    if (selfInstance != null)
                        return;

                    // Registers under "X_RankRewardV2" with 0 as the second argument and keeps the
                    // factory object the broker returns.
                    selfInstance = (Values.Factory) ProtocolBroker.registProtocolFactory("X_RankRewardV2", 0, new Values.Factory());
                }

                public static Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.X_RankRewardV2.Data";
                }

                public override Protocol Create()
                {
                    return new Values();
                }
            }
		}
		
		public static List<Values> list = new List<Values>();
		
    	/// <summary>
    	/// Indexed by id; when ids repeat, the last added record wins here, while list holds every
    	/// one.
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
				// The map is not cleared here, so ids from an earlier load stay in it unless a new
				// row reuses them.
				list.Clear();
				
				// The first three rows are skipped; records begin at sheet row 4.
				for(counter = 3; counter < sheet.GetLength(0); counter++)
				{
					Values item = new Values();
					subcounter = 0;
					
					// Stops at the first row whose first cell is empty or reads "EOF", ignoring
					// case.
					if(sheet[counter, 0].ToUpper() == "EOF" || sheet[counter, 0].Length == 0)
					{
						break;
					}
				    // Column 1 is skipped; the other fields come from columns 2 through 12, and
				    // subcounter tracks how many have been converted.
				    item.id = Convert.ToInt32(sheet[counter, 0]);
				    subcounter++;
				    item.Dan = Convert.ToInt32(sheet[counter, 2]);
				    subcounter++;
				    item.Rank_Start = Convert.ToInt32(sheet[counter, 3]);
				    subcounter++;
				    item.Rank_End = Convert.ToInt32(sheet[counter, 4]);
				    subcounter++;
				    item.Awards[0] = Convert.ToInt32(sheet[counter, 5]);
				    subcounter++;
				    item.AwardsCount[0] = Convert.ToInt32(sheet[counter, 6]);
				    subcounter++;
				    item.Awards[1] = Convert.ToInt32(sheet[counter, 7]);
				    subcounter++;
				    item.AwardsCount[1] = Convert.ToInt32(sheet[counter, 8]);
				    subcounter++;
				    item.Awards[2] = Convert.ToInt32(sheet[counter, 9]);
				    subcounter++;
				    item.AwardsCount[2] = Convert.ToInt32(sheet[counter, 10]);
				    subcounter++;
				    item.Awards[3] = Convert.ToInt32(sheet[counter, 11]);
				    subcounter++;
				    item.AwardsCount[3] = Convert.ToInt32(sheet[counter, 12]);
				    subcounter++;
				    
				    // A duplicate id is written to the console but does not stop the row from
				    // being added.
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
				// For example, a bad Awards[2] in the first record (counter 3) fails after eight
				// conversions, so the message reads row:4 col:I.
				throw new Exception(" convert failure : excel(X_RankRewardV2).sheet(Data) row:" + (counter + 1) + " col:" + Convert.ToChar(subcounter + 65) + "\n" + error);
			}
			finally
			{
				// The importer is disposed whether loading succeeds or throws.
				importer.Dispose();
			}
		}
		
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			
			foreach (var it in list)
			{
				// Each record is serialized into the cleared, shared packet and written as a
				// separate block, in list order.
				packet.clear();
				it.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
