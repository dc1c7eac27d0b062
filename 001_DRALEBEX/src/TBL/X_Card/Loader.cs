/*
 * Connects the card table to the loader pipeline: it registers the card record factory and clears
 * the shared static list and map, delegates spreadsheet import to Data.ExcelLoad, and writes the
 * binary file. WriteFile goes through a temp file that replaces the target only when the bytes
 * differ. ReadFile reassembles packets from the stream and adds each card record to Data.
 */
using System;
using ReaL;

namespace TBL.X_Card
{
    public class Loader : ILoader
    {
        public Loader() {}

        public void Init()
        {
            TBL.X_Card.Data.Values.Factory.Init();
            TBL.X_Card.Data.list.Clear();
            TBL.X_Card.Data.map.Clear();
        }

        public void ExcelLoad(string path)
        {
            TBL.X_Card.Data.ExcelLoad(path);
        }

        /// <summary>
        /// Copies the temp file over the target when the target is absent, differs in length, or
        /// differs in any byte.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if ( ! System.IO.File.Exists(fileName))
            {
                System.IO.File.Copy(tempFileName, fileName, true);
                return;
            }

            bool bEqual = true;

            System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
            System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));

            if (reader.BaseStream.Length != tempReader.BaseStream.Length)
                bEqual = false;

            while (bEqual && reader.BaseStream.Length > reader.BaseStream.Position)
            {
                if (reader.ReadByte() != tempReader.ReadByte())
                {
                    bEqual = false;
                    break;
                }
            }

			// Both files are released here so File.Copy can overwrite fileName.
			reader.BaseStream.Close();
			tempReader.BaseStream.Close();

            if (bEqual == false)
                System.IO.File.Copy(tempFileName, fileName, true);
        }

        public void WriteFile(string path)
        {
            string tempFileName = System.IO.Path.GetTempFileName();
            System.IO.Stream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);

            TBL.X_Card.Data.WriteFile(stream);

            stream.Close();

            // For example, path D:\tbl yields the target D:\tbl\X_Card.bytes.
            CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + GetFileName() + ".bytes");
            // The temp file is deleted whether or not it was copied.
            System.IO.File.Delete(tempFileName);
        }

        public string GetFileName()
        {
            return "X_Card";
        }

        public void ReadFile(System.IO.Stream stream, string language)
        {
            if (language.Length > 0);
            byte[] buf = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();

            // 1 is only an entry value. At end of stream, Read returns 0 and the loop ends.
            int iLength = 1;

            while (iLength > 0)
            {
                try
                {
                    iLength = stream.Read(buf, 0, buf.GetLength(0));
                    packetBuffer.addBuffer(buf, iLength);

                    // Handles every complete packet buffered so far, including one whose bytes
                    // spanned two reads.
                    while (packetBuffer.readPacket(ref packet) == true)
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);

                        if (protocol == null)
                            break;

                        // Only card records are added; other ids are ignored.
                        switch (protocol.repository_id())
                        {
                            case "TBL.X_Card.Data":
                                TBL.X_Card.Data.Add((TBL.X_Card.Data.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    // Forcing 0 ends the outer loop, so the first exception stops all further
                    // reading.
                    iLength = 0;
                }
            }

			stream.Close();
        }
    };
}
