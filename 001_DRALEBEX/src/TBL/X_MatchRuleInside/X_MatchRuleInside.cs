/*
 * Holds the X_MatchRuleInside rows, each an id with two integer settings, loads them from the
 * "Data" sheet, and saves or restores them as ReaL packets. ExcelLoad turns each row into a Values
 * record and passes it to Add, which updates list and map together. WriteFile serializes list one
 * packet at a time through WritePacket, and Loader.ReadFile puts decoded records back through Add.
 * The broker can create Values from packets only after Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TBL.X_MatchRuleInside
{
    /// <summary>
    /// list and map are static and shared by the whole process, and they grow until Loader.Init
    /// clears them.
    /// </summary>
    public class Data
    {
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public int id;
            public int wait_time_gte; //대기.. 
            public int elo_diff;   //대기열 ELO차이 방지 

            public Values()
            {
            }


            public override ReaL.Protocol Create()
            {
                return new Values();
            }
            public override string repository_id()
            {
                return "TBL.X_MatchRuleInside.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Sets all three fields to 0.
            /// </summary>
            public static void Init(Values self)
            {
                self.id = 0;
                self.wait_time_gte = 0;
                self.elo_diff = 0;
            }

            public override ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }
	        /// <summary>
	        /// Registered as "X_MatchRuleInside". This repository_id must equal both the one Values
	        /// reports and the case in Loader.ReadFile.
	        /// </summary>
	        public class Factory : ReaL.ProtocolFactory
	        {

                public static Factory selfInstance = null;

		        public Factory() {}
		        /// <summary>
		        /// Later calls return early, so registration happens only once.
		        /// </summary>
		        public static void Init()
		        {
			        if ( selfInstance != null )
				        return;
			        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_MatchRuleInside", 0, new Factory());
		        }
		        public static Factory Instance()
		        {
			        return selfInstance;
                }
		        public override string repository_id()
		        {
			        return "TBL.X_MatchRuleInside.Data";
		        }
		        public override ReaL.Protocol Create()
		        {
			        return new Values();
		        }
	        }

            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.wait_time_gte = arg.wait_time_gte;
                this.elo_diff = arg.elo_diff;
            }

            /// <summary>
            /// All three fields are compared, with no short-circuit; the result is true only when
            /// every one matches.
            /// </summary>
            public bool Compare(Values arg)
            {
                Boolean __ret__ = true;
                __ret__ &= (this.id == arg.id);
                __ret__ &= (this.wait_time_gte == arg.wait_time_gte);
                __ret__ &= (this.elo_diff == arg.elo_diff);
                return __ret__;
            }

            public override void WritePacket(ReaL.Packet packet)
            {
                ReaL.Protocol.Write(packet,this);
                Write(packet,this);
            }

            /// <summary>
            /// this cannot be passed by ref inside a class, so Read gets a local that refers to the
            /// same object.
            /// </summary>
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values __temp__ = this;
                Read(packet, ref __temp__);
            }

	        /// <summary>
	        /// Wire order is id, wait_time_gte, elo_diff; Read must use the same sequence.
	        /// </summary>
	        public static void Write(ReaL.Packet packet, Values arg)
	        {
		        ReaL.Protocol.Write(packet, arg.id);
		        ReaL.Protocol.Write(packet, arg.wait_time_gte);
		        ReaL.Protocol.Write(packet, arg.elo_diff);
	        }

	        public static void Read(ReaL.Packet packet, ref Values arg)
	        {
		        ReaL.Protocol.Read(packet, ref arg.id);
		        ReaL.Protocol.Read(packet, ref arg.wait_time_gte);
		        ReaL.Protocol.Read(packet, ref arg.elo_diff);
	        }


        }

        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        /// <summary>
        /// For a repeated id, map keeps the newest record, while list keeps every record.
        /// </summary>
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        public static void ExcelLoad(string path)
        {
            int row = 0;
	        int col = 0;
            ExcelImporter xls = new ExcelImporter();
            try
            {
                xls.Open(path);
                string[,] sheet = xls.GetSheet(@"Data");
                list.Clear();
                // Skips rows 0 to 2; the loop ends at an "EOF" first cell in any letter case, or
                // an empty one.
                for (row = 3; row < sheet.GetLength(0); row++)
                {
                    Values item = new Values();
                    col = 0;
                    if ((sheet[row, 0].ToUpper() == "EOF") ||(sheet[row, 0].Length == 0)) break;
					
                    // col is raised only after a successful conversion, so a bad elo_diff cell
                    // fails with col at 2 and is reported as 'C'.
                    item.id                            = System.Convert.ToInt32(sheet[row, 0]);                    col++;
                    item.wait_time_gte      = System.Convert.ToInt32(sheet[row, 1]);     col++; //대기시간
                    item.elo_diff      = System.Convert.ToInt32(sheet[row, 2]);     col++; //대기열 ELO차이 방지 
					
					// A duplicate id is only printed; the row is still stored.
					foreach(Values exist in list)
						if (exist.id == item.id)
							Console.WriteLine("Data.id:" + exist.id + ") Duplicated!!");
					
					
                    Add(item);
                }
            }
            catch (Exception e)
            {
                // Row index 4 is shown as "row:5", and col 0 is shown as 'A'.
                throw new Exception(" convert failure : excel(X_MatchRuleInside).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            finally
            {
                xls.Dispose();
            }
        }
        /// <summary>
        /// Writes records back to back in list order, clearing one shared packet before each; with
        /// no records, nothing is written.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
	        ReaL.Packet packet = new ReaL.Packet();
	        foreach(Values item in list)
	        {
		        packet.clear();
                item.WritePacket(packet);
		        packet.setValidPacket(false);
		        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
	        }
        }
    }

}
