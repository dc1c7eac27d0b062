/*
 * Holds the rank-reward table as Values records, fills it from the "Data" sheet of a spreadsheet,
 * and writes it out as a run of packets. ExcelLoad builds one Values per row and passes it to Add,
 * which fills the static list and map. WriteFile serializes every list entry through WritePacket.
 * Values.Factory.Init must run first, because until then Instance, and so factoryObject, return
 * null. Each record carries two award slots, and the id and count for a slot share an index.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_RankReward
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
    		/// Awards[i] pairs with AwardCount[i]; both hold two slots, and CopyFrom, Compare and
    		/// ExcelLoad index 0 and 1 directly.
    		/// </summary>
    		public int[] Awards = new int[2];
    		public int[] AwardCount = new int[2];
			
			public Values() : base ()
			{
			}
			
			public override Protocol Create()
			{
			    return new Values();
			}

        	public override string repository_id()
            {
            	return "TBL.X_RankReward.Data";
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
	    		// Fresh arrays replace the old ones, so an array reference taken from this record
	    		// earlier keeps its old contents.
	    		self.Awards = new int[2];
	    		self.AwardCount = new int[2];
			}
			
			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			
			/// <summary>
			/// Copies element by element into this record's own arrays instead of sharing arg's, so
			/// later edits to arg's arrays do not appear here; both records need two slots per
			/// array.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
	    		Dan = arg.Dan;
	    		Rank_Start = arg.Rank_Start;
	    		Rank_End = arg.Rank_End;
	    		Awards[0] = arg.Awards[0];
	    		AwardCount[0] = arg.AwardCount[0];
	    		Awards[1] = arg.Awards[1];
	    		AwardCount[1] = arg.AwardCount[1];
			}
			
			public bool Compare(Values arg)
			{
				// Uses &= rather than && so every field is compared; the result is true only if
				// all eight match.
				bool equals = true;
				equals &= id == arg.id;
	    		equals &= Dan == arg.Dan;
	    		equals &= Rank_Start == arg.Rank_Start;
	    		equals &= Rank_End == arg.Rank_End;
	    		equals &= Awards[0] == arg.Awards[0];
	    		equals &= AwardCount[0] == arg.AwardCount[0];
	    		equals &= Awards[1] == arg.Awards[1];
	    		equals &= AwardCount[1] == arg.AwardCount[1];
				return equals;
			}
			
			public override void WritePacket(Packet packet)
			{
				// The cast to Protocol selects the base-class Write overload, so that part goes
				// first and the record fields follow it.
				Write(packet, (Protocol)this);
				Write(packet, this);
			}
			
			public override void ReadPacket(Packet packet)
			{
				Values tempthis = this;
				Read(packet, ref tempthis);
			}
			
			/// <summary>
			/// Arrays are written length-prefixed, so with two slots the fields go out as id, Dan,
			/// Rank_Start, Rank_End, 2, Awards[0], Awards[1], 2, AwardCount[0], AwardCount[1].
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
	    		Protocol.Write(packet, arg.AwardCount.Length);
	    		for(int index = 0; index < arg.AwardCount.Length; index++)
	    		{
	    			Protocol.Write(packet, arg.AwardCount[index]);
	    		}
			}
			
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.id);
	    		Protocol.Read(packet, ref arg.Dan);
	    		Protocol.Read(packet, ref arg.Rank_Start);
	    		Protocol.Read(packet, ref arg.Rank_End);
	    		// The loop count comes from the packet, not the array: a count below 2 leaves
	    		// later slots unchanged, and a count above 2 throws IndexOutOfRangeException
	    		// because the arrays hold two.
	    		int ArgAwardsCount = 0;
	    		Protocol.Read(packet, ref ArgAwardsCount);
	    		for(int index1 = 0; index1 < ArgAwardsCount; index1++)
	    		{
	    			Protocol.Read(packet, ref arg.Awards[index1]);
	    		}
	    		int ArgAwardCountCount = 0;
	    		Protocol.Read(packet, ref ArgAwardCountCount);
	    		for(int index1 = 0; index1 < ArgAwardCountCount; index1++)
	    		{
	    			Protocol.Read(packet, ref arg.AwardCount[index1]);
	    		}
			}

            public class Factory : ProtocolFactory
            {
            	/// <summary>
            	/// Null until Init registers the factory; Instance hands back whatever is stored
            	/// here.
            	/// </summary>
            	public static Values.Factory selfInstance = null;

                public Factory()
                {
                }

                public static void Init()
                {
                    // Only the first call registers; later calls return at once.
                    if (selfInstance != null)
                        return;

                    selfInstance = (Values.Factory) ProtocolBroker.registProtocolFactory("X_RankReward", 0, new Values.Factory());
                }

                public static Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.X_RankReward.Data";
                }

                public override Protocol Create()
                {
                    return new Values();
                }
            }
		}
		
		public static List<Values> list = new List<Values>();
		
    	/// <summary>
    	/// Keyed by id; a repeated id overwrites the earlier entry here, while list keeps both.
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
				// Only list is emptied here; map keeps earlier entries until rows with the same id
				// overwrite them.
				list.Clear();
				
				// Records start at row index 3 (sheet row 4), so the first three rows are skipped.
				for(counter = 3; counter < sheet.GetLength(0); counter++)
				{
					Values item = new Values();
					subcounter = 0;
					
					// A first cell of "EOF" in any letter case, or an empty one, ends the table,
					// and rows below it are ignored.
					if(sheet[counter, 0].ToUpper() == "EOF" || sheet[counter, 0].Length == 0)
					{
						break;
					}
				    // Column 1 is never read; the other fields come from columns 2 to 8.
				    // subcounter counts the fields converted so far for the error message.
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
				    item.AwardCount[0] = Convert.ToInt32(sheet[counter, 6]);
				    subcounter++;
				    item.Awards[1] = Convert.ToInt32(sheet[counter, 7]);
				    subcounter++;
				    item.AwardCount[1] = Convert.ToInt32(sheet[counter, 8]);
				    subcounter++;
				    
				    // A repeated id is only reported; the row is still added.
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
				// The row is reported 1-based, and the column letter is 'A' plus the count of
				// fields already converted; for example, a bad Rank_Start at counter 5 gives row:6
				// col:C.
				throw new Exception(" convert failure : excel(X_RankReward).sheet(Data) row:" + (counter + 1) + " col:" + Convert.ToChar(subcounter + 65) + "\n" + error);
			}
			finally
			{
				// Runs on success and on failure, so the importer is released before a rethrown
				// exception leaves.
				importer.Dispose();
			}
		}
		
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			
			foreach (var it in list)
			{
				// One packet object is cleared and reused, and each record goes to the stream as
				// its own packet, in list order.
				packet.clear();
				it.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
