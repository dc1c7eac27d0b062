/*
 * Loads, stores and serializes the X_StaticText table, where each row is an integer id with twelve
 * string columns. Loader is the entry point. Init registers the Values factory and empties the
 * store, ExcelLoad fills Data from a spreadsheet, and WriteFile packs Data.list into a .bytes
 * file, replacing the target only when its bytes changed. ReadFile rebuilds Data from such a
 * stream. Data.list and Data.map are static, so every Loader instance works on the same rows.
 */
namespace TBL.X_StaticText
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
		/// Registers the factory with ProtocolBroker, which ReadFile asks to build each record, and
		/// empties both list and map; ExcelLoad itself clears only list.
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
		/// Copies the temp file over fileName only when fileName is missing or differs, so an
		/// unchanged table leaves the target file and its timestamp untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (File.Exists(fileName))
			{
				bool equal = true;
				
				BinaryReader fileReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempReader = new BinaryReader(File.OpenRead(tempFileName));
				
				// Different lengths already mean different content, and the byte loop below is
				// skipped entirely.
				if (fileReader.BaseStream.Length != tempReader.BaseStream.Length)
				{
					equal = false;
				}
				
				// Runs only when the lengths match, so both readers reach their end together; the
				// first differing byte ends the comparison.
				while (equal && fileReader.BaseStream.Length > fileReader.BaseStream.Position)
				{
					if (fileReader.ReadByte() != tempReader.ReadByte())
					{
						equal = false;
						break;
					}
				}
				
				// Both files are closed before File.Copy, which could fail to overwrite a file
				// this process still holds open.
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
		/// Writes into a fresh temporary file and closes it so all bytes are flushed before
		/// CheckReplaceFile compares them; the temp file is deleted afterwards.
		/// </summary>
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName ();
			FileStream stream = new FileStream (tempFileName, FileMode.Create);
			
			Data.WriteFile (stream);
			
			stream.Close ();
			
			// Appending a backslash makes GetDirectoryName return path itself: "C:\out" becomes
			// "C:\out\", whose directory is "C:\out", giving "C:\out\X_StaticText.bytes".
			CheckReplaceFile (tempFileName, Path.GetDirectoryName (path + "\\") + "\\" + GetFileName () + ".bytes");
			File.Delete(tempFileName);
		}

		public string GetFileName ()
		{
			return "X_StaticText";
		}
		
		/// <summary>
		/// Reads the stream to its end in 1024-byte chunks, hands each chunk to the PacketBuffer
		/// and drains every packet readPacket yields, so the buffer gathers bytes across reads.
		/// Records with this table's repository_id go to Data.Add and others are skipped. The
		/// stream is closed here.
		/// </summary>
		public void ReadFile (Stream stream, string language)
		{
			if (language.Length > 0)
			{
			}
			
			byte[] buffer = new byte[1024];
			Packet packet = new Packet ();
			PacketBuffer pbuffer = new PacketBuffer ();
			
			pbuffer.Init ();
			int n = 1;
			while (n > 0)
			{
				try
				{
					n = stream.Read (buffer, 0, buffer.GetLength ( 0 ));
					pbuffer.addBuffer (buffer, n);
					while (pbuffer.readPacket(ref packet))
					{
						Protocol proto = ProtocolBroker.createProtocol(packet);
						// A null result ends only the current drain; the outer loop keeps reading
						// chunks.
						if (proto == null)
							break;
						switch( proto.repository_id() )
						{
						// Must match Values.repository_id exactly, and the cast below relies on
						// that match.
						case "TBL.X_StaticText.Data":
							Data.Add( (Data.Values)proto );
							break;
						default:
							break;
						}
					}
				} catch (Exception e)
				{
					System.Console.WriteLine(e.ToString());
					// Any exception is printed and stops reading; records added before it stay in
					// Data.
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
			public string	CN = string.Empty;
			public string	EN = string.Empty;
			public string	TR = string.Empty;
			public string	ES = string.Empty;
			public string	RU = string.Empty;
			public string	PT = string.Empty;
			public string	PL = string.Empty;
			public string	KP = string.Empty;
			public string	JP = string.Empty;
			public string	IT = string.Empty;
			public string	DE = string.Empty;
			public string	FR = string.Empty;

			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				
				public Factory()
				{
				}
				/// <summary>
				/// Returns at once after the first call, so registration under "X_StaticText" with
				/// 0 happens only while selfInstance is null.
				/// </summary>
				public static void Init()
				{
					if (selfInstance != null)
						return;
					
					selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory (
						"X_StaticText", 0, new Values.Factory());
				}
				
				public static Values.Factory Instance()
				{
					return selfInstance;
				}
				
				public override string repository_id()
				{
					return "TBL.X_StaticText.Data";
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
				return "TBL.X_StaticText.Data";
			}
			
			public override void Init()
			{
				Init(this);
			}
			
			/// <summary>
			/// Resets id to 0 and every text column to an empty string.
			/// </summary>
			public static void Init(Values self)
			{
				self.id = 0;
				self.CN = string.Empty;
				self.EN = string.Empty;
				self.TR = string.Empty;
				self.ES = string.Empty;
				self.RU = string.Empty;
				self.PT = string.Empty;
				self.PL = string.Empty;
				self.KP = string.Empty;
				self.JP = string.Empty;
				self.IT = string.Empty;
				self.DE = string.Empty;
				self.FR = string.Empty;
			}
			
			public override ProtocolFactory factoryObject()
			{
				return Values.Factory.Instance();
			}
			
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				CN = arg.CN;
				EN = arg.EN;
				TR = arg.TR;
				ES = arg.ES;
				RU = arg.RU;
				PT = arg.PT;
				PL = arg.PL;
				KP = arg.KP;
				JP = arg.JP;
				IT = arg.IT;
				DE = arg.DE;
				FR = arg.FR;
			}
			
			/// <summary>
			/// Compares all thirteen fields, with strings by value; &amp;= keeps evaluating after a
			/// mismatch.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool _equal = true;
				_equal &= id == arg.id;
				_equal &= CN == arg.CN;
				_equal &= EN == arg.EN;
				_equal &= TR == arg.TR;
				_equal &= ES == arg.ES;
				_equal &= RU == arg.RU;
				_equal &= PT == arg.PT;
				_equal &= PL == arg.PL;
				_equal &= KP == arg.KP;
				_equal &= JP == arg.JP;
				_equal &= IT == arg.IT;
				_equal &= DE == arg.DE;
				_equal &= FR == arg.FR;
				return _equal;
			}
			
			/// <summary>
			/// The protocol-level part comes first through the Protocol overload; ReadPacket reads
			/// back only what Write emits.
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
			/// Emits id and then the twelve strings in declaration order; Read follows the same
			/// order.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.id);
				Protocol.Write(packet, arg.CN);
				Protocol.Write(packet, arg.EN);
				Protocol.Write(packet, arg.TR);
				Protocol.Write(packet, arg.ES);
				Protocol.Write(packet, arg.RU);
				Protocol.Write(packet, arg.PT);
				Protocol.Write(packet, arg.PL);
				Protocol.Write(packet, arg.KP);
				Protocol.Write(packet, arg.JP);
				Protocol.Write(packet, arg.IT);
				Protocol.Write(packet, arg.DE);
				Protocol.Write(packet, arg.FR);
			}
			
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.id);
				Protocol.Read(packet, ref arg.CN);
				Protocol.Read(packet, ref arg.EN);
				Protocol.Read(packet, ref arg.TR);
				Protocol.Read(packet, ref arg.ES);
				Protocol.Read(packet, ref arg.RU);
				Protocol.Read(packet, ref arg.PT);
				Protocol.Read(packet, ref arg.PL);
				Protocol.Read(packet, ref arg.KP);
				Protocol.Read(packet, ref arg.JP);
				Protocol.Read(packet, ref arg.IT);
				Protocol.Read(packet, ref arg.DE);
				Protocol.Read(packet, ref arg.FR);
			}
		}
		
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		
		public Data ()
		{
		}
		
		/// <summary>
		/// A later row with a repeated id replaces the map entry, while list keeps every row.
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

				// Data begins at row index 3, so a failure on the first data row is reported as
				// row 4.
				for (row = 3; row < sheet.GetLength(0); ++row)
				{
					Values item = new Values();
					
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
						break;
					
					item.id = System.Convert.ToInt32(sheet[row, 0]);
					col++;
						
					// Column 1 is not read; the text columns come from columns 2 to 13.
					item.CN = System.Convert.ToString(sheet[row, 2]);
					col++;
						
					item.EN = System.Convert.ToString(sheet[row, 3]);
					col++;
						
					item.TR = System.Convert.ToString(sheet[row, 4]);
					col++;
						
					item.ES = System.Convert.ToString(sheet[row, 5]);
					col++;
						
					item.RU = System.Convert.ToString(sheet[row, 6]);
					col++;
						
					item.PT = System.Convert.ToString(sheet[row, 7]);
					col++;
						
					item.PL = System.Convert.ToString(sheet[row, 8]);
					col++;
						
					item.KP = System.Convert.ToString(sheet[row, 9]);
					col++;
						
					item.JP = System.Convert.ToString(sheet[row, 10]);
					col++;
						
					item.IT = System.Convert.ToString(sheet[row, 11]);
					col++;
						
					item.DE = System.Convert.ToString(sheet[row, 12]);
					col++;
						
					item.FR = System.Convert.ToString(sheet[row, 13]);
					col++;
						
					// Duplicate ids are logged, not rejected.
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
				// Rethrows as a single Exception carrying the one-based row and the inner
				// exception's full text.
				throw new Exception(" convert failure : excel(X_StaticText).sheet(Data) row:" + (row+1).ToString () + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString ());
			}
			finally
			{
				loader.Dispose ();
			}
		}
		
		/// <summary>
		/// Each row becomes one packet, written straight after the previous one in list order,
		/// using a single Packet that is cleared and refilled.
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
