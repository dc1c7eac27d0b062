/*
 * Connects the X_PVP Data table to the shared loader interface. Init registers the record factory
 * and empties the table, ExcelLoad fills it from a spreadsheet, WriteFile serializes it to
 * X_PVP.bytes, and ReadFile rebuilds it from such a stream. Writing goes through a temporary file.
 * The target is replaced only when its bytes differ or it does not exist, so an unchanged table
 * leaves the file untouched.
 */
using System;
using System.IO;

namespace TBL.X_PVP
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
        /// Compares lengths first, then compares byte by byte and stops at the first difference.
        /// fileName is overwritten only when the contents differ or fileName is missing.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isSameContent = true;
                BinaryReader originalReader = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tempReader = new BinaryReader(File.OpenRead(tempFileName));
                if (originalReader.BaseStream.Length != tempReader.BaseStream.Length)
                {
                    isSameContent = false;
                }
                while (isSameContent && originalReader.BaseStream.Length > originalReader.BaseStream.Position)
                {
                    if (originalReader.ReadByte() != tempReader.ReadByte()) { isSameContent = false; break; }
                }
                originalReader.BaseStream.Close();
                tempReader.BaseStream.Close();

                if (!isSameContent)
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
            FileStream stream = new FileStream(tempFileName, System.IO.FileMode.Create);
            Data.WriteFile(stream);
            // The stream is closed before the comparison so the temporary file holds every written
            // byte.
            stream.Close();
            // Appending a backslash makes GetDirectoryName return path itself, so "out" yields
            // "out\X_PVP.bytes".
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_PVP.bytes");
            File.Delete(tempFileName);
        }
        public string GetFileName()
        {
            return "X_PVP";
        }
        public void ReadFile(Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }
            byte[] byten = new byte[512 * 2];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
            packetBuffer.Init();
            // Starts at 1 only to enter the loop; stream.Read returns 0 at the end of the stream,
            // which ends it.
            int readBytes = 1;
            while (readBytes > 0)
            {
                try
                {
                    readBytes = stream.Read(byten, 0, byten.GetLength(0));
                    packetBuffer.addBuffer(byten, readBytes);
                    // Drains every packet the buffer yields from the bytes added so far before the
                    // next chunk of up to 1024 bytes is read.
                    while (packetBuffer.readPacket(ref packet))
                    {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
                        if (protocol == null)
                        {
                            // A packet the broker cannot turn into a record stops draining for
                            // this chunk only; reading continues with the next chunk.
                            break;
                        }
                        switch (protocol.repository_id())
                        {
                            // Records of any other repository id are skipped. Add appends in file
                            // order, so a later duplicate map_id wins in map.
                            case "TBL.X_PVP.Data":
                                Data.Add((Data.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception err)
                {
                    Console.WriteLine(err.ToString());
                    // Any exception is logged and ends the read loop; the stream is still closed
                    // below.
                    readBytes = 0;
                }
            }
            stream.Close();
        }
    }
}
