/*
 * Keeps one table of item rows in the static list and map, fills them from the "Data" sheet of a
 * spreadsheet, and writes them out as packets. ExcelLoad turns each sheet row into a Values object
 * and passes it to Add, which appends the row to list and indexes it by id in map. WriteFile
 * serializes every list entry in order through Values.WritePacket. Values.Read must take fields in
 * the same order that Values.Write emits them. Values.Factory.Init must run before factoryObject
 * returns a non-null factory.
 */
using ReaL;
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL.X_Item
{
    public class Data
    {

        
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public int id;
            public string Remarks = string.Empty;
            public int name;
            public int description;
            public string icon = string.Empty;
            public int function;
            public int limit_lv;
            public int superimposed;
            public int features_type;
            /// <summary>
            /// A fixed two-element array; Init, CopyFrom, Compare and ExcelLoad all address indices
            /// 0 and 1 directly.
            /// </summary>
            public int[] features_cnt = new int[2];
            public int type;
            public int price;
            public int price_type;
            public int quality;
            public override ReaL.Protocol Create() { return new Data.Values(); }
            public override string repository_id() { return "TBL.X_Item.Data"; }
        
            public override void Init() { Init(this); }
            /// <summary>
            /// Sets each scalar back to 0 or the empty string, and gives features_cnt a fresh
            /// zeroed two-element array instead of clearing the old one.
            /// </summary>
            public static void Init(Values self)
            {
                self.id=0;
                self.Remarks=string.Empty;
                self.name=0;
                self.description=0;
                self.icon=string.Empty;
                self.function=0;
                self.limit_lv=0;
                self.superimposed=0;
                self.features_type=0;
                self.features_cnt = new int[2];
                self.type=0;
                self.price=0;
                self.price_type=0;
                self.quality=0;
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return X_Item.Data.Values.Factory.Instance();
            }
            /// <summary>
            /// Copies field by field; features_cnt elements go into this object's own array, so the
            /// two rows do not share that array afterwards. Strings are assigned by reference, and
            /// C# strings cannot be changed in place.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                id = arg.id;
                Remarks = arg.Remarks;
                name = arg.name;
                description = arg.description;
                icon = arg.icon;
                function = arg.function;
                limit_lv = arg.limit_lv;
                superimposed = arg.superimposed;
                features_type = arg.features_type;
                features_cnt[0] = arg.features_cnt[0];
                features_cnt[1] = arg.features_cnt[1];
                type = arg.type;
                price = arg.price;
                price_type = arg.price_type;
                quality = arg.quality;
            }

            /// <summary>
            /// Uses &amp;= rather than &amp;&amp; so every field is evaluated; the result is true
            /// only when all of them match, and strings are compared by value through string ==.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool compare = true;
				compare &= id == arg.id;
				compare &= Remarks == arg.Remarks;
				compare &= name == arg.name;
				compare &= description == arg.description;
				compare &= icon == arg.icon;
				compare &= function == arg.function;
				compare &= limit_lv == arg.limit_lv;
				compare &= superimposed == arg.superimposed;
				compare &= features_type == arg.features_type;
				compare &= features_cnt[0] == arg.features_cnt[0];
				compare &= features_cnt[1] == arg.features_cnt[1];
				compare &= type == arg.type;
				compare &= price == arg.price;
				compare &= price_type == arg.price_type;
				compare &= quality == arg.quality;
                return compare;
            }
            public override void WritePacket(Packet packet)
            {
                // The base Protocol part goes ahead of the fields; ReadPacket reads only the
                // fields, so that part is not consumed there.
                Protocol.Write(packet, (Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(Packet packet)
            {
                // Read takes the row by ref, so the instance is first copied to a local; Read then
                // fills the fields of that same object.
                X_Item.Data.Values self = this;
                Read(packet, ref self);
            }
            /// <summary>
            /// This field order is the record layout, and Read must consume fields in exactly this
            /// sequence, so any change here needs the same change there.
            /// </summary>
            public static void Write(Packet packet, X_Item.Data.Values arg)
            {
                Protocol.Write(packet, arg.id);
				
                Protocol.Write(packet, arg.Remarks);
				
                Protocol.Write(packet, arg.name);
				
                Protocol.Write(packet, arg.description);
				
                Protocol.Write(packet, arg.icon);
				
                Protocol.Write(packet, arg.function);
				
                Protocol.Write(packet, arg.limit_lv);
				
                Protocol.Write(packet, arg.superimposed);
				
                Protocol.Write(packet, arg.features_type);
				
                // Arrays go out length-first: features_cnt {5, 7} is written as 2, 5, 7.
                Protocol.Write(packet, arg.features_cnt.Length);
				foreach (var it in arg.features_cnt)
				{
					Protocol.Write(packet, it);
				}
				
                Protocol.Write(packet, arg.type);
				
                Protocol.Write(packet, arg.price);
				
                Protocol.Write(packet, arg.price_type);
				
                Protocol.Write(packet, arg.quality);
				
				
            }
            public static void Read(Packet packet,ref X_Item.Data.Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.Remarks);
                Protocol.Read(packet, ref arg.name);
                Protocol.Read(packet, ref arg.description);
                Protocol.Read(packet, ref arg.icon);
                Protocol.Read(packet, ref arg.function);
                Protocol.Read(packet, ref arg.limit_lv);
                Protocol.Read(packet, ref arg.superimposed);
                Protocol.Read(packet, ref arg.features_type);
                		// The element count comes from the packet, and elements fill the existing
                		// array from index 0; the array itself is not reallocated.
                		int features_cnt_count = 0;
				Protocol.Read(packet, ref features_cnt_count);
				for(int i=0;i<features_cnt_count;i++)
				{
                	Protocol.Read(packet, ref arg.features_cnt[i]);
				}
                Protocol.Read(packet, ref arg.type);
                Protocol.Read(packet, ref arg.price);
                Protocol.Read(packet, ref arg.price_type);
                Protocol.Read(packet, ref arg.quality);
				
            }
            /// 工厂
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Null until Init registers the factory with ProtocolBroker under "X_Item" and 0;
                /// Instance returns this field, so it gives null before Init.
                /// </summary>
                public static X_Item.Data.Values.Factory selfInstance = null;
                public Factory() { }
                public static void Init()
                {
					// Makes Init idempotent: later calls keep the factory that was registered
					// first.
					if (selfInstance != null) return;
                    selfInstance = (X_Item.Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_Item",0,new Factory());
                }
                public static X_Item.Data.Values.Factory Instance() { return selfInstance; }
                public override string repository_id() { return "TBL.X_Item.Data"; }
                public override Protocol Create() { return new X_Item.Data.Values(); }
            }
        }


        ///////////////////Data///////////////////
        static public List<X_Item.Data.Values> list = new List<X_Item.Data.Values>();
        /// <summary>
        /// Keyed by id; when two rows share an id, the one added last wins here, while list keeps
        /// both.
        /// </summary>
        static public Dictionary<int, X_Item.Data.Values> map = new Dictionary<int, X_Item.Data.Values>();
        static public void Add(X_Item.Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// list is cleared before loading but map is not, so ids from an earlier load stay in map
        /// until something else clears it.
        /// </summary>
        static public void ExcelLoad(string path)
        {
            int row=0;
            int col=0;
            ExcelImporter loder=new ExcelImporter();
            try
            {
                loder.Open(path);
                string[,] excel = loder.GetSheet("Data");
                list.Clear();
                // Row indices 0 to 2 are skipped, so data starts on the fourth sheet row. Reading
                // stops at the first row whose first cell is empty or "EOF" in any case, or at the
                // end of the sheet.
                for (row = 3; row < excel.GetLength(0); row++)
                {
                    // col counts the fields already converted in this row so that the error
                    // message can point at a column.
                    col = 0;
                    X_Item.Data.Values item = new X_Item.Data.Values();
                    if(excel[row,0].ToUpper()=="EOF" || excel[row,0].Length == 0)
                    {
                         break;
                    }
                    // Columns 0 to 14 map to the fields in declaration order; a cell that is not a
                    // valid integer makes Convert.ToInt32 throw, and the catch below rewraps the
                    // exception.
                    item.id = Convert.ToInt32(excel[row, 0]);col++;
                    item.Remarks = Convert.ToString(excel[row, 1]);col++;
                    item.name = Convert.ToInt32(excel[row, 2]);col++;
                    item.description = Convert.ToInt32(excel[row, 3]);col++;
                    item.icon = Convert.ToString(excel[row, 4]);col++;
                    item.function = Convert.ToInt32(excel[row, 5]);col++;
                    item.limit_lv = Convert.ToInt32(excel[row, 6]);col++;
                    item.superimposed = Convert.ToInt32(excel[row, 7]);col++;
                    item.features_type = Convert.ToInt32(excel[row, 8]);col++;
                    item.features_cnt[0] = Convert.ToInt32(excel[row, 9]);col++;
                    item.features_cnt[1] = Convert.ToInt32(excel[row, 10]);col++;
                    item.type = Convert.ToInt32(excel[row, 11]);col++;
                    item.price = Convert.ToInt32(excel[row, 12]);col++;
                    item.price_type = Convert.ToInt32(excel[row, 13]);col++;
                    item.quality = Convert.ToInt32(excel[row, 14]);col++;
                    // A duplicate id is only reported on the console; the row is still added.
                    foreach (X_Item.Data.Values chk in X_Item.Data.list)
                    {
                        if (chk.id == item.id)
                        {
                            Console.WriteLine("Data.id:" + chk.id.ToString() + ") Duplicated!!");
                        }
                    }
                    X_Item.Data.Add(item);
                }
            }
            catch (Exception e)
            {
                // row+1 turns the zero-based index into a one-based sheet row, and col+65 turns
                // the field count into a letter, so a failure on the third field (col 2) at index
                // 5 reports row 6, column 'C'.
                throw new Exception(" convert failure : excel(X_Item).sheet(Data) row:" + ( row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
            }
            finally { loder.Dispose(); }
        }
        /// <summary>
        /// Emits one packet per list entry in list order, reusing a single Packet that is cleared
        /// before each row; only the first getPacketSize bytes of its buffer reach the stream.
        /// </summary>
        static public void WriteFile(Stream stream)
        {
            Packet packet = new Packet();
            foreach( var item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }

        }
    }
}
