/*
 * Loads the effect table from a spreadsheet, writes it as a packet file, and rebuilds the static
 * list and map of Data from that file. Loader drives the steps through ReaL.ILoader. Init
 * registers the factory and clears the collections, ExcelLoad and ReadFile fill them, and
 * WriteFile serializes them. ReadFile needs Init to have run so that ProtocolBroker can create
 * Data.Values. Unlike the integer-only tables, a row mixes integers, two strings and a two-slot
 * buffId array, and the array is written with a length prefix.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Effect
{
public class Loader : ReaL.ILoader
{
	public Loader() { }
	/// <summary>
	/// Registers the factory on the first call only, then empties list and map for a fresh load.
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
	/// Copies tempFileName over fileName when fileName does not exist, when the lengths differ, or
	/// when any byte differs. Otherwise the existing file stays as it is.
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
	/// The table is written to a temporary file and compared with "X_Effect.bytes" in the folder
	/// given by path, then the temporary file is removed.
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
		return "X_Effect";
	}
	
	/// <summary>
	/// Feeds 1024-byte chunks into a PacketBuffer and drains every packet it yields. Packets whose
	/// repository id is "TBL.X_Effect.Data" are added to Data, and any other id is ignored. On an
	/// exception the error is printed and reading stops.
	/// </summary>
	public void ReadFile(System.IO.Stream stream, string language) {
		if ( language.Length > 0 ) { 
		}
		byte[] buffer = new byte[ 1024 ];

		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
		packetBuffer.Init();

		int len = 1;

		while(len > 0) {
			try {
				len = stream.Read(buffer, 0, buffer.GetLength(0));
				packetBuffer.addBuffer(buffer, len);
				while(packetBuffer.readPacket(ref packet)) {
					ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
					if (protocol == null) break;
					switch(protocol.repository_id()) {
						case "TBL.X_Effect.Data":
							TBL.X_Effect.Data.Add( (TBL.X_Effect.Data.Values)protocol );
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
			return "TBL.X_Effect.Data";
		}
		public int			id;
		public int			type;
		public int			typeName;
		public int			defaultEquipped;
		public string			res = string.Empty;
		/// <summary>
		/// Fixed at two slots. CopyFrom, Compare and ExcelLoad all address indexes 0 and 1
		/// directly.
		/// </summary>
		public int[] 			buffId = new int[2];
		public string			IconName = string.Empty;

		public override void Init() {
			Data.Values.Init( this ); 
		}
		/// <summary>
		/// Resets the strings to empty and gives buffId a new zeroed two-element array.
		/// </summary>
		public static void Init(Data.Values self) {
			
			self.id			 = 0	;
			self.type			 = 0	;
			self.typeName			 = 0	;
			self.res			 = string.Empty	;
			self.defaultEquipped			 = 0	;
			self.buffId = new int[2];
			self.IconName			 = string.Empty	;
		}
		public override ReaL.ProtocolFactory factoryObject() {
			return Data.Values.Factory.Instance();
		}
		/// <summary>
		/// Copies the two buff ids into this object's own array instead of taking over arg's array.
		/// </summary>
		public void CopyFrom( Data.Values arg ) {
			id		= arg.id			;
			type		= arg.type			;
			typeName		= arg.typeName			;
			res		= arg.res			;
			defaultEquipped		= arg.defaultEquipped			;
			buffId[0]		= arg.buffId[0]			;
			buffId[1]		= arg.buffId[1]			;
			IconName		= arg.IconName			;
		}
		/// <summary>
		/// Strings are compared with ==, which for string compares contents. Every field is
		/// evaluated because &amp;= does not short-circuit.
		/// </summary>
		public bool Compare( Data.Values arg ) {
			bool compare_result = true;
			compare_result &= id == arg.id;
			compare_result &= type == arg.type;
			compare_result &= typeName == arg.typeName;
			compare_result &= res == arg.res;
			compare_result &= defaultEquipped == arg.defaultEquipped;
			compare_result &= buffId[0] == arg.buffId[0];
			compare_result &= buffId[1] == arg.buffId[1];
			compare_result &= IconName == arg.IconName;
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
		/// <summary>
		/// The field order is id, type, typeName, res, defaultEquipped, the buffId length followed
		/// by its items, and IconName. Read relies on exactly this sequence.
		/// </summary>
		public static void Write(ReaL.Packet packet, Data.Values arg) {
			ReaL.Protocol.Write(packet, arg.id);
			ReaL.Protocol.Write(packet, arg.type);
			ReaL.Protocol.Write(packet, arg.typeName);			ReaL.Protocol.Write(packet, arg.res);
			ReaL.Protocol.Write(packet, arg.defaultEquipped);
			ReaL.Protocol.Write(packet, arg.buffId.Length);
			foreach(int a in arg.buffId) {
				ReaL.Protocol.Write(packet, a);			}
			ReaL.Protocol.Write(packet, arg.IconName);		}
		public static void Read(ReaL.Packet packet, ref Data.Values arg) {
			ReaL.Protocol.Read(packet, ref arg.id);
			ReaL.Protocol.Read(packet, ref arg.type);
			ReaL.Protocol.Read(packet, ref arg.typeName);			ReaL.Protocol.Read(packet, ref arg.res);
			ReaL.Protocol.Read(packet, ref arg.defaultEquipped);
			// The count comes from the packet and decides how many slots of the existing buffId
			// array are filled. Write stores buffId.Length, which is 2 for arrays built here, so
			// both slots are refilled.
			int buffIdCount = 0;ReaL.Protocol.Read(packet, ref buffIdCount);
			for (int i = 0; i < buffIdCount; ++i) {
				ReaL.Protocol.Read(packet, ref arg.buffId[i]);			}
			ReaL.Protocol.Read(packet, ref arg.IconName);		}
		public class Factory : ReaL.ProtocolFactory {

			public override string repository_id() {
				return "TBL.X_Effect.Data";
			}
			public override ReaL.Protocol Create() {
				return new Data.Values();
			}
			public static void Init( ) {
				if (null != selfInstance) {
					return;
				}
				// Registers under "X_Effect" with 0. The cast keeps whatever factory
				// ProtocolBroker hands back.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "X_Effect", 0, new Factory() );
			}
			public static Factory Instance() {
				return selfInstance;
			}
			public static Factory selfInstance = null;
		}
	}
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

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
 
				// Skips rows 0 to 2, then stops at an "EOF" or empty id cell, or at the end of the
				// sheet.
				for (line = 3; line < sheet.GetLength(0); ++line) {
					Values value = new Values();
					col = 0;

					if (sheet[line, 0].ToUpper() == "EOF" ||  sheet[line, 0].Length == 0)
						break;
				
					value.id = System.Convert.ToInt32(sheet[line, 0]);
					++col;
					value.type = System.Convert.ToInt32(sheet[line, 1]);
					++col;
					value.typeName = System.Convert.ToInt32(sheet[line, 2]);
					++col;
					// Text cells go through Convert.ToString, so the cell text is stored as it is.
					value.res = System.Convert.ToString(sheet[line, 4]);
					++col;
					value.defaultEquipped = System.Convert.ToInt32(sheet[line, 5]);
					++col;
					value.buffId[0] = System.Convert.ToInt32(sheet[line, 6]);
					++col;
					value.buffId[1] = System.Convert.ToInt32(sheet[line, 7]);
					++col;
					value.IconName = System.Convert.ToString(sheet[line, 8]);
					++col;

					foreach (Values d in list) {
						// A duplicate id is only printed, and Add still takes the row.
						if (d.id == value.id) 							System.Console.WriteLine("Data.id:" + d.id + ") Duplicated!!");
					}

					Add(value);
				}
				
				} catch (Exception e) {
					// The error reports a 1-based row and turns col into a letter by adding 65, so
					// col 0 prints "A" and col 6 prints "G".
					throw new Exception(
						" convert failure : excel(X_Effect).sheet(Data) row:" + (line + 1) + " col:" + System.Convert.ToChar(col + 65) + 
						"\n" + e.ToString()
					);
				} finally {
					importer.Dispose();
				}
		}
		/// <summary>
		/// Each row in list is written as its own packet, reusing one cleared Packet object.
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
