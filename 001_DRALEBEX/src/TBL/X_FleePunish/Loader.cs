/*
 * Connects the X_FleePunish table to the ILoader steps. Init registers the record factory and
 * empties Data.list and Data.map. ExcelLoad fills them from a workbook, WriteFile produces
 * X_FleePunish.bytes, and ReadFile adds records decoded from a stream.
 */
using System;
namespace TBL.X_FleePunish {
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
				System.IO.BinaryReader orgFile = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader newFile = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				// A length mismatch alone marks the files as different; equal lengths lead to a
				// byte-by-byte scan.
				if(orgFile.BaseStream.Length != newFile.BaseStream.Length)
				{
					isSame = false;
				}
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
					// The target is replaced only when a difference is found, so an unchanged
					// table leaves the file as it was.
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
			string tempPath = System.IO.Path.GetTempFileName();
			System.IO.FileStream wfs = new System.IO.FileStream(tempPath, System.IO.FileMode.Create);
			Data.WriteFile(wfs);
			wfs.Close();
			CheckReplaceFile(tempPath,System.IO.Path.GetDirectoryName(path + "\\")+ "\\X_FleePunish" + ".bytes");
			// Removes the temp file whether or not it was copied.
			System.IO.File.Delete(tempPath);
		}
		public string GetFileName()
		{
			return "X_FleePunish";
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
			// The starting value of 1 only lets the loop begin. Each pass reads up to 1024 bytes,
			// and a return of 0 at end of stream stops the loop after that last pass.
			int readCnt = 1;
			while(readCnt > 0)
			{
				try
				{
					readCnt = stream.Read(readbuffer,0,readbuffer.GetLength(0));
					packetQueue.addBuffer(readbuffer,readCnt);
					while(packetQueue.readPacket(ref readPacket) == true)
					{
						ReaL.Protocol temp_prt = ReaL.ProtocolBroker.createProtocol(readPacket);
						if(temp_prt == null)
						{
							break;
						}
						// Dispatches by repository_id: only this table's records are added, and
						// anything else is dropped.
						switch(temp_prt.repository_id())
						{
							case "TBL.X_FleePunish.Data":
								TBL.X_FleePunish.Data.Add((TBL.X_FleePunish.Data.Values)temp_prt);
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
			stream.Close();
		}
	}
}
