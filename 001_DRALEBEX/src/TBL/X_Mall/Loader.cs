/*
 * Runs the mall table through loading and saving. Init registers Data's protocol factory and
 * empties its list and map; ExcelLoad hands the spreadsheet to Data, and ReadFile adds decoded
 * rows back. WriteFile writes to a temporary file, and CheckReplaceFile copies it over the target
 * .bytes file only when that file is missing or differs.
 */
using System;
using System.IO;

using ReaL;

namespace TBL.X_Mall
{
	/// <summary>
	/// TBL - Loader
	/// </summary>
	public class Loader : ILoader
	{
		// 생성자
		public Loader()
		{
		}

		public void Init()
		{
			// The factory is registered before the clears, so later calls only reset the table.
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
			if(File.Exists(fileName))
			{
				bool isEqual = true;
				BinaryReader orgBit = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tmpBit = new BinaryReader(File.OpenRead(tempFileName));

				// A length difference decides at once; equal lengths lead to a byte-by-byte
				// comparison that stops at the first mismatch.
				if(orgBit.BaseStream.Length != tmpBit.BaseStream.Length)
				{
					isEqual = false;
				}

				// Equal lengths here let one position check stand for both files.
				while(isEqual && orgBit.BaseStream.Length > orgBit.BaseStream.Position)
				{
					if(orgBit.ReadByte() != tmpBit.ReadByte())
					{
						isEqual = false;
						break;
					}
				}

				orgBit.BaseStream.Close();
				tmpBit.BaseStream.Close();
            
				if(!isEqual)
				{
					File.Copy(tempFileName, fileName, true);
				}
            
			}
			else
			{
				// Nothing to compare against, so the temporary file is copied in.
				File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fs = new FileStream(tempFileName, FileMode.Create); 

			Data.WriteFile(fs);

			fs.Close();
        
			// The trailing backslash makes GetDirectoryName keep the folder: path C:\out yields
			// C:\out\X_Mall.bytes.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"\\")+@"\"+GetFileName()+".bytes");
			// Deleted after CheckReplaceFile is finished with it.
			File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_Mall";
		}


		public void ReadFile(Stream stream, string language)
		{
			if(language.Length > 0)
			{
			}

			// Reads up to 1024 bytes per pass into PacketBuffer, then handles every packet
			// readPacket returns before the next read.
			byte[] buffer = new byte[1024];
		
			Packet packet = new ReaL.Packet();

			PacketBuffer packetBuffer = new PacketBuffer();
			packetBuffer.Init();

			int iReadSize = 1;

			// Exits on a zero-byte read or after a logged exception sets iReadSize to 0.
			while(iReadSize > 0)
			{
				try
				{
					iReadSize = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, iReadSize);

					while(packetBuffer.readPacket(ref packet))
					{
						ReaL.Protocol protocol = ProtocolBroker.createProtocol(packet);
						// A null protocol ends this chunk's inner loop; reading carries on.
						if(protocol == null) 
						{
							break;
						}

				
						switch (protocol.repository_id())
						{
							
							case ("TBL.X_Mall.Data"):
							{
								// Only protocols with this repository id are added; all others are
								// dropped.
								Data.Add((Data.Values)protocol);
							}
							break;
				
							default:
								break;
						}
					}
			
				}
				catch(System.Exception e)
				{
					Console.WriteLine(e.ToString());
					iReadSize = 0;
				}
			}

			stream.Close();
		} //ReadFile()
	}
}//namespace 
