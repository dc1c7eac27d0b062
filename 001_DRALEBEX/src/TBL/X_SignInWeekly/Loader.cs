/*
 * Drives the weekly sign-in table through the ILoader steps. Init registers the factory and
 * empties both collections. ExcelLoad fills Data from a spreadsheet, and WriteFile serializes it
 * to a temporary file, copying that over X_SignInWeekly.bytes only when the bytes differ. ReadFile
 * turns a packet stream back into Data records.
 */
using System;
using System.IO;

namespace TBL.X_SignInWeekly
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
			X_SignInWeekly.Data.ExcelLoad(path);
		}
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if ( File.Exists(fileName) == true )
			{
				bool matched = true;
				BinaryReader fileReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader newReader = new BinaryReader(File.OpenRead(tempFileName));

				// Different lengths skip the byte loop, so the file is replaced.
				if ( fileReader.BaseStream.Length != newReader.BaseStream.Length )
				{
					matched = false;
				}
				// Compares byte by byte and stops at the first difference.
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
					// Overwrites the target only when the content changed, so an unchanged table
					// leaves the file untouched.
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
			string tempFileName = Path.GetTempFileName();
			FileStream dataStream = new FileStream(tempFileName, FileMode.Create);
			X_SignInWeekly.Data.WriteFile(dataStream);
			dataStream.Close();
			// Appending a separator before GetDirectoryName treats path as a directory, so
			// "C:\tbl" becomes "C:\tbl\" and then "C:\tbl".
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_SignInWeekly.bytes");
			File.Delete(tempFileName);
		}
		public string GetFileName()
		{
			return "X_SignInWeekly";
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
					// At end of stream nReadSize is 0, which adds nothing and ends the outer loop
					// after this pass.
					packetBuffer.addBuffer(buf, nReadSize);
					// Drains every complete packet buffered so far; a partial packet waits for the
					// next read.
					while ( packetBuffer.readPacket(ref packet) )
					{
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						// A packet the broker cannot turn into a protocol stops draining for this
						// chunk.
						if ( protocol == null ) break;
						switch (protocol.repository_id())
						{
							case "TBL.X_SignInWeekly.Data":
								// Only records with this table's repository id are added; others
								// are ignored.
								X_SignInWeekly.Data.Add((X_SignInWeekly.Data.Values)protocol);
								break;
							default:
								break;
						}
					}
				}
				catch (Exception e)
				{
					// A failure is logged and ends reading; records added before it remain.
					Console.WriteLine(e.ToString());
					nReadSize = 0;
				}
			}
			stream.Close();
		}
	}
}
