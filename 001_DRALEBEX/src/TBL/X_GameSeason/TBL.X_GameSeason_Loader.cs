/*
 * Connects the X_GameSeason table to the generic loader interface through the shared Data.list and
 * Data.map. Init registers the record factory and clears both collections, ExcelLoad fills them
 * from a spreadsheet, and ReadFile rebuilds them from a packet stream. WriteFile produces
 * X_GameSeason.bytes by way of a temporary file, and that file replaces the target only when its
 * content differs. Init should run before ReadFile, because ReadFile depends on
 * ProtocolBroker.createProtocol, and this table's factory is registered only in Init.
 */
using System;
using System.IO;
using ReaL;

namespace TBL.X_GameSeason
{
    public class Loader : ILoader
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
			TBL.X_GameSeason.Data.ExcelLoad(path);
        }
        /// <summary>
        /// A missing target is created by copying the temporary file, and an existing one is
        /// overwritten only if its length or any byte differs, so unchanged output keeps the old
        /// file as it is.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                bool isSame = true;

                BinaryReader org = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tempReader = new BinaryReader(File.OpenRead(tempFileName));
                if (org.BaseStream.Length != tempReader.BaseStream.Length)
                    isSame = false;

                // The scan starts only when the lengths are equal, and the first mismatching byte
                // stops it.
                while (isSame && org.BaseStream.Length > org.BaseStream.Position)
                {
                    if (org.ReadByte() != tempReader.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }
                org.BaseStream.Close();
                tempReader.BaseStream.Close();
                if (!isSame)
                    File.Copy(tempFileName, fileName, true);
            }
            else
                File.Copy(tempFileName, fileName, true);
        }
        public void WriteFile(string path)
        {
            string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream(tempFileName, FileMode.Create);
			TBL.X_GameSeason.Data.WriteFile(stream);
            stream.Close();
            // The trailing backslash makes GetDirectoryName return path unchanged, so for
            // "D:\tables" the output file is D:\tables\X_GameSeason.bytes.
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + @"\") + @"\X_GameSeason.bytes");
            // The temporary file is deleted only after CheckReplaceFile, because that step still
            // reads from it.
            File.Delete(tempFileName);
        }

        public string GetFileName()
        {
            return "X_GameSeason";
        }
        public void ReadFile(Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer pb = new ReaL.PacketBuffer();
            pb.Init();
            int count = 1;
            while (count > 0)
            {
                try
                {
                    // Each 1024-byte chunk is added to the PacketBuffer, and readPacket is drained
                    // before the next read; the loop ends when Read returns 0.
                    count = stream.Read(buffer, 0, buffer.GetLength(0));
                    pb.addBuffer(buffer, count);
                    while(pb.readPacket(ref packet))
                    {
                        Protocol brr = ProtocolBroker.createProtocol(packet);
                        // A null protocol abandons draining for this chunk and continues with the
                        // next read.
                        if(brr == null)
                            break;
                        switch(brr.repository_id())
						{
                        // Only packets whose repository id is TBL.X_GameSeason.Data are stored;
                        // any other id is skipped.
                        case "TBL.X_GameSeason.Data":
                            TBL.X_GameSeason.Data.Add((Data.Values)brr);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception is printed and stops reading by setting count to 0, keeping
                    // whatever records were already added.
                    Console.WriteLine(ex);
                    count = 0;
                }
            }
            // ReadFile closes the stream it was given, so callers should not reuse it.
            stream.Close();
        }
    }
}
