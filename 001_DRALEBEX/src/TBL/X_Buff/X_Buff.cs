/*
 * Builds and loads the buff table. The Loader side registers the record factory, delegates
 * spreadsheet import, writes a binary file and reads it back. The Data side stores the rows and
 * converts them between spreadsheet cells and packets. When writing, Data.WriteFile fills a temp
 * file, and CheckReplaceFile copies it over the target only when the bytes differ. When reading,
 * stream chunks are reassembled into packets, turned into Protocol objects through ProtocolBroker,
 * and passed to Data.Add. Init should run first, because it registers the factory and empties the
 * static list and map that the other calls share.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Buff
{
    public class Loader : ILoader
    {
        public Loader() {}

        /// <summary>
        /// Registers the factory and empties both static collections, so a following ExcelLoad or
        /// ReadFile starts from an empty table.
        /// </summary>
        public void Init()
        {
            TBL.X_Buff.Data.Values.Factory.Init();
            TBL.X_Buff.Data.list.Clear();
            TBL.X_Buff.Data.map.Clear();
        }

        public void ExcelLoad(string path)
        {
            TBL.X_Buff.Data.ExcelLoad(path);
        }

        /// <summary>
        /// Overwrites fileName with tempFileName only when the target is missing or differs, so an
        /// unchanged target file is left untouched.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if ( ! System.IO.File.Exists(fileName))
            {
                System.IO.File.Copy(tempFileName, fileName, true);
                return;
            }

            bool bEqual = true;

            System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
            System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));

            // Files of different length cannot match, so the byte loop is skipped entirely.
            if (reader.BaseStream.Length != tempReader.BaseStream.Length)
                bEqual = false;

            // The loop is bounded by the target's length. It runs only when the two lengths are
            // equal, so tempReader never reads past its end. It stops at the first differing byte.
            while (bEqual && reader.BaseStream.Length > reader.BaseStream.Position)
            {
                if (reader.ReadByte() != tempReader.ReadByte())
                {
                    bEqual = false;
                    break;
                }
            }

			// Both handles are released before the copy, because File.Copy has to write over
			// fileName, which is still open for reading until this point.
			reader.BaseStream.Close();
			tempReader.BaseStream.Close();

            if (bEqual == false)
                System.IO.File.Copy(tempFileName, fileName, true);
        }

        public void WriteFile(string path)
        {
            // GetTempFileName creates an empty unique file, which FileMode.Create then truncates
            // and reuses.
            string tempFileName = System.IO.Path.GetTempFileName();
            System.IO.Stream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);

            TBL.X_Buff.Data.WriteFile(stream);

            // The stream is closed before the comparison, so CheckReplaceFile reads complete
            // content and can open the temp file again.
            stream.Close();

            // Appending a backslash makes GetDirectoryName return the folder itself. For example,
            // path C:\out becomes C:\out\X_Buff.bytes.
            CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + GetFileName() + ".bytes");
            System.IO.File.Delete(tempFileName);
        }

        public string GetFileName()
        {
            return "X_Buff";
        }

        /// <summary>
        /// Reads packets until Stream.Read returns 0. The method closes the stream it is given.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if (language.Length > 0);
            byte[] buf = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();

            // Starts at 1 only so the loop is entered. Afterwards it holds the byte count of the
            // last read.
            int iLength = 1;

            while (iLength > 0)
            {
                try
                {
                    iLength = stream.Read(buf, 0, buf.GetLength(0));
                    // packetBuffer accumulates bytes across reads, so a record split between two
                    // 1024-byte chunks is parsed once its remaining bytes arrive.
                    packetBuffer.addBuffer(buf, iLength);

                    // Drains every packet that the bytes buffered so far allow before the next
                    // chunk is read.
                    while (packetBuffer.readPacket(ref packet) == true)
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);

                        // A null protocol leaves only the inner loop, and reading continues with
                        // the next chunk.
                        if (protocol == null)
                            break;

                        // Records with any other repository id are skipped without notice.
                        switch (protocol.repository_id())
                        {
                            case "TBL.X_Buff.Data":
                                TBL.X_Buff.Data.Add((TBL.X_Buff.Data.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    iLength = 0;
                }
            }

			stream.Close();
        }
    };
    public class Data
    {

        /// <summary>
        /// Records in load order, including duplicates. WriteFile emits them in this order.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Lookup by id. A repeated id resolves to the most recently added record.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();


        [Serializable]
        public class Values : Protocol
        {
            public int id;

            /// <summary>
            /// The string fields start as string.Empty rather than null, so a freshly built record
            /// can be written without a null string.
            /// </summary>
            public string hero_name = string.Empty;

            public string tips = string.Empty;

            public int buff_name;

            public int buff_type;

            public int value_type;

            public int apply_type;

            /// <summary>
            /// The only float field. It is read with Convert.ToSingle and written through the float
            /// overload of Protocol.Write.
            /// </summary>
            public float during;

            public int circle;

            public int instant_value;

            public string add_value = string.Empty;

            public int overtime_value;

            public int suck_ratio;

            public string buff_param = string.Empty;

            public int replace;

            public string impact_skills = string.Empty;

            public int criticle;

            public int icon;

            public int priority;

            public string atr_effect = string.Empty;

            public string effect_point = string.Empty;

            public int effect_loop;

            public int atk_type;

            public int hurt_add_power;

            public int buff_add_or_de;

            public int benefit_type;

            public string affect_target = string.Empty;

            public int lock_cmd_queue;

            public int overlying_count;

            public int show_hurt_effect;


            public Values() : base()
            {
            }

            public override Protocol Create()
            {
                return new Values();
            }

            public override string repository_id()
            {
                return "TBL.X_Buff.Data";
            }

			public override void Init()
			{
				Init(this);
			}

            /// <summary>
            /// Restores the same defaults the field initializers give: zero for numbers and
            /// string.Empty for strings.
            /// </summary>
            public static void Init(Values self)
            {
                self.id = 0;
                self.hero_name = string.Empty;
                self.tips = string.Empty;
                self.buff_name = 0;
                self.buff_type = 0;
                self.value_type = 0;
                self.apply_type = 0;
                self.during = 0;
                self.circle = 0;
                self.instant_value = 0;
                self.add_value = string.Empty;
                self.overtime_value = 0;
                self.suck_ratio = 0;
                self.buff_param = string.Empty;
                self.replace = 0;
                self.impact_skills = string.Empty;
                self.criticle = 0;
                self.icon = 0;
                self.priority = 0;
                self.atr_effect = string.Empty;
                self.effect_point = string.Empty;
                self.effect_loop = 0;
                self.atk_type = 0;
                self.hurt_add_power = 0;
                self.buff_add_or_de = 0;
                self.benefit_type = 0;
                self.affect_target = string.Empty;
                self.lock_cmd_queue = 0;
                self.overlying_count = 0;
                self.show_hurt_effect = 0;
            }

            public override ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }

            
            /// <summary>
            /// Copies field by field. The string fields share references with arg, which does no
            /// harm because strings are immutable.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.hero_name = arg.hero_name;
                this.tips = arg.tips;
                this.buff_name = arg.buff_name;
                this.buff_type = arg.buff_type;
                this.value_type = arg.value_type;
                this.apply_type = arg.apply_type;
                this.during = arg.during;
                this.circle = arg.circle;
                this.instant_value = arg.instant_value;
                this.add_value = arg.add_value;
                this.overtime_value = arg.overtime_value;
                this.suck_ratio = arg.suck_ratio;
                this.buff_param = arg.buff_param;
                this.replace = arg.replace;
                this.impact_skills = arg.impact_skills;
                this.criticle = arg.criticle;
                this.icon = arg.icon;
                this.priority = arg.priority;
                this.atr_effect = arg.atr_effect;
                this.effect_point = arg.effect_point;
                this.effect_loop = arg.effect_loop;
                this.atk_type = arg.atk_type;
                this.hurt_add_power = arg.hurt_add_power;
                this.buff_add_or_de = arg.buff_add_or_de;
                this.benefit_type = arg.benefit_type;
                this.affect_target = arg.affect_target;
                this.lock_cmd_queue = arg.lock_cmd_queue;
                this.overlying_count = arg.overlying_count;
                this.show_hurt_effect = arg.show_hurt_effect;
            }
            
            
            /// <summary>
            /// Strings are compared by value through ==, and the float during is compared exactly,
            /// so 0.1 and a value that only rounds to 0.1 count as different. Every comparison runs
            /// even after a mismatch.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool intEqual = true;
                intEqual &= (this.id == arg.id)? true:false;
                intEqual &= (this.hero_name == arg.hero_name)? true:false;
                intEqual &= (this.tips == arg.tips)? true:false;
                intEqual &= (this.buff_name == arg.buff_name)? true:false;
                intEqual &= (this.buff_type == arg.buff_type)? true:false;
                intEqual &= (this.value_type == arg.value_type)? true:false;
                intEqual &= (this.apply_type == arg.apply_type)? true:false;
                intEqual &= (this.during == arg.during)? true:false;
                intEqual &= (this.circle == arg.circle)? true:false;
                intEqual &= (this.instant_value == arg.instant_value)? true:false;
                intEqual &= (this.add_value == arg.add_value)? true:false;
                intEqual &= (this.overtime_value == arg.overtime_value)? true:false;
                intEqual &= (this.suck_ratio == arg.suck_ratio)? true:false;
                intEqual &= (this.buff_param == arg.buff_param)? true:false;
                intEqual &= (this.replace == arg.replace)? true:false;
                intEqual &= (this.impact_skills == arg.impact_skills)? true:false;
                intEqual &= (this.criticle == arg.criticle)? true:false;
                intEqual &= (this.icon == arg.icon)? true:false;
                intEqual &= (this.priority == arg.priority)? true:false;
                intEqual &= (this.atr_effect == arg.atr_effect)? true:false;
                intEqual &= (this.effect_point == arg.effect_point)? true:false;
                intEqual &= (this.effect_loop == arg.effect_loop)? true:false;
                intEqual &= (this.atk_type == arg.atk_type)? true:false;
                intEqual &= (this.hurt_add_power == arg.hurt_add_power)? true:false;
                intEqual &= (this.buff_add_or_de == arg.buff_add_or_de)? true:false;
                intEqual &= (this.benefit_type == arg.benefit_type)? true:false;
                intEqual &= (this.affect_target == arg.affect_target)? true:false;
                intEqual &= (this.lock_cmd_queue == arg.lock_cmd_queue)? true:false;
                intEqual &= (this.overlying_count == arg.overlying_count)? true:false;
                intEqual &= (this.show_hurt_effect == arg.show_hurt_effect)? true:false;
                return intEqual;
            }

            /// <summary>
            /// The base Protocol data precedes the 30 table fields written by the static Write.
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
            /// Defines the wire layout. Read must list the same fields in the same order and with
            /// the same types, or every later value shifts onto the wrong field.
            /// </summary>
            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.id);
                Protocol.Write(packet, arg.hero_name);
                Protocol.Write(packet, arg.tips);
                Protocol.Write(packet, arg.buff_name);
                Protocol.Write(packet, arg.buff_type);
                Protocol.Write(packet, arg.value_type);
                Protocol.Write(packet, arg.apply_type);
                Protocol.Write(packet, arg.during);
                Protocol.Write(packet, arg.circle);
                Protocol.Write(packet, arg.instant_value);
                Protocol.Write(packet, arg.add_value);
                Protocol.Write(packet, arg.overtime_value);
                Protocol.Write(packet, arg.suck_ratio);
                Protocol.Write(packet, arg.buff_param);
                Protocol.Write(packet, arg.replace);
                Protocol.Write(packet, arg.impact_skills);
                Protocol.Write(packet, arg.criticle);
                Protocol.Write(packet, arg.icon);
                Protocol.Write(packet, arg.priority);
                Protocol.Write(packet, arg.atr_effect);
                Protocol.Write(packet, arg.effect_point);
                Protocol.Write(packet, arg.effect_loop);
                Protocol.Write(packet, arg.atk_type);
                Protocol.Write(packet, arg.hurt_add_power);
                Protocol.Write(packet, arg.buff_add_or_de);
                Protocol.Write(packet, arg.benefit_type);
                Protocol.Write(packet, arg.affect_target);
                Protocol.Write(packet, arg.lock_cmd_queue);
                Protocol.Write(packet, arg.overlying_count);
                Protocol.Write(packet, arg.show_hurt_effect);
            }

            /// <summary>
            /// Mirror of Write. The ref parameters let each Protocol.Read overload assign the field
            /// directly.
            /// </summary>
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.hero_name);
                Protocol.Read(packet, ref arg.tips);
                Protocol.Read(packet, ref arg.buff_name);
                Protocol.Read(packet, ref arg.buff_type);
                Protocol.Read(packet, ref arg.value_type);
                Protocol.Read(packet, ref arg.apply_type);
                Protocol.Read(packet, ref arg.during);
                Protocol.Read(packet, ref arg.circle);
                Protocol.Read(packet, ref arg.instant_value);
                Protocol.Read(packet, ref arg.add_value);
                Protocol.Read(packet, ref arg.overtime_value);
                Protocol.Read(packet, ref arg.suck_ratio);
                Protocol.Read(packet, ref arg.buff_param);
                Protocol.Read(packet, ref arg.replace);
                Protocol.Read(packet, ref arg.impact_skills);
                Protocol.Read(packet, ref arg.criticle);
                Protocol.Read(packet, ref arg.icon);
                Protocol.Read(packet, ref arg.priority);
                Protocol.Read(packet, ref arg.atr_effect);
                Protocol.Read(packet, ref arg.effect_point);
                Protocol.Read(packet, ref arg.effect_loop);
                Protocol.Read(packet, ref arg.atk_type);
                Protocol.Read(packet, ref arg.hurt_add_power);
                Protocol.Read(packet, ref arg.buff_add_or_de);
                Protocol.Read(packet, ref arg.benefit_type);
                Protocol.Read(packet, ref arg.affect_target);
                Protocol.Read(packet, ref arg.lock_cmd_queue);
                Protocol.Read(packet, ref arg.overlying_count);
                Protocol.Read(packet, ref arg.show_hurt_effect);
            }


			public class Factory: ProtocolFactory
	        {
				public static void Init()
				{
					// Repeat calls keep the first registration, so Loader.Init can run more than
					// once.
					if (selfInstance != null)
						return;
						
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory(
						"X_Buff", 
						0,
						new Factory()
					);
				}
				
				public static Factory Instance()
				{
					return selfInstance;
				}
				
				/// <summary>
				/// Null until Init runs. Until then, factoryObject on any record returns null.
				/// </summary>
				public static Factory selfInstance = null;
				
	            public override string repository_id()
	            {
	                return "TBL.X_Buff.Data";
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

        /// <summary>
        /// Builds the table from the "Data" sheet. Column N of the sheet maps to the N-th field in
        /// declaration order, starting at 0 for id.
        /// </summary>
        public static void ExcelLoad(string path)
        {
            int index = 0;
            int index2 = 0;
            ExcelImporter excel = new ExcelImporter();

            try
            {
                excel.Open(path);

                string[,] sheet = excel.GetSheet("Data");
                // Only list is cleared; map keeps its entries unless Loader.Init emptied it first.
                list.Clear();

                // Data begins at row index 3, shown as spreadsheet row 4. The loop ends at the
                // sheet's last row or at the first EOF or empty id cell.
                for (index = 3; index < sheet.GetLength(0); ++index)
                {
        			Values vItem = new Values();
                    index2 = 0;

                    if (sheet[index, 0].ToUpper() == "EOF" || sheet[index, 0].Length == 0)
                        break;

                    // Convert.ToInt32 throws on an empty or non-numeric cell and on values outside
                    // the Int32 range, for example 3000000000. The throw is reported with that
                    // cell's row and column.
                    vItem.id = Convert.ToInt32(sheet[index, 0]);
                    ++index2;

                    // Convert.ToString on a string returns the same string, so text cells are
                    // taken as they are.
                    vItem.hero_name = Convert.ToString(sheet[index, 1]);
                    ++index2;

                    vItem.tips = Convert.ToString(sheet[index, 2]);
                    ++index2;

                    vItem.buff_name = Convert.ToInt32(sheet[index, 3]);
                    ++index2;

                    vItem.buff_type = Convert.ToInt32(sheet[index, 4]);
                    ++index2;

                    vItem.value_type = Convert.ToInt32(sheet[index, 5]);
                    ++index2;

                    vItem.apply_type = Convert.ToInt32(sheet[index, 6]);
                    ++index2;

                    // Convert.ToSingle parses using the current culture's number format.
                    vItem.during = Convert.ToSingle(sheet[index, 7]);
                    ++index2;

                    vItem.circle = Convert.ToInt32(sheet[index, 8]);
                    ++index2;

                    vItem.instant_value = Convert.ToInt32(sheet[index, 9]);
                    ++index2;

                    vItem.add_value = Convert.ToString(sheet[index, 10]);
                    ++index2;

                    vItem.overtime_value = Convert.ToInt32(sheet[index, 11]);
                    ++index2;

                    vItem.suck_ratio = Convert.ToInt32(sheet[index, 12]);
                    ++index2;

                    vItem.buff_param = Convert.ToString(sheet[index, 13]);
                    ++index2;

                    vItem.replace = Convert.ToInt32(sheet[index, 14]);
                    ++index2;

                    vItem.impact_skills = Convert.ToString(sheet[index, 15]);
                    ++index2;

                    vItem.criticle = Convert.ToInt32(sheet[index, 16]);
                    ++index2;

                    vItem.icon = Convert.ToInt32(sheet[index, 17]);
                    ++index2;

                    vItem.priority = Convert.ToInt32(sheet[index, 18]);
                    ++index2;

                    vItem.atr_effect = Convert.ToString(sheet[index, 19]);
                    ++index2;

                    vItem.effect_point = Convert.ToString(sheet[index, 20]);
                    ++index2;

                    vItem.effect_loop = Convert.ToInt32(sheet[index, 21]);
                    ++index2;

                    vItem.atk_type = Convert.ToInt32(sheet[index, 22]);
                    ++index2;

                    vItem.hurt_add_power = Convert.ToInt32(sheet[index, 23]);
                    ++index2;

                    vItem.buff_add_or_de = Convert.ToInt32(sheet[index, 24]);
                    ++index2;

                    vItem.benefit_type = Convert.ToInt32(sheet[index, 25]);
                    ++index2;

                    vItem.affect_target = Convert.ToString(sheet[index, 26]);
                    ++index2;

                    vItem.lock_cmd_queue = Convert.ToInt32(sheet[index, 27]);
                    ++index2;

                    vItem.overlying_count = Convert.ToInt32(sheet[index, 28]);
                    ++index2;

                    vItem.show_hurt_effect = Convert.ToInt32(sheet[index, 29]);
                    ++index2;

                    // A duplicate id only prints a warning. The record is still added, and map
                    // then points to it.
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
                // The column letter comes from index2: a failure converting buff_type leaves
                // index2 at 4, giving 65 + 4, which is 'E'. The row is index + 1.
                throw new Exception(" convert failure : excel(X_Buff).sheet(Data) row:" + (index+1) + " col:" + Convert.ToChar(index2 + 65) + "\n" + e);
            }
            finally
            {
                excel.Dispose();
            }
        }

        /// <summary>
        /// Reuses one Packet for all records and writes getPacketSize bytes per record, back to
        /// back with no separator.
        /// </summary>
        public static void WriteFile(System.IO.Stream stream)
        {
            Packet packet = new Packet();

            foreach (Values itor in list)
            {
                packet.clear();
                itor.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }
}
