/*
 * Connects the X_Intruduction table to ReaL.ILoader. Init registers the packet factory and empties
 * the shared list and map, ExcelLoad reads a workbook into them, WriteFile saves them as
 * X_Intruduction.bytes, and ReadFile refills them from a packet stream. Saving writes a temp file
 * first and overwrites the target only when their bytes differ.
 */
using System;            // Console.WriteLine();
using System.IO;

namespace TBL {
namespace X_Intruduction {
public class Loader: ReaL.ILoader {

    public Loader() {}

    public void Init() {
        Data.Values.Factory.Init(); Data.list.Clear(); Data.map.Clear();    }

    public void ExcelLoad(string path) {
        X_Intruduction.Data.ExcelLoad(path);     }

    /// <summary>
    /// An existing file whose bytes all match the new output is left alone. A missing or different
    /// file is replaced with a copy of the temp file.
    /// </summary>
    public void CheckReplaceFile(string tempFileName, string fileName) {
        if (File.Exists(fileName)) {
            bool isSame = true;
            BinaryReader origin = new BinaryReader(File.OpenRead(fileName));
            BinaryReader temp = new BinaryReader(File.OpenRead(tempFileName));
            if(origin.BaseStream.Length != temp.BaseStream.Length) isSame = false;
            // Lengths are equal whenever this loop runs, so temp has a byte for every byte read
            // from origin.
            while(isSame && origin.BaseStream.Length > origin.BaseStream.Position) {
                if(origin.ReadByte() != temp.ReadByte()) {
                    isSame = false;
                    break;
                }
            }
            
            // Both readers' streams are closed before the copy, since fileName would otherwise
            // still be open.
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
        X_Intruduction.Data.WriteFile(tempFile);
        tempFile.Close();
        
        // The added backslash makes GetDirectoryName return path itself as the folder, so "D:\tbl"
        // yields "D:\tbl\X_Intruduction.bytes".
        CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + @"\") + @"\" + "X_Intruduction.bytes");
        File.Delete(tempFileName);
    }

    public string GetFileName() { return "X_Intruduction"; }
    public void ReadFile(Stream stream, string language) {

        if(language.Length > 0) {}

        byte[] packet_buffer = new byte[1024];
        ReaL.Packet packet = new ReaL.Packet ();
        ReaL.PacketBuffer cbuf = new ReaL.PacketBuffer ();
        cbuf.Init ();
        int bytesRead = 1;
        // Chunks of up to 1024 bytes are fed to cbuf, and the inner loop takes out packets until
        // readPacket returns false. A null protocol ends that inner loop for the current chunk.
        while (bytesRead > 0) {
            try {
                bytesRead = stream.Read (packet_buffer, 0, packet_buffer.GetLength (0));
                cbuf.addBuffer (packet_buffer, bytesRead);
                while (cbuf.readPacket(ref packet)) {
                    ReaL.Protocol baseProtocol = ReaL.ProtocolBroker.createProtocol (packet);
                    if (null == baseProtocol) break;
                    switch (baseProtocol.repository_id()) {
                        case "TBL.X_Intruduction.Data":
                            X_Intruduction.Data.Add((X_Intruduction.Data.Values) baseProtocol);
                            break;
                        
                    }
                }
            } catch (Exception ex) {
                Console.WriteLine(ex.ToString ());
                bytesRead = 0;
            }
        }
        // The stream is closed here, so the method takes it over from the caller.
        stream.Close ();
    }
};
} // namespace X_Intruduction
} // namespace TBL 
