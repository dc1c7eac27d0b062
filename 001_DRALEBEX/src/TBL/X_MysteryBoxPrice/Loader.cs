/*
 * Connects the X_MysteryBoxPrice table to ILoader. Init registers the factory and empties the
 * table, ExcelLoad and ReadFile fill it, and WriteFile saves it as X_MysteryBoxPrice.bytes,
 * replacing that file only when the new content differs.
 */
using ReaL;


namespace TBL.X_MysteryBoxPrice
{
	public class Loader : ILoader
	{
		public Loader()
		{
		}
		public void Init()
		{
			// The factory must be registered before ReadFile runs so that ProtocolBroker can build
			// rows; both collections are then emptied.
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		public void ExcelLoad(string path)
		{
			TBL.X_MysteryBoxPrice.Data.ExcelLoad(path);
		}
		/// <summary>
		/// Copies the temporary file onto fileName unless fileName exists with identical bytes. A
		/// length mismatch decides "different" without reading any bytes.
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
				// Closed before the copy because that copy overwrites fileName.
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
			TBL.X_MysteryBoxPrice.Data.WriteFile(temp_file);
			// The temporary stream is closed before the comparison opens the file again for
			// reading.
			temp_file.Close();
			// The trailing backslash makes GetDirectoryName return path itself, for example
			// "D:\tables" from "D:\tables\".
			string outDir = System.IO.Path.GetDirectoryName(path + "\\");
			CheckReplaceFile(tempFileName, outDir + "\\X_MysteryBoxPrice.bytes");
			System.IO.File.Delete(tempFileName);
		}
		public string GetFileName()
		{
			return "X_MysteryBoxPrice";
		}
		public void ReadFile(System.IO.Stream stream, string language)
		{
			if (language.Length > 0)
			{
			}
			// The stream is read in chunks of up to 1024 bytes, which the PacketBuffer gathers;
			// the inner loop takes every packet it can from them.
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new Packet();
			ReaL.PacketBuffer packetbuffer = new PacketBuffer();
			packetbuffer.Init(); // Add for allocate memory chunk.
			// The value 1 enters the loop; it ends when Read returns 0 or when the catch sets it
			// to 0.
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
						// Only rows tagged with this table's id are stored, and other packets are
						// ignored.
						case "TBL.X_MysteryBoxPrice.Data":
							TBL.X_MysteryBoxPrice.Data.Add((TBL.X_MysteryBoxPrice.Data.Values) p);
							break;
						}
					}
				}
				catch (System.Exception e)
				{
					// Logs the error and stops reading, keeping the rows already added.
					System.Console.WriteLine(e.ToString());
					readbuffer = 0;
				}
			}
			// Closes the stream that was passed in.
			stream.Close();
		}
	}
} // namespace TBL.X_MysteryBoxPrice
