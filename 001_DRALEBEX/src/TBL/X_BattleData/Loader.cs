/*
 * Connects the X_BattleData table to the shared loader interface. Init registers the table's
 * factory and empties its static list and map. ExcelLoad passes a sheet path to Data.ExcelLoad,
 * and WriteFile serialises the table into X_BattleData.bytes only when the bytes change. ReadFile
 * rebuilds records from a packet stream. Init has to run before ReadFile, which relies on the
 * broker to create records of this type.
 */
using System;

namespace TBL.X_BattleData
{
    public class Loader : ReaL.ILoader
    {
        public Loader()
        {
        }
        public void Init()
        {
            TBL.X_BattleData.Data.Values.Factory.Init();
            TBL.X_BattleData.Data.list.Clear();
            TBL.X_BattleData.Data.map.Clear();
        }
        public void ExcelLoad(System.String path)
        {
            TBL.X_BattleData.Data.ExcelLoad(path);
        }
        /// <summary>
        /// Copies over fileName only when it is missing or its length or any byte differs from the
        /// temp file, so unchanged output leaves the existing file as it was.
        /// </summary>
        public void CheckReplaceFile(System.String tempFileName, System.String fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                System.Boolean checkResult = true;
                System.IO.BinaryReader fileBinary = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader tempFileBinary = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                if (fileBinary.BaseStream.Length != tempFileBinary.BaseStream.Length)
                {
                    checkResult = false;
                }
                while (checkResult && fileBinary.BaseStream.Length > fileBinary.BaseStream.Position)
                {
                    if (fileBinary.ReadByte() != tempFileBinary.ReadByte())
                    {
                        checkResult = false;
                        break;
                    }
                }
                // Streams are closed before the copy so the target is not held open while it is
                // overwritten.
                fileBinary.BaseStream.Close();
                tempFileBinary.BaseStream.Close();
                if (checkResult == false)
                {
                    System.IO.File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                System.IO.File.Copy(tempFileName, fileName, true);
            }
        }
        public void WriteFile(System.String path)
        {
            System.String tempFilePath = System.IO.Path.GetTempFileName();
            System.IO.FileStream fs = new System.IO.FileStream(tempFilePath, System.IO.FileMode.Create);
            TBL.X_BattleData.Data.WriteFile(fs);
            fs.Close();

            // The backslash is appended so a folder path with or without a trailing separator
            // gives the same target file.
            this.CheckReplaceFile(tempFilePath, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_BattleData.bytes");
            System.IO.File.Delete(tempFilePath);
        }
        public System.String GetFileName()
        {
            return "X_BattleData";
        }
        /// <summary>
        /// Reads chunks of up to 1024 bytes and drains each packet the PacketBuffer yields. It adds
        /// those whose repository id is "TBL.X_BattleData.Data". An exception is printed and ends
        /// reading, and the stream is closed afterwards.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, System.String language)
        {
            if (language.Length > 0)
            {
            }
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
            packet_buffer.Init();
            int iRealSize = 1;
            while (iRealSize > 0)
            {
                try
                {
                    iRealSize = stream.Read(buffer, 0, buffer.GetLength(0));
                    packet_buffer.addBuffer(buffer, iRealSize);
                    while (packet_buffer.readPacket(ref packet) == true)
                    {
                        ReaL.Protocol protocol_base = ReaL.ProtocolBroker.createProtocol(packet);
                        if (protocol_base == null)
                        {
                            // A null result stops only the current chunk's packets; the next chunk
                            // is still read.
                            break;
                        }
                        switch (protocol_base.repository_id())
                        {
                        case "TBL.X_BattleData.Data":
                            TBL.X_BattleData.Data.Add((TBL.X_BattleData.Data.Values)protocol_base);
                            break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e.ToString());
                    iRealSize = 0;
                }
            }
            stream.Close();
        }
    }
}
