/*
 * Loader for the entity type table, following the same ReaL.ILoader steps as the other tables.
 * Init registers Data.Values.Factory and empties Data.list and Data.map, ExcelLoad delegates to
 * Data, and WriteFile serializes into a temporary file and copies it over "X_EntityType.bytes"
 * only when the bytes differ or the file is missing. ReadFile rebuilds rows from the packet
 * stream, and Init must run first so that ProtocolBroker knows the factory.
 */
using System;
using ReaL;

namespace TBL.X_EntityType
{
public class Loader : ReaL.ILoader
{
	public Loader() { }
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
	/// A length mismatch marks the files as different at once. Otherwise the loop compares bytes
	/// until the end of the current file.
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
		return "X_EntityType";
	}
	
	/// <summary>
	/// Reads 1024 bytes at a time and drains complete packets. Only "TBL.X_EntityType.Data"
	/// protocols are added to Data, and an exception prints and stops reading.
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
						case "TBL.X_EntityType.Data":
							TBL.X_EntityType.Data.Add( (TBL.X_EntityType.Data.Values)protocol );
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
}
