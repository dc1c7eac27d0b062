/*
 * Holds the X_MatchRuleBetween rows, each an id with three integer settings, loads them from the
 * "Data" sheet, and writes or reads them as ReaL packets. ExcelLoad builds a Values record per row
 * and sends it to Add, which keeps list and map in step. WriteFile emits one packet per record in
 * list order through WritePacket, and Loader.ReadFile returns decoded records through Add.
 * Factory.Init must register the factory before the broker can create Values from packets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TBL.X_MatchRuleBetween
{
    /// <summary>
    /// The static list and map are shared process-wide and keep their contents until Loader.Init
    /// clears them.
    /// </summary>
    public class Data
    {
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public int id;
            public int wait_time_gte; //대기.. 
            public int same_black_num; //같은 블랙이(블랙나인) 몇개까지 매칭? 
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
                return "TBL.X_MatchRuleBetween.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Sets each of the four fields to 0.
            /// </summary>
            public static void Init(Values self)
            {
                self.id = 0;
                self.wait_time_gte = 0;
                self.same_black_num = 0;
                self.elo_diff = 0;
            }

            public override ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }
	        /// <summary>
	        /// Registered as "X_MatchRuleBetween". This repository_id, the one Values returns and
	        /// the case in Loader.ReadFile have to stay identical.
	        /// </summary>
	        public class Factory : ReaL.ProtocolFactory
	        {

                public static Factory selfInstance = null;

		        public Factory() {}
		        /// <summary>
		        /// Registers once; repeat calls return without touching selfInstance.
		        /// </summary>
		        public static void Init()
		        {
			        if ( selfInstance != null )
				        return;
			        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_MatchRuleBetween", 0, new Factory());
		        }
		        public static Factory Instance()
		        {
			        return selfInstance;
                }
		        public override string repository_id()
		        {
			        return "TBL.X_MatchRuleBetween.Data";
		        }
		        public override ReaL.Protocol Create()
		        {
			        return new Values();
		        }
	        }

            /// <summary>
            /// Copies the four fields; arg must not be null.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.wait_time_gte = arg.wait_time_gte;
                this.same_black_num = arg.same_black_num;
                this.elo_diff = arg.elo_diff;
            }

            /// <summary>
            /// Every comparison runs, because &amp;= does not short-circuit; the result is true
            /// only when all four fields match.
            /// </summary>
            public bool Compare(Values arg)
            {
                Boolean __ret__ = true;
                __ret__ &= (this.id == arg.id);
                __ret__ &= (this.wait_time_gte == arg.wait_time_gte);
                __ret__ &= (this.same_black_num == arg.same_black_num);
                __ret__ &= (this.elo_diff == arg.elo_diff);
                return __ret__;
            }

            public override void WritePacket(ReaL.Packet packet)
            {
                ReaL.Protocol.Write(packet,this);
                Write(packet,this);
            }

            /// <summary>
            /// A local stands in for this, because this cannot be passed by ref inside a class.
            /// </summary>
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values __temp__ = this;
                Read(packet, ref __temp__);
            }

	        /// <summary>
	        /// Sets the wire order id, wait_time_gte, same_black_num, elo_diff; Read must read the
	        /// fields in the same order.
	        /// </summary>
	        public static void Write(ReaL.Packet packet, Values arg)
	        {
		        ReaL.Protocol.Write(packet, arg.id);
		        ReaL.Protocol.Write(packet, arg.wait_time_gte);
		        ReaL.Protocol.Write(packet, arg.same_black_num);
		        ReaL.Protocol.Write(packet, arg.elo_diff);
	        }

	        public static void Read(ReaL.Packet packet, ref Values arg)
	        {
		        ReaL.Protocol.Read(packet, ref arg.id);
		        ReaL.Protocol.Read(packet, ref arg.wait_time_gte);
		        ReaL.Protocol.Read(packet, ref arg.same_black_num);
		        ReaL.Protocol.Read(packet, ref arg.elo_diff);
	        }


        }

        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        /// <summary>
        /// A second record with the same id replaces the first in map, while both stay in list.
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
                // Rows 0 to 2 are skipped. Data begins at the fourth row and ends at an "EOF" or
                // empty first cell.
                for (row = 3; row < sheet.GetLength(0); row++)
                {
                    Values item = new Values();
                    col = 0;
                    if ((sheet[row, 0].ToUpper() == "EOF") ||(sheet[row, 0].Length == 0)) break;
					
                    // col is advanced only after each conversion succeeds. If same_black_num is
                    // not a number, the exception leaves col at 2, which is reported as 'C'.
                    item.id                            = System.Convert.ToInt32(sheet[row, 0]);                    col++;
                    item.wait_time_gte      = System.Convert.ToInt32(sheet[row, 1]);     col++; //대기시간
                    item.same_black_num      = System.Convert.ToInt32(sheet[row, 2]);     col++; //같은 블랙이(블랙나인) 몇개까지 매칭? 
                    item.elo_diff      = System.Convert.ToInt32(sheet[row, 3]);     col++; //대기열 ELO차이 방지 
					
					// A repeated id is only printed to the console and is still added.
					foreach(Values exist in list)
						if (exist.id == item.id)
							Console.WriteLine("Data.id:" + exist.id + ") Duplicated!!");
					
					
                    Add(item);
                }
            }
            catch (Exception e)
            {
                // The error shows row + 1 and the letter for col + 65, so row index 3 and col 0
                // appear as "row:4 col:A".
                throw new Exception(" convert failure : excel(X_MatchRuleBetween).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            finally
            {
                xls.Dispose();
            }
        }
        /// <summary>
        /// Clears and refills a single packet for each record and writes it straight to the stream
        /// in list order.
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
