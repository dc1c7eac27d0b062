/*
 * Keeps the X_FunctionModule table in static memory and converts it between three forms: a
 * spreadsheet sheet named "Data", ReaL packets and the shared list and map. ExcelLoad turns sheet
 * rows into Values and hands each to Add. WriteFile writes every listed record as a packet.
 * Loader.ReadFile rebuilds records from packets and also goes through Add, so both loading paths
 * fill the collections the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
	namespace X_FunctionModule
	{
		public class Data
		{
			/// <summary>
			/// A single row of four fields. Create and repository_id let the packet layer build it
			/// and let Loader.ReadFile recognise it.
			/// </summary>
			[Serializable]
			public class Values : ReaL.Protocol
			{
                public int id;	// 编号
                public int TextId;	// Text工程
                public int FunctionId;	// 功能编号
                public string Description = string.Empty;	// 描述


				public Values()
				{
				}
				public override ReaL.Protocol Create()
				{
					return new Data.Values();
				}
				public override string repository_id()
				{
					return "TBL.X_FunctionModule.Data";
				}
				public override void Init()
				{
					Values.Init(this);
				}
				/// <summary>
				/// Sets all fields back to defaults, with Description as an empty string like its
				/// initializer.
				/// </summary>
				public static new void Init(Data.Values self)
				{
					self.id = 0;
					self.TextId = 0;
					self.FunctionId = 0;
					self.Description = string.Empty;
				}
				public override ReaL.ProtocolFactory factoryObject()
				{
					return Data.Values.Factory.Instance();
				}
				public void CopyFrom(Values arg)
				{
					id = arg.id;
					TextId = arg.TextId;
					FunctionId = arg.FunctionId;
					Description = arg.Description;
				}
				/// <summary>
				/// All four fields are checked with &amp;=, so none is skipped. Description uses
				/// string content equality.
				/// </summary>
				public bool Compare(Values arg)
				{
					bool ret = true;
					ret &= id == arg.id;
					ret &= TextId == arg.TextId;
					ret &= FunctionId == arg.FunctionId;
					ret &= Description == arg.Description;
					return ret;
				}
				/// <summary>
				/// The base protocol part goes first and the fields follow. Read must consume the
				/// fields in exactly the order Write emits them.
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
					ReaL.Protocol.Write(packet, arg.TextId);
					ReaL.Protocol.Write(packet, arg.FunctionId);
					ReaL.Protocol.Write(packet, arg.Description);
				}
				public static void Read(ReaL.Packet packet, ref Data.Values arg)
				{
					ReaL.Protocol.Read(packet, ref arg.id);
					ReaL.Protocol.Read(packet, ref arg.TextId);
					ReaL.Protocol.Read(packet, ref arg.FunctionId);
					ReaL.Protocol.Read(packet, ref arg.Description);
				}
				public class Factory : ReaL.ProtocolFactory
				{
					/// <summary>
					/// Null until Init; before that, Instance and factoryObject yield null.
					/// </summary>
					public static Data.Values.Factory selfInstance = null;
					public Factory()
					{
					}
					/// <summary>
					/// Registers under "X_FunctionModule", index 0, with ProtocolBroker once; later
					/// calls are no-ops.
					/// </summary>
					public static void Init()
					{
						if (Data.Values.Factory.selfInstance != null)
						{
							return;
						}
						Data.Values.Factory.selfInstance = (Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_FunctionModule", 0, new Data.Values.Factory());
					}
					public static Data.Values.Factory Instance()
					{
						return Data.Values.Factory.selfInstance;
					}
					public override string repository_id()
					{
						return "TBL.X_FunctionModule.Data";
					}
					public override ReaL.Protocol Create()
					{
						return new Data.Values();
					}
				}
			}


            /// <summary>
            /// Add is the only writer. list holds rows in arrival order, and map by id keeps the
            /// last row seen for each id.
            /// </summary>
            public static List<Values> list = new List<Values>();
            public static Dictionary<int , Values> map = new Dictionary<int , Values>();
			public static void Add(Data.Values item)
			{

                list.Add(item);
                map[item.id] = item;
            }
			public static void ExcelLoad(string path)
			{
				int i = 0;
				int c = 0;
				ExcelImporter importer = new ExcelImporter();
				try
				{
					importer.Open(path);
					string[,] sheet1 = importer.GetSheet("Data");
					list.Clear();
					// Sheet data begins at index 3. A blank or EOF first cell, in any case, ends
					// the table.
					for (i=3; i<sheet1.GetLength(0); ++i)
					{
						Values item = new Values();
						c = 0;
						if (sheet1[i, 0].ToUpper() == "EOF" || sheet1[i, 0].Length == 0) break;
						item.id	= (System.Int32)System.Convert.ToInt32(sheet1[i, 0]);	// 编号
						c++;
						item.TextId	= (System.Int32)System.Convert.ToInt32(sheet1[i, 1]);	// Text工程
						c++;
						item.FunctionId	= (System.Int32)System.Convert.ToInt32(sheet1[i, 2]);	// 功能编号
						c++;
						item.Description	= sheet1[i, 3];	// 描述
						c++;

						// A repeated id is only printed as a warning and the row is still stored.
						foreach( Data.Values existing in list ){ if( existing.id == item.id ) System.Console.WriteLine("Data.id:" + existing.id + ") Duplicated!!"); }
						Add(item);
					}
				}
				catch(System.Exception ex)
				{
					// Converts the failing position to sheet terms: row is i + 1, and the column
					// letter is c + 65. For example, a bad FunctionId at i = 4 has c = 2 and
					// reports row:5 col:C.
					throw new Exception(" convert failure : excel(X_FunctionModule).sheet(Data) row:" + (i+1).ToString() + " col:" +  System.Convert.ToChar(c+65) + "\n" + ex.ToString());
				}
				finally
				{
					importer.Dispose();
				}
			}
			public static void WriteFile(Stream stream)
			{
				ReaL.Packet packet = new ReaL.Packet();
				foreach(Data.Values item in list)
				{
					// The same packet is cleared for each record, and records are written back to
					// back with no separator.
					packet.clear();
					item.WritePacket(packet);
					packet.setValidPacket(false);
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
		}

	}
}
