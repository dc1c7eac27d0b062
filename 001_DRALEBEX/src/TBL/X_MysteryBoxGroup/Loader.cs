/*
 * Connects the X_MysteryBoxGroup table to the ILoader interface. Init registers the packet factory
 * and empties the table, ExcelLoad and ReadFile fill the table from a spreadsheet or a packet
 * stream, and WriteFile saves it as X_MysteryBoxGroup.bytes, rewriting that file only when its
 * bytes change.
 */
using ReaL;


namespace TBL.X_MysteryBoxGroup
{
	public class Loader : ILoader
	{
		public Loader()
		{
		}
		public void Init()
		{
			// Registers the factory with the broker before ReadFile asks
			// ProtocolBroker.createProtocol to build rows, then clears both collections.
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		public void ExcelLoad(string path)
		{
			TBL.X_MysteryBoxGroup.Data.ExcelLoad(path);
		}
		/// <summary>
		/// Copies the temporary file over fileName when fileName is missing or differs; when the
		/// bytes match, the existing file is not touched. Different lengths skip the byte loop.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (System.IO.File.Exists(fileName))
			{
				bool isSame = true;
				System.IO.BinaryReader oldFile = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader newFile = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				if (oldFile.BaseStream.Length != newFile.BaseStream.Length)
				{
					isSame = false;
				}  
				while(isSame && oldFile.BaseStream.Length > oldFile.BaseStream.Position) 
				{  
					if ( oldFile.ReadByte() != newFile.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				// Both readers are closed before the copy overwrites fileName.
				oldFile.BaseStream.Close();	
				newFile.BaseStream.Close();	
				if (isSame)
				{
					return;
				}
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
			System.IO.FileStream temp_file = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
			TBL.X_MysteryBoxGroup.Data.WriteFile(temp_file);
			temp_file.Close();
			// Appending a backslash makes GetDirectoryName return path itself, so "C:\out" becomes
			// "C:\out\" and gives back "C:\out".
			string outDir = System.IO.Path.GetDirectoryName(path + "\\");
			CheckReplaceFile(tempFileName, outDir + "\\X_MysteryBoxGroup.bytes");
			System.IO.File.Delete(tempFileName);
		}
		public string GetFileName()
		{
			return "X_MysteryBoxGroup";
		}
		public void ReadFile(System.IO.Stream stream, string language)
		{
			if (language.Length > 0)
			{
			}
			// Chunks of up to 1024 bytes go into the PacketBuffer, and readPacket takes packets
			// from what has been gathered.
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new Packet();
			ReaL.PacketBuffer packetbuffer = new PacketBuffer();
			packetbuffer.Init(); // Add for allocate memory chunk.
			// Starts at 1 so the loop is entered; reading ends when Read returns 0 or an exception
			// occurs.
			int readbuffer = 1;
			while(readbuffer > 0) 
			{
				try 
				{
					readbuffer = stream.Read(buffer, 0, buffer.GetLength(0));
					packetbuffer.addBuffer(buffer, readbuffer);
					while (packetbuffer.readPacket(ref packet) ) 
					{
						Protocol p = ProtocolBroker.createProtocol(packet);
						if( p == null ) 
						{
							break;
						}
						switch(p.repository_id())
						{
						// Packets with any other repository id are ignored.
						case "TBL.X_MysteryBoxGroup.Data":
							TBL.X_MysteryBoxGroup.Data.Add((TBL.X_MysteryBoxGroup.Data.Values) p);
							break;
						}
					}
				}
				catch (System.Exception e)
				{
					// The failure is only logged and reading stops; rows added before it stay in
					// the table.
					System.Console.WriteLine(e.ToString());
					readbuffer = 0;
				}
			}
			// Closes the caller's stream after reading.
			stream.Close();
		}
	}
} // namespace TBL.X_MysteryBoxGroup
