/*
 * Drives the X_RuneV3Refresh table through the ILoader steps, using the Data class of the same
 * namespace. Init registers the Values factory and clears Data.list and Data.map, and ExcelLoad
 * forwards to Data.ExcelLoad. WriteFile has Data write packets to a temp file, then copies that
 * file over X_RuneV3Refresh.bytes only when the target is missing or different. ReadFile decodes
 * packets from a stream and adds those tagged TBL.X_RuneV3Refresh.Data.
 */
using System;
using ReaL;
namespace TBL.X_RuneV3Refresh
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
            Data.ExcelLoad(path);
        }
        /// <summary>
        /// Compares byte by byte and copies only when the target is missing or the content differs.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                bool isSame = true;
                System.IO.BinaryReader exist_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader new_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                if (exist_reader.BaseStream.Length != new_reader.BaseStream.Length)
                    isSame = false;

                while (isSame && exist_reader.BaseStream.Length > exist_reader.BaseStream.Position)
                {
                    if (exist_reader.ReadByte() != new_reader.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }
                exist_reader.BaseStream.Close();
                new_reader.BaseStream.Close();
                if (false == isSame)
                    System.IO.File.Copy(tempFileName, fileName, true);
            }
            else
                System.IO.File.Copy(tempFileName, fileName, true);
        }
        public void WriteFile(string path)
        {
            string tmpName = System.IO.Path.GetTempFileName();
            System.IO.FileStream fileStream = new System.IO.FileStream(tmpName, System.IO.FileMode.Create);
            Data.WriteFile(fileStream);
            fileStream.Close();
            // Appending a backslash makes GetDirectoryName return path itself, for example out
            // becoming out\X_RuneV3Refresh.bytes.
            CheckReplaceFile(tmpName, System.IO.Path.GetDirectoryName(path + @"\") + @"\" + GetFileName() + ".bytes");
            System.IO.File.Delete(tmpName);
        }
        public string GetFileName()
        {
            return "X_RuneV3Refresh";
        }
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
            packetBuffer.Init();
            int c = 1;
            while (c > 0)
            {
                try
                {
                    // Chunks of up to 1024 bytes are read. A 0-byte read ends the loop after it is
                    // passed to addBuffer.
                    c = stream.Read(buffer, 0, buffer.GetLength(0));
    
                    packetBuffer.addBuffer(buffer, c);
                    // Whole packets are drained as they become available; a packet split across
                    // reads is completed by the next chunk.
                    while (packetBuffer.readPacket(ref packet))
                    {
                        Protocol p = ReaL.ProtocolBroker.createProtocol(packet);
                        // A null protocol stops this inner pass; reading continues with the next
                        // chunk.
                        if (null == p)
                            break;
                        switch (p.repository_id())
                        {
                            case @"TBL.X_RuneV3Refresh.Data":
                                Data.Add((Data.Values)p);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception is printed and reading stops; records already added remain.
                    System.Console.WriteLine(e);
                    c = 0;
                }
            }
            stream.Close();
        }
    };
}
