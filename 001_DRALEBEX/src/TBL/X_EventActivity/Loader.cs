/*
 * Drives the X_EventActivity table through the ILoader steps. Init registers the record factory
 * and empties the shared list and map. ExcelLoad fills them from a workbook, WriteFile saves them
 * as X_EventActivity.bytes, and ReadFile rebuilds them from such a stream. The target file is
 * rewritten only when its bytes differ.
 */
using System;
namespace TBL.X_EventActivity {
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
				// Different lengths mean different content, so the byte loop is skipped; with
				// equal lengths the loop stops at the first differing byte.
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
			// Appending a backslash makes GetDirectoryName return path itself, so "out" gives
			// out\X_EventActivity.bytes.
			CheckReplaceFile(tempPath,System.IO.Path.GetDirectoryName(path + "\\")+ "\\X_EventActivity" + ".bytes");
			System.IO.File.Delete(tempPath);
		}
		public string GetFileName()
		{
			return "X_EventActivity";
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
			// Starts at 1 only to enter the loop. A Read that returns 0 at end of stream ends it,
			// and any exception is printed and also ends it.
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
						// Only packets whose repository_id matches this table are added; records
						// of any other table are skipped.
						switch(temp_prt.repository_id())
						{
							case "TBL.X_EventActivity.Data":
								TBL.X_EventActivity.Data.Add((TBL.X_EventActivity.Data.Values)temp_prt);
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
