/*
 * Runs the skill table's ILoader steps. Init registers X_Skill.Data's factory and clears its list
 * and map. WriteFile writes to a temporary file and copies it over X_Skill.bytes only if the bytes
 * differ, and ReadFile rebuilds records from a packet stream.
 */
using System;
using System.IO;

namespace TBL.X_Skill
{
	public class Loader : ReaL.ILoader
	{
		public void Init()
		{
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		public void ExcelLoad(string path)
		{
			X_Skill.Data.ExcelLoad(path);
		}
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if ( File.Exists(fileName) == true )
			{
				bool matched = true;
				BinaryReader fileReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader newReader = new BinaryReader(File.OpenRead(tempFileName));

				// A length mismatch marks the files as different without comparing bytes.
				if ( fileReader.BaseStream.Length != newReader.BaseStream.Length )
				{
					matched = false;
				}
				// Both streams advance together, and the loop ends at the first unequal byte.
				while ( matched == true && fileReader.BaseStream.Length > fileReader.BaseStream.Position )
				{
					if ( fileReader.ReadByte() != newReader.ReadByte() )
					{
						matched = false;
						break;
					}
				}
				fileReader.BaseStream.Close();
				newReader.BaseStream.Close();

				if ( matched == false )
				{
					// An identical existing file is left as is.
					File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				// With no existing file, the new data is always copied.
				File.Copy(tempFileName, fileName, true);
			}
		}
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream dataStream = new FileStream(tempFileName, FileMode.Create);
			X_Skill.Data.WriteFile(dataStream);
			dataStream.Close();
			// The output name is built from the directory form of path plus "\X_Skill.bytes".
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_Skill.bytes");
			// The temporary file is deleted after any copy has been made.
			File.Delete(tempFileName);
		}
		public string GetFileName()
		{
			return "X_Skill";
		}
		public void ReadFile(Stream stream, string language)
		{
			if ( language.Length > 0 ) {}
			byte[] buf = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			packetBuffer.Init();
		
			int nReadSize = 1;
			while ( nReadSize > 0 )
			{
				try
				{
					nReadSize = stream.Read(buf, 0, buf.GetLength(0));
					// A read of 0 bytes means end of stream and ends the outer loop.
					packetBuffer.addBuffer(buf, nReadSize);
					// readPacket yields only complete packets, so a packet split across 1024-byte
					// reads is assembled before it is handled.
					while ( packetBuffer.readPacket(ref packet) )
					{
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						// A null protocol stops processing the remaining packets in this chunk.
						if ( protocol == null ) break;
						switch (protocol.repository_id())
						{
							case "TBL.X_Skill.Data":
								// Only "TBL.X_Skill.Data" packets are kept; other protocol types
								// are skipped.
								X_Skill.Data.Add((X_Skill.Data.Values)protocol);
								break;
							default:
								break;
						}
					}
				}
				catch (Exception e)
				{
					Console.WriteLine(e.ToString());
					// An exception stops reading, and the stream is still closed below.
					nReadSize = 0;
				}
			}
			stream.Close();
		}
	}
}
