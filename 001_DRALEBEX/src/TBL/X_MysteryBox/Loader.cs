/*
 * Loads, writes and reads the X_MysteryBox table held in its Data class. Init registers the record
 * factory and empties list and map, so it comes before ReadFile or ExcelLoad fills them. WriteFile
 * serializes into a temporary file, replaces X_MysteryBox.bytes only when the bytes differ, and
 * then deletes the temporary file. ReadFile rebuilds the records from a stream one packet at a
 * time.
 */
using System;
using System.IO;
using ReaL;

namespace TBL.X_MysteryBox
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
			if (File.Exists(fileName))
			{
				//比较两个文件
				bool isSame = true;
				BinaryReader file1 = new BinaryReader(File.OpenRead(fileName));
				BinaryReader file2 = new BinaryReader(File.OpenRead(tempFileName));
				// Different lengths settle the result without reading any bytes.
				if (file1.BaseStream.Length != file2.BaseStream.Length)
				{
					isSame = false;
				}
				while (isSame && file1.BaseStream.Length > file1.BaseStream.Position)
				{
					if (file1.ReadByte() != file2.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				file1.BaseStream.Close();
				file2.BaseStream.Close();
				//两个文件不相等的话就直接替换文件
				if (!isSame)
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
			FileStream stream = new FileStream(tempFileName, FileMode.Create);
			Data.WriteFile(stream);
			stream.Close();
			// Appending a separator makes GetDirectoryName return the folder itself: "C:\out"
			// becomes "C:\out\", which yields "C:\out".
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_MysteryBox.bytes");
			File.Delete(tempFileName);
		}
		public string GetFileName()
		{
			return "X_MysteryBox";
		}
		public void ReadFile(System.IO.Stream stream, string language)
		{
			if (language.Length > 0)
			{
				
			}
			byte[] buff = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer pb = new PacketBuffer();
			pb.Init();
			// Starts at 1 so the loop runs at least once. The loop stops after a read returns 0 or
			// after an exception.
			int readSize = 1;
			while (readSize > 0)
			{
				try
				{
					readSize = stream.Read(buff, 0, buff.GetLength(0));
					pb.addBuffer(buff, readSize);
					// Takes every packet readPacket yields from the accumulated bytes before the
					// next chunk is read.
					while (pb.readPacket(ref packet))
					{
						Protocol baseValue = ProtocolBroker.createProtocol(packet);
						// Leaves only the inner loop; reading continues with the next chunk.
						if (baseValue == null)
							break;
						object obj = baseValue;
						switch (baseValue.repository_id())
						{
							case "TBL.X_MysteryBox.Data":
								TBL.X_MysteryBox.Data.Add((TBL.X_MysteryBox.Data.Values)obj);
								break;
						}
					}
				}
				catch (System.Exception e)
				{
					System.Console.WriteLine(e.ToString());
					// The exception is printed and reading ends. Records added before the failure
					// stay in the table.
					readSize = 0;
				}

			}
			stream.Close();
		}
	}
};
