/*
 * Loads and saves one table through the static Data.list and Data.map of its namespace. Init
 * registers the Values factory and empties both collections, and ExcelLoad passes the sheet path
 * to Data.ExcelLoad. WriteFile serializes to a temporary file and copies it over
 * X_HeroLimitFree.bytes only when the bytes differ. ReadFile splits a stream into packets and adds
 * every record whose repository id matches this table.
 */
using System;
using ReaL;
using System.IO;

namespace TBL.X_HeroLimitFree
{
    public class Loader : ILoader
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
        /// Compares the lengths first and then the bytes one by one. The target is overwritten only
        /// when it is missing or differs, so identical output leaves the existing file untouched.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isEqual = true;
                BinaryReader fileReader = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tempFileReader = new BinaryReader(File.OpenRead(tempFileName));
                if (fileReader.BaseStream.Length != tempFileReader.BaseStream.Length)
                    isEqual = false;

                while (isEqual && fileReader.BaseStream.Length > fileReader.BaseStream.Position)
                {
                    if (fileReader.ReadByte() != tempFileReader.ReadByte())
                    {
                        isEqual = false;
                        break;
                    }
                }
                fileReader.BaseStream.Close();
                tempFileReader.BaseStream.Close();
                if (isEqual == false)
                    File.Copy(tempFileName, fileName, true);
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

            // Appending a backslash makes GetDirectoryName return path itself: "C:\out" becomes
            // "C:\out\", which yields "C:\out". path is therefore treated as a folder.
            string fileName = Path.GetDirectoryName(path + "\\") + "\\X_HeroLimitFree.bytes";
            CheckReplaceFile(tempFileName, fileName);
            File.Delete(tempFileName);
        }
        public string GetFileName()
        {
            return "X_HeroLimitFree";
        }
        public void ReadFile(Stream stream, string language)
        {
            if(language.Length > 0)
            { }

            byte[] buf = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();

            int nRead = 1;

            // nRead starts at 1 so the loop runs at least once. It ends when Read returns 0 at the
            // end of the stream, or when an exception sets nRead to 0.
            while (nRead > 0)
            {
                try
                {
                    nRead = stream.Read(buf, 0, buf.GetLength(0));
                    packetBuffer.addBuffer(buf, nRead);

                    // One 1024-byte read may complete several packets, so this inner loop takes
                    // every complete packet currently buffered.
                    while (packetBuffer.readPacket(ref packet))
                    {
                        Protocol item = ProtocolBroker.createProtocol(packet);
                        // break only leaves the inner loop; reading resumes with the next chunk of
                        // the stream.
                        if (item == null)
                            break;

                        switch (item.repository_id())
                        {
                            // Records carrying any other repository id are dropped without being
                            // stored.
                            case "TBL.X_HeroLimitFree.Data":
                                {
                                    Data.Add((Data.Values)item);
                                }
                                break;
                        }
                    }

                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.ToString());
                    nRead = 0;
                }
            }
            stream.Close();
        }
    }
}
