/*
 * Manages the daily mission slot table, whose rows pair an int id with an int slot_id, type and
 * count. Loader ties the steps together: Init registers the Values factory and clears the static
 * list and map, and ExcelLoad reads the "Data" sheet. WriteFile packs every row into a temp file
 * and copies it to X_DailyMissionSlot.bytes only if the content changed, and ReadFile parses a
 * stream of such packets back into rows. Values does the serialisation, with Write and Read
 * handling the four fields in the same fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL.X_DailyMissionSlot
{
    public class Loader : ILoader
    {
        public Loader()
        {
        }

        public void Init()
        {
            // This is the only place map is reset; ExcelLoad clears just list.
            Data.Values.Factory.Init();
            Data.list.Clear(); Data.map.Clear();
        }
        public void ExcelLoad(string path)
        {
            Data.ExcelLoad(path);
        }
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // A missing destination skips the comparison and is created by the copy in the else
            // branch.
            if (File.Exists(fileName))
            {
                bool bMatch = true;

                BinaryReader oldReader = new BinaryReader(File.OpenRead(fileName));
                BinaryReader newReader = new BinaryReader(File.OpenRead(tempFileName));

                // A length difference decides the outcome without reading any content.
                if (oldReader.BaseStream.Length != newReader.BaseStream.Length) bMatch = false;

                // Equal lengths keep both readers in step, so checking the old stream's position
                // is enough.
                while (bMatch && oldReader.BaseStream.Length > oldReader.BaseStream.Position)
                {
                    if (oldReader.ReadByte() != newReader.ReadByte())
                    {
                        bMatch = false;
                        break;
                    }
                }

                oldReader.BaseStream.Close();
                newReader.BaseStream.Close();

                // true lets File.Copy overwrite the existing destination.
                if (bMatch == false) File.Copy(tempFileName, fileName, true);
            }
            else File.Copy(tempFileName, fileName, true);
        }
        public void WriteFile(string path)
        {
            {
                // GetTempFileName creates an empty file, and FileMode.Create then truncates it and
                // opens it for writing.
                string tempPath = Path.GetTempFileName();
                Stream tempStream = new FileStream(tempPath, FileMode.Create);
                Data.WriteFile(tempStream);
                tempStream.Close();

                string strDstFile_ = Path.GetDirectoryName(path + "\\") + "\\X_DailyMissionSlot" + ".bytes";
                CheckReplaceFile(tempPath, strDstFile_);
                File.Delete(tempPath);
            }
        }
        public string GetFileName()
        {
            return "X_DailyMissionSlot";
        }
        public void ReadFile(Stream stream, string language)
        {
            byte[] tempBuff = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer buffer = new PacketBuffer();
            buffer.Init();
            // Starts at 1 so the loop body runs at least once.
            int readedSize = 1;
            while (readedSize > 0)
            {
                try
                {
                    // A zero return marks the end of the stream; that empty chunk still reaches
                    // the buffer before the loop stops.
                    readedSize = stream.Read(tempBuff, 0, tempBuff.GetLength(0));
                    buffer.addBuffer(tempBuff, readedSize);
                    while (buffer.readPacket(ref packet))
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);
                        if (protocol == null) break;
                        switch (protocol.repository_id())
                        {
                        case "TBL.X_DailyMissionSlot.Data":
                        Data.Add((Data.Values)protocol);
                        break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.ToString());
                    readedSize = 0;
                }
            }
            stream.Close();
        }
    }
public class Data
{
[Serializable]
public class Values : ReaL.Protocol
{
    public int id; // id
    public int slot_id; // slot_id
    public int type; // type
    public int count; // count

  public override Protocol Create () { return new Values(); }
  public override string repository_id () { return "TBL.X_DailyMissionSlot.Data" ; }
  public override void Init() { Init(this); }
  static public void Init(Values self)
  {
    self.id = 0; // id
    self.slot_id = 0; // slot_id
    self.type = 0; // type
    self.count = 0; // count
  }
  public override ReaL.ProtocolFactory factoryObject () { return Factory.Instance() ; }
  public void CopyFrom(Values arg)
    {
        id=arg.id;  
        slot_id=arg.slot_id;  
        type=arg.type;  
        count=arg.count;  
    }
  
    public bool Compare(Values arg)
    {
        // Returns true only when all four fields are equal, and all four are checked even after an
        // earlier mismatch, because &= evaluates both sides.
        bool bComp = true;
        bComp &= this.id == arg.id;
        bComp &= this.slot_id == arg.slot_id;
        bComp &= this.type == arg.type;
        bComp &= this.count == arg.count;
        return bComp;
    }
  public override void WritePacket ( Packet packet )
  {
    Protocol.Write(packet, (Protocol)this);
    Write( packet, this);
  }

  public override void ReadPacket ( Packet packet )
  {
    Values tempThis = this;
    // Read never assigns a new object to arg, so passing this local by ref fills this instance's
    // fields.
    Read ( packet, ref tempThis);
  }

  public static void Write( Packet packet, Values arg )
  {
    Protocol.Write ( packet, arg.id); // id
    Protocol.Write ( packet, arg.slot_id); // slot_id
    Protocol.Write ( packet, arg.type); // type
    Protocol.Write ( packet, arg.count); // count
  }

  public static void Read ( Packet packet, ref Values arg )
  {
    Protocol.Read ( packet, ref arg.id); // id
    Protocol.Read ( packet, ref arg.slot_id); // slot_id
    Protocol.Read ( packet, ref arg.type); // type
    Protocol.Read ( packet, ref arg.count); // count
  }

  public class Factory : ProtocolFactory
  {
    public static void Init()
    {
      // Guards against registering a second Factory.
      if (selfInstance != null) return;
      selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_DailyMissionSlot", 0, new Factory()) ;
    }
    public static Factory selfInstance = null;
    public static Factory Instance()
    {
      return selfInstance;
    }

    public override string repository_id () { return "TBL.X_DailyMissionSlot.Data" ; }
    public override ReaL.Protocol Create() { return new Values(); }
  }
}
public static List<Values> list = new List<Values>();
public static Dictionary<int, Values> map = new Dictionary<int, Values>();

public static void Add(Values item)
{
    list.Add(item);
    // list keeps every row in the order added; map keeps one row per id.
    map[item.id] = item;
}

public static void ExcelLoad(string path)
{
    int row=0;
    int col=0;

    ExcelImporter excel = new ExcelImporter();
    try
    {
        excel.Open(path);

        string[,] data = excel.GetSheet("Data");

        //
        //  중복제거
        //
        list.Clear();

        //
        //  데이터 읽기
        //
        for (row = 3; row < data.GetLength(0); ++row)
        {
            Values val = new Values();
            // Row index 3 is the sheet's fourth row, the first with data.
            if (data[row,0].ToUpper()=="EOF" || data[row,0].Length==0) break;
            {
                val.id=Convert.ToInt32(data[row, 0]);
            }col = 1;
            {
                val.slot_id=Convert.ToInt32(data[row, 1]);
            }col = 2;
            {
                val.type=Convert.ToInt32(data[row, 2]);
            }col = 3;
            {
                val.count=Convert.ToInt32(data[row, 3]);
            }col = 4;
            {
                foreach(Values v in list)
                {
                    // The message is printed once for each earlier row with the same id, before
                    // this row is added.
                    if (v.id == val.id) Console.WriteLine("Data.id:"+v.id.ToString()+") Duplicated!!");
                }
            }
        Add(val);
        }
    }
    catch(Exception e)
    {
        // The original exception text follows the location; for example, "row:5 col:C" means row
        // index 4 and col 2.
        throw new Exception(" convert failure : excel(" + "X_DailyMissionSlot" + ").sheet(" + "Data" + ") row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
    }
    finally { excel.Dispose(); }

}


public static void WriteFile(Stream stream)
{
    Packet packet = new Packet();

    foreach (Values val in list)
    {
        packet.clear();
        val.WritePacket(packet);
        packet.setValidPacket(false);
        // Each row's bytes follow straight after the previous row's, getPacketSize bytes at a
        // time.
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
    }
}

}

} //namespace TBL
