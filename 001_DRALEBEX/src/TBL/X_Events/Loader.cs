/*
 * Lets the X_Events table be loaded from a workbook, saved as X_Events.bytes and read back from a
 * stream, all through the shared Data.list and Data.map. Init registers the factory and empties
 * both collections.
 */
using System;
namespace TBL.X_Events {
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}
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
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(System.IO.File.Exists(fileName))
			{
				bool isSame = true;
				// Both files are opened for reading only. The temp file is copied over the target
				// only after both readers are closed.
				System.IO.BinaryReader orgFile = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader newFile = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				if(orgFile.BaseStream.Length != newFile.BaseStream.Length)
				{
					isSame = false;
				}
				// Runs only when the lengths match, comparing byte by byte until the end of the
				// file or the first difference.
				while(isSame && orgFile.BaseStream.Length > orgFile.BaseStream.Position)
				{
					byte data1 = orgFile.ReadByte();
					byte data2 = newFile.ReadByte();
					if(data1 != data2)
					{
						isSame = false;
						break;
					}
				}
				orgFile.BaseStream.Close();
				newFile.BaseStream.Close();
				if(!isSame)
				{
					System.IO.File.Copy(tempFileName,fileName,true);
				}
			}
			else
			{
				System.IO.File.Copy(tempFileName,fileName,true);
			}

		}
		public void WriteFile(string path)
		{
			// The data goes to a temp file first, so an unchanged table leaves X_Events.bytes
			// untouched. The temp file is deleted afterwards.
			string tempPath = System.IO.Path.GetTempFileName();
			System.IO.FileStream wfs = new System.IO.FileStream(tempPath, System.IO.FileMode.Create);
			Data.WriteFile(wfs);
			wfs.Close();
			CheckReplaceFile(tempPath,System.IO.Path.GetDirectoryName(path + "\\")+ "\\X_Events" + ".bytes");
			System.IO.File.Delete(tempPath);
		}
		public string GetFileName()
		{
			return "X_Events";
		}
		public void ReadFile(System.IO.Stream stream, string language)
		{
			if(language.Length > 0)
			{
			}
			byte[] readbuffer = new byte[1024];
			ReaL.Packet readPacket = new ReaL.Packet();
			ReaL.PacketBuffer packetQueue = new ReaL.PacketBuffer();
			packetQueue.Init();
			int readCnt = 1;
			while(readCnt > 0)
			{
				try
				{
					// Each chunk of up to 1024 bytes, even an empty last one, is added to the
					// packet buffer before complete packets are taken out.
					readCnt = stream.Read(readbuffer,0,readbuffer.GetLength(0));
					packetQueue.addBuffer(readbuffer,readCnt);
					while(packetQueue.readPacket(ref readPacket) == true)
					{
						ReaL.Protocol temp_prt = ReaL.ProtocolBroker.createProtocol(readPacket);
						if(temp_prt == null)
						{
							// A null protocol stops taking packets from this chunk; reading then
							// continues with the next chunk.
							break;
						}
						switch(temp_prt.repository_id())
						{
							case "TBL.X_Events.Data":
								TBL.X_Events.Data.Add((TBL.X_Events.Data.Values)temp_prt);
								break;
						}
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
					readCnt = 0;
				}
			}
			// The caller's stream is closed here, after the loop ends.
			stream.Close();
		}
	}
}
