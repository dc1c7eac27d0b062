/*
 * Holds the chest table rows, each an id, a seq and an item id, in a static list and an id-keyed
 * map. ExcelLoad fills them from the "Data" sheet, starting at its fourth row and stopping at an
 * "EOF" or empty id cell. WriteFile serialises the rows in list order, one packet per row, through
 * WritePacket, which writes the base Protocol part and then the three ints. Read must take the
 * fields in the same order that Write puts them. factoryObject returns null until Factory.Init has
 * run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL.X_Chest
{
///chest table
public class Data
{
[Serializable]
public class Values : ReaL.Protocol
{
    public int id; // id
    public int seq; // the seq
    public int itemid; // The tiem id of chests

  public override Protocol Create () { return new Values(); }
  public override string repository_id () { return "TBL.X_Chest.Data" ; }
  public override void Init() { Init(this); }
  static public void Init(Values self)
  {
    self.id = 0; // id
    self.seq = 0; // the seq
    self.itemid = 0; // The tiem id of chests
  }
  public override ReaL.ProtocolFactory factoryObject () { return Factory.Instance() ; }
  public void CopyFrom(Values arg)
    {
        id=arg.id;  
        seq=arg.seq;  
        itemid=arg.itemid;  
    }
  
    public bool Compare(Values arg)
    {
        bool bComp = true;
        bComp &= this.id == arg.id;
        bComp &= this.seq == arg.seq;
        bComp &= this.itemid == arg.itemid;
        return bComp;
    }
  public override void WritePacket ( Packet packet )
  {
    Protocol.Write(packet, (Protocol)this);
    Write( packet, this);
  }

  public override void ReadPacket ( Packet packet )
  {
    // this cannot be passed by ref inside a class, so a local copy of the reference is passed
    // instead; Read then writes the fields of this same object.
    Values tempThis = this;
    Read ( packet, ref tempThis);
  }

  public static void Write( Packet packet, Values arg )
  {
    Protocol.Write ( packet, arg.id); // id
    Protocol.Write ( packet, arg.seq); // the seq
    Protocol.Write ( packet, arg.itemid); // The tiem id of chests
  }

  public static void Read ( Packet packet, ref Values arg )
  {
    Protocol.Read ( packet, ref arg.id); // id
    Protocol.Read ( packet, ref arg.seq); // the seq
    Protocol.Read ( packet, ref arg.itemid); // The tiem id of chests
  }

  public class Factory : ProtocolFactory
  {
    public static void Init()
    {
      if (selfInstance != null) return;
      // The null check makes repeated calls harmless; only the first call registers a Factory with
      // ProtocolBroker.
      selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_Chest", 0, new Factory()) ;
    }
    public static Factory selfInstance = null;
    public static Factory Instance()
    {
      return selfInstance;
    }

    public override string repository_id () { return "TBL.X_Chest.Data" ; }
    public override ReaL.Protocol Create() { return new Values(); }
  }
}
public static List<Values> list = new List<Values>();
public static Dictionary<int, Values> map = new Dictionary<int, Values>();

public static void Add(Values item)
{
    list.Add(item);
    // A repeated id keeps both rows in list, while map holds only the last one added.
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
            // Index 3 is the first data row; the cell is upper-cased first, so "eof" also ends the
            // sheet.
            if (data[row,0].ToUpper()=="EOF" || data[row,0].Length==0) break;
            {
                val.id=Convert.ToInt32(data[row, 0]);
            }col = 1;
            {
                val.seq=Convert.ToInt32(data[row, 1]);
            }col = 2;
            {
                val.itemid=Convert.ToInt32(data[row, 2]);
            }col = 3;
            {
                foreach(Values v in list)
                {
                    // This only warns; the row is still added below.
                    if (v.id == val.id) Console.WriteLine("Data.id:"+v.id.ToString()+") Duplicated!!");
                }
            }
        Add(val);
        }
    }
    catch(Exception e)
    {
        // Reports a 1-based row and a column letter taken from col: row index 5 prints "row:6",
        // and col 2 prints "C" because 2+65 is 'C'.
        throw new Exception(" convert failure : excel(" + "X_Chest" + ").sheet(" + "Data" + ") row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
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
        // Rows are written back to back, each as getPacketSize bytes of the packet buffer, with
        // nothing between them.
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
    }
}

}

} //namespace TBL
