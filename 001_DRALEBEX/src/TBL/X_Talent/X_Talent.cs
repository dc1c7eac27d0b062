/*
 * Loads, stores and serializes the X_Talent table, where each row is an id with four further
 * integers and one string. Loader.Init registers the Values factory with ProtocolBroker and
 * empties the shared static list and map. ExcelLoad or ReadFile then fills them through Data.Add,
 * and WriteFile emits Data.list as X_Talent.bytes in the directory given by path. Values.Write and
 * Values.Read fix the record layout and must stay in the same order.
 */
namespace TBL.X_Talent
{
	using System.Collections.Generic;
	using System;
	using System.IO;
	using ReaL;
	
	public class Loader : ILoader
	{
		public Loader ()
		{
		}
		
		/// <summary>
		/// Registers the factory before any records are created and wipes rows from earlier loads
		/// in both collections.
		/// </summary>
		public void Init ()
		{
			Data.Values.Factory.Init ();
			Data.list.Clear();
			Data.map.Clear();
		}
		
		public void ExcelLoad(string path)
		{
			Data.ExcelLoad(path);
		}
		
		/// <summary>
		/// Leaves fileName untouched when its bytes equal the temp file's and otherwise overwrites
		/// it; if fileName is missing, the copy creates it.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (File.Exists(fileName))
			{
				bool equal = true;
				
				BinaryReader fileReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempReader = new BinaryReader(File.OpenRead(tempFileName));
				
				if (fileReader.BaseStream.Length != tempReader.BaseStream.Length)
				{
					equal = false;
				}
				
				// Reached only with matching lengths, so tempReader never runs out before
				// fileReader.
				while (equal && fileReader.BaseStream.Length > fileReader.BaseStream.Position)
				{
					if (fileReader.ReadByte() != tempReader.ReadByte())
					{
						equal = false;
						break;
					}
				}
				
				fileReader.BaseStream.Close();
				tempReader.BaseStream.Close();
				
				if (!equal)
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}
		
		/// <summary>
		/// The table is written to a temporary file, which is closed before the comparison so its
		/// bytes are complete, and is removed afterwards.
		/// </summary>
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName ();
			FileStream stream = new FileStream (tempFileName, FileMode.Create);
			
			Data.WriteFile (stream);
			
			stream.Close ();
			
			CheckReplaceFile (tempFileName, Path.GetDirectoryName (path + "\\") + "\\" + GetFileName () + ".bytes");
			File.Delete(tempFileName);
		}

		public string GetFileName ()
		{
			return "X_Talent";
		}
		
		public void ReadFile (Stream stream, string language)
		{
			if (language.Length > 0)
			{
			}
			
			byte[] buffer = new byte[1024];
			Packet packet = new Packet ();
			PacketBuffer pbuffer = new PacketBuffer ();
			
			pbuffer.Init ();
			// Starts at 1 so the loop body runs. Read returning 0 at end of stream, or an
			// exception, ends the loop.
			int n = 1;
			while (n > 0)
			{
				try
				{
					n = stream.Read (buffer, 0, buffer.GetLength ( 0 ));
					pbuffer.addBuffer (buffer, n);
					// Each chunk is appended first, then every packet readPacket returns is turned
					// into a protocol object; only "TBL.X_Talent.Data" objects reach Data.Add.
					while (pbuffer.readPacket(ref packet))
					{
						Protocol proto = ProtocolBroker.createProtocol(packet);
						if (proto == null)
							break;
						switch( proto.repository_id() )
						{
						case "TBL.X_Talent.Data":
							Data.Add( (Data.Values)proto );
							break;
						default:
							break;
						}
					}
				} catch (Exception e)
				{
					// The error is printed, not rethrown, and rows already added remain.
					System.Console.WriteLine(e.ToString());
					n = 0;
				}
			}
			
			stream.Close ();
		}
	}
	
	public class Data
	{
		[System.Serializable]
		public class Values : Protocol
		{
			public int	id = 0;
			public int	talent_type = 0;
			public int	value = 0;
			public int	valueType = 0;
			public int	param = 0;
			public string	paramString = string.Empty;

			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				
				public Factory()
				{
				}
				/// <summary>
				/// Registers under "X_Talent" with 0 only while selfInstance is null, so repeat
				/// calls do nothing.
				/// </summary>
				public static void Init()
				{
					if (selfInstance != null)
						return;
					
					selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory (
						"X_Talent", 0, new Values.Factory());
				}
				
				public static Values.Factory Instance()
				{
					return selfInstance;
				}
				
				public override string repository_id()
				{
					return "TBL.X_Talent.Data";
				}
				
				public override Protocol Create()
				{
					return new Values();
				}
			}

			public Values()
			{
			}

			public override Protocol Create()
			{
				return new Values();
			}
			
			public override string repository_id()
			{
				return "TBL.X_Talent.Data";
			}
			
			public override void Init()
			{
				Init(this);
			}
			
			public static void Init(Values self)
			{
				self.id = 0;
				self.talent_type = 0;
				self.value = 0;
				self.valueType = 0;
				self.param = 0;
				self.paramString = string.Empty;
			}
			
			public override ProtocolFactory factoryObject()
			{
				return Values.Factory.Instance();
			}
			
			/// <summary>
			/// Every field is an int or a string, so plain assignment gives a copy that shares
			/// nothing mutable with arg.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				talent_type = arg.talent_type;
				value = arg.value;
				valueType = arg.valueType;
				param = arg.param;
				paramString = arg.paramString;
			}
			
			public bool Compare(Values arg)
			{
				bool _equal = true;
				_equal &= id == arg.id;
				_equal &= talent_type == arg.talent_type;
				_equal &= value == arg.value;
				_equal &= valueType == arg.valueType;
				_equal &= param == arg.param;
				_equal &= paramString == arg.paramString;
				return _equal;
			}
			
			/// <summary>
			/// Writes the protocol-level part, then the six fields; ReadPacket reads only the six
			/// fields.
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				Protocol.Write(packet, (Protocol)this);
				Write(packet, this);
			}
			
			public override void ReadPacket(Packet packet)
			{
				Values arg = this;
				Read(packet, ref arg);
			}
			
			/// <summary>
			/// The layout is id, talent_type, value, valueType, param, paramString, and Read uses
			/// the identical sequence.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.id);
				Protocol.Write(packet, arg.talent_type);
				Protocol.Write(packet, arg.value);
				Protocol.Write(packet, arg.valueType);
				Protocol.Write(packet, arg.param);
				Protocol.Write(packet, arg.paramString);
			}
			
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.id);
				Protocol.Read(packet, ref arg.talent_type);
				Protocol.Read(packet, ref arg.value);
				Protocol.Read(packet, ref arg.valueType);
				Protocol.Read(packet, ref arg.param);
				Protocol.Read(packet, ref arg.paramString);
			}
		}
		
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		
		public Data ()
		{
		}
		
		/// <summary>
		/// A repeated id keeps both rows in list and points map at the newer one.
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
			ExcelImporter loader = new ExcelImporter();
			try 
			{
				loader.Open(path);
				
				string[,] sheet = loader.GetSheet ("Data");
				
				list.Clear();

				// Rows before index 3 are skipped, and the loop ends at the first "EOF" or blank
				// first cell.
				for (row = 3; row < sheet.GetLength(0); ++row)
				{
					Values item = new Values();
					
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
						break;
					
					item.id = System.Convert.ToInt32(sheet[row, 0]);
					col++;
						
					// Column 1 is skipped; talent_type through paramString come from columns 2 to
					// 6.
					item.talent_type = System.Convert.ToInt32(sheet[row, 2]);
					col++;
						
					item.value = System.Convert.ToInt32(sheet[row, 3]);
					col++;
						
					item.valueType = System.Convert.ToInt32(sheet[row, 4]);
					col++;
						
					item.param = System.Convert.ToInt32(sheet[row, 5]);
					col++;
						
					item.paramString = System.Convert.ToString(sheet[row, 6]);
					col++;
						
					// A duplicate id is only reported on the console; the row is still added.
					foreach (Data.Values existing in list)
					{
						if (existing.id == item.id)
							Console.WriteLine("Data.id:" + existing.id.ToString() + ") Duplicated!!");
					}
					
					Add (item);
				}
			}
			catch (Exception e)
			{
				// Any failure in the try, such as a non-numeric cell, becomes one Exception naming
				// the one-based row.
				throw new Exception(" convert failure : excel(X_Talent).sheet(Data) row:" + (row+1).ToString () + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString ());
			}
			finally
			{
				loader.Dispose ();
			}
		}
		
		/// <summary>
		/// Rows are packed one after another in list order, with a single Packet cleared and
		/// refilled for each.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach (Values item_class in list)
			{
				packet.clear();
				item_class.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
