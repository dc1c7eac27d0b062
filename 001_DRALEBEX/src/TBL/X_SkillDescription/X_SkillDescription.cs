/*
 * Converts a skill-description spreadsheet into a packed binary table and reads that table back
 * into memory. Data.ExcelLoad fills the static list and map from the "Data" sheet. Data.WriteFile
 * serializes each Values record as a packet, and Loader.WriteFile puts those packets in a temp
 * file that replaces X_SkillDescription.bytes only when the bytes differ. Loader.ReadFile goes the
 * other way, turning packets from a stream into Values through the registered factory. Loader.Init
 * must run first, because it registers the factory and empties the shared static collections.
 */
namespace TBL.X_SkillDescription {
using System;

public class Loader : ReaL.ILoader {
	public Loader() {}
	/// <summary>
	/// Registers the factory once, then empties both static collections so that a reload does not
	/// append to the previous table.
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
	/// Overwrites fileName only when it is missing or differs in length or in any byte, so an
	/// unchanged table leaves the existing file untouched.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName) {
		if(System.IO.File.Exists(fileName)){
			bool isSame = true;
			System.IO.BinaryReader stream1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
			System.IO.BinaryReader stream2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
			if(stream1.BaseStream.Length != stream2.BaseStream.Length){
				isSame = false;
			}
			// The lengths are known to be equal here, so reading up to stream1's end never runs
			// past stream2's end.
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
		// Appending a separator before GetDirectoryName keeps the last folder: "C:\out" becomes
		// "C:\out\", which yields "C:\out", so the table is written as
		// C:\out\X_SkillDescription.bytes.
		CheckReplaceFile(tempFile,System.IO.Path.GetDirectoryName(path + "\\") + "\\X_SkillDescription.bytes");
		System.IO.File.Delete(tempFile);
	}
	public string GetFileName() {
		return("X_SkillDescription");
	}
	public void ReadFile(System.IO.Stream stream, string language) {
		if(language.Length > 0) {
		}
		byte[] buffer = new byte[1024];
		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
		packet_buffer.Init();
		// Set to 1 only so that the loop runs once; Read returns 0 at end of stream, and that ends
		// the loop.
		int length = 1;
		while(length > 0)
		{
			try
			{
				// Reads up to 1024 bytes per pass, then polls readPacket until it reports no
				// further packet, so parsing resumes after the next chunk is added.
				length = stream.Read(buffer, 0, buffer.GetLength(0));
				packet_buffer.addBuffer(buffer,length);
				while(packet_buffer.readPacket(ref packet))
				{
					ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);		
					// A packet the broker cannot turn into a protocol stops parsing for this
					// chunk; packets with any other repository id pass through the switch unused.
					if(protocol == null) break;
					switch(protocol.repository_id()) {
						case "TBL.X_SkillDescription.Data":
							Data.Add((Data.Values)protocol);
							break;
					}
				}
			}
			catch(System.Exception p)
			{
				System.Console.WriteLine(p.ToString());
				// Any exception is printed and ends the reading; records added before it stay in
				// Data.
				length = 0;
			}
		}
		// The stream is closed here, so the caller cannot reuse it.
		stream.Close();
	}


}

public class Data {
	public Data() {}
	public static System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values>();
	public static System.Collections.Generic.Dictionary<int,Values> map = new System.Collections.Generic.Dictionary<int,Values>();
	/// <summary>
	/// list keeps sheet or stream order; map is keyed by id, and a later record with the same id
	/// replaces the earlier entry.
	/// </summary>
	public static void Add( Values item ) {
		list.Add(item);
		map[item.id] = item;
	}
	public static void ExcelLoad(string path) {
		int r = 0;
		int c = 0;
		ExcelImporter excel = new ExcelImporter();
		try{
		excel.Open(path);
		string[,] data = excel.GetSheet("Data");
		list.Clear();
		// Rows 0 to 2 are skipped. Reading stops at the first row whose first cell is empty or
		// reads "EOF" in any letter case.
		for(r = 3;r < data.GetLength(0);r++) {
			Values v = new Values();
			if( data[r,0].ToUpper() == "EOF" || data[r,0].Length == 0 ) break;
			v.id = Convert.ToInt32(data[r,0]);c++;
			v.description = Convert.ToInt32(data[r,1]);c++;
			v.context = Convert.ToInt32(data[r,2]);c++;
			// A duplicate id is only reported; the row is still added to the list and takes over
			// the map entry.
			foreach(Values value_id in list) { if(value_id.id == v.id) { System.Console.WriteLine("Data.id:" + value_id.id.ToString() + ") Duplicated!!"); } }
			Add(v);
		}
		} catch (Exception e ) {
			// The row is reported 1-based, so r = 3 prints row 4. c, the number of cells converted
			// so far, becomes a letter by adding 65, so 0 gives 'A'.
			throw new Exception(" convert failure : excel(X_SkillDescription).sheet(Data) row:" + (r + 1).ToString() + " col:" + Convert.ToChar(c + 65) + "\n" + e.ToString());
		} finally {
			excel.Dispose();
		}
	}
	
	/// <summary>
	/// One packet is reused: it is cleared before each record, and only its first getPacketSize
	/// bytes are written.
	/// </summary>
	public static void WriteFile(System.IO.Stream stream) {
		ReaL.Packet packet = new ReaL.Packet();
		foreach(Values item in Data.list) {
			packet.clear();
			item.WritePacket(packet);
			packet.setValidPacket(false);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
	[Serializable]
	public class Values : ReaL.Protocol {
		public Values() {}

		public int id;
		public int description;
		public int context;

		public override ReaL.Protocol Create(){return new Values();}
		public override string repository_id(){return "TBL.X_SkillDescription.Data";}
		public override void Init() {
			Init(this);
		}
		public static void Init(Values self) {
			self.id = 0;
			self.description = 0;
			self.context = 0;
		}
		public override ReaL.ProtocolFactory factoryObject(){return Factory.Instance();}
		public class Factory : ReaL.ProtocolFactory {
			public Factory() {}
			public static Factory selfInstance = null;
			public static void Init() {
				// Later calls keep the first registered instance, so Init can be called on every
				// load.
				if(selfInstance != null) return;
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_SkillDescription", 0, new Factory());
			}
			/// <summary>
			/// Returns null until Init has run, and factoryObject passes that null on.
			/// </summary>
			public static Factory Instance(){return selfInstance;}
			public override string repository_id(){return "TBL.X_SkillDescription.Data";}
			public override ReaL.Protocol Create(){return new Values();}
		}
	
		public void CopyFrom(Values arg) {
			this.id = arg.id;
			this.description = arg.description;
			this.context = arg.context;
		}
		/// <summary>
		/// &amp;= checks every field; the result is true only when all three match.
		/// </summary>
		public bool Compare(Values arg) {
			bool isSame = true;
			isSame &= (this.id == arg.id);
			isSame &= (this.description == arg.description);
			isSame &= (this.context == arg.context);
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
		/// Fields are written in the order id, description, context, which Read must follow
		/// exactly.
		/// </summary>
		public static void Write(ReaL.Packet packet, Values arg) {
			ReaL.Protocol.Write(packet, arg.id);
			ReaL.Protocol.Write(packet, arg.description);
			ReaL.Protocol.Write(packet, arg.context);
		}
		public static void Read(ReaL.Packet packet, ref Values arg) {
			ReaL.Protocol.Read(packet, ref arg.id);
			ReaL.Protocol.Read(packet, ref arg.description);
			ReaL.Protocol.Read(packet, ref arg.context);
		}
	}
}

}
