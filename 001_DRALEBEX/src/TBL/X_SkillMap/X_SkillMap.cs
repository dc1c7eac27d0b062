/*
 * Converts a skill-mapping spreadsheet into a packed binary table and loads it back, pairing each
 * skill_id with a map_skill_id. ExcelLoad fills the static list and map from the "Data" sheet.
 * Data.WriteFile packs each record, and Loader.WriteFile writes X_SkillMap.bytes only when the new
 * bytes differ from the file already there. ReadFile rebuilds the records from a stream using the
 * factory that Loader.Init registers, so Init has to be called before reading or loading.
 */
namespace TBL.X_SkillMap {
using System;

public class Loader : ReaL.ILoader {
	public Loader() {}
	/// <summary>
	/// Factory registration happens at most once; the list and map are cleared on every call.
	/// </summary>
	public void Init() {
		Data.Values.Factory.Init();
		Data.list.Clear();
		Data.map.Clear();
	}
	public void ExcelLoad(string path) {
		Data.ExcelLoad(path);
	}

	/// <summary>
	/// Leaves the target file as it is when its content equals the temp file byte for byte;
	/// otherwise the target is created or overwritten.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName) {
		if(System.IO.File.Exists(fileName)){
			bool isSame = true;
			System.IO.BinaryReader stream1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
			System.IO.BinaryReader stream2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
			if(stream1.BaseStream.Length != stream2.BaseStream.Length){
				isSame = false;
			}
			// The comparison stops at the first differing byte.
			while(isSame && stream1.BaseStream.Length > stream1.BaseStream.Position){
				if(stream1.ReadByte() != stream2.ReadByte()){
					isSame = false;
					break;
				}
			}
			stream1.BaseStream.Close();
			stream2.BaseStream.Close();
			if(!isSame){
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}else{
			System.IO.File.Copy(tempFileName, fileName, true);
		}
	}

	public void WriteFile(string path) {
		string tempFile = System.IO.Path.GetTempFileName();
		System.IO.FileStream stream = new System.IO.FileStream(tempFile, System.IO.FileMode.Create);
		Data.WriteFile(stream);
		stream.Close();
		// A path such as "D:\tables" becomes "D:\tables\", whose directory name is "D:\tables";
		// the output is then D:\tables\X_SkillMap.bytes.
		CheckReplaceFile(tempFile,System.IO.Path.GetDirectoryName(path + "\\") + "\\X_SkillMap.bytes");
		System.IO.File.Delete(tempFile);
	}
	public string GetFileName() {
		return("X_SkillMap");
	}
	public void ReadFile(System.IO.Stream stream, string language) {
		if(language.Length > 0) {
		}
		byte[] buffer = new byte[1024];
		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
		packet_buffer.Init();
		// The loop ends when Read returns 0 at end of stream, or when the catch sets length to 0.
		int length = 1;
		while(length > 0)
		{
			try
			{
				// Each 1024-byte chunk is appended to packet_buffer before any packet is extracted
				// from it.
				length = stream.Read(buffer, 0, buffer.GetLength(0));
				packet_buffer.addBuffer(buffer,length);
				while(packet_buffer.readPacket(ref packet))
				{
					ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);		
					if(protocol == null) break;
					switch(protocol.repository_id()) {
						// Only records tagged with this table's repository id are added; others
						// are ignored.
						case "TBL.X_SkillMap.Data":
							Data.Add((Data.Values)protocol);
							break;
					}
				}
			}
			catch(System.Exception p)
			{
				System.Console.WriteLine(p.ToString());
				// Reading stops after the first exception, keeping whatever was added before it.
				length = 0;
			}
		}
		stream.Close();
	}


}

public class Data {
	public Data() {}
	public static System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values>();
	public static System.Collections.Generic.Dictionary<int,Values> map = new System.Collections.Generic.Dictionary<int,Values>();
	public static void Add( Values item ) {
		list.Add(item);
		// Keyed by skill_id; a repeated skill_id overwrites the map entry, while the list keeps
		// both records.
		map[item.skill_id] = item;
	}
	public static void ExcelLoad(string path) {
		int r = 0;
		int c = 0;
		ExcelImporter excel = new ExcelImporter();
		try{
		excel.Open(path);
		string[,] data = excel.GetSheet("Data");
		list.Clear();
		// Data starts at row index 3. An empty or "EOF" first cell ends the table.
		for(r = 3;r < data.GetLength(0);r++) {
			Values v = new Values();
			if( data[r,0].ToUpper() == "EOF" || data[r,0].Length == 0 ) break;
			v.skill_id = Convert.ToInt32(data[r,0]);c++;
			v.map_skill_id = Convert.ToInt32(data[r,1]);c++;
			// Duplicates are printed but not rejected.
			foreach(Values value_id in list) { if(value_id.skill_id == v.skill_id) { System.Console.WriteLine("Data.skill_id:" + value_id.skill_id.ToString() + ") Duplicated!!"); } }
			Add(v);
		}
		} catch (Exception e ) {
			// Adds 1 to r for a 1-based row number, so r = 5 is shown as row 6; the column letter
			// is 'A' plus the count of converted cells.
			throw new Exception(" convert failure : excel(X_SkillMap).sheet(Data) row:" + (r + 1).ToString() + " col:" + Convert.ToChar(c + 65) + "\n" + e.ToString());
		} finally {
			excel.Dispose();
		}
	}
	
	public static void WriteFile(System.IO.Stream stream) {
		ReaL.Packet packet = new ReaL.Packet();
		foreach(Values item in Data.list) {
			packet.clear();
			item.WritePacket(packet);
			// Each record is written as its own packet, using exactly getPacketSize bytes of the
			// shared buffer.
			packet.setValidPacket(false);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
	[Serializable]
	public class Values : ReaL.Protocol {
		public Values() {}

		public int skill_id;
		public int map_skill_id;

		public override ReaL.Protocol Create(){return new Values();}
		public override string repository_id(){return "TBL.X_SkillMap.Data";}
		public override void Init() {
			Init(this);
		}
		public static void Init(Values self) {
			self.skill_id = 0;
			self.map_skill_id = 0;
		}
		public override ReaL.ProtocolFactory factoryObject(){return Factory.Instance();}
		public class Factory : ReaL.ProtocolFactory {
			public Factory() {}
			public static Factory selfInstance = null;
			public static void Init() {
				if(selfInstance != null) return;
				// Registration under "X_SkillMap" happens only when no instance is stored yet.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_SkillMap", 0, new Factory());
			}
			public static Factory Instance(){return selfInstance;}
			public override string repository_id(){return "TBL.X_SkillMap.Data";}
			public override ReaL.Protocol Create(){return new Values();}
		}
	
		public void CopyFrom(Values arg) {
			this.skill_id = arg.skill_id;
			this.map_skill_id = arg.map_skill_id;
		}
		/// <summary>
		/// Both fields are compared, and the result is true only when skill_id and map_skill_id
		/// both match.
		/// </summary>
		public bool Compare(Values arg) {
			bool isSame = true;
			isSame &= (this.skill_id == arg.skill_id);
			isSame &= (this.map_skill_id == arg.map_skill_id);
			return isSame;
		}
		public override void WritePacket(ReaL.Packet packet){
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet){
			Values _temp_ = this;
			Read(packet, ref _temp_);
		}
		/// <summary>
		/// Field order skill_id, map_skill_id must stay identical in Read.
		/// </summary>
		public static void Write(ReaL.Packet packet, Values arg) {
			ReaL.Protocol.Write(packet, arg.skill_id);
			ReaL.Protocol.Write(packet, arg.map_skill_id);
		}
		public static void Read(ReaL.Packet packet, ref Values arg) {
			ReaL.Protocol.Read(packet, ref arg.skill_id);
			ReaL.Protocol.Read(packet, ref arg.map_skill_id);
		}
	}
}

}
