/*
 * Connects the X_HeroResExt table to ReaL.ILoader. Init registers the packet factory and empties
 * the shared list and map, ExcelLoad fills them from a workbook, WriteFile stores them as
 * X_HeroResExt.bytes, and ReadFile rebuilds them from a stream of packets. WriteFile builds a temp
 * file and replaces the target only when the bytes differ.
 */
using System;            // Console.WriteLine();
using System.IO;

namespace TBL {
namespace X_HeroResExt {
public class Loader: ReaL.ILoader {

    public Loader() {}

    public void Init() {
        Data.Values.Factory.Init(); Data.list.Clear(); Data.map.Clear();    }

    public void ExcelLoad(string path) {
        X_HeroResExt.Data.ExcelLoad(path);     }

    /// <summary>
    /// Leaves an existing file untouched when its bytes already match. Otherwise, or when fileName
    /// does not exist, it copies the temp file over it.
    /// </summary>
    public void CheckReplaceFile(string tempFileName, string fileName) {
        if (File.Exists(fileName)) {
            bool isSame = true;
            BinaryReader origin = new BinaryReader(File.OpenRead(fileName));
            BinaryReader temp = new BinaryReader(File.OpenRead(tempFileName));
            // Different lengths skip the byte loop.
            if(origin.BaseStream.Length != temp.BaseStream.Length) isSame = false;
            // The loop only runs when both lengths are equal, so reading temp in step with origin
            // stays within its end.
            while(isSame && origin.BaseStream.Length > origin.BaseStream.Position) {
                if(origin.ReadByte() != temp.ReadByte()) {
                    isSame = false;
                    break;
                }
            }
            
            // Both streams are closed before File.Copy writes over fileName.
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
        X_HeroResExt.Data.WriteFile(tempFile);
        tempFile.Close();
        
        // Appending a backslash makes GetDirectoryName keep the last part of path as the
        // directory, so "C:\out" becomes "C:\out\X_HeroResExt.bytes".
        CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + @"\") + @"\" + "X_HeroResExt.bytes");
        File.Delete(tempFileName);
    }

    public string GetFileName() { return "X_HeroResExt"; }
    public void ReadFile(Stream stream, string language) {

        if(language.Length > 0) {}

        byte[] packet_buffer = new byte[1024];
        ReaL.Packet packet = new ReaL.Packet ();
        ReaL.PacketBuffer cbuf = new ReaL.PacketBuffer ();
        cbuf.Init ();
        int bytesRead = 1;
        // Each 1024-byte chunk goes into cbuf, and the inner loop takes out packets until
        // readPacket returns false. Reading ends when Read returns 0 or on any exception, which is
        // printed; rows added before it stay in Data.list.
        while (bytesRead > 0) {
            try {
                bytesRead = stream.Read (packet_buffer, 0, packet_buffer.GetLength (0));
                cbuf.addBuffer (packet_buffer, bytesRead);
                while (cbuf.readPacket(ref packet)) {
                    ReaL.Protocol baseProtocol = ReaL.ProtocolBroker.createProtocol (packet);
                    if (null == baseProtocol) break;
                    switch (baseProtocol.repository_id()) {
                        // Only protocols reporting this repository id are added; any other kind is
                        // skipped.
                        case "TBL.X_HeroResExt.Data":
                            X_HeroResExt.Data.Add((X_HeroResExt.Data.Values) baseProtocol);
                            break;
                        
                    }
                }
            } catch (Exception ex) {
                Console.WriteLine(ex.ToString ());
                bytesRead = 0;
            }
        }
        // The stream is closed here, so the caller must not use it afterwards.
        stream.Close ();
    }
};
} // namespace X_HeroResExt
} // namespace TBL 
