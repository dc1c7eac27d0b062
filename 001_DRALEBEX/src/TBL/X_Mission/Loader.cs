/*
 * Connects the X_Mission Data table to the ReaL loader interface. Init registers Data's packet
 * factory and empties list and map, ExcelLoad fills them from a spreadsheet, WriteFile writes
 * X_Mission.bytes, and ReadFile turns a packet stream back into Data records. ReadFile needs Init
 * to have registered the factory first, because the broker builds Data.Values only through that
 * factory.
 */
using System;
using System.IO;
using UnityEngine;

namespace TBL.X_Mission
{
    public class Loader : ReaL.ILoader
    {
        public Loader()
        {
        }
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
        /// Writes the new file over fileName only when fileName does not exist or its bytes differ,
        /// so an unchanged table keeps the file already on disk.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isEqual = true;
                BinaryReader fp1 = new BinaryReader(File.OpenRead(fileName));
                BinaryReader fp2 = new BinaryReader(File.OpenRead(tempFileName));
                // Differing lengths settle the comparison straight away; equal lengths lead to a
                // byte-by-byte check that stops at the first difference.
                if (fp1.BaseStream.Length != fp2.BaseStream.Length) isEqual = false;
                while (isEqual && (fp1.BaseStream.Length > fp1.BaseStream.Position))
                {
                    if (fp1.ReadByte() != fp2.ReadByte())
                    {
                        isEqual = false;
                        break;
                    }
                }
                fp1.BaseStream.Close();
                fp2.BaseStream.Close();

                if (!isEqual)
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
	        string tempFileName = Path.GetTempFileName();
            FileStream fs = new FileStream(tempFileName, FileMode.Create);
	        Data.WriteFile(fs);
            fs.Close();
            // path is used as a folder: the appended backslash makes GetDirectoryName give back
            // "out" for "out", and the file becomes "out\X_Mission.bytes".
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_Mission.bytes");
            File.Delete(tempFileName);
        }
        public string GetFileName()
        {
            return "X_Mission";
        }

        public void ReadFile(Stream stream, string language)
        {
            if ( language.Length > 0 )
            {
            }

            // Pulls the stream in 1024-byte chunks, and PacketBuffer carries any partial packet
            // into the next chunk. The loop stops after Read returns 0.
            byte[] buffer = new byte[1024];
	        ReaL.Packet packet = new ReaL.Packet();
	        ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
	        packetBuffer.Init();
	        int readLength = 1;
	        while (readLength > 0)
	        {
		        try
		        {
                    readLength = stream.Read(buffer, 0, buffer.GetLength(0));
			        packetBuffer.addBuffer(buffer, readLength);
			        while(packetBuffer.readPacket(ref packet))
			        {
				        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
				        // If the broker returns no protocol, extraction for this chunk stops and
				        // reading moves on to the next chunk.
				        if ( protocol == null ) break;
						
				        switch(protocol.repository_id())
				        {
						case "TBL.X_Mission.Data":
							Data.Add((Data.Values)protocol);
							break;
				        }
			        }

                }
                catch (Exception e)
		        {
			        // Any exception is printed and stops the read, leaving the records added
			        // before it in Data.
			        Console.WriteLine(e.ToString());
			        readLength = 0;
		        }
	        }
	        stream.Close();
        }
    }
}
