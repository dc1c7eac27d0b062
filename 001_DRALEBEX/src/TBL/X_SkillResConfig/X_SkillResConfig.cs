/*
 * Converts a skill-resource configuration spreadsheet into a packed binary table and reads it
 * back, keying each record by its name string. ExcelLoad parses the "Data" sheet into the static
 * list and map. Data.WriteFile packs each record, and Loader.WriteFile replaces
 * X_SkillResConfig.bytes only when the packed bytes change. ReadFile rebuilds Values from a stream
 * through the factory that Loader.Init registers, and Init also clears the collections, so it
 * comes before any load.
 */
namespace TBL.X_SkillResConfig {
using System;

public class Loader : ReaL.ILoader {
	public Loader() {}
	/// <summary>
	/// Registers the factory on the first call only, then drops all records from the list and the
	/// name map.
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
	/// Copies when the target is absent, differs in size, or differs in any byte; identical content
	/// is not rewritten.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName) {
		if(System.IO.File.Exists(fileName)){
			bool isSame = true;
			System.IO.BinaryReader stream1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
			System.IO.BinaryReader stream2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
			if(stream1.BaseStream.Length != stream2.BaseStream.Length){
				isSame = false;
			}
			// Both files are compared byte by byte up to their common length.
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
		// For path "E:\res" the target becomes E:\res\X_SkillResConfig.bytes, because the appended
		// separator keeps "res" as the directory.
		CheckReplaceFile(tempFile,System.IO.Path.GetDirectoryName(path + "\\") + "\\X_SkillResConfig.bytes");
		System.IO.File.Delete(tempFile);
	}
	public string GetFileName() {
		return("X_SkillResConfig");
	}
	public void ReadFile(System.IO.Stream stream, string language) {
		if(language.Length > 0) {
		}
		byte[] buffer = new byte[1024];
		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
		packet_buffer.Init();
		// Nonzero only to enter the loop; zero from Read or from the catch ends it.
		int length = 1;
		while(length > 0)
		{
			try
			{
				// Chunks of up to 1024 bytes are added to packet_buffer, which yields packets
				// through readPacket until it has none ready.
				length = stream.Read(buffer, 0, buffer.GetLength(0));
				packet_buffer.addBuffer(buffer,length);
				while(packet_buffer.readPacket(ref packet))
				{
					ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);		
					// A packet that cannot be turned into a protocol ends parsing for the current
					// chunk.
					if(protocol == null) break;
					switch(protocol.repository_id()) {
						case "TBL.X_SkillResConfig.Data":
							Data.Add((Data.Values)protocol);
							break;
					}
				}
			}
			catch(System.Exception p)
			{
				System.Console.WriteLine(p.ToString());
				// The error is printed, and reading stops with the records gathered so far.
				length = 0;
			}
		}
		stream.Close();
	}


}

public class Data {
	public Data() {}
	public static System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values>();
	public static System.Collections.Generic.Dictionary<string,Values> map = new System.Collections.Generic.Dictionary<string,Values>();
	public static void Add( Values item ) {
		list.Add(item);
		// The map uses the default case-sensitive string comparer, so "Hit" and "hit" are separate
		// keys; a repeated name replaces the earlier map entry.
		map[item.name] = item;
	}
	public static void ExcelLoad(string path) {
		int r = 0;
		int c = 0;
		ExcelImporter excel = new ExcelImporter();
		try{
		excel.Open(path);
		string[,] data = excel.GetSheet("Data");
		list.Clear();
		// Rows 0 to 2 are skipped. Because an empty first cell ends the loop, no record loaded
		// from the sheet has an empty name.
		for(r = 3;r < data.GetLength(0);r++) {
			Values v = new Values();
			if( data[r,0].ToUpper() == "EOF" || data[r,0].Length == 0 ) break;
			v.name = Convert.ToString(data[r,0]);c++;
			v.loop = Convert.ToInt32(data[r,1]);c++;
			// Convert.ToSingle parses with the current culture, so a decimal such as "0.5" is read
			// according to the machine's number format.
			v.trigger_time = Convert.ToSingle(data[r,2]);c++;
			v.during = Convert.ToSingle(data[r,3]);c++;
			v.audio = Convert.ToString(data[r,4]);c++;
			v.auto_stop = Convert.ToInt32(data[r,5]);c++;
			v.reserve = Convert.ToInt32(data[r,6]);c++;
			// Names are compared with ==, so the match is case-sensitive. A duplicate is printed
			// and still added.
			foreach(Values value_id in list) { if(value_id.name == v.name) { System.Console.WriteLine("Data.name:" + value_id.name + ") Duplicated!!"); } }
			Add(v);
		}
		} catch (Exception e ) {
			// The row is shown 1-based (r = 3 gives row 4); the letter is 'A' advanced by the
			// count of cells converted so far.
			throw new Exception(" convert failure : excel(X_SkillResConfig).sheet(Data) row:" + (r + 1).ToString() + " col:" + Convert.ToChar(c + 65) + "\n" + e.ToString());
		} finally {
			excel.Dispose();
		}
	}
	
	public static void WriteFile(System.IO.Stream stream) {
		ReaL.Packet packet = new ReaL.Packet();
		foreach(Values item in Data.list) {
			packet.clear();
			item.WritePacket(packet);
			// The shared packet is cleared per record, so each write holds exactly one record.
			packet.setValidPacket(false);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
	[Serializable]
	public class Values : ReaL.Protocol {
		public Values() {}

		/// <summary>
		/// Strings start empty rather than null, and Init restores that.
		/// </summary>
		public string name = string.Empty;
		public int loop;
		public float trigger_time;
		public float during;
		public string audio = string.Empty;
		public int auto_stop;
		public int reserve;

		public override ReaL.Protocol Create(){return new Values();}
		public override string repository_id(){return "TBL.X_SkillResConfig.Data";}
		public override void Init() {
			Init(this);
		}
		public static void Init(Values self) {
			self.name = string.Empty;
			self.loop = 0;
			self.trigger_time = 0f;
			self.during = 0f;
			self.audio = string.Empty;
			self.auto_stop = 0;
			self.reserve = 0;
		}
		public override ReaL.ProtocolFactory factoryObject(){return Factory.Instance();}
		public class Factory : ReaL.ProtocolFactory {
			public Factory() {}
			public static Factory selfInstance = null;
			public static void Init() {
				if(selfInstance != null) return;
				// Registers under "X_SkillResConfig" only while no instance is stored.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_SkillResConfig", 0, new Factory());
			}
			public static Factory Instance(){return selfInstance;}
			public override string repository_id(){return "TBL.X_SkillResConfig.Data";}
			public override ReaL.Protocol Create(){return new Values();}
		}
	
		public void CopyFrom(Values arg) {
			this.name = arg.name;
			this.loop = arg.loop;
			this.trigger_time = arg.trigger_time;
			this.during = arg.during;
			this.audio = arg.audio;
			this.auto_stop = arg.auto_stop;
			this.reserve = arg.reserve;
		}
		/// <summary>
		/// Floats are compared exactly with ==, so 0.1f and 0.1000001f differ. Strings are compared
		/// by value.
		/// </summary>
		public bool Compare(Values arg) {
			bool isSame = true;
			isSame &= (this.name == arg.name);
			isSame &= (this.loop == arg.loop);
			isSame &= (this.trigger_time == arg.trigger_time);
			isSame &= (this.during == arg.during);
			isSame &= (this.audio == arg.audio);
			isSame &= (this.auto_stop == arg.auto_stop);
			isSame &= (this.reserve == arg.reserve);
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
		/// Seven fields are written in a fixed order, which Read mirrors; reordering one side
		/// breaks reading of existing .bytes files.
		/// </summary>
		public static void Write(ReaL.Packet packet, Values arg) {
			ReaL.Protocol.Write(packet, arg.name);
			ReaL.Protocol.Write(packet, arg.loop);
			ReaL.Protocol.Write(packet, arg.trigger_time);
			ReaL.Protocol.Write(packet, arg.during);
			ReaL.Protocol.Write(packet, arg.audio);
			ReaL.Protocol.Write(packet, arg.auto_stop);
			ReaL.Protocol.Write(packet, arg.reserve);
		}
		public static void Read(ReaL.Packet packet, ref Values arg) {
			ReaL.Protocol.Read(packet, ref arg.name);
			ReaL.Protocol.Read(packet, ref arg.loop);
			ReaL.Protocol.Read(packet, ref arg.trigger_time);
			ReaL.Protocol.Read(packet, ref arg.during);
			ReaL.Protocol.Read(packet, ref arg.audio);
			ReaL.Protocol.Read(packet, ref arg.auto_stop);
			ReaL.Protocol.Read(packet, ref arg.reserve);
		}
	}
}

}
