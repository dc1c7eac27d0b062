/*
 * Loads and saves the skin table: Init registers the record factory and clears the static
 * collections, ExcelLoad hands the spreadsheet path to Data, and WriteFile packs the records into
 * X_Skin.bytes. ReadFile rebuilds records from a stream of packets, so Init has to run before it.
 */
namespace TBL.X_Skin {
using System;

public class Loader : ReaL.ILoader {
	public Loader() {}
	public void Init() {
		Data.Values.Factory.Init();
		Data.list.Clear();
		Data.map.Clear();
	}
	public void ExcelLoad(string path) {
		Data.ExcelLoad(path);
	}

	/// <summary>
	/// The target is overwritten only when it is missing or its bytes differ from the temp file.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName) {
		if(System.IO.File.Exists(fileName)){
			bool isSame = true;
			System.IO.BinaryReader stream1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
			System.IO.BinaryReader stream2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
			if(stream1.BaseStream.Length != stream2.BaseStream.Length){
				isSame = false;
			}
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
		// Appending "\" before GetDirectoryName keeps the final folder, so "F:\skin" yields
		// F:\skin\X_Skin.bytes.
		CheckReplaceFile(tempFile,System.IO.Path.GetDirectoryName(path + "\\") + "\\X_Skin.bytes");
		System.IO.File.Delete(tempFile);
	}
	public string GetFileName() {
		return("X_Skin");
	}
	public void ReadFile(System.IO.Stream stream, string language) {
		if(language.Length > 0) {
		}
		byte[] buffer = new byte[1024];
		ReaL.Packet packet = new ReaL.Packet();
		ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
		packet_buffer.Init();
		// A starting value of 1 enters the loop; end of stream or an exception sets it to 0.
		int length = 1;
		while(length > 0)
		{
			try
			{
				length = stream.Read(buffer, 0, buffer.GetLength(0));
				packet_buffer.addBuffer(buffer,length);
				while(packet_buffer.readPacket(ref packet))
				{
					ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);		
					// Parsing of the chunk stops when a packet cannot be turned into a protocol.
					if(protocol == null) break;
					switch(protocol.repository_id()) {
						// Only this table's records are added; other ids are skipped.
						case "TBL.X_Skin.Data":
							Data.Add((Data.Values)protocol);
							break;
					}
				}
			}
			catch(System.Exception p)
			{
				System.Console.WriteLine(p.ToString());
				length = 0;
			}
		}
		// Closes the caller's stream, including after an exception.
		stream.Close();
	}


}

}
