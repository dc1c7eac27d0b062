/*
 * Loader for the X_MatchRobot table. Init registers the Data.Values factory and clears Data's list
 * and map, and ExcelLoad hands the spreadsheet to Data.ExcelLoad. WriteFile writes the packets to
 * a temporary file and replaces X_MatchRobot.bytes only when its bytes differ. ReadFile decodes
 * packets back into Data.
 */
using System;
using System.IO;
using ReaL;


namespace TBL.X_MatchRobot
{
	public class Loader : ILoader
	{
		public Loader()
		{
		}

		public void Init()
		{
			TBL.X_MatchRobot.Data.Values.Factory.Init();
			Data.list.Clear();
			  Data.map.Clear();
			
		}

		public void ExcelLoad(string path)
		{
			Data.ExcelLoad(path);
		}

		/// <summary>
		/// Copies only if the target is missing or differs in length or in any byte.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName)
		{
			if( File.Exists( fileName))
			{
				bool equal = true;
				BinaryReader fileStream1 = new BinaryReader( File.OpenRead(fileName));
				BinaryReader fileStream2 = new BinaryReader( File.OpenRead(tempFileName));
				
				if(fileStream1.BaseStream.Length != fileStream2.BaseStream.Length)
					equal = false;
				
				while(equal && fileStream1.BaseStream.Length > fileStream1.BaseStream.Position)
				{
					if(fileStream1.ReadByte() != fileStream2.ReadByte())
					{
						equal = false;
						break;
					}
				}
				fileStream1.BaseStream.Close();
				fileStream2.BaseStream.Close();

				if(!equal)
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
			string tempFileName = System.IO.Path.GetTempFileName();
			FileStream fs = new FileStream( tempFileName, FileMode.Create);
			Data.WriteFile( fs);
			fs.Close();
			// The directory comes from path plus a backslash, so path names the output folder
			// itself.
			CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName(path+"\\")+@"\X_MatchRobot.bytes");
			File.Delete( tempFileName );
		}
		
		public string GetFileName()
		{	return "X_MatchRobot";	}

		public void ReadFile(Stream stream, string language)
		{
			if(language.Length>0)
			{
			}
			byte[] buffer = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer MyPacketBuffer = new PacketBuffer();
			MyPacketBuffer.Init();
			int read = 1;
			while(read>0)
			{
				try
				{
					read = stream.Read( buffer, 0, buffer.GetLength(0));
					MyPacketBuffer.addBuffer( buffer, read);

					while (MyPacketBuffer.readPacket(ref packet))
					{
				  		// Only packets whose repository id is TBL.X_MatchRobot.Data are added. A
				  		// null protocol stops draining the buffer for this chunk.
				  		ReaL.Protocol pro = ReaL.ProtocolBroker.createProtocol(packet);
						if (pro == null) break;
						switch (pro.repository_id())
						{
						case "TBL.X_MatchRobot.Data":
							Data.Add( (Data.Values)pro);
							break;
						}
					}
				}
				catch(Exception e)
				{
					// An exception is logged and ends reading; records already added stay in Data.
					Console.WriteLine(e.ToString());
					read = 0;
				}
			}
			stream.Close ();
		}
	}
}
