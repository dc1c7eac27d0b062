/*
 * Connects the X_SignIn table to the loading pipeline: Init registers the Data.Values factory and
 * clears Data.list and Data.map, and ExcelLoad hands the workbook path to Data.ExcelLoad.
 * WriteFile serializes the table to a temporary file and copies it over X_SignIn.bytes only when
 * the bytes differ. ReadFile decodes packets from a stream and adds the TBL.X_SignIn.Data records
 * through Data.Add.
 */
using System;
using System.IO;
using System.Xml.Schema;
using ReaL;

namespace TBL.X_SignIn
{
    public class Loader : ILoader
    {
        /// <summary>
        /// Run before ExcelLoad or ReadFile. ReadFile only appends, so records left from an earlier
        /// load would otherwise remain.
        /// </summary>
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
        /// fileName is replaced unless it exists with the same length and identical bytes. The
        /// handles are closed before the copy.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isIdentity = true;
                BinaryReader sourceStream = new BinaryReader(File.OpenRead(fileName));
                BinaryReader targetStream = new BinaryReader(File.OpenRead(tempFileName));

                if (sourceStream.BaseStream.Length != targetStream.BaseStream.Length)
                {
                    isIdentity = false;
                }

                while (isIdentity && sourceStream.BaseStream.Length > sourceStream.BaseStream.Position)
                {
                    if (sourceStream.ReadByte() != targetStream.ReadByte())
                    {
                        isIdentity = false;
                        break;
                    }
                }

                sourceStream.BaseStream.Close();
                targetStream.BaseStream.Close();
                if (!isIdentity)
                {
                    File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }
        /// <summary>
        /// For a path of "C:\out", the table lands in "C:\out\X_SignIn.bytes". The temporary file
        /// is deleted whether or not it was copied.
        /// </summary>
        public void WriteFile(string path)
        {
            string fileName = Path.GetTempFileName();
            FileStream stream = new FileStream(fileName, FileMode.Create);
            Data.WriteFile(stream);
            stream.Close();

            CheckReplaceFile(fileName, Path.GetDirectoryName(path + "\\") + "\\X_SignIn.bytes");
            File.Delete(fileName);
        }
        public string GetFileName()
        {
            return "X_SignIn";
        }
        /// <summary>
        /// language is unused. The stream is consumed in 1024-byte chunks and closed at the end. A
        /// null decoded object skips to the next chunk, and an exception is printed and ends
        /// reading.
        /// </summary>
        public void ReadFile(Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }
            byte[] packet = new byte[1024];
            Packet packetStorage = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();
            int readSize = 1;
            while (readSize > 0)
            {
                try
                {
                    readSize = stream.Read(packet, 0, packet.GetLength(0));
                    packetBuffer.addBuffer(packet, readSize);
                    while (packetBuffer.readPacket(ref packetStorage))
                    {
                        Protocol factory = ProtocolBroker.createProtocol(packetStorage);
                        if (factory == null)
                        {
                            break;
                        }

                        switch (factory.repository_id())
                        {
                            case "TBL.X_SignIn.Data":
                                Data.Add((Data.Values)factory);
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    readSize = 0;
                }
            }
            stream.Close();
        }
    }
}
