using System;
using System.IO;
using ReaL;


namespace TBL
{
	namespace X_FreeHero
	{
		/// <summary>
		/// Loader for the free hero table: converts the spreadsheet, writes X_FreeHero.bytes and
		/// reads it back into Data.
		/// </summary>
		public class Loader : ReaL.ILoader
		{
			public Loader()
			{	
			}
			/// <summary>
			/// Registers the factory before reading so the broker can build rows, and empties both
			/// list and map so a reload does not mix in old rows.
			/// </summary>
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
			/// Replaces the target file only when its length or any byte differs from the new
			/// temporary file, so an unchanged table keeps its file untouched.
			/// </summary>
			public void CheckReplaceFile(string tempFileName, string fileName)
			{

				if(File.Exists(fileName))
				{
					bool result = true;
					BinaryReader reader0 = new BinaryReader(File.OpenRead(fileName));
					BinaryReader reader1 = new BinaryReader(File.OpenRead(tempFileName));
					if( reader0.BaseStream.Length != reader1.BaseStream.Length ) { result = false; }
					while( result && reader0.BaseStream.Length > reader0.BaseStream.Position ) 
					{				
						if(reader0.ReadByte() != reader1.ReadByte()) 
						{ 
							result = false; 
							break;
						}			
					}	
					reader0.BaseStream.Close();
					reader1.BaseStream.Close();

					if(!result)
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
				
				string path0 = System.IO.Path.GetTempFileName();
				FileStream stream0 = new FileStream(path0,FileMode.Create);
				Data.WriteFile(stream0);

				stream0.Close();
				// Appending a backslash makes GetDirectoryName return the path itself, so the path
				// is taken as a directory.
				CheckReplaceFile(path0,System.IO.Path.GetDirectoryName(path + "\\") + "\\X_FreeHero.bytes");
				File.Delete(path0);
				return;
			}
			public string GetFileName()
			{
				return "X_FreeHero";
			
			}

			/// <summary>
			/// Reads 1024-byte chunks and decodes every complete packet in the buffer; a packet
			/// split across chunks is decoded once the next chunk arrives. Any exception is logged
			/// and ends the read with the rows loaded so far.
			/// </summary>
			public void ReadFile(Stream stream,string language)
			{
				if( language.Length > 0 ) { }

				byte[] buffer = new byte[1024];
				
				ReaL.Packet packet = new ReaL.Packet();
				ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
				packetBuffer.Init();
				
				int count = 1;
				while( count > 0 )
				{
					try
					{
						count = stream.Read(buffer, 0, buffer.GetLength(0));
						packetBuffer.addBuffer(buffer, count);
						
						while(packetBuffer.readPacket(ref packet))
						{
							ReaL.Protocol protocol = ProtocolBroker.createProtocol(packet);
							if(protocol == null) { break; }
							switch(protocol.repository_id())
							{
	
								// Packets with another repository id are skipped.
								case "TBL.X_FreeHero.Data": Data.Add ((Data.Values)protocol); break;

							}
						}
					}
					catch(Exception e)
					{	
						System.Console.WriteLine(e.ToString());
						count = 0;
					}
				}

				stream.Close();
			}
		}
	}
}
