/*
 * Holds the rows of the robot-matching table in memory, fills them from the "Data" sheet of a
 * spreadsheet, and writes them to a stream as ReaL packets or reads them back. ExcelLoad turns
 * each row, from the fourth row onward, into a Values record and passes it to Add. Add appends the
 * record to list and indexes it by id in map. WriteFile then serializes list in order, one packet
 * per record, through Values.WritePacket. factoryObject returns whatever Factory.selfInstance
 * holds, and that field stays null until Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TBL.X_MatchRobot
{
    /// <summary>
    /// Static-only container: list and map are shared by every caller in the process, and records
    /// pile up in them until something clears them.
    /// </summary>
    public class Data
    {
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public int id;
            public int level_start; //레벨구간...
            public int level_end; //레벨구간...
            public int level_ai; //매칭된 레벨..
            public int weight; //매칭될 가중치... 
            public int wait_time; //매칭시간... 대기 시간.. 
            public int victory_percent; //승수... 
            public int type; //타입..
              //0:게이트웨이에서 로봇시간가을 보낼때
            public int failed_times; //대기열에서 로봇과 매칭되는 시간이 몇번 실패하면 매칭 될것인가?
            public Values()
            {
            }


            /// <summary>
            /// Create, like the Factory's Create, returns a fresh Values whose int fields are all 0
            /// by default.
            /// </summary>
            public override ReaL.Protocol Create()
            {
                return new Values();
            }
            public override string repository_id()
            {
                return "TBL.X_MatchRobot.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Sets every field to 0, so an instance that is reused matches one that was just
            /// created.
            /// </summary>
            public static void Init(Values self)
            {
                self.id = 0;
                self.level_start = 0;
                self.level_end = 0;
                self.level_ai = 0;
                self.weight = 0;
                self.wait_time = 0;
                self.victory_percent = 0;
                self.type = 0;
                self.failed_times = 0;
            }

            public override ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }
	        /// <summary>
	        /// Registered under "X_MatchRobot". Its repository_id must match the one Values
	        /// reports, or the two will not line up.
	        /// </summary>
	        public class Factory : ReaL.ProtocolFactory
	        {

                public static Factory selfInstance = null;

		        public Factory() {}
		        /// <summary>
		        /// Only the first call registers anything; later calls return early, so
		        /// selfInstance keeps the value the broker returned the first time.
		        /// </summary>
		        public static void Init()
		        {
			        if ( selfInstance != null )
				        return;
			        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_MatchRobot", 0, new Factory());
		        }
		        public static Factory Instance()
		        {
			        return selfInstance;
                }
		        public override string repository_id()
		        {
			        return "TBL.X_MatchRobot.Data";
		        }
		        public override ReaL.Protocol Create()
		        {
			        return new Values();
		        }
	        }

            /// <summary>
            /// Copies all nine fields one at a time; arg must not be null.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.level_start = arg.level_start;
                this.level_end = arg.level_end;
                this.level_ai = arg.level_ai;
                this.weight = arg.weight;
                this.wait_time = arg.wait_time;
                this.victory_percent = arg.victory_percent;
                this.type = arg.type;
                this.failed_times = arg.failed_times;
            }

            /// <summary>
            /// Uses &amp;= instead of a short-circuit operator, so every field is compared; the
            /// result is true only when all nine are equal.
            /// </summary>
            public bool Compare(Values arg)
            {
                Boolean __ret__ = true;
                __ret__ &= (this.id == arg.id);
                __ret__ &= (this.level_start == arg.level_start);
                __ret__ &= (this.level_end == arg.level_end);
                __ret__ &= (this.level_ai == arg.level_ai);
                __ret__ &= (this.weight == arg.weight);
                __ret__ &= (this.wait_time == arg.wait_time);
                __ret__ &= (this.victory_percent == arg.victory_percent);
                __ret__ &= (this.type == arg.type);
                __ret__ &= (this.failed_times == arg.failed_times);
                return __ret__;
            }

            /// <summary>
            /// Writes the base Protocol part first and then the fields through Write, so each call
            /// leaves one complete record in the packet for WriteFile.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet)
            {
                ReaL.Protocol.Write(packet,this);
                Write(packet,this);
            }

            /// <summary>
            /// Inside a class, this cannot be passed by ref, so it goes through a local; Read then
            /// fills the fields of this same object.
            /// </summary>
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values __temp__ = this;
                Read(packet, ref __temp__);
            }

	        /// <summary>
	        /// This field order is the wire format. Read must consume the fields in exactly this
	        /// order, and adding a field means changing both methods.
	        /// </summary>
	        public static void Write(ReaL.Packet packet, Values arg)
	        {
		        ReaL.Protocol.Write(packet, arg.id);
		        ReaL.Protocol.Write(packet, arg.level_start);
		        ReaL.Protocol.Write(packet, arg.level_end);
		        ReaL.Protocol.Write(packet, arg.level_ai);
		        ReaL.Protocol.Write(packet, arg.weight);
		        ReaL.Protocol.Write(packet, arg.wait_time);
		        ReaL.Protocol.Write(packet, arg.victory_percent);
		        ReaL.Protocol.Write(packet, arg.type);
		        ReaL.Protocol.Write(packet, arg.failed_times);
	        }

	        public static void Read(ReaL.Packet packet, ref Values arg)
	        {
		        ReaL.Protocol.Read(packet, ref arg.id);
		        ReaL.Protocol.Read(packet, ref arg.level_start);
		        ReaL.Protocol.Read(packet, ref arg.level_end);
		        ReaL.Protocol.Read(packet, ref arg.level_ai);
		        ReaL.Protocol.Read(packet, ref arg.weight);
		        ReaL.Protocol.Read(packet, ref arg.wait_time);
		        ReaL.Protocol.Read(packet, ref arg.victory_percent);
		        ReaL.Protocol.Read(packet, ref arg.type);
		        ReaL.Protocol.Read(packet, ref arg.failed_times);
	        }


        }

        /// <summary>
        /// list keeps every row in load order, duplicates included; map keeps one record per id.
        /// </summary>
        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        /// <summary>
        /// map is set through its indexer, so a repeated id replaces the earlier entry in map while
        /// list keeps both records.
        /// </summary>
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Only list is cleared here; ids that were already in map stay there.
        /// </summary>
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
                // Rows 0 to 2 are skipped, so data starts at the fourth spreadsheet row. A first
                // cell that reads "EOF" in any letter case, or is empty, ends the table early.
                for (row = 3; row < sheet.GetLength(0); row++)
                {
                    Values item = new Values();
                    col = 0;
                    if ((sheet[row, 0].ToUpper() == "EOF") ||(sheet[row, 0].Length == 0)) break;
					
                    // col goes up only after a conversion succeeds, so on a failure it still names
                    // the failing column. For example, a non-numeric weight cell throws while col
                    // is 4.
                    item.id                            = System.Convert.ToInt32(sheet[row, 0]);                    col++;
                    item.level_start      = System.Convert.ToInt32(sheet[row, 1]);     col++; //레벨구간
                    item.level_end      = System.Convert.ToInt32(sheet[row, 2]);     col++; //레벨구간
                    item.level_ai      = System.Convert.ToInt32(sheet[row, 3]);     col++; //매칭된 레벨
                    item.weight      = System.Convert.ToInt32(sheet[row, 4]);     col++;
                    item.wait_time      = System.Convert.ToInt32(sheet[row, 5]);     col++; //매칭시간
                    item.victory_percent      = System.Convert.ToInt32(sheet[row, 6]);     col++; //승수
                    item.type      = System.Convert.ToInt32(sheet[row, 7]);     col++; //타입
                    item.failed_times      = System.Convert.ToInt32(sheet[row, 8]);     col++;
					
					// A duplicate id is only printed to the console; the row is still added.
					foreach(Values exist in list)
						if (exist.id == item.id)
							Console.WriteLine("Data.id:" + exist.id + ") Duplicated!!");
					
					
                    Add(item);
                }
            }
            catch (Exception e)
            {
                // Reports a 1-based row and a column letter: row index 3 is shown as "row:4", and
                // col 4 is shown as 'E' (4 + 65).
                throw new Exception(" convert failure : excel(X_MatchRobot).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            finally
            {
                // Runs on both success and failure, so the importer is released even while the
                // wrapped exception propagates.
                xls.Dispose();
            }
        }
        /// <summary>
        /// Reuses one packet and clears it before each record, then writes the packets back to back
        /// in list order; an empty list writes nothing.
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
