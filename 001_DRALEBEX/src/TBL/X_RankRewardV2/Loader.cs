/*
 * Drives the X_RankRewardV2 table for the shared loader interface. Init registers the record
 * factory and empties the shared list and map. ExcelLoad fills them from a spreadsheet, WriteFile
 * saves them as a .bytes file, and ReadFile rebuilds them from such a stream. WriteFile replaces
 * the target file only when its contents would change.
 */
using System;
using System.IO;
using ReaL;

namespace TBL.X_RankRewardV2
{
	public class Loader:ILoader
	{
		
		public Loader()
		{
		}
		
		public void Init ()
		{
			Data.Values.Factory.Init();
			Data.list.Clear();
			
			Data.map.Clear();
		}

		public void ExcelLoad (string path)
		{
			Data.ExcelLoad(path);
			
		}
		
		/// <summary>
		/// Overwrites fileName only when it is missing, or differs from the temp file in length or
		/// in any byte, so an unchanged table leaves the existing file untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				bool isMatch = true;
				using(BinaryReader oldStream = new BinaryReader(File.OpenRead(fileName)))
				using(BinaryReader newStream = new BinaryReader(File.OpenRead(tempFileName)))
				{
					if(oldStream.BaseStream.Length != newStream.BaseStream.Length)
					{
						isMatch = false;
					}
					
					// Loops only while the lengths match, so reading both streams in step never
					// runs past the end of newStream.
					while(isMatch && oldStream.BaseStream.Length > oldStream.BaseStream.Position)
					{
						if(oldStream.ReadByte()!=newStream.ReadByte())
						{
							isMatch= false;
							break;
						}
					}
					
					oldStream.BaseStream.Close();
					newStream.BaseStream.Close();	
				}
				
				if(isMatch == false)
				{	
					File.Copy(tempFileName,fileName,true);
				}
			}
			else
			{
				File.Copy(tempFileName,fileName,true);
			}
		}
		

		public void WriteFile (string path)
		{	
			string tempFilePath = Path.GetTempFileName();
			FileStream fs = new FileStream(tempFilePath , FileMode.Create);
			Data.WriteFile(fs);
			fs.Close();
			
			// Appending a separator makes GetDirectoryName return path itself, so C:\out gives
			// C:\out\X_RankRewardV2.bytes.
			CheckReplaceFile(tempFilePath, Path.GetDirectoryName(path+"\\")+"\\"+GetFileName()+".bytes");
			File.Delete(tempFilePath);
		}
		
		

		public string GetFileName ()
		{
			return "X_RankRewardV2";
		}

		public void ReadFile (Stream stream, string language)
		{  
			// language is not used beyond this check; a null value throws here.
			if (language.Length > 0)
			{
			}

		    byte[] ReadData = new byte[1024];
		    Packet Receive_Packet = new Packet();
		    PacketBuffer receive_packet_buffer = new PacketBuffer();
		    receive_packet_buffer.Init();
	
		    // Starts at 1 so the loop runs at least once; it ends when Read returns 0 at end of
		    // stream, or after an error.
		    int ReadSize = 1;
	
		    while (ReadSize > 0)
		    {
		        try
		        {
		            ReadSize = stream.Read(ReadData, 0, ReadData.GetLength(0));
		            receive_packet_buffer.addBuffer(ReadData, ReadSize);
		            while (receive_packet_buffer.readPacket(ref Receive_Packet))
		            {
		            	Protocol task = ProtocolBroker.createProtocol(Receive_Packet);
		                // A packet the broker cannot turn into a protocol ends this inner loop,
		                // but the next chunk is still read.
		                if (task == null)
		                    break;
		            	switch(task.repository_id())
		            	{
		            		// Packets with any other repository id are skipped.
		            		case "TBL.X_RankRewardV2.Data":
		            			Data.Add((Data.Values)task);
		            			break;
		            	}
		            }
		        }
		        catch (Exception error)
		        {
		            Console.WriteLine(error.ToString());
		            // Logs the error and stops reading; records added before it stay in list and
		            // map.
		            ReadSize = 0;
		        }
		    }
		    // Closes the caller's stream as well.
		    stream.Close();
		}
	}
}
