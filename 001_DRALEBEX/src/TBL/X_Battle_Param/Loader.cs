/*
 * Loader for the X_Battle_Param table. Init registers the record factory and clears Data's
 * collections, and ExcelLoad hands the workbook to Data.ExcelLoad. WriteFile writes
 * X_Battle_Param.bytes through a temporary file and replaces the target only when the bytes
 * differ. ReadFile decodes packets from a stream and adds those carrying this table's repository
 * id.
 */
using System.IO;

namespace TBL.X_Battle_Param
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

		/// <summary>
		/// Replaces fileName with tempFileName when fileName is missing, differs in length, or
		/// differs in any byte; the readers are closed before the copy.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (File.Exists(fileName))
			{
				bool isSame = true;
				BinaryReader fileReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempReader = new BinaryReader(File.OpenRead(tempFileName));
				if (fileReader.BaseStream.Length != tempReader.BaseStream.Length)
				{
					isSame = false;
				}
				while (isSame && fileReader.BaseStream.Length > fileReader.BaseStream.Position)
				{
					if (fileReader.ReadByte() != tempReader.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				fileReader.BaseStream.Close();
				tempReader.BaseStream.Close();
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

		/// <summary>
		/// "E:\tbl" becomes "E:\tbl\X_Battle_Param.bytes", because the appended backslash makes
		/// GetDirectoryName keep the whole path. The temporary file is deleted afterward.
		/// </summary>
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fileStream = new FileStream(tempFileName, FileMode.Create);
			Data.WriteFile(fileStream);
			fileStream.Close();
			this.CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_Battle_Param.bytes");
			File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_Battle_Param";
		}

		public void ReadFile(Stream stream, string language)
		{
			if (language.Length > 0)
			{
			}
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			packetBuffer.Init();
			int readSize = 1;
			// Loops until a read returns 0 or an exception sets readSize to 0; records decoded before a
			// failure stay loaded.
			while (readSize > 0)
			{
				try
				{
					readSize = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, readSize);
					while (packetBuffer.readPacket(ref packet))
					{
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						if (protocol == null)
						{
							break;
						}
						string repositoryId = protocol.repository_id();
						// Packets built for other tables are decoded but not added.
						if (repositoryId != null && repositoryId == "TBL.X_Battle_Param.Data")
						{
							Data.Add((protocol as Data.Values));
						}
					}
				}
				catch (System.Exception e)
				{
					System.Console.WriteLine(e);
					readSize = 0;
				}
			}
			stream.Close();
		}
	}
}
