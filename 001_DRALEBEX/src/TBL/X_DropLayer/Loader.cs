/*
 * Loads the drop-layer table from a spreadsheet, saves it as a packet file, and reads that file
 * back into the static list and map of Data. Loader is the ReaL.ILoader entry point. Init
 * registers the row factory and empties both collections, ExcelLoad and ReadFile fill them, and
 * WriteFile serializes them. Init has to run before ReadFile, because ProtocolBroker can only
 * rebuild Data.Values from packets whose factory is registered. Each row is a Data.Values holding
 * eight integer columns.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_DropLayer
{
public class Loader : ReaL.ILoader
{
	public Loader() { }
	/// <summary>
	/// Empties list and map so that a reload starts from nothing. The factory registers only on the
	/// first call.
	/// </summary>
	public void Init()
	{
		Data.Values.Factory.Init();
Data.list.Clear();
Data.map.Clear();
	}

	public void ExcelLoad(string path)
	{
		Data.ExcelLoad(path);
			
	}

	/// <summary>
	/// Overwrites fileName only when it is missing or its bytes differ from tempFileName, so an
	/// unchanged table leaves the existing file untouched. Lengths are compared first, and the
	/// byte-by-byte loop runs only when they are equal.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName)
	{
		if(System.IO.File.Exists(fileName))
		{
			bool isSame = true;
			System.IO.BinaryReader original = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
			System.IO.BinaryReader receive = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
		
			if(original.BaseStream.Length != receive.BaseStream.Length)
				isSame = false;
			while(isSame && original.BaseStream.Length > original.BaseStream.Position)
			{
				if(original.ReadByte() != receive.ReadByte())
				{
					isSame = false;
					break;
				}
			}
			original.BaseStream.Close();
			receive.BaseStream.Close();
		
			if(isSame == false)
				System.IO.File.Copy(tempFileName, fileName, true);
		}
		else // 신규 파일
		{
			System.IO.File.Copy(tempFileName, fileName, true);
		}
	}
		
	/// <summary>
	/// Serializes into a temporary file first and lets CheckReplaceFile decide whether to copy it.
	/// Appending a backslash makes GetDirectoryName return path itself, so "C:\out" becomes
	/// "C:\out\X_DropLayer.bytes". The temporary file is deleted after the compare-and-copy step.
	/// </summary>
	public void WriteFile(string path)
	{
		string tempFileName = System.IO.Path.GetTempFileName();
		System.IO.FileStream stream = new System.IO.FileStream( tempFileName, System.IO.FileMode.Create );
		
		Data.WriteFile(stream);
		stream.Close();
			
		CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + GetFileName() + ".bytes" );
		System.IO.File.Delete(tempFileName);
	}
		
	public string GetFileName() {
		return "X_DropLayer";
	}
	
	/// <summary>
	/// Reads the stream in 1024-byte chunks into a PacketBuffer. After each chunk, readPacket is
	/// called until it returns false. ProtocolBroker turns each packet it yields into a Protocol,
	/// and only those whose id is "TBL.X_DropLayer.Data" are added to Data.
	/// </summary>
	public void ReadFile(System.IO.Stream stream, string language) {
		if ( language.Length > 0 ) { 
		}
		byte[] buffer = new byte[ 1024 ];

		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
		packetBuffer.Init();

		int len = 1;

		// The loop ends when Read returns 0 at the end of the stream, or when an exception is
		// printed and len is forced to 0. A final 0-byte read still goes through addBuffer and
		// readPacket once.
		while(len > 0) {
			try {
				len = stream.Read(buffer, 0, buffer.GetLength(0));
				packetBuffer.addBuffer(buffer, len);
				while(packetBuffer.readPacket(ref packet)) {
					ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
					// A packet the broker cannot turn into a Protocol leaves the inner loop, and
					// the outer loop moves on to the next chunk.
					if (protocol == null) break;
					switch(protocol.repository_id()) {
						case "TBL.X_DropLayer.Data":
							TBL.X_DropLayer.Data.Add( (TBL.X_DropLayer.Data.Values)protocol );
							break;
						default:
							break;
					}
				}
			} catch (Exception e) {
				System.Console.WriteLine(e.ToString());
				len = 0;
			}
		}
		stream.Close();
	}
}
	public class Data {
		[System.Serializable]
	public class Values : ReaL.Protocol {
		public Values() {
		}
		public override ReaL.Protocol Create() {
			return new Data.Values();
		}
		public override string repository_id() {
			return "TBL.X_DropLayer.Data";
		}
		public int			id;
		public int			drop_layer_id;
		public int			layer_num;
		public int			drop_group_id;
		public int			group_pro;
		public int			special_group;
		public int			min_trigger_counter;
		public int			max_trigger_counter;

		public override void Init() {
			Data.Values.Init( this ); 
		}
		public static void Init(Data.Values self) {
			
			self.id			 = 0	;
			self.drop_layer_id			 = 0	;
			self.layer_num			 = 0	;
			self.drop_group_id			 = 0	;
			self.group_pro			 = 0	;
			self.special_group			 = 0	;
			self.min_trigger_counter			 = 0	;
			self.max_trigger_counter			 = 0	;
		}
		public override ReaL.ProtocolFactory factoryObject() {
			return Data.Values.Factory.Instance();
		}
		public void CopyFrom( Data.Values arg ) {
			id		= arg.id			;
			drop_layer_id		= arg.drop_layer_id			;
			layer_num		= arg.layer_num			;
			drop_group_id		= arg.drop_group_id			;
			group_pro		= arg.group_pro			;
			special_group		= arg.special_group			;
			min_trigger_counter		= arg.min_trigger_counter			;
			max_trigger_counter		= arg.max_trigger_counter			;
		}
		/// <summary>
		/// Checks all eight fields with &amp;=. The result is true only if every one of them
		/// matches.
		/// </summary>
		public bool Compare( Data.Values arg ) {
			bool compare_result = true;
			compare_result &= id == arg.id;
			compare_result &= drop_layer_id == arg.drop_layer_id;
			compare_result &= layer_num == arg.layer_num;
			compare_result &= drop_group_id == arg.drop_group_id;
			compare_result &= group_pro == arg.group_pro;
			compare_result &= special_group == arg.special_group;
			compare_result &= min_trigger_counter == arg.min_trigger_counter;
			compare_result &= max_trigger_counter == arg.max_trigger_counter;
			return compare_result;
		}
        public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet) {
			Data.Values self = this;
			Read(packet, ref self);
		}
		public static void Write(ReaL.Packet packet, Data.Values arg) {
			ReaL.Protocol.Write(packet, arg.id);
			ReaL.Protocol.Write(packet, arg.drop_layer_id);
			ReaL.Protocol.Write(packet, arg.layer_num);
			ReaL.Protocol.Write(packet, arg.drop_group_id);
			ReaL.Protocol.Write(packet, arg.group_pro);
			ReaL.Protocol.Write(packet, arg.special_group);
			ReaL.Protocol.Write(packet, arg.min_trigger_counter);
			ReaL.Protocol.Write(packet, arg.max_trigger_counter);
		}
		/// <summary>
		/// Must read the fields in exactly the order Write wrote them, or each later value lands in
		/// the wrong member.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref Data.Values arg) {
			ReaL.Protocol.Read(packet, ref arg.id);
			ReaL.Protocol.Read(packet, ref arg.drop_layer_id);
			ReaL.Protocol.Read(packet, ref arg.layer_num);
			ReaL.Protocol.Read(packet, ref arg.drop_group_id);
			ReaL.Protocol.Read(packet, ref arg.group_pro);
			ReaL.Protocol.Read(packet, ref arg.special_group);
			ReaL.Protocol.Read(packet, ref arg.min_trigger_counter);
			ReaL.Protocol.Read(packet, ref arg.max_trigger_counter);
		}
		public class Factory : ReaL.ProtocolFactory {

			public override string repository_id() {
				return "TBL.X_DropLayer.Data";
			}
			public override ReaL.Protocol Create() {
				return new Data.Values();
			}
			public static void Init( ) {
				if (null != selfInstance) {
					return;
				}
				// Registers under "X_DropLayer" with 0 and keeps the factory ProtocolBroker
				// returns. Later Init calls return before reaching this line.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "X_DropLayer", 0, new Factory() );
			}
			public static Factory Instance() {
				return selfInstance;
			}
			public static Factory selfInstance = null;
		}
	}
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// Add is shared by ExcelLoad and ReadFile. For a repeated id, list keeps both rows while
		/// map points to the later one.
		/// </summary>
		public static void Add(Values item) {
			list.Add( item );
			map[ item.id ] = item;
		}
		
		
		public static void ExcelLoad(string path) {
			int line = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open(path);
				string[,] sheet = importer.GetSheet("Data");
				list.Clear();
 
				// Data starts at row index 3. Reading stops at "EOF" in any case, at an empty id
				// cell, or at the last sheet row.
				for (line = 3; line < sheet.GetLength(0); ++line) {
					Values value = new Values();
					col = 0;

					if (sheet[line, 0].ToUpper() == "EOF" ||  sheet[line, 0].Length == 0)
						break;
				
					value.id = System.Convert.ToInt32(sheet[line, 0]);
					++col;
					value.drop_layer_id = System.Convert.ToInt32(sheet[line, 1]);
					++col;
					value.layer_num = System.Convert.ToInt32(sheet[line, 2]);
					++col;
					value.drop_group_id = System.Convert.ToInt32(sheet[line, 3]);
					++col;
					value.group_pro = System.Convert.ToInt32(sheet[line, 4]);
					++col;
					value.special_group = System.Convert.ToInt32(sheet[line, 5]);
					++col;
					value.min_trigger_counter = System.Convert.ToInt32(sheet[line, 6]);
					++col;
					value.max_trigger_counter = System.Convert.ToInt32(sheet[line, 7]);
					++col;

					// A duplicate id is only reported on the console. The row is still added.
					foreach (Values d in list) {
						if (d.id == value.id) 							System.Console.WriteLine("Data.id:" + d.id + ") Duplicated!!");
					}

					Add(value);
				}
				
				} catch (Exception e) {
					// For example, a bad max_trigger_counter value reaches here with col 7 and is
					// reported as column "H", with row shown as line + 1.
					throw new Exception(
						" convert failure : excel(X_DropLayer).sheet(Data) row:" + (line + 1) + " col:" + System.Convert.ToChar(col + 65) + 
						"\n" + e.ToString()
					);
				} finally {
					importer.Dispose();
				}
		}
		/// <summary>
		/// Writes one packet per row of list, in list order, reusing a single Packet object that is
		/// cleared each time.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach (Values d in list) {
				packet.clear();
				d.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
