/*
 * Loads constant-value rows from a spreadsheet into the static Data.list and Data.map and moves
 * them to and from a binary .bytes file. Each row holds an int id, a string val, a float val_f and
 * a name. Loader runs the steps: Init registers the Values factory and empties both collections,
 * and ExcelLoad fills them from the "Data" sheet. WriteFile serialises the rows to a temp file and
 * copies it over the destination only when the bytes differ. ReadFile goes the other way,
 * splitting a stream into packets and adding each row whose repository id matches this table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL.X_ConstantValue
{
    public class Loader : ILoader
    {
        public Loader()
        {
        }

        /// <summary>
        /// Values.factoryObject returns Factory.Instance(), which stays null until this runs;
        /// clearing both collections also drops rows from an earlier load, while ExcelLoad itself
        /// clears only list.
        /// </summary>
        public void Init()
        {
            Data.Values.Factory.Init();
            Data.list.Clear(); Data.map.Clear();
        }
        public void ExcelLoad(string path)
        {
            Data.ExcelLoad(path);
        }
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // When the destination is absent, the else branch copies the temp file without any
            // comparison.
            if (File.Exists(fileName))
            {
                bool bMatch = true;

                BinaryReader oldReader = new BinaryReader(File.OpenRead(fileName));
                BinaryReader newReader = new BinaryReader(File.OpenRead(tempFileName));

                // A length difference settles the result at once, and the byte loop is skipped.
                if (oldReader.BaseStream.Length != newReader.BaseStream.Length) bMatch = false;

                // Both lengths are equal by this point, so reading one byte from each stream while
                // the old one has bytes left never runs past the end of the new one.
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

                // The file is overwritten only on a difference, so regenerating identical data
                // leaves the existing file untouched.
                if (bMatch == false) File.Copy(tempFileName, fileName, true);
            }
            else File.Copy(tempFileName, fileName, true);
        }
        public void WriteFile(string path)
        {
            {
                string tempPath = Path.GetTempFileName();
                Stream tempStream = new FileStream(tempPath, FileMode.Create);
                Data.WriteFile(tempStream);
                tempStream.Close();

                // Appending a backslash makes GetDirectoryName return the folder itself: "C:\out"
                // becomes "C:\out\", which yields "C:\out" and then
                // "C:\out\X_ConstantValue.bytes".
                string strDstFile_ = Path.GetDirectoryName(path + "\\") + "\\X_ConstantValue" + ".bytes";
                CheckReplaceFile(tempPath, strDstFile_);
                File.Delete(tempPath);
            }
        }
        public string GetFileName()
        {
            return "X_ConstantValue";
        }
        public void ReadFile(Stream stream, string language)
        {
            byte[] tempBuff = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer buffer = new PacketBuffer();
            buffer.Init();
            int readedSize = 1;
            while (readedSize > 0)
            {
                try
                {
                    // Read returns 0 at end of stream, which ends the outer loop after that empty
                    // chunk has been handed to the buffer.
                    readedSize = stream.Read(tempBuff, 0, tempBuff.GetLength(0));
                    buffer.addBuffer(tempBuff, readedSize);
                    // Every packet that readPacket can return from the bytes added so far is taken
                    // out before the next chunk is read.
                    while (buffer.readPacket(ref packet))
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);
                        // A null protocol stops taking packets from this chunk; reading goes on
                        // with the next chunk.
                        if (protocol == null) break;
                        // Packets with any other repository id match no case and are skipped.
                        switch (protocol.repository_id())
                        {
                        case "TBL.X_ConstantValue.Data":
                        Data.Add((Data.Values)protocol);
                        break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // Any exception is logged and ends reading; rows added before it stay in Data.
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
    public string val = string.Empty; // value
    public float val_f; // value
    public string name = string.Empty; // Name

  public override Protocol Create () { return new Values(); }
  public override string repository_id () { return "TBL.X_ConstantValue.Data" ; }
  public override void Init() { Init(this); }
  static public void Init(Values self)
  {
    self.id = 0; // id
    self.val = string.Empty; // value
    self.val_f = 0; // value
    self.name = string.Empty; // Name
  }
  public override ReaL.ProtocolFactory factoryObject () { return Factory.Instance() ; }
  public void CopyFrom(Values arg)
    {
        id=arg.id;  
        val=arg.val;  
        val_f=arg.val_f;  
        name=arg.name;  
    }
  
    public bool Compare(Values arg)
    {
        bool bComp = true;
        bComp &= this.id == arg.id;
        bComp &= this.val == arg.val;
        bComp &= this.val_f == arg.val_f;
        bComp &= this.name == arg.name;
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
    Read ( packet, ref tempThis);
  }

  public static void Write( Packet packet, Values arg )
  {
    Protocol.Write ( packet, arg.id); // id
    Protocol.Write ( packet, arg.val); // value
    Protocol.Write ( packet, arg.val_f); // value
    Protocol.Write ( packet, arg.name); // Name
  }

  public static void Read ( Packet packet, ref Values arg )
  {
    Protocol.Read ( packet, ref arg.id); // id
    Protocol.Read ( packet, ref arg.val); // value
    Protocol.Read ( packet, ref arg.val_f); // value
    Protocol.Read ( packet, ref arg.name); // Name
  }

  public class Factory : ProtocolFactory
  {
    public static void Init()
    {
      if (selfInstance != null) return;
      // The name registered is the bare table name, while repository_id returns
      // "TBL.X_ConstantValue.Data", which is the value ReadFile switches on.
      selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_ConstantValue", 0, new Factory()) ;
    }
    public static Factory selfInstance = null;
    public static Factory Instance()
    {
      return selfInstance;
    }

    public override string repository_id () { return "TBL.X_ConstantValue.Data" ; }
    public override ReaL.Protocol Create() { return new Values(); }
  }
}
public static List<Values> list = new List<Values>();
public static Dictionary<int, Values> map = new Dictionary<int, Values>();

public static void Add(Values item)
{
    list.Add(item);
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
            // Stops at the first empty or "EOF" id cell, so no row below it is read.
            if (data[row,0].ToUpper()=="EOF" || data[row,0].Length==0) break;
            {
                val.id=Convert.ToInt32(data[row, 0]);
            }col = 1;
            {
                // Sheet column index 1 is never read; val comes from index 2, val_f from 3 and
                // name from 4.
                val.val=Convert.ToString(data[row, 2]);
            }col = 2;
            {
                // Convert.ToSingle parses with the current culture, so a decimal separator other
                // than the culture's own fails the conversion.
                val.val_f=Convert.ToSingle(data[row, 3]);
            }col = 3;
            {
                val.name=Convert.ToString(data[row, 4]);
            }col = 4;
            {
                foreach(Values v in list)
                {
                    // Only a warning; the row is still added, and map ends up holding the later
                    // row for that id.
                    if (v.id == val.id) Console.WriteLine("Data.id:"+v.id.ToString()+") Duplicated!!");
                }
            }
        Add(val);
        }
    }
    catch(Exception e)
    {
        // row+1 turns the zero-based index into the sheet's row number, and col+65 maps col 0 to
        // 'A'.
        throw new Exception(" convert failure : excel(" + "X_ConstantValue" + ").sheet(" + "Data" + ") row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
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
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
    }
}

}

} //namespace TBL
