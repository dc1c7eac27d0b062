/*
 * Loads the X_Recharge table and writes it out as a packed .bytes file. Each row is keyed by id
 * and carries four product-id strings plus a set of int and string settings. Loader.Init registers
 * the Values factory with ReaL.ProtocolBroker and empties Data.list and Data.map. ExcelLoad fills
 * them from the "Data" sheet, and ReadFile fills them from a packet stream. WriteFile packs the
 * list into a temp file that replaces the target only when a byte differs. Values serializes its
 * seventeen fields in one fixed order, so Write and Read have to change together.
 */
using System;
using System.Collections.Generic;
using TBL;

namespace TBL.X_Recharge
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}
		
		public void Init()
		{
			// factoryObject returns null until this registration, so Init comes before anything
			// that needs the factory.
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}

		public void ExcelLoad(string path)
		{
			Data.ExcelLoad(path);
		}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			// A missing target is created by copying. An existing one is replaced only when its
			// length or any byte differs.
			if (System.IO.File.Exists(fileName))
			{
				bool isSame = true;
				System.IO.BinaryReader src = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				if (src.BaseStream.Length != tempReader.BaseStream.Length)
					isSame = false;
				// The loop runs only when the lengths matched, so reading tempReader in step with
				// src stays within its length.
				while(isSame && src.BaseStream.Length > src.BaseStream.Position)
				{
					if (src.ReadByte() != tempReader.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				// Both streams are closed before the copy, so neither file is open when the target
				// is overwritten.
				src.BaseStream.Close();
				tempReader.BaseStream.Close();
				if (isSame == false)
					System.IO.File.Copy(tempFileName, fileName, true);
			}
			else
			{
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			// GetTempFileName creates an empty file, which FileMode.Create then truncates and
			// reuses.
			string tempFileName = System.IO.Path.GetTempFileName();
			System.IO.Stream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
			Data.WriteFile(stream);
			stream.Close();
			// For example, path D:\tables becomes D:\tables\X_Recharge.bytes.
			CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + GetFileName() + ".bytes");
			// The temp file is deleted only after the comparison and any copy have finished.
			System.IO.File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_Recharge";
		}

		public void ReadFile(System.IO.Stream stream, string language)
		{
			if (language.Length > 0) { }

			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer pbuffer = new ReaL.PacketBuffer();

			pbuffer.Init();
			int readSize = 1;
			while(readSize > 0)
			{
				try
				{
					// stream.Read returns 0 at end of stream. That final zero-size chunk is still
					// passed to addBuffer before the outer loop ends.
					readSize = stream.Read(buffer, 0, buffer.GetLength(0));
					pbuffer.addBuffer(buffer, readSize);
					while(pbuffer.readPacket(ref packet))
					{
                        var protocol = ReaL.ProtocolBroker.createProtocol(packet);
                        // A null protocol ends only the inner packet loop; the next chunk is still
                        // read.
                        if (protocol == null)
                            break;
                        switch(protocol.repository_id())
						{
							// Records with any other repository_id are created but not stored.
							case "TBL.X_Recharge.Data":
								Data.Add((Data.Values)protocol);
								break;
						}
					}
				}
                catch (Exception e)
                {
                    // An exception is printed and stops further reading. Rows added before it
                    // remain in Data.list and Data.map.
                    Console.WriteLine(e.ToString());
                    readSize = 0;
                }
			}
			stream.Close();
		}
	};

	public class Data
	{
		public Data()
		{
		}
		
		[Serializable]
		public class Values : ReaL.Protocol
		{
			public int id;
			/// <summary>
			/// String fields start as string.Empty rather than null, and Init resets them to the
			/// same value.
			/// </summary>
			public string ios_proction_id = string.Empty;
			public string google_product_id = string.Empty;
			public string huawei_product_id = string.Empty;
			public string steam_product_id = string.Empty;
			public int name;
			public string money_type = string.Empty;
			public int money;
			public int jewel;
			public int first_charge;
			public int discount;
			public string icon = string.Empty;
			public int first_charge_desc;
			public int desc;
			public int show_in_recharge;
			public int type;
			public int param;

			public Values()
			{
			}
			
			public override ReaL.Protocol Create()
			{
				return new Values();
			}

			public override string repository_id()
			{
				return "TBL.X_Recharge.Data";
			}
			
			public override void Init()
			{
				Init(this);
			}
			
			static public void Init(Values self)
			{
				self.id = 0;
				self.ios_proction_id = string.Empty;
				self.google_product_id = string.Empty;
				self.huawei_product_id = string.Empty;
				self.steam_product_id = string.Empty;
				self.name = 0;
				self.money_type = string.Empty;
				self.money = 0;
				self.jewel = 0;
				self.first_charge = 0;
				self.discount = 0;
				self.icon = string.Empty;
				self.first_charge_desc = 0;
				self.desc = 0;
				self.show_in_recharge = 0;
				self.type = 0;
				self.param = 0;
			}

			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				
				public Factory()
				{
				}
				
				static public void Init()
				{
					// Repeated calls keep the first registered instance.
					if (selfInstance != null) return;
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Recharge", 0, new Factory());
				}
				
				static public Factory Instance()
				{
					return selfInstance;
				}
				
				public override string repository_id()
				{
					return "TBL.X_Recharge.Data";
				}
				
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
			};
			
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			
			/// <summary>
			/// Copies all seventeen fields. Strings are shared, but because C# strings are
			/// immutable, changes to one record cannot alter the other's text.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				ios_proction_id = arg.ios_proction_id;
				google_product_id = arg.google_product_id;
				huawei_product_id = arg.huawei_product_id;
				steam_product_id = arg.steam_product_id;
				name = arg.name;
				money_type = arg.money_type;
				money = arg.money;
				jewel = arg.jewel;
				first_charge = arg.first_charge;
				discount = arg.discount;
				icon = arg.icon;
				first_charge_desc = arg.first_charge_desc;
				desc = arg.desc;
				show_in_recharge = arg.show_in_recharge;
				type = arg.type;
				param = arg.param;
			}
			
			/// <summary>
			/// == on strings compares content, not reference, and &amp;= keeps evaluating every
			/// field.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool ret = true;
				ret &= id == arg.id;
				ret &= ios_proction_id == arg.ios_proction_id;
				ret &= google_product_id == arg.google_product_id;
				ret &= huawei_product_id == arg.huawei_product_id;
				ret &= steam_product_id == arg.steam_product_id;
				ret &= name == arg.name;
				ret &= money_type == arg.money_type;
				ret &= money == arg.money;
				ret &= jewel == arg.jewel;
				ret &= first_charge == arg.first_charge;
				ret &= discount == arg.discount;
				ret &= icon == arg.icon;
				ret &= first_charge_desc == arg.first_charge_desc;
				ret &= desc == arg.desc;
				ret &= show_in_recharge == arg.show_in_recharge;
				ret &= type == arg.type;
				ret &= param == arg.param;
				return ret;
			}
			
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			
			public override void ReadPacket(ReaL.Packet packet)
			{
				var self = this;
				Read(packet, ref self);
			}

			static public void Write(ReaL.Packet packet, Values arg)
			{
				// This order is the packet layout. Read consumes the same seventeen fields in the
				// same sequence, so any new field must be placed at the same position in both.
				ReaL.Protocol.Write(packet, arg.id);
				ReaL.Protocol.Write(packet, arg.ios_proction_id);
				ReaL.Protocol.Write(packet, arg.google_product_id);
				ReaL.Protocol.Write(packet, arg.huawei_product_id);
				ReaL.Protocol.Write(packet, arg.steam_product_id);
				ReaL.Protocol.Write(packet, arg.name);
				ReaL.Protocol.Write(packet, arg.money_type);
				ReaL.Protocol.Write(packet, arg.money);
				ReaL.Protocol.Write(packet, arg.jewel);
				ReaL.Protocol.Write(packet, arg.first_charge);
				ReaL.Protocol.Write(packet, arg.discount);
				ReaL.Protocol.Write(packet, arg.icon);
				ReaL.Protocol.Write(packet, arg.first_charge_desc);
				ReaL.Protocol.Write(packet, arg.desc);
				ReaL.Protocol.Write(packet, arg.show_in_recharge);
				ReaL.Protocol.Write(packet, arg.type);
				ReaL.Protocol.Write(packet, arg.param);
			}
			
			static public void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				ReaL.Protocol.Read(packet, ref arg.ios_proction_id);
				ReaL.Protocol.Read(packet, ref arg.google_product_id);
				ReaL.Protocol.Read(packet, ref arg.huawei_product_id);
				ReaL.Protocol.Read(packet, ref arg.steam_product_id);
				ReaL.Protocol.Read(packet, ref arg.name);
				ReaL.Protocol.Read(packet, ref arg.money_type);
				ReaL.Protocol.Read(packet, ref arg.money);
				ReaL.Protocol.Read(packet, ref arg.jewel);
				ReaL.Protocol.Read(packet, ref arg.first_charge);
				ReaL.Protocol.Read(packet, ref arg.discount);
				ReaL.Protocol.Read(packet, ref arg.icon);
				ReaL.Protocol.Read(packet, ref arg.first_charge_desc);
				ReaL.Protocol.Read(packet, ref arg.desc);
				ReaL.Protocol.Read(packet, ref arg.show_in_recharge);
				ReaL.Protocol.Read(packet, ref arg.type);
				ReaL.Protocol.Read(packet, ref arg.param);
			}
			
		};// class Values
		

		static public List<TBL.X_Recharge.Data.Values> list = new List<TBL.X_Recharge.Data.Values>();
		static public Dictionary<int, TBL.X_Recharge.Data.Values> map = new Dictionary<int, TBL.X_Recharge.Data.Values>();

		static public void Add(TBL.X_Recharge.Data.Values item)
		{
			list.Add(item);
			map[item.id] = item;
		}

		static public void ExcelLoad(string path)
		{
			int Row = 0;
			int Col = 0;
			ExcelImporter excel = new ExcelImporter();
			try
			{
				excel.Open(path);
				var sheet = excel.GetSheet("Data");
				list.Clear();
				// Rows from index 3 onward are data. The first EOF (in any case) or empty first
				// cell ends the sheet.
				for(Row = 3; Row < sheet.GetLength(0); ++Row)
				{
					Col = 0;
					var values = new TBL.X_Recharge.Data.Values();
					if (sheet[Row,0].ToUpper() == "EOF")
						break;
					if (sheet[Row,0].Length == 0)
						break;
					// Col counts successful conversions, so it points at the failing column. For
					// example, if jewel at index 8 fails on Row 10, Col is 8 and the error reads
					// row:11 col:I.
					values.id = System.Convert.ToInt32(sheet[Row,0]);
					Col++;
					values.ios_proction_id = System.Convert.ToString(sheet[Row,1]);
					Col++;
					values.google_product_id = System.Convert.ToString(sheet[Row,2]);
					Col++;
					values.huawei_product_id = System.Convert.ToString(sheet[Row,3]);
					Col++;
					values.steam_product_id = System.Convert.ToString(sheet[Row,4]);
					Col++;
					values.name = System.Convert.ToInt32(sheet[Row,5]);
					Col++;
					values.money_type = System.Convert.ToString(sheet[Row,6]);
					Col++;
					values.money = System.Convert.ToInt32(sheet[Row,7]);
					Col++;
					values.jewel = System.Convert.ToInt32(sheet[Row,8]);
					Col++;
					values.first_charge = System.Convert.ToInt32(sheet[Row,9]);
					Col++;
					values.discount = System.Convert.ToInt32(sheet[Row,10]);
					Col++;
					values.icon = System.Convert.ToString(sheet[Row,11]);
					Col++;
					values.first_charge_desc = System.Convert.ToInt32(sheet[Row,12]);
					Col++;
					values.desc = System.Convert.ToInt32(sheet[Row,13]);
					Col++;
					values.show_in_recharge = System.Convert.ToInt32(sheet[Row,14]);
					Col++;
					values.type = System.Convert.ToInt32(sheet[Row,15]);
					Col++;
					values.param = System.Convert.ToInt32(sheet[Row,16]);
					Col++;
					// The duplicate check scans the whole list for every row, so loading n rows
					// takes about n²/2 comparisons. A duplicate is printed and still added, and
					// the later row wins in map.
					foreach(var data in list)
						if (data.id == values.id)
							System.Console.WriteLine("Data.id:" + data.id + ") Duplicated!!");
					Add(values);
				}
			}
			catch(System.Exception e)
			{
				// The original exception text is appended after the row and column, so its message
				// and stack trace are kept.
				throw new System.Exception(" convert failure : excel(X_Recharge).sheet(Data) row:" + (Row + 1) + " col:" + System.Convert.ToChar(Col + 'A') + "\n" + e);
			}
			finally
			{
				// Dispose runs on both success and failure.
				excel.Dispose();
			}
		}

		static public void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			// Records are written in list order, which is the sheet order or the order in which
			// ReadFile added them.
			foreach(var item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
