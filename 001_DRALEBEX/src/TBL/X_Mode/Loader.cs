/*
 * Connects the X_Mode table to the ReaL.ILoader interface. Init registers the factory and empties
 * the tables, and ExcelLoad and WriteFile hand their work to TBL.X_Mode.Data. ReadFile rebuilds
 * the tables from a byte stream of packets. WriteFile goes through a temporary file so the target
 * is rewritten only when its bytes change.
 */
namespace TBL.X_Mode {
  public class Loader : ReaL.ILoader {
    public void Init() {
      TBL.X_Mode.Data.Values.Factory.Init();
      TBL.X_Mode.Data.list.Clear();
      TBL.X_Mode.Data.map.Clear();
    }

    public void ExcelLoad(string path) {
      TBL.X_Mode.Data.ExcelLoad(path);
    }

    /// <summary>
    /// Overwrites fileName only when it is missing or differs. Files of different length skip the
    /// byte loop; otherwise bytes are compared until the first mismatch. An unchanged output leaves
    /// the existing file untouched.
    /// </summary>
    public void CheckReplaceFile(string tempFileName, string fileName) {
      if (System.IO.File.Exists(fileName) == true) {
        bool isSame = true;
        System.IO.BinaryReader originReader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
        System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
        if (originReader.BaseStream.Length != tempReader.BaseStream.Length) {
          isSame = false;
        }
        while (isSame && originReader.BaseStream.Length > originReader.BaseStream.Position) {
          if (originReader.ReadByte() != tempReader.ReadByte()) {
            isSame = false;
            break;
          }
        }
        originReader.BaseStream.Close();
        tempReader.BaseStream.Close();
        if (!isSame) {
          System.IO.File.Copy(tempFileName, fileName, true);
        }
      }
      else {
        System.IO.File.Copy(tempFileName, fileName, true);
      }
    }

    public void WriteFile(string path) {
      string tempFileName = System.IO.Path.GetTempFileName();
      System.IO.FileStream writeStream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
      TBL.X_Mode.Data.WriteFile(writeStream);
      writeStream.Close();
      // Appending a backslash before GetDirectoryName makes path itself the folder, so "C:\out"
      // gives "C:\out\X_Mode.bytes".
      CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + GetFileName() + ".bytes");
      System.IO.File.Delete(tempFileName);
    }

    public string GetFileName() {
      return "X_Mode";
    }

    public void ReadFile(System.IO.Stream stream, string language) {
      if (language.Length > 0) {
      }
      byte[] bytes = new byte[1024];
      ReaL.Packet packet = new ReaL.Packet();
      ReaL.PacketBuffer paketBuffer = new ReaL.PacketBuffer();
      paketBuffer.Init();
      int readed = 1;
      // readed starts at 1 to enter the loop, which ends when Read returns 0 or an exception is
      // caught.
      while (readed > 0) {
        try {
          readed = stream.Read(bytes, 0, bytes.GetLength(0));
          paketBuffer.addBuffer(bytes, readed);
          // PacketBuffer gathers the 1024-byte chunks and yields only complete packets, so one
          // packet can span two reads.
          while (paketBuffer.readPacket(ref packet)) {
            ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
            if (protocol == null) {
              break;
            }
            // Packets with any other repository id are skipped without a message.
            switch (protocol.repository_id()) {
              case "TBL.X_Mode.Data":
                  { TBL.X_Mode.Data.Add((TBL.X_Mode.Data.Values)protocol); }
                  break;
            }
          }
        }
        catch (System.Exception e) {
          System.Console.WriteLine(e.ToString());
          readed = 0;
        }
      }
      stream.Close();
    }
  }
}
