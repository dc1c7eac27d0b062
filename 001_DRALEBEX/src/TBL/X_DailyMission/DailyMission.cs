/*
 * Handles the daily mission table. Each row carries an id, title, context, ruleid, max_progress,
 * param, one reward id and count, probability, an icon path, type, action_type, panel_id and
 * panel_sub_id. Loader drives the flow: Init registers the factory and clears Data.list and
 * Data.map, and ExcelLoad parses the "Data" sheet into rows through Data.Add. WriteFile turns the
 * rows into packets in a temp file and replaces the .bytes file only when the content differs, and
 * ReadFile rebuilds rows from such a file. The reward fields are one-element arrays written with a
 * length prefix, so Write and Read must agree on that count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL.X_DailyMission
{
    public class Loader : ILoader
    {
        public Loader()
        {
        }

        public void Init()
        {
            // Calling Init again does not register a second factory, but it empties the loaded
            // rows every time.
            Data.Values.Factory.Init();
            Data.list.Clear(); Data.map.Clear();
        }
        public void ExcelLoad(string path)
        {
            Data.ExcelLoad(path);
        }
        /// <summary>
        /// Rewrites the destination only when it is missing or differs from the temp output; for
        /// example, a 120-byte old file against a 124-byte new one is replaced without reading any
        /// bytes.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool bMatch = true;

                BinaryReader oldReader = new BinaryReader(File.OpenRead(fileName));
                BinaryReader newReader = new BinaryReader(File.OpenRead(tempFileName));

                if (oldReader.BaseStream.Length != newReader.BaseStream.Length) bMatch = false;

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

                if (bMatch == false) File.Copy(tempFileName, fileName, true);
            }
            else File.Copy(tempFileName, fileName, true);
        }
        public void WriteFile(string path)
        {
            {
                // The rows go to a temp file first, so that the destination is compared rather
                // than rewritten when nothing has changed.
                string tempPath = Path.GetTempFileName();
                Stream tempStream = new FileStream(tempPath, FileMode.Create);
                Data.WriteFile(tempStream);
                tempStream.Close();

                string strDstFile_ = Path.GetDirectoryName(path + "\\") + "\\X_DailyMission" + ".bytes";
                CheckReplaceFile(tempPath, strDstFile_);
                // The temp file is not needed after the comparison and is removed.
                File.Delete(tempPath);
            }
        }
        public string GetFileName()
        {
            return "X_DailyMission";
        }
        public void ReadFile(Stream stream, string language)
        {
            // Chunks of at most 1024 bytes are fed to the PacketBuffer; stream.Read may return
            // fewer than that before the end of the stream.
            byte[] tempBuff = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer buffer = new PacketBuffer();
            buffer.Init();
            int readedSize = 1;
            while (readedSize > 0)
            {
                try
                {
                    readedSize = stream.Read(tempBuff, 0, tempBuff.GetLength(0));
                    buffer.addBuffer(tempBuff, readedSize);
                    while (buffer.readPacket(ref packet))
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);
                        if (protocol == null) break;
                        switch (protocol.repository_id())
                        {
                        case "TBL.X_DailyMission.Data":
                        // The cast relies on this repository id belonging to Data.Values.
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
    public int title; // slot title
    public int context; // slot context
    public int ruleid; // rule id
    public int max_progress; // max_progress
    public int param; // param
    /// <summary>
    /// Each reward array holds one element from construction, and ExcelLoad fills only index 0.
    /// </summary>
    public int[] reward_id = new int[1]; // reward id
    public int[] reward_cnt = new int[1]; // reward count
    public int probability; // probability
    public string icon = string.Empty; // icon path
    public int type; // mission type
    public int action_type; // action_type
    public int panel_id; // panel id
    public int panel_sub_id; // panel_sub_id

  public override Protocol Create () { return new Values(); }
  public override string repository_id () { return "TBL.X_DailyMission.Data" ; }
  public override void Init() { Init(this); }
  static public void Init(Values self)
  {
    self.id = 0; // id
    self.title = 0; // slot title
    self.context = 0; // slot context
    self.ruleid = 0; // rule id
    self.max_progress = 0; // max_progress
    self.param = 0; // param
    // Fresh arrays replace the old ones instead of being zeroed, so any object that shared the
    // previous arrays keeps its values.
    self.reward_id = new int[1]; // reward id
    self.reward_cnt = new int[1]; // reward count
    self.probability = 0; // probability
    self.icon = string.Empty; // icon path
    self.type = 0; // mission type
    self.action_type = 0; // action_type
    self.panel_id = 0; // panel id
    self.panel_sub_id = 0; // panel_sub_id
  }
  public override ReaL.ProtocolFactory factoryObject () { return Factory.Instance() ; }
  public void CopyFrom(Values arg)
    {
        id=arg.id;  
        title=arg.title;  
        context=arg.context;  
        ruleid=arg.ruleid;  
        max_progress=arg.max_progress;  
        param=arg.param;  
        // Element 0 is copied into this object's own array instead of taking arg's array, so the
        // two objects do not share reward storage; elements past index 0 are not copied.
        reward_id[0]=arg.reward_id[0];  
        reward_cnt[0]=arg.reward_cnt[0];  
        probability=arg.probability;  
        icon=arg.icon;  
        type=arg.type;  
        action_type=arg.action_type;  
        panel_id=arg.panel_id;  
        panel_sub_id=arg.panel_sub_id;  
    }
  
    public bool Compare(Values arg)
    {
        // &= does not short-circuit, so every field is compared even after a mismatch; string
        // fields compare by content.
        bool bComp = true;
        bComp &= this.id == arg.id;
        bComp &= this.title == arg.title;
        bComp &= this.context == arg.context;
        bComp &= this.ruleid == arg.ruleid;
        bComp &= this.max_progress == arg.max_progress;
        bComp &= this.param == arg.param;
        bComp &= this.reward_id[0] == arg.reward_id[0];
        bComp &= this.reward_cnt[0] == arg.reward_cnt[0];
        bComp &= this.probability == arg.probability;
        bComp &= this.icon == arg.icon;
        bComp &= this.type == arg.type;
        bComp &= this.action_type == arg.action_type;
        bComp &= this.panel_id == arg.panel_id;
        bComp &= this.panel_sub_id == arg.panel_sub_id;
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
    Protocol.Write ( packet, arg.title); // slot title
    Protocol.Write ( packet, arg.context); // slot context
    Protocol.Write ( packet, arg.ruleid); // rule id
    Protocol.Write ( packet, arg.max_progress); // max_progress
    Protocol.Write ( packet, arg.param); // param
    // Each array is written as its length followed by its elements; with the one-element arrays, a
    // reward id of 7 becomes the ints 1 and 7.
    Protocol.Write ( packet, arg.reward_id.Length); // reward id
    foreach (int tmpreward_id in arg.reward_id)
    {
      Protocol.Write ( packet, tmpreward_id); // reward id
    }
    Protocol.Write ( packet, arg.reward_cnt.Length); // reward count
    foreach (int tmpreward_cnt in arg.reward_cnt)
    {
      Protocol.Write ( packet, tmpreward_cnt); // reward count
    }
    Protocol.Write ( packet, arg.probability); // probability
    Protocol.Write ( packet, arg.icon); // icon path
    Protocol.Write ( packet, arg.type); // mission type
    Protocol.Write ( packet, arg.action_type); // action_type
    Protocol.Write ( packet, arg.panel_id); // panel id
    Protocol.Write ( packet, arg.panel_sub_id); // panel_sub_id
  }

  public static void Read ( Packet packet, ref Values arg )
  {
    Protocol.Read ( packet, ref arg.id); // id
    Protocol.Read ( packet, ref arg.title); // slot title
    Protocol.Read ( packet, ref arg.context); // slot context
    Protocol.Read ( packet, ref arg.ruleid); // rule id
    Protocol.Read ( packet, ref arg.max_progress); // max_progress
    Protocol.Read ( packet, ref arg.param); // param
    // The stored count drives writes into the existing array by index, so it must not exceed that
    // array's length, which is 1 as built by the constructor or Init.
    int reward_idLength=0;
    Protocol.Read ( packet, ref reward_idLength); // reward id
    for(int i=0; i<reward_idLength; i++)
    {
    Protocol.Read ( packet, ref arg.reward_id[i]); // reward id
    }
    int reward_cntLength=0;
    Protocol.Read ( packet, ref reward_cntLength); // reward count
    for(int i=0; i<reward_cntLength; i++)
    {
    Protocol.Read ( packet, ref arg.reward_cnt[i]); // reward count
    }
    Protocol.Read ( packet, ref arg.probability); // probability
    Protocol.Read ( packet, ref arg.icon); // icon path
    Protocol.Read ( packet, ref arg.type); // mission type
    Protocol.Read ( packet, ref arg.action_type); // action_type
    Protocol.Read ( packet, ref arg.panel_id); // panel id
    Protocol.Read ( packet, ref arg.panel_sub_id); // panel_sub_id
  }

  public class Factory : ProtocolFactory
  {
    public static void Init()
    {
      // Registers under "X_DailyMission"; Instance and factoryObject return null until this has
      // run.
      if (selfInstance != null) return;
      selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_DailyMission", 0, new Factory()) ;
    }
    public static Factory selfInstance = null;
    public static Factory Instance()
    {
      return selfInstance;
    }

    public override string repository_id () { return "TBL.X_DailyMission.Data" ; }
    public override ReaL.Protocol Create() { return new Values(); }
  }
}
public static List<Values> list = new List<Values>();
public static Dictionary<int, Values> map = new Dictionary<int, Values>();

public static void Add(Values item)
{
    list.Add(item);
    // Indexer assignment does not throw on a repeated id as Dictionary.Add would; it replaces the
    // earlier entry.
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

        // The sheet comes back as a string grid indexed [row, column]; the loop below skips its
        // first three rows.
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
            // A blank or "EOF" id cell ends parsing; "Eof" matches too, because the cell is
            // upper-cased before the comparison.
            if (data[row,0].ToUpper()=="EOF" || data[row,0].Length==0) break;
            {
                val.id=Convert.ToInt32(data[row, 0]);
            }col = 1;
            {
                val.title=Convert.ToInt32(data[row, 1]);
            }col = 2;
            {
                val.context=Convert.ToInt32(data[row, 2]);
            }col = 3;
            {
                val.ruleid=Convert.ToInt32(data[row, 3]);
            }col = 4;
            {
                val.max_progress=Convert.ToInt32(data[row, 4]);
            }col = 5;
            {
                val.param=Convert.ToInt32(data[row, 5]);
            }col = 6;
            {
                // Columns 6 and 7 fill the single reward slot, so a sheet row supplies exactly one
                // reward id and count.
                val.reward_id[0]=Convert.ToInt32(data[row, 6]);
            }col = 7;
            {
                val.reward_cnt[0]=Convert.ToInt32(data[row, 7]);
            }col = 8;
            {
                val.probability=Convert.ToInt32(data[row, 8]);
            }col = 9;
            {
                val.icon=Convert.ToString(data[row, 9]);
            }col = 10;
            {
                val.type=Convert.ToInt32(data[row, 10]);
            }col = 11;
            {
                val.action_type=Convert.ToInt32(data[row, 11]);
            }col = 12;
            {
                val.panel_id=Convert.ToInt32(data[row, 12]);
            }col = 13;
            {
                val.panel_sub_id=Convert.ToInt32(data[row, 13]);
            }col = 14;
            {
                foreach(Values v in list)
                {
                    // Every earlier row is scanned, so checking n rows costs about n²/2
                    // comparisons; a duplicate is reported but still added.
                    if (v.id == val.id) Console.WriteLine("Data.id:"+v.id.ToString()+") Duplicated!!");
                }
            }
        Add(val);
        }
    }
    catch(Exception e)
    {
        // With col at 9 the message reads "col:J"; the row is reported one-based, so index 3 shows
        // as "row:4".
        throw new Exception(" convert failure : excel(" + "X_DailyMission" + ").sheet(" + "Data" + ") row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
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
        // Packets are appended in list order, which is the order ExcelLoad or ReadFile added the
        // rows.
        packet.setValidPacket(false);
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
    }
}

}

} //namespace TBL
