/*
 * Runs the X_PromotionProperty table through the ReaL.ILoader steps. Init registers the row
 * factory and empties Data.list and Data.map, and ExcelLoad passes the spreadsheet path to
 * Data.ExcelLoad. WriteFile passes a temp file stream to Data.WriteFile and then updates
 * X_PromotionProperty.bytes, and ReadFile rebuilds rows from a packet stream. Output is copied
 * over the target only when its bytes differ.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using ReaL;

namespace TBL.X_PromotionProperty
{
    public class Loader:ReaL.ILoader
    {
        public Loader ()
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
        /// Copies only when the target is absent or differs in length or in any byte; the byte loop
        /// stops at the first mismatch.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if(File.Exists(fileName))
            {
                bool isSameFile = true;
                BinaryReader originFile = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tempFile = new BinaryReader(File.OpenRead(tempFileName));
                if(originFile.BaseStream.Length != tempFile.BaseStream.Length)
                    isSameFile = false;
                while(isSameFile && originFile.BaseStream.Length > originFile.BaseStream.Position)
                {
                    if(originFile.ReadByte() != tempFile.ReadByte())
                    {
                        isSameFile = false;
                        break;
                    }
                }
                originFile.BaseStream.Close();
                tempFile.BaseStream.Close();
                if(!isSameFile)
                    File.Copy(tempFileName, fileName, true);
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }

        /// <summary>
        /// E.g. path "C:\out" gives the target "C:\out\X_PromotionProperty.bytes"; the temp file is
        /// deleted after the comparison.
        /// </summary>
        public void WriteFile(string path)
        {
            string tempFileName;
            tempFileName = System.IO.Path.GetTempFileName();
            System.IO.FileStream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
            Data.WriteFile(stream);
            stream.Close();
            CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_PromotionProperty.bytes");
            File.Delete(tempFileName);
        }

        public string GetFileName()
        {
            return "X_PromotionProperty";
        }

        /// <summary>
        /// Each 1024-byte chunk is added to a PacketBuffer and drained; packets whose repository id
        /// is "TBL.X_PromotionProperty.Data" go to Data.Add. Any exception is logged and ends the
        /// read, and the stream is closed at the end.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if(language.Length > 0) {}
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
            packetBuffer.Init();
            int size = 1;
            while(size > 0)
            {
                try
                {
                    size = stream.Read(buffer, 0, buffer.GetLength(0));
                    packetBuffer.addBuffer(buffer, size);
                    while(packetBuffer.readPacket(ref packet))
                    {
                        ReaL.Protocol cp = ReaL.ProtocolBroker.createProtocol(packet);
                        if(cp == null) { break; }
                        string fullname = cp.repository_id();
                        switch(fullname)
                        {
                            case "TBL.X_PromotionProperty.Data": Data.Add((TBL.X_PromotionProperty.Data.Values) cp); break;
                        }
                    }
                }
                catch(System.Exception e)
                {
                    Console.WriteLine(e.ToString());
                    size = 0;
                }
            }
            stream.Close();
        }
    }
}
