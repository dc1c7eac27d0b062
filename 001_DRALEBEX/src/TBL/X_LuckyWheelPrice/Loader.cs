/*
 * Runs the lucky wheel price table through loading and saving. Init registers the factory and
 * clears Data's list and map; ExcelLoad and ReadFile then append rows to them. WriteFile writes
 * the rows to a temporary file, and CheckReplaceFile copies that over the target .bytes file only
 * when the target is missing or differs.
 */
using System;
using System.IO;

using ReaL;

namespace TBL.X_LuckyWheelPrice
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
			// The factory is registered before the clears; repeating Init only resets the table,
			// since Factory.Init returns early once set.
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

				// A length difference alone marks the files as different; equal lengths are then
				// compared byte by byte until the first mismatch.
				if(orgBit.BaseStream.Length != tmpBit.BaseStream.Length)
				{
					isEqual = false;
				}

				// Both files are the same length inside this loop, so checking one position covers
				// both.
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
				// No target yet, so the temporary file is copied in unconditionally.
				File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fs = new FileStream(tempFileName, FileMode.Create); 

			Data.WriteFile(fs);

			fs.Close();
        
			// The added backslash makes GetDirectoryName yield the folder itself: path C:\out
			// becomes C:\out\X_LuckyWheelPrice.bytes.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"\\")+@"\"+GetFileName()+".bytes");
			// Removed after CheckReplaceFile has finished reading or copying it.
			File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_LuckyWheelPrice";
		}


		public void ReadFile(Stream stream, string language)
		{
			if(language.Length > 0)
			{
			}

			// Data arrives in chunks of up to 1024 bytes, and after each chunk PacketBuffer is
			// drained of whatever packets readPacket returns.
			byte[] buffer = new byte[1024];
		
			Packet packet = new ReaL.Packet();

			PacketBuffer packetBuffer = new PacketBuffer();
			packetBuffer.Init();

			int iReadSize = 1;

			// Stops when Read returns 0, or after an exception is printed and iReadSize set to 0.
			while(iReadSize > 0)
			{
				try
				{
					iReadSize = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, iReadSize);

					while(packetBuffer.readPacket(ref packet))
					{
						ReaL.Protocol protocol = ProtocolBroker.createProtocol(packet);
						// A null result stops draining this chunk; the outer loop reads on.
						if(protocol == null) 
						{
							break;
						}

				
						switch (protocol.repository_id())
						{
							
							case ("TBL.X_LuckyWheelPrice.Data"):
							{
								// Rows of any other repository id are skipped.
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
