using System;
using System.IO;
using ReaL;

namespace TBL
{
    namespace X_Chest
    {
        /// <summary>
        /// Loader for the chest table: registers its factory, imports the sheet, writes
        /// X_Chest.bytes and reads it back.
        /// </summary>
        public class Loader : ReaL.ILoader
        {
            #region Interfaces
            public void Init()
            {
                // Clears earlier rows so a reload does not append to stale data.
                Data.Values.Factory.Init();
                Data.list.Clear();
                Data.map.Clear();
            }

            public void ExcelLoad(string path)
            {
                Data.ExcelLoad(path);
            }

            public void CheckReplaceFile(string tempFileName, string fileName)
            {
                if (File.Exists(fileName))
                {
                    bool bMatch = true;
                    BinaryReader rout = new BinaryReader(File.OpenRead(fileName));
                    BinaryReader rin = new BinaryReader(File.OpenRead(tempFileName));
                    if (rout.BaseStream.Length != rin.BaseStream.Length)
                        bMatch = false;

                    while (bMatch && rout.BaseStream.Length > rout.BaseStream.Position)
                    {
                        if (rout.ReadByte() != rin.ReadByte())
                        {
                            bMatch = false;
                            break;
                        }
                    }
                    rout.BaseStream.Close();
                    rin.BaseStream.Close();
                    // Copies only when contents differ, leaving an identical file untouched.
                    if (!bMatch) File.Copy(tempFileName, fileName, true);
                }
                else
                    File.Copy(tempFileName, fileName, true);
            }

            public void WriteFile(string path)
            {
                string tempfileName = System.IO.Path.GetTempFileName();
                var tempWritter = new FileStream(tempfileName, FileMode.Create);
                Data.WriteFile(tempWritter);
                tempWritter.Close();
                // The trailing "\\" makes path count as a directory even without a final
                // separator.
                CheckReplaceFile(tempfileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_Chest.bytes");
                File.Delete(tempfileName);
            }

            public string GetFileName()
            {
                return "X_Chest";
            }

            public void ReadFile(System.IO.Stream stream, string language)
            {
                if (language.Length > 0)
                {
                }
                byte[] buffer = new byte[1024];
                var packet = new Packet();
                var packetBuffer = new PacketBuffer();
                packetBuffer.Init();
                int read = 1;
                while (read > 0)
                {
                    try
                    {
                        read = stream.Read(buffer, 0, buffer.GetLength(0));
                        packetBuffer.addBuffer(buffer, read);
                        while (packetBuffer.readPacket(ref packet))
                        {
                            var proto = ProtocolBroker.createProtocol(packet);
                            // Stops the inner loop on a packet no registered factory could build.
                            if (proto == null) break;
                            switch (proto.repository_id())
                            {

                                case "TBL.X_Chest.Data":
                                    {
                                        Data.Add((TBL.X_Chest.Data.Values)proto);
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Logs and stops; partial rows remain loaded.
                        System.Console.WriteLine(e.ToString());
                        read = 0;
                    }
                }
                stream.Close();
            }
            #endregion
        }
    }
}
