/*
 * Runs the mail table through loading and saving. Init registers the factory and empties Data's
 * list and map; ExcelLoad and ReadFile then add rows. WriteFile builds the output in a temporary
 * file, and CheckReplaceFile overwrites the target .bytes file only when it is missing or its
 * bytes differ.
 */
using System;
using System.IO;

using ReaL;

namespace TBL.X_Mail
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
			// Registration precedes the clears; since Factory.Init returns early once set, calling
			// Init again only resets the table.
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

				// Unequal lengths mean different files with no reading; equal lengths are compared
				// byte by byte, stopping at the first mismatch.
				if(orgBit.BaseStream.Length != tmpBit.BaseStream.Length)
				{
					isEqual = false;
				}

				// One position check covers both files because their lengths are equal here.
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
				// Without an existing target the temporary file is always copied.
				File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fs = new FileStream(tempFileName, FileMode.Create); 

			Data.WriteFile(fs);

			fs.Close();
        
			// Appending a backslash makes GetDirectoryName return the folder itself, so path
			// C:\out gives C:\out\X_Mail.bytes.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"\\")+@"\"+GetFileName()+".bytes");
			// Deleted once the comparison or copy is done with it.
			File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_Mail";
		}


		public void ReadFile(Stream stream, string language)
		{
			if(language.Length > 0)
			{
			}

			// The stream is fed to PacketBuffer up to 1024 bytes at a time, and every packet
			// readPacket returns is handled before the next read.
			byte[] buffer = new byte[1024];
		
			Packet packet = new ReaL.Packet();

			PacketBuffer packetBuffer = new PacketBuffer();
			packetBuffer.Init();

			int iReadSize = 1;

			// Ends on a zero-byte read or after an exception sets iReadSize to 0.
			while(iReadSize > 0)
			{
				try
				{
					iReadSize = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, iReadSize);

					while(packetBuffer.readPacket(ref packet))
					{
						ReaL.Protocol protocol = ProtocolBroker.createProtocol(packet);
						// A null protocol stops handling this chunk; the next read continues.
						if(protocol == null) 
						{
							break;
						}

				
						switch (protocol.repository_id())
						{
							
							case ("TBL.X_Mail.Data"):
							{
								// Other repository ids reach default and are ignored.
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
