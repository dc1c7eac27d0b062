/*
 * Lets the shared loader interface handle the X_RankSeasonReward table, with Data holding the
 * records. Init registers the record factory and clears Data's list and map, ExcelLoad delegates
 * spreadsheet parsing to Data, WriteFile saves the records as a .bytes file, and ReadFile adds
 * records back from a stream of packets. A new file is copied over the old one only when its bytes
 * differ.
 */
using System;
using System.IO;
using ReaL;

namespace TBL.X_RankSeasonReward
{
	public class Loader:ILoader
	{
		
		public Loader()
		{
		}
		
		/// <summary>
		/// Clearing both collections here lets ReadFile start from an empty table.
		/// </summary>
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
		/// A missing target is always created; an existing one is overwritten only when its length
		/// or any byte differs.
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
					
					// Entered only when the lengths are equal, so both readers reach the end
					// together.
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
			
			// Adding a separator before GetDirectoryName keeps path whole, so C:\out maps to
			// C:\out\X_RankSeasonReward.bytes; the temp file is then deleted.
			CheckReplaceFile(tempFilePath, Path.GetDirectoryName(path+"\\")+"\\"+GetFileName()+".bytes");
			File.Delete(tempFilePath);
		}
		
		

		public string GetFileName ()
		{
			return "X_RankSeasonReward";
		}

		public void ReadFile (Stream stream, string language)
		{  
			// language is otherwise unused; its Length read throws on null.
			if (language.Length > 0)
			{
			}

		    byte[] ReadData = new byte[1024];
		    Packet Receive_Packet = new Packet();
		    PacketBuffer receive_packet_buffer = new PacketBuffer();
		    receive_packet_buffer.Init();
	
		    // Set to 1 only so the loop is entered; a Read of 0 bytes or an error ends it.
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
		                // A packet that yields no protocol ends only the inner loop; reading
		                // continues with the next chunk.
		                if (task == null)
		                    break;
		            	switch(task.repository_id())
		            	{
		            		// Any other repository id is ignored.
		            		case "TBL.X_RankSeasonReward.Data":
		            			Data.Add((Data.Values)task);
		            			break;
		            	}
		            }
		        }
		        catch (Exception error)
		        {
		            Console.WriteLine(error.ToString());
		            // The exception is printed and reading ends; records already added are kept.
		            ReadSize = 0;
		        }
		    }
		    // The stream passed in is closed here, not by the caller.
		    stream.Close();
		}
	}
}
