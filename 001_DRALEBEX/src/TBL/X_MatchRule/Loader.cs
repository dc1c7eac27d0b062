/*
 * Connects the X_MatchRule Data table to the ReaL loader interface. Init registers the packet
 * factory and empties list and map, ExcelLoad fills them from a spreadsheet, WriteFile saves them
 * as X_MatchRule.bytes, and ReadFile rebuilds them from such a stream. Init has to run before
 * ReadFile, because the broker can only build Data.Values from packets once the factory is
 * registered.
 */
using System;
using System.IO;
using UnityEngine;

namespace TBL.X_MatchRule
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
        /// Overwrites fileName only when it is missing or its bytes differ from tempFileName, so an
        /// unchanged table leaves the existing file as it was.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isEqual = true;
                BinaryReader fp1 = new BinaryReader(File.OpenRead(fileName));
                BinaryReader fp2 = new BinaryReader(File.OpenRead(tempFileName));
                // If the lengths differ, the byte loop is skipped entirely; if they match, the
                // bytes are compared one by one until the first mismatch.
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
            // Adding a backslash before GetDirectoryName makes path count as a folder: "out"
            // becomes "out\" and then "out", so the file is written to "out\X_MatchRule.bytes".
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_MatchRule.bytes");
            File.Delete(tempFileName);
        }
        public string GetFileName()
        {
            return "X_MatchRule";
        }

        public void ReadFile(Stream stream, string language)
        {
            if ( language.Length > 0 )
            {
            }

            // Reads the stream in chunks of 1024 bytes. PacketBuffer holds on to partial packets
            // until later chunks complete them, and the outer loop ends after Read returns 0.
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
				        // A packet the broker cannot turn into a protocol stops extraction for
				        // this chunk; reading then carries on with the next chunk.
				        if ( protocol == null ) break;
						
				        switch(protocol.repository_id())
				        {
						case "TBL.X_MatchRule.Data":
							Data.Add((Data.Values)protocol);
							break;
				        }
			        }

                }
                catch (Exception e)
		        {
			        // Any exception is printed and ends the read; records added before it stay in
			        // Data.
			        Console.WriteLine(e.ToString());
			        readLength = 0;
		        }
	        }
	        stream.Close();
        }
    }
}
