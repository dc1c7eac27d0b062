/////////////////////////////////////////////
//	    X_RaffleItem.cs
using System;
using UnityEngine;
using System.IO;

namespace TBL
{
	namespace X_RaffleItem {
		/// <summary>
		/// The Loader connects the X_RaffleItem table to ReaL.ILoader. Init registers the factory
		/// and clears list and map, WriteFile saves the rows as X_RaffleItem.bytes, and ReadFile
		/// rebuilds them from that stream.
		/// </summary>
		public class Loader : ReaL.ILoader {
			public Loader() {}
			public void Init()
			{
				// Factory.Init registers only on the first call; later calls just clear the table.
				Data.Values.Factory.Init();
				TBL.X_RaffleItem.Data.list.Clear();
				TBL.X_RaffleItem.Data.map.Clear();
			}
			
			public void ExcelLoad(string path)
			{
				TBL.X_RaffleItem.Data.ExcelLoad(path);
			}
			public void CheckReplaceFile(string tempFileName, string fileName)
			{
				// The target is overwritten only if it is missing or differs from the temp file in
				// length or in any byte, so unchanged output leaves the file as it was.
				if(File.Exists(fileName))
				{
					bool bSame = true;
					BinaryReader br1 = new BinaryReader(File.OpenRead(fileName));
					BinaryReader br2 = new BinaryReader(File.OpenRead(tempFileName));
					if(br1.BaseStream.Length != br2.BaseStream.Length)
					{
						bSame = false;
					}
					while(bSame == true && br1.BaseStream.Length > br1.BaseStream.Position)
					{
						if(br1.ReadByte() != br2.ReadByte())
						{
							bSame = false;
							break;
						}
					}
					br1.BaseStream.Close();
					br2.BaseStream.Close();
					if(!bSame)
					{
						File.Copy(tempFileName, fileName, true);
					}
				}
				else
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			public void WriteFile(string path)
			{
				string tempFileName = Path.GetTempFileName();
				FileStream fs = new FileStream(tempFileName, FileMode.Create);
				TBL.X_RaffleItem.Data.WriteFile(fs);
				fs.Close();
				// For a path of "C:\out", the file is written to "C:\out\X_RaffleItem.bytes".
				CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") +  "\\X_RaffleItem" + ".bytes");
				File.Delete(tempFileName);
			}
			public string GetFileName() {
				return "X_RaffleItem";
			}
			public void ReadFile(System.IO.Stream stream, string language)
			{
				if(language.Length > 0){
				}
				byte[] buf = new byte[1024 * 1];
				ReaL.Packet packet = new ReaL.Packet();
				ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
				packetBuffer.Init();
				
				int readCount = 1;
				while(readCount > 0)
				{
					try {
						// A Read that returns 0 ends the loop, while partial packets wait in
						// packetBuffer for the next chunk.
						readCount = stream.Read(buf, 0, buf.GetLength(0));
						packetBuffer.addBuffer(buf, readCount);
						while(packetBuffer.readPacket(ref packet))
						{
							ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
							if(protocol == null)
							{
								// A null protocol stops draining this chunk, and reading
								// continues.
								break;
							}
							switch(protocol.repository_id())
							{
							// Only "TBL.X_RaffleItem.Data" rows are added; other ids are ignored.
							case "TBL.X_RaffleItem.Data":
								TBL.X_RaffleItem.Data.Add((TBL.X_RaffleItem.Data.Values)protocol);
								break;
							}
						}
					}
					catch(Exception e) 
					{
						// An exception is logged and ends reading; rows added earlier remain.
						Console.WriteLine(e.ToString());
						readCount = 0;
					}
				}
				stream.Close();
			}
		}
	}
}
