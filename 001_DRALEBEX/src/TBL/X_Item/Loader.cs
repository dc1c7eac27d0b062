/*
 * Connects the X_Item table to ReaL.ILoader. Init calls Data.Values.Factory.Init and then empties
 * Data.list and Data.map. ExcelLoad passes the workbook path to X_Item.Data, WriteFile saves the
 * rows as X_Item.bytes, and ReadFile adds each matching packet from a stream back into Data.
 * Saving goes through a temp file so an unchanged target is left alone.
 */
using System;            // Console.WriteLine();
using System.IO;

namespace TBL {
namespace X_Item {
public class Loader: ReaL.ILoader {

    public Loader() {}

    public void Init() {
        Data.Values.Factory.Init(); Data.list.Clear(); Data.map.Clear();    }

    public void ExcelLoad(string path) {
        X_Item.Data.ExcelLoad(path);     }

    /// <summary>
    /// Copies the temp file over fileName when fileName is missing or differs in length or any
    /// byte. Otherwise nothing is written.
    /// </summary>
    public void CheckReplaceFile(string tempFileName, string fileName) {
        if (File.Exists(fileName)) {
            bool isSame = true;
            BinaryReader origin = new BinaryReader(File.OpenRead(fileName));
            BinaryReader temp = new BinaryReader(File.OpenRead(tempFileName));
            if(origin.BaseStream.Length != temp.BaseStream.Length) isSame = false;
            // This loop only runs with equal lengths, so each ReadByte on temp has a matching
            // byte.
            while(isSame && origin.BaseStream.Length > origin.BaseStream.Position) {
                if(origin.ReadByte() != temp.ReadByte()) {
                    isSame = false;
                    break;
                }
            }
            
            // The streams are closed before File.Copy overwrites fileName.
            origin.BaseStream.Close();
            temp.BaseStream.Close();
            
            if(!isSame) {
                File.Copy(tempFileName, fileName, true);
            }
        } else {
            File.Copy(tempFileName, fileName, true);
        }
    }

    public void WriteFile(string path) {
        string tempFileName = Path.GetTempFileName();
        FileStream tempFile = new FileStream(tempFileName, FileMode.Create);
        X_Item.Data.WriteFile(tempFile);
        tempFile.Close();
        
        // The trailing backslash makes GetDirectoryName return path itself, so "E:\data" gives
        // "E:\data\X_Item.bytes".
        CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + @"\") + @"\" + "X_Item.bytes");
        File.Delete(tempFileName);
    }

    public string GetFileName() { return "X_Item"; }
    public void ReadFile(Stream stream, string language) {

        if(language.Length > 0) {}

        byte[] packet_buffer = new byte[1024];
        ReaL.Packet packet = new ReaL.Packet ();
        ReaL.PacketBuffer cbuf = new ReaL.PacketBuffer ();
        cbuf.Init ();
        int bytesRead = 1;
        // Up to 1024 bytes per read go into cbuf, and the inner loop takes packets out until
        // readPacket returns false. Only protocols with repository id "TBL.X_Item.Data" are added.
        while (bytesRead > 0) {
            try {
                bytesRead = stream.Read (packet_buffer, 0, packet_buffer.GetLength (0));
                cbuf.addBuffer (packet_buffer, bytesRead);
                while (cbuf.readPacket(ref packet)) {
                    ReaL.Protocol baseProtocol = ReaL.ProtocolBroker.createProtocol (packet);
                    if (null == baseProtocol) break;
                    switch (baseProtocol.repository_id()) {
                        case "TBL.X_Item.Data":
                            X_Item.Data.Add((X_Item.Data.Values) baseProtocol);
                            break;
                        
                    }
                }
            } catch (Exception ex) {
                Console.WriteLine(ex.ToString ());
                bytesRead = 0;
            }
        }
        // Closing here means the caller hands the stream over and must not reuse it.
        stream.Close ();
    }
};
} // namespace X_Item
} // namespace TBL 
