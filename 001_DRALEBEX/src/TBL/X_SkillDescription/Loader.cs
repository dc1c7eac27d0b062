/*
 * Connects the X_SkillDescription table to the ReaL loader interface. Init registers the row
 * factory and empties the table. WriteFile serializes the table to a temp file and replaces the
 * target .bytes file only when its bytes differ. ReadFile rebuilds rows from a packet stream
 * through the protocol broker.
 */
namespace TBL.X_SkillDescription
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
			{}

		public void Init()
		{
			// The factory is registered before any read, so the broker can build rows from
			// packets.
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}

		public void ExcelLoad(string path)
		{
			Data.ExcelLoad(path);
		}

		/// <summary>
		/// Copies tempFileName over fileName only when the target is missing or differs in length
		/// or in any byte. Unchanged files are never rewritten.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(System.IO.File.Exists(fileName) == true)
			{
				bool isSame = true;
				System.IO.BinaryReader fBinaryReader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader tFileTempBinaryReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				if(fBinaryReader.BaseStream.Length != tFileTempBinaryReader.BaseStream.Length)
					isSame = false;
				while(isSame && fBinaryReader.BaseStream.Length > fBinaryReader.BaseStream.Position)
				{
					if(fBinaryReader.ReadByte() != tFileTempBinaryReader.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				fBinaryReader.BaseStream.Close();
				tFileTempBinaryReader.BaseStream.Close();
				if(isSame == false)
				{
					System.IO.File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string tempFileName = System.IO.Path.GetTempFileName();
			System.IO.FileStream fileTemp = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
			Data.WriteFile(fileTemp);
			fileTemp.Close();
			// Appending a backslash makes GetDirectoryName return the path itself; "C:\out" gives
			// "C:\out\X_SkillDescription.bytes".
			CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(@path + "\\") + "\\" + GetFileName() + ".bytes");
			System.IO.File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_SkillDescription";
		}

		public void ReadFile(System.IO.Stream stream, string language)
		{
			if(language.Length > 0){}
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packets = new ReaL.PacketBuffer();
			packets.Init();

			// Starts at 1 so the loop runs at least once. A read that returns 0 ends the loop.
			int readSize = 1;
			while(readSize > 0)
			{
				try
				{
					readSize = stream.Read(buffer, 0, buffer.GetLength(0));
					packets.addBuffer(buffer, readSize);
					while(packets.readPacket(ref packet) == true)
					{
						// A null protocol ends only the inner loop; the outer loop goes on
						// reading.
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						if(protocol == null)
						{
							break;
						}
						else
						{
							switch(protocol.repository_id())
							{
							// Only packets whose type tag matches this text are added; other types
							// are ignored.
							case "TBL.X_SkillDescription.Data":
								Data.Add((Data.Values)protocol);
								break;
							}
						}
					}
				}
				catch(System.Exception e)
				{
					// Any exception is printed and ends reading. Rows added before it stay in the
					// table.
					System.Console.WriteLine(e.ToString());
					readSize = 0;
				}
			}
			stream.Close();
		}
	}
}
