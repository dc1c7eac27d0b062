/*
 * Connects the X_MatchRuleInside Data table to the ReaL loader interface. Init registers the
 * factory and empties list and map, ExcelLoad loads the spreadsheet, WriteFile saves
 * X_MatchRuleInside.bytes, and ReadFile rebuilds Data from that stream. Init must come before
 * ReadFile so that the broker can create Data.Values from the packets.
 */
using System;
using System.IO;
using UnityEngine;

namespace TBL.X_MatchRuleInside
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
        /// Replaces fileName with the temp file only when fileName is missing or differs byte for
        /// byte, so identical output never rewrites the file.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isEqual = true;
                BinaryReader fp1 = new BinaryReader(File.OpenRead(fileName));
                BinaryReader fp2 = new BinaryReader(File.OpenRead(tempFileName));
                // Files of different length are unequal at once; files of the same length are
                // compared until the first byte that differs.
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
            // The added backslash makes GetDirectoryName return path itself, so "out" leads to
            // "out\X_MatchRuleInside.bytes".
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_MatchRuleInside.bytes");
            File.Delete(tempFileName);
        }
        public string GetFileName()
        {
            return "X_MatchRuleInside";
        }

        public void ReadFile(Stream stream, string language)
        {
            if ( language.Length > 0 )
            {
            }

            // Reads in 1024-byte chunks. PacketBuffer keeps any packet that is split across
            // chunks, and a Read that returns 0 ends the loop.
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
				        // No protocol from the broker ends extraction for this chunk, but reading
				        // goes on with the next one.
				        if ( protocol == null ) break;
						
				        switch(protocol.repository_id())
				        {
						case "TBL.X_MatchRuleInside.Data":
							Data.Add((Data.Values)protocol);
							break;
				        }
			        }

                }
                catch (Exception e)
		        {
			        // On an exception, the error is printed and reading stops; records added so
			        // far stay in Data.
			        Console.WriteLine(e.ToString());
			        readLength = 0;
		        }
	        }
	        stream.Close();
        }
    }
}
