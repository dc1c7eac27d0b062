/*
 * Holds the battle-parameter table as static records keyed by id, and moves it between a
 * spreadsheet and a packet stream. ExcelLoad reads the "Data" sheet row by row into Values objects
 * and passes each one to Add, which appends it to list and indexes it by id in map. WriteFile then
 * serializes list in order, one packet per record. Values is a Protocol whose Write and Read must
 * keep the same field order. factoryObject returns null until Factory.Init has registered the
 * factory.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Battle_Param
{
    public class Data
    {

        /// <summary>
        /// Records in load order, duplicate ids included. WriteFile serializes from this list, so
        /// its order becomes the order in the output stream.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Index by id. When an id repeats, the indexer assignment in Add keeps the last record
        /// added, while list keeps both.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();


        [Serializable]
        public class Values : Protocol
        {
            public int id;

            public int param;


            public Values() : base()
            {
            }

            public override Protocol Create()
            {
                return new Values();
            }

            public override string repository_id()
            {
                return "TBL.X_Battle_Param.Data";
            }

			public override void Init()
			{
				Init(this);
			}

            public static void Init(Values self)
            {
                self.id = 0;
                self.param = 0;
            }

            public override ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }

            
            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.param = arg.param;
            }
            
            
            /// <summary>
            /// Every field is checked even after a mismatch, because &amp;= does not short-circuit.
            /// The result is true only when both id and param are equal.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool intEqual = true;
                intEqual &= (this.id == arg.id)? true:false;
                intEqual &= (this.param == arg.param)? true:false;
                return intEqual;
            }

            /// <summary>
            /// The base Protocol part is written before the table fields, which the static Write
            /// then appends.
            /// </summary>
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, (Protocol)this);
                Write(packet, this);
            }

            public override void ReadPacket(Packet packet)
            {
                Values self = this;
                Read(packet, ref self);
            }

            /// <summary>
            /// The field order here is the wire order and must match Read position for position. A
            /// new field has to be inserted at the same place in both methods, or every later field
            /// is read into the wrong variable.
            /// </summary>
            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.id);
                Protocol.Write(packet, arg.param);
            }

            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.param);
            }


			public class Factory: ProtocolFactory
	        {
				public static void Init()
				{
					// Registration happens at most once. Later calls return early and keep the
					// first factory.
					if (selfInstance != null)
						return;
						
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory(
						"X_Battle_Param", 
						0,
						new Factory()
					);
				}
				
				public static Factory Instance()
				{
					return selfInstance;
				}
				
				/// <summary>
				/// Stays null until Init runs, so Instance and factoryObject return null before
				/// then.
				/// </summary>
				public static Factory selfInstance = null;
				
	            public override string repository_id()
	            {
	                return "TBL.X_Battle_Param.Data";
	            }

	            public override Protocol Create()
	            {
	                return new Values();
	            }
			}
        }

        public static void Add(Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }

        public static void ExcelLoad(string path)
        {
            int index = 0;
            int index2 = 0;
            ExcelImporter excel = new ExcelImporter();

            try
            {
                excel.Open(path);

                string[,] sheet = excel.GetSheet("Data");
                // Only list is emptied here; map keeps any entries it already held.
                list.Clear();

                // Row indices 0 to 2 are skipped, so data starts at index 3, which the error
                // message reports as row 4.
                for (index = 3; index < sheet.GetLength(0); ++index)
                {
        			Values vItem = new Values();
                    index2 = 0;

                    // A first cell of "EOF" in any letter case, or an empty first cell, ends the
                    // table, and any rows after it are ignored.
                    if (sheet[index, 0].ToUpper() == "EOF" || sheet[index, 0].Length == 0)
                        break;

                    // index2 counts the columns already converted, so the catch block can name the
                    // cell that failed.
                    vItem.id = Convert.ToInt32(sheet[index, 0]);
                    ++index2;

                    vItem.param = Convert.ToInt32(sheet[index, 1]);
                    ++index2;

                    // A linear scan over the records loaded so far. A duplicate id only prints a
                    // warning and is still added.
                    foreach( Values item in list)
                    {
                        if (item.id == vItem.id)
                            Console.WriteLine("Data.id:" + (item.id).ToString() + ") Duplicated!!");
                    }

                    Add(vItem);
                }
            }
            catch (Exception e)
            {
                // For example, a bad param in the first data row leaves index at 3 and index2 at
                // 1, reported as row:4 col:B. The original exception is appended as text, not
                // attached as InnerException.
                throw new Exception(" convert failure : excel(X_Battle_Param).sheet(Data) row:" + (index+1) + " col:" + Convert.ToChar(index2 + 65) + "\n" + e);
            }
            finally
            {
                // Runs on success and on failure, including when Open itself throws.
                excel.Dispose();
            }
        }

        public static void WriteFile(System.IO.Stream stream)
        {
            Packet packet = new Packet();

            foreach (Values itor in list)
            {
                // The packet is cleared for each record, so each write carries exactly one record.
                packet.clear();
                itor.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }
}
