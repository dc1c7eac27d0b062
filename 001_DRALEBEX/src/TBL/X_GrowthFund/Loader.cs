/*
 * Loader with no row type: Init and ExcelLoad do nothing, WriteFile produces an empty table file,
 * and ReadFile drains packets without storing any of them. CheckReplaceFile overwrites the target
 * only when its bytes differ from the freshly written temp file.
 */
using System;
using System.IO;
using ReaL;

namespace TBL
{
namespace X_GrowthFund
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}
		public void Init()
		{
		}
		
		public void ExcelLoad(string path)
		{
		}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if( File.Exists(fileName) )
			{
				bool isSame = true;
				BinaryReader fullFile = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempFile = new BinaryReader(File.OpenRead(tempFileName));

				// Different lengths settle the result at once; otherwise bytes are compared until
				// the first mismatch or the end of the file.
				if( fullFile.BaseStream.Length != tempFile.BaseStream.Length )
					isSame = false;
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
			stream.Close();
			
			// Appending a backslash makes GetDirectoryName return path itself, so C:\out yields
			// C:\out\X_GrowthFund.bytes.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"\\")+"\\X_GrowthFund.bytes");
			File.Delete(tempFileName);
		}	
		
		public string GetFileName()
		{
			return "X_GrowthFund";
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
					read_size = stream.Read(buffer, 0, buffer.GetLength(0));
					pb.addBuffer( buffer, read_size );
					
					// A packet may span 1024-byte chunks, and readPacket yields only complete
					// ones; a null protocol stops draining until the next chunk arrives.
					while( pb.readPacket(ref packet) )
					{
						Protocol protocol = ProtocolBroker.createProtocol( packet );
						if( protocol == null )
							break;
						
						switch(protocol.repository_id())
						{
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
