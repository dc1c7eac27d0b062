/*
 * Connects the X_MatchRuleBetween Data table to the ReaL loader interface. Init registers the
 * factory and empties the shared list and map, ExcelLoad reads the spreadsheet, WriteFile stores
 * the records as X_MatchRuleBetween.bytes, and ReadFile decodes a stream of those packets back
 * into Data. ReadFile depends on Init having registered the factory first; until then the broker
 * cannot create Data.Values.
 */
using System;
using System.IO;
using UnityEngine;

namespace TBL.X_MatchRuleBetween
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
        /// Copies the temp file over fileName only when fileName does not exist or its contents
        /// differ, so a table that did not change leaves the output file untouched.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isEqual = true;
                BinaryReader fp1 = new BinaryReader(File.OpenRead(fileName));
                BinaryReader fp2 = new BinaryReader(File.OpenRead(tempFileName));
                // A length mismatch marks the files unequal without reading any bytes; otherwise
                // the loop stops at the first byte that differs.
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
            // path is treated as a folder: "out" plus a backslash is reduced back to "out" by
            // GetDirectoryName, and "\X_MatchRuleBetween.bytes" is added to it.
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_MatchRuleBetween.bytes");
            File.Delete(tempFileName);
        }
        public string GetFileName()
        {
            return "X_MatchRuleBetween";
        }

        public void ReadFile(Stream stream, string language)
        {
            if ( language.Length > 0 )
            {
            }

            // Feeds 1024-byte chunks into PacketBuffer, which keeps incomplete packets for the
            // next chunk; once Read returns 0, the loop ends.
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
				        // the next chunk is read.
				        if ( protocol == null ) break;
						
				        switch(protocol.repository_id())
				        {
						case "TBL.X_MatchRuleBetween.Data":
							Data.Add((Data.Values)protocol);
							break;
				        }
			        }

                }
                catch (Exception e)
		        {
			        // An exception is printed and ends reading; records already added stay in
			        // Data.
			        Console.WriteLine(e.ToString());
			        readLength = 0;
		        }
	        }
	        stream.Close();
        }
    }
}
