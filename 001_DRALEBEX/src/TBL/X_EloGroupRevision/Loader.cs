/*
 * Loads the Elo group revision table, where each row pairs an integer id with a float revision. It
 * turns the spreadsheet into the static list and map of Data, writes them as a packet file, and
 * reads that file back. Loader implements ReaL.ILoader. Init registers Data.Values.Factory with
 * ProtocolBroker and clears the collections, which ReadFile depends on to rebuild rows from
 * packets. WriteFile replaces the target .bytes file only when its content changes.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_EloGroupRevision
{
public class Loader : ReaL.ILoader
{
	public Loader() { }
	/// <summary>
	/// The first call registers the factory. Every call empties list and map.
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
	/// Byte-compares the new file with the current one and copies only on a difference or when the
	/// target is missing, so an unchanged table keeps its old file.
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
	/// The path "C:\out" yields "C:\out\X_EloGroupRevision.bytes", because GetDirectoryName of
	/// "C:\out\" is "C:\out".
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
		return "X_EloGroupRevision";
	}
	
	/// <summary>
	/// Drains the PacketBuffer after every 1024-byte chunk and adds each
	/// "TBL.X_EloGroupRevision.Data" protocol to Data. A null protocol leaves the inner loop for
	/// that chunk, and an exception ends reading. The stream is closed at the end.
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
						case "TBL.X_EloGroupRevision.Data":
							TBL.X_EloGroupRevision.Data.Add( (TBL.X_EloGroupRevision.Data.Values)protocol );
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
			return "TBL.X_EloGroupRevision.Data";
		}
		public int			id;
		/// <summary>
		/// A single-precision value. Compare checks it with exact ==, so two revisions match only
		/// when they are bit-for-bit equal numbers.
		/// </summary>
		public float			revision;

		public override void Init() {
			Data.Values.Init( this ); 
		}
		public static void Init(Data.Values self) {
			
			self.id			 = 0	;
			self.revision			 = 0f	;
		}
		public override ReaL.ProtocolFactory factoryObject() {
			return Data.Values.Factory.Instance();
		}
		public void CopyFrom( Data.Values arg ) {
			id		= arg.id			;
			revision		= arg.revision			;
		}
		public bool Compare( Data.Values arg ) {
			bool compare_result = true;
			compare_result &= id == arg.id;
			compare_result &= revision == arg.revision;
			return compare_result;
		}
        /// <summary>
        /// The base Protocol part is written, then id and revision in that order.
        /// </summary>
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
			ReaL.Protocol.Write(packet, arg.revision);
		}
		/// <summary>
		/// Reads id and then revision, mirroring Write.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref Data.Values arg) {
			ReaL.Protocol.Read(packet, ref arg.id);
			ReaL.Protocol.Read(packet, ref arg.revision);
		}
		public class Factory : ReaL.ProtocolFactory {

			public override string repository_id() {
				return "TBL.X_EloGroupRevision.Data";
			}
			public override ReaL.Protocol Create() {
				return new Data.Values();
			}
			public static void Init( ) {
				if (null != selfInstance) {
					return;
				}
				// Registers once under "X_EloGroupRevision" with 0. Instance stays null until
				// then.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "X_EloGroupRevision", 0, new Factory() );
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
		/// For a repeated id, list holds both rows and map keeps the later one.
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
 
				// Starts at row index 3 and ends at an "EOF" or empty id cell, or at the last row.
				for (line = 3; line < sheet.GetLength(0); ++line) {
					Values value = new Values();
					col = 0;

					if (sheet[line, 0].ToUpper() == "EOF" ||  sheet[line, 0].Length == 0)
						break;
				
					value.id = System.Convert.ToInt32(sheet[line, 0]);
					++col;
					// Convert.ToSingle parses with the current culture, so the decimal separator
					// in the cell must match it.
					value.revision = System.Convert.ToSingle(sheet[line, 1]);
					++col;

					foreach (Values d in list) {
						if (d.id == value.id) 							System.Console.WriteLine("Data.id:" + d.id + ") Duplicated!!");
					}

					Add(value);
				}
				
				} catch (Exception e) {
					// A failed revision cell has col 1 and is reported as column "B", with row
					// shown as line + 1.
					throw new Exception(
						" convert failure : excel(X_EloGroupRevision).sheet(Data) row:" + (line + 1) + " col:" + System.Convert.ToChar(col + 65) + 
						"\n" + e.ToString()
					);
				} finally {
					importer.Dispose();
				}
		}
		/// <summary>
		/// Writes one packet per row in list order, clearing the shared Packet each time.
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
