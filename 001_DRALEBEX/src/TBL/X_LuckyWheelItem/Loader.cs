/*
 * Drives the lucky wheel item table through its life cycle. Init registers the protocol factory
 * and empties Data's list and map. ExcelLoad fills them from a spreadsheet, WriteFile turns them
 * into a .bytes file, and ReadFile refills them from such a stream. WriteFile goes through a
 * temporary file and CheckReplaceFile, so the target is rewritten only when its bytes would
 * change.
 */
using System;
using System.IO;

using ReaL;

namespace TBL.X_LuckyWheelItem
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
			// Factory.Init does nothing after its first call, so Init can be repeated just to
			// reset the table.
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

				// Different lengths settle the result without reading; equal lengths go on to a
				// byte-by-byte comparison that stops at the first mismatch.
				if(orgBit.BaseStream.Length != tmpBit.BaseStream.Length)
				{
					isEqual = false;
				}

				// Testing only orgBit's position is enough because, inside this loop, both files
				// have the same length.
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
				// With no existing file, the temporary output is always copied in.
				File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fs = new FileStream(tempFileName, FileMode.Create); 

			Data.WriteFile(fs);

			fs.Close();
        
			// Appending a backslash makes GetDirectoryName return the folder itself, e.g. path
			// C:\out gives C:\out\X_LuckyWheelItem.bytes.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"\\")+@"\"+GetFileName()+".bytes");
			File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_LuckyWheelItem";
		}


		public void ReadFile(Stream stream, string language)
		{
			if(language.Length > 0)
			{
			}

			// Bytes go to PacketBuffer in chunks of up to 1024, and after each chunk readPacket is
			// asked for every packet it can return.
			byte[] buffer = new byte[1024];
		
			Packet packet = new ReaL.Packet();

			PacketBuffer packetBuffer = new PacketBuffer();
			packetBuffer.Init();

			int iReadSize = 1;

			// Ends when Read returns 0 at end of stream, or when an exception is logged and
			// iReadSize is forced to 0.
			while(iReadSize > 0)
			{
				try
				{
					iReadSize = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, iReadSize);

					while(packetBuffer.readPacket(ref packet))
					{
						ReaL.Protocol protocol = ProtocolBroker.createProtocol(packet);
						// A null protocol ends the inner loop, and reading resumes with the next
						// chunk.
						if(protocol == null) 
						{
							break;
						}

				
						switch (protocol.repository_id())
						{
							
							case ("TBL.X_LuckyWheelItem.Data"):
							{
								// Packets with any other repository id fall to default and are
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
