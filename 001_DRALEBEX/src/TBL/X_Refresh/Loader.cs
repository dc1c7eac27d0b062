/*
 * Drives loading and saving of the X_Refresh table through X_Refresh.Data. Init registers the
 * Values factory and empties Data.list and Data.map. ExcelLoad hands the spreadsheet path to
 * Data.ExcelLoad. WriteFile has Data.WriteFile fill a temp file, which replaces X_Refresh.bytes
 * only when its bytes differ. ReadFile rebuilds records from a packet stream and keeps only those
 * whose repository_id is TBL.X_Refresh.Data.
 */
using System;
using TBL;

namespace TBL.X_Refresh
{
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
			// An identical existing file is left as it is, so unchanged output does not rewrite
			// it.
			if (System.IO.File.Exists(fileName))
			{
				bool isSame = true;
				System.IO.BinaryReader src = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				if (src.BaseStream.Length != tempReader.BaseStream.Length)
					isSame = false;
				while(isSame && src.BaseStream.Length > src.BaseStream.Position)
				{
					if (src.ReadByte() != tempReader.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				src.BaseStream.Close();
				tempReader.BaseStream.Close();
				if (isSame == false)
					System.IO.File.Copy(tempFileName, fileName, true);
			}
			else
			{
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string tempFileName = System.IO.Path.GetTempFileName();
			System.IO.Stream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
			Data.WriteFile(stream);
			stream.Close();
			// For example, path C:\out gives C:\out\X_Refresh.bytes.
			CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + GetFileName() + ".bytes");
			System.IO.File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_Refresh";
		}

		public void ReadFile(System.IO.Stream stream, string language)
		{
			if (language.Length > 0) { }

			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer pbuffer = new ReaL.PacketBuffer();

			pbuffer.Init();
			int readSize = 1;
			while(readSize > 0)
			{
				try
				{
					readSize = stream.Read(buffer, 0, buffer.GetLength(0));
					pbuffer.addBuffer(buffer, readSize);
					while(pbuffer.readPacket(ref packet))
					{
                        var protocol = ReaL.ProtocolBroker.createProtocol(packet);
                        // A null protocol ends only the current chunk's packet loop; reading
                        // continues with the next chunk.
                        if (protocol == null)
                            break;
                        switch(protocol.repository_id())
						{
							case "TBL.X_Refresh.Data":
								Data.Add((Data.Values)protocol);
								break;
						}
					}
				}
                catch (Exception e)
                {
                    // An exception is printed and ends all further reading, keeping whatever
                    // records were already added.
                    Console.WriteLine(e.ToString());
                    readSize = 0;
                }
			}
			stream.Close();
		}
	};
}
