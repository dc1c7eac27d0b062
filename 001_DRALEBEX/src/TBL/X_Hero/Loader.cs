/*
 * Loader for the hero table: Init registers the row factory and empties the shared list and map,
 * ExcelLoad fills them from the spreadsheet, WriteFile serializes them to X_Hero.bytes, and
 * ReadFile rebuilds them from that binary. Calling Init before either load drops rows left from a
 * previous load.
 */
using System;
using System.IO;
using ReaL;

namespace TBL
{
namespace X_Hero
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}
		public void Init()
		{
			TBL.X_Hero.Data.Values.Factory.Init();
			TBL.X_Hero.Data.list.Clear();
			TBL.X_Hero.Data.map.Clear();
		}
		
		public void ExcelLoad(string path)
		{
			Data.ExcelLoad(path);
		}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if( File.Exists(fileName) )
			{
				bool isSame = true;
				BinaryReader fullFile = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempFile = new BinaryReader(File.OpenRead(tempFileName));

				if( fullFile.BaseStream.Length != tempFile.BaseStream.Length )
					isSame = false;
				// Identical content leaves the existing file untouched; only a difference or a
				// missing target causes a copy.
				while( isSame && fullFile.BaseStream.Length > fullFile.BaseStream.Position )
				{
					if( fullFile.ReadByte() != tempFile.ReadByte() )
					{
						isSame = false;
						break;
					}
				}
				fullFile.BaseStream.Close();
				tempFile.BaseStream.Close();

				if( false == isSame )
					File.Copy(tempFileName, fileName, true);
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
			// Rows are written to a temp file first, so the target is replaced only after the
			// whole table has been serialized.
			Data.WriteFile(stream);
			stream.Close();
			
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"\\")+"\\X_Hero.bytes");
			File.Delete(tempFileName);
		}	
		
		public string GetFileName()
		{
			return "X_Hero";
		}

		public void ReadFile(Stream stream, string language)
		{
			if(language.Length > 0) {}

			byte[] buffer = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer pb = new PacketBuffer();
			pb.Init();
			
			int read_size = 1;
			while( read_size > 0 )
			{
				try
				{
					// Read returning 0 at the end of the stream ends the outer loop; an exception
					// is logged and also ends it.
					read_size = stream.Read(buffer, 0, buffer.GetLength(0));
					pb.addBuffer( buffer, read_size );
					
					while( pb.readPacket(ref packet) )
					{
						Protocol protocol = ProtocolBroker.createProtocol( packet );
						if( protocol == null )
							break;
						
						switch(protocol.repository_id())
						{
							// Only records identified as the hero row are cast and added; records
							// with any other id are skipped.
							case "TBL.X_Hero.Data": Data.Add((Data.Values)protocol); break;
						}
					}
				}
				catch(Exception exception)
				{
					Console.WriteLine(exception);
					read_size = 0;
				}
			}
			
			stream.Close();
		}
	};
};
};
