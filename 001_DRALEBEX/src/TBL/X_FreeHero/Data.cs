using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
	namespace X_FreeHero
	{
		/// <summary>
		/// One table of free hero entries, filled from the spreadsheet's Data sheet or from a
		/// binary table file, and held in a list plus a lookup by id.
		/// </summary>
		public class Data
		{
			[Serializable]
			public class Values : ReaL.Protocol
			{
                public int id;	// 编号（索引用）
                public int hero_id;	// 英雄表ID
                public int prop;	// 免费英雄选择权限


				public Values()
				{
				}
				public override ReaL.Protocol Create()
				{
					return new Data.Values();
				}
				public override string repository_id()
				{
					return "TBL.X_FreeHero.Data";
				}
				public override void Init()
				{
					Values.Init(this);
				}
				public static new void Init(Data.Values self)
				{
					self.id = 0;
					self.hero_id = 0;
					self.prop = 0;
				}
				public override ReaL.ProtocolFactory factoryObject()
				{
					return Data.Values.Factory.Instance();
				}
				public void CopyFrom(Values arg)
				{
					id = arg.id;
					hero_id = arg.hero_id;
					prop = arg.prop;
				}
				public bool Compare(Values arg)
				{
					bool ret = true;
					ret &= id == arg.id;
					ret &= hero_id == arg.hero_id;
					ret &= prop == arg.prop;
					return ret;
				}
				/// <summary>
				/// The base protocol header is written before the fields; the field order in Write
				/// must match the order in Read, or the binary table is misread.
				/// </summary>
				public override void WritePacket(ReaL.Packet packet)
				{
					ReaL.Protocol.Write(packet, this);
					Data.Values.Write(packet, this);
				}
				public override void ReadPacket(ReaL.Packet packet)
				{
					Data.Values d = this;
					Data.Values.Read(packet, ref d);
				}
				public static void Write(ReaL.Packet packet, Data.Values arg)
				{
					ReaL.Protocol.Write(packet, arg.id);
					ReaL.Protocol.Write(packet, arg.hero_id);
					ReaL.Protocol.Write(packet, arg.prop);
				}
				public static void Read(ReaL.Packet packet, ref Data.Values arg)
				{
					ReaL.Protocol.Read(packet, ref arg.id);
					ReaL.Protocol.Read(packet, ref arg.hero_id);
					ReaL.Protocol.Read(packet, ref arg.prop);
				}
				public class Factory : ReaL.ProtocolFactory
				{
					public static Data.Values.Factory selfInstance = null;
					public Factory()
					{
					}
					public static void Init()
					{
						if (Data.Values.Factory.selfInstance != null)
						{
							return;
						}
						// Registers under the table name with sub id 0 so the broker can build
						// Values from packets read back from a file; the null check makes repeated
						// calls harmless.
						Data.Values.Factory.selfInstance = (Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_FreeHero", 0, new Data.Values.Factory());
					}
					public static Data.Values.Factory Instance()
					{
						return Data.Values.Factory.selfInstance;
					}
					public override string repository_id()
					{
						return "TBL.X_FreeHero.Data";
					}
					public override ReaL.Protocol Create()
					{
						return new Data.Values();
					}
				}
			}


            public static List<Values> list = new List<Values>();
            public static Dictionary<int , Values> map = new Dictionary<int , Values>();
			/// <summary>
			/// The list keeps every row in sheet order, while the map keeps only the last row for
			/// each id.
			/// </summary>
			public static void Add(Data.Values item)
			{

                list.Add(item);
                map[item.id] = item;
            }
			/// <summary>
			/// Rows 0 to 2 are header rows, so data starts at index 3; a row whose first cell is
			/// empty or "EOF" ends the table. The error reports a 1-based row and a column letter,
			/// e.g. i=4, c=2 gives "row:5 col:C".
			/// </summary>
			public static void ExcelLoad(string path)
			{
				int i = 0;
				int c = 0;
				ExcelImporter importer = new ExcelImporter();
				try
				{
					importer.Open(path);
					string[,] sheet1 = importer.GetSheet("Data");
					// Only the list is cleared here; the map keeps entries until the loader's Init
					// clears it.
					list.Clear();
					for (i=3; i<sheet1.GetLength(0); ++i)
					{
						Values item = new Values();
						c = 0;
						if (sheet1[i, 0].ToUpper() == "EOF" || sheet1[i, 0].Length == 0) break;
						item.id	= (System.Int32)System.Convert.ToInt32(sheet1[i, 0]);	// 编号（索引用）
						c++;
						item.hero_id	= (System.Int32)System.Convert.ToInt32(sheet1[i, 1]);	// 英雄表ID
						c++;
						item.prop	= (System.Int32)System.Convert.ToInt32(sheet1[i, 2]);	// 免费英雄选择权限
						c++;

						// A duplicate id is only logged; the row is still added and replaces the
						// earlier one in the map.
						foreach( Data.Values existing in list ){ if( existing.id == item.id ) System.Console.WriteLine("Data.id:" + existing.id + ") Duplicated!!"); }
						Add(item);
					}
				}
				catch(System.Exception ex)
				{
					throw new Exception(" convert failure : excel(X_FreeHero).sheet(Data) row:" + (i+1).ToString() + " col:" +  System.Convert.ToChar(c+65) + "\n" + ex.ToString());
				}
				finally
				{
					importer.Dispose();
				}
			}
			/// <summary>
			/// Each row is written as its own packet; clear() resets the packet so no bytes from
			/// the previous row are carried over.
			/// </summary>
			public static void WriteFile(Stream stream)
			{
				ReaL.Packet packet = new ReaL.Packet();
				foreach(Data.Values item in list)
				{
					packet.clear();
					item.WritePacket(packet);
					packet.setValidPacket(false);
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
		}

	}
}
