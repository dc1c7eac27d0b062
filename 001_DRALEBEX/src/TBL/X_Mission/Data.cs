/*
 * Holds the X_Mission table rows as Values records, filled from the "Data" sheet of a spreadsheet
 * by ExcelLoad or by callers through Add, and written out by WriteFile as one packet per row. The
 * static list keeps rows in load order and map indexes them by id; both are shared by every
 * caller. Values serialises itself field by field through ReaL.Protocol. Its nested Factory must
 * be registered with ReaL.ProtocolBroker before factoryObject returns anything other than null.
 * Reading back relies on Read consuming fields in exactly the order Write emits them.
 */
namespace TBL.X_Mission {
  public class Data {
    [System.Serializable]
    public class Values : ReaL.Protocol {
      public int id;
      public int event_id;
      public int ClassId;
      public int pre_mission;
      public int event_param_cmp;
      public int event_param;
      public int progress_rule;
      public int max_progress;
      public int[] reward_id = new int[3];
      public int[] reward_cnt = new int[3];
      public int FrontId;
      public int HeadTitle;
      public int subtitle;
      public int EventPanelId;
      public int EventPanelIdPageID;
      public string icon = string.Empty;
      public int event_stage;
      public override ReaL.Protocol Create() {
        return new Values();
      }

      public override string repository_id() {
        return "TBL.X_Mission.Data";
      }

      /// <summary>
      /// Resets every field through the static overload, which also gives the object fresh
      /// three-element reward arrays instead of clearing the old ones.
      /// </summary>
      public override void Init() {
        Init(this);
      }

      public static void Init(Values self) {
        self.id = 0;
        self.event_id = 0;
        self.ClassId = 0;
        self.pre_mission = 0;
        self.event_param_cmp = 0;
        self.event_param = 0;
        self.progress_rule = 0;
        self.max_progress = 0;
        self.reward_id = new int[3];
        self.reward_cnt = new int[3];
        self.FrontId = 0;
        self.HeadTitle = 0;
        self.subtitle = 0;
        self.EventPanelId = 0;
        self.EventPanelIdPageID = 0;
        self.icon = string.Empty;
        self.event_stage = 0;
      }

      public override ReaL.ProtocolFactory factoryObject() {
        return Values.Factory.Instance();
      }

      /// <summary>
      /// Reward entries are copied element by element into this object's own arrays, so the two
      /// objects never share an array. Both objects need arrays of at least three elements.
      /// </summary>
      public void CopyFrom(Values arg) {
        id = arg.id;
        event_id = arg.event_id;
        ClassId = arg.ClassId;
        pre_mission = arg.pre_mission;
        event_param_cmp = arg.event_param_cmp;
        event_param = arg.event_param;
        progress_rule = arg.progress_rule;
        max_progress = arg.max_progress;
        reward_id[0] = arg.reward_id[0];
        reward_cnt[0] = arg.reward_cnt[0];
        reward_id[1] = arg.reward_id[1];
        reward_cnt[1] = arg.reward_cnt[1];
        reward_id[2] = arg.reward_id[2];
        reward_cnt[2] = arg.reward_cnt[2];
        FrontId = arg.FrontId;
        HeadTitle = arg.HeadTitle;
        subtitle = arg.subtitle;
        EventPanelId = arg.EventPanelId;
        EventPanelIdPageID = arg.EventPanelIdPageID;
        icon = arg.icon;
        event_stage = arg.event_stage;
      }

      /// <summary>
      /// Uses &amp;= so every comparison runs rather than stopping at the first difference. icon is
      /// compared by string value, and only the first three reward entries are checked.
      /// </summary>
      public bool Compare(Values arg) {
        bool ret = true;
        ret &= this.id == arg.id;
        ret &= this.event_id == arg.event_id;
        ret &= this.ClassId == arg.ClassId;
        ret &= this.pre_mission == arg.pre_mission;
        ret &= this.event_param_cmp == arg.event_param_cmp;
        ret &= this.event_param == arg.event_param;
        ret &= this.progress_rule == arg.progress_rule;
        ret &= this.max_progress == arg.max_progress;
        ret &= this.reward_id[0] == arg.reward_id[0];
        ret &= this.reward_cnt[0] == arg.reward_cnt[0];
        ret &= this.reward_id[1] == arg.reward_id[1];
        ret &= this.reward_cnt[1] == arg.reward_cnt[1];
        ret &= this.reward_id[2] == arg.reward_id[2];
        ret &= this.reward_cnt[2] == arg.reward_cnt[2];
        ret &= this.FrontId == arg.FrontId;
        ret &= this.HeadTitle == arg.HeadTitle;
        ret &= this.subtitle == arg.subtitle;
        ret &= this.EventPanelId == arg.EventPanelId;
        ret &= this.EventPanelIdPageID == arg.EventPanelIdPageID;
        ret &= this.icon == arg.icon;
        ret &= this.event_stage == arg.event_stage;
        return ret;
      }

      /// <summary>
      /// The base-protocol part of the packet is written before the fields.
      /// </summary>
      public override void WritePacket(ReaL.Packet packet) {
        ReaL.Protocol.Write(packet, this);
        Write(packet, this);
      }

      public override void ReadPacket(ReaL.Packet packet) {
        Values tempObj = this;
        Read(packet, ref tempObj);
      }

      /// <summary>
      /// Fields go out in declaration order, and each reward array is preceded by its length. With
      /// the default arrays the packet carries 3 and three ids, then 3 and three counts. Any field
      /// added here must be added at the same position in Read.
      /// </summary>
      public static void Write(ReaL.Packet packet, Values arg) {
        ReaL.Protocol.Write(packet, arg.id);
        ReaL.Protocol.Write(packet, arg.event_id);
        ReaL.Protocol.Write(packet, arg.ClassId);
        ReaL.Protocol.Write(packet, arg.pre_mission);
        ReaL.Protocol.Write(packet, arg.event_param_cmp);
        ReaL.Protocol.Write(packet, arg.event_param);
        ReaL.Protocol.Write(packet, arg.progress_rule);
        ReaL.Protocol.Write(packet, arg.max_progress);
        ReaL.Protocol.Write(packet, arg.reward_id.Length);
        foreach (int i in arg.reward_id) {
          ReaL.Protocol.Write(packet, i);
        }
        ReaL.Protocol.Write(packet, arg.reward_cnt.Length);
        foreach (int i in arg.reward_cnt) {
          ReaL.Protocol.Write(packet, i);
        }
        ReaL.Protocol.Write(packet, arg.FrontId);
        ReaL.Protocol.Write(packet, arg.HeadTitle);
        ReaL.Protocol.Write(packet, arg.subtitle);
        ReaL.Protocol.Write(packet, arg.EventPanelId);
        ReaL.Protocol.Write(packet, arg.EventPanelIdPageID);
        ReaL.Protocol.Write(packet, arg.icon);
        ReaL.Protocol.Write(packet, arg.event_stage);
      }

      /// <summary>
      /// Reads fields in the order Write emits them. For each array it reads the length first, then
      /// stores that many elements into the existing arrays, which are not reallocated.
      /// </summary>
      public static void Read(ReaL.Packet packet, ref Values arg) {
        ReaL.Protocol.Read(packet, ref arg.id);
        ReaL.Protocol.Read(packet, ref arg.event_id);
        ReaL.Protocol.Read(packet, ref arg.ClassId);
        ReaL.Protocol.Read(packet, ref arg.pre_mission);
        ReaL.Protocol.Read(packet, ref arg.event_param_cmp);
        ReaL.Protocol.Read(packet, ref arg.event_param);
        ReaL.Protocol.Read(packet, ref arg.progress_rule);
        ReaL.Protocol.Read(packet, ref arg.max_progress);
        int reward_idSize = 0;
        ReaL.Protocol.Read(packet, ref reward_idSize);
        for (int i = 0; i < reward_idSize; ++i) {
          ReaL.Protocol.Read(packet, ref arg.reward_id[i]);
        }
        int reward_cntSize = 0;
        ReaL.Protocol.Read(packet, ref reward_cntSize);
        for (int i = 0; i < reward_cntSize; ++i) {
          ReaL.Protocol.Read(packet, ref arg.reward_cnt[i]);
        }
        ReaL.Protocol.Read(packet, ref arg.FrontId);
        ReaL.Protocol.Read(packet, ref arg.HeadTitle);
        ReaL.Protocol.Read(packet, ref arg.subtitle);
        ReaL.Protocol.Read(packet, ref arg.EventPanelId);
        ReaL.Protocol.Read(packet, ref arg.EventPanelIdPageID);
        ReaL.Protocol.Read(packet, ref arg.icon);
        ReaL.Protocol.Read(packet, ref arg.event_stage);
      }

      /// <summary>
      /// Creates Values instances for the broker. Init registers one shared instance under
      /// "X_Mission" with 0; later calls return early, so registration happens once. Instance
      /// returns null until Init has run.
      /// </summary>
      public class Factory : ReaL.ProtocolFactory {
        public static void Init() {
          if (selfInstance != null)
          {
            return;
          }
          selfInstance = ReaL.ProtocolBroker.registProtocolFactory("X_Mission", 0, new Factory()) as Factory;
        }

        public static Factory Instance() {
          return selfInstance;
        }

        public override string repository_id() {
          return "TBL.X_Mission.Data";
        }

        public override ReaL.Protocol Create() {
          return new Values();
        }

        public static Factory selfInstance = null;
      }
    }

    /// <summary>
    /// Rows in load order; a duplicated id appears here once per occurrence.
    /// </summary>
    public static System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values>();
    /// <summary>
    /// Index by id; a later row with the same id replaces the earlier one.
    /// </summary>
    public static System.Collections.Generic.Dictionary<int, Values> map = new System.Collections.Generic.Dictionary<int, Values>();
    public static void Add(Values item) {
      list.Add(item);
      map[item.id] = item;
    }

    /// <summary>
    /// row and col live outside the try so the catch can report where conversion stopped. list is
    /// cleared before any row is read.
    /// </summary>
    public static void ExcelLoad(string path) {
      int row = 0;
      int col = 0;
      ExcelImporter excel = new ExcelImporter();
      try
      {
        excel.Open(path);
        string[,] imports = excel.GetSheet("Data");
        list.Clear();
        // Rows 0 to 2 are skipped, so data starts at the fourth spreadsheet row.
        for (row = 3; row < imports.GetLength(0); ++row) {
          Values temp = new Values();
          // The loop ends on an empty first cell or on "EOF" in any letter case, so a table can
          // end before the sheet does.
          if (imports[row, 0].ToUpper() == "EOF" || imports[row, 0].Length == 0) {
            break;
          }
          // Convert.ToInt32 throws on non-numeric text, and the catch turns that into an error
          // naming the row.
          temp.id = System.Convert.ToInt32(imports[row, 0]); ++col;
          temp.event_id = System.Convert.ToInt32(imports[row, 1]); ++col;
          temp.ClassId = System.Convert.ToInt32(imports[row, 2]); ++col;
          // Sheet column index 3 is not read; pre_mission comes from index 4.
          temp.pre_mission = System.Convert.ToInt32(imports[row, 4]); ++col;
          temp.event_param_cmp = System.Convert.ToInt32(imports[row, 5]); ++col;
          temp.event_param = System.Convert.ToInt32(imports[row, 6]); ++col;
          temp.progress_rule = System.Convert.ToInt32(imports[row, 7]); ++col;
          temp.max_progress = System.Convert.ToInt32(imports[row, 8]); ++col;
          temp.reward_id[0] = System.Convert.ToInt32(imports[row, 9]); ++col;
          temp.reward_cnt[0] = System.Convert.ToInt32(imports[row, 10]); ++col;
          temp.reward_id[1] = System.Convert.ToInt32(imports[row, 11]); ++col;
          temp.reward_cnt[1] = System.Convert.ToInt32(imports[row, 12]); ++col;
          temp.reward_id[2] = System.Convert.ToInt32(imports[row, 13]); ++col;
          temp.reward_cnt[2] = System.Convert.ToInt32(imports[row, 14]); ++col;
          temp.FrontId = System.Convert.ToInt32(imports[row, 15]); ++col;
          temp.HeadTitle = System.Convert.ToInt32(imports[row, 16]); ++col;
          temp.subtitle = System.Convert.ToInt32(imports[row, 17]); ++col;
          temp.EventPanelId = System.Convert.ToInt32(imports[row, 18]); ++col;
          temp.EventPanelIdPageID = System.Convert.ToInt32(imports[row, 19]); ++col;
          temp.icon = System.Convert.ToString(imports[row, 20]); ++col;
          temp.event_stage = System.Convert.ToInt32(imports[row, 21]); ++col;
          // A duplicate id only prints a warning and the row is still added. list then holds both
          // rows and map keeps the later one.
          foreach (Values data in list) {
            if (data.id == temp.id) {
              System.Console.WriteLine("Data.id:" + data.id.ToString() + ") Duplicated!!");
            }
          }
          Add(temp);
        }
      }
      catch (System.Exception e) {
        // The row is reported 1-based, so index 5 prints row 6. col becomes a letter by adding it
        // to 'A', so 2 prints C. The text of the caught exception is appended.
        throw new System.Exception(" convert failure : excel(X_Mission).sheet(Data) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 'A') + "\n" + e.ToString());
      }
      finally {
        // Disposes the importer whether loading succeeds or fails.
        excel.Dispose();
      }
    }

    /// <summary>
    /// Each row becomes its own packet in list order. The one packet object is cleared, refilled
    /// and copied to the stream up to getPacketSize for every row.
    /// </summary>
    public static void WriteFile(System.IO.Stream stream) {
      ReaL.Packet packet = new ReaL.Packet();
      foreach (Values item in list) {
        packet.clear();
        item.WritePacket(packet);
        packet.setValidPacket(false);
        stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
      }
    }
  }
}
