/*
 * Connects the X_MysteryMall table to ILoader. Init registers the packet factory and clears the
 * table's list and map, ExcelLoad hands the spreadsheet path to Data.ExcelLoad, and ReadFile
 * rebuilds rows from a packet stream. WriteFile serializes the table to a temporary file and then
 * replaces X_MysteryMall.bytes only when the content changed.
 */
using ReaL;


namespace TBL.X_MysteryMall
{
	public class Loader : ILoader
	{
		public Loader()
		{
		}
		public void Init()
		{
			// Registration comes before ReadFile so that ProtocolBroker.createProtocol has a
			// factory for this table; both collections are then emptied.
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		public void ExcelLoad(string path)
		{
			TBL.X_MysteryMall.Data.ExcelLoad(path);
		}
		/// <summary>
		/// Copies the temporary file over fileName when fileName is absent or differs by length or
		/// by any byte; identical content leaves fileName unchanged.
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
				// Both streams are released before the copy writes over fileName.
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
			TBL.X_MysteryMall.Data.WriteFile(temp_file);
			temp_file.Close();
			// Adding "\\" makes GetDirectoryName give back path itself, for example "E:\data\"
			// gives "E:\data".
			string outDir = System.IO.Path.GetDirectoryName(path + "\\");
			CheckReplaceFile(tempFileName, outDir + "\\X_MysteryMall.bytes");
			System.IO.File.Delete(tempFileName);
		}
		public string GetFileName()
		{
			return "X_MysteryMall";
		}
		public void ReadFile(System.IO.Stream stream, string language)
		{
			if (language.Length > 0)
			{
			}
			// Reads up to 1024 bytes at a time into the PacketBuffer, then takes every packet it
			// can from what has been gathered.
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new Packet();
			ReaL.PacketBuffer packetbuffer = new PacketBuffer();
			packetbuffer.Init(); // Add for allocate memory chunk.
			// 1 makes the loop run at least once; a return of 0 from Read or an exception ends it.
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
						// Packets with any other repository id are dropped.
						case "TBL.X_MysteryMall.Data":
							TBL.X_MysteryMall.Data.Add((TBL.X_MysteryMall.Data.Values) p);
							break;
						}
					}
				}
				catch (System.Exception e)
				{
					// The error is logged and reading stops; rows stored before the failure stay.
					System.Console.WriteLine(e.ToString());
					readbuffer = 0;
				}
			}
			// Closes the caller's stream once reading stops.
			stream.Close();
		}
	}
} // namespace TBL.X_MysteryMall
