/*
 * Holds a table of hero records read from the "Data" sheet of a spreadsheet, and turns them into a
 * length-prefixed packet format. ExcelLoad parses each sheet row into a Values record and stores
 * it through Add in the static list and the id map. WriteFile then serializes every record in list
 * order into one stream. Values carries the record fields together with its Protocol overrides,
 * and its nested Factory registers itself with ProtocolBroker under "X_Hero" and creates blank
 * Values objects. Factory.Init must run before factoryObject can return anything other than null.
 * Write and Read must keep the same field order for a record to round-trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
using UnityEngine;

namespace TBL.X_Hero
{
    /// <summary>
    /// Static container for the table: list keeps records in load order, including rows with
    /// repeated ids, and map indexes them by id. Both collections are shared by every caller in the
    /// process.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// One hero record. Each array field has a fixed length that matches a fixed run of
        /// spreadsheet columns, and the copy, compare, load and read routines all index those
        /// arrays by that length.
        /// </summary>
        [Serializable]
        public class Values : Protocol
        {
            /// <summary>
            /// Single shared factory for Values. It is reached through selfInstance once Init has
            /// registered it.
            /// </summary>
            public class Factory : ProtocolFactory
            {
                /// <summary>
                /// Stays null until Init runs; Instance and Values.factoryObject return this field
                /// as it is.
                /// </summary>
                public static Factory selfInstance = null;
                /// <summary>
                /// Registers a new Factory with ProtocolBroker under "X_Hero" and 0, then stores
                /// the returned object. The null check makes a second call return early, so only
                /// one registration ever happens.
                /// </summary>
                public static void Init()
                {
                    if (selfInstance != null)
                        return;

                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_Hero", 0, new Factory());
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }

                /// <summary>
                /// Returns the same id string as Values.repository_id, so a record and its factory
                /// report one table identity.
                /// </summary>
                public override string repository_id()
                {
                    return "TBL.X_Hero.Data";
                }
                /// <summary>
                /// Returns a blank Values whose arrays already have their standard lengths, ready
                /// for ReadPacket to fill in place.
                /// </summary>
                public override Protocol Create()
                {
                    return new Values();
                }
            }

            public int id;
            public int is_ai_open;
            public int show_in_editor;
            public int TypeID;
            public int game_entity_type;
            public string hero_name = string.Empty;
            public int hero_name_e;
            public int hero_introduction;
            public int share_introduction;
            public string game_model = string.Empty;
            public string show_model = string.Empty;
            public float hero_bound_radius;
            public int init_skill_count;
            /// <summary>
            /// Seven skill slots, filled from sheet columns 13 to 19. Read and CopyFrom write into
            /// this array in place, so its length caps how many skill entries a record can hold.
            /// </summary>
            public int[] skill = new int[7];
            /// <summary>
            /// Two slots, filled from columns 20 and 21.
            /// </summary>
            public int[] passivity_skill = new int[2];
            public float low_speed;
            public float max_speed;
            public int vision_field;
            public int occupation;
            public int buy_type_1;
            /// <summary>
            /// Five slots, filled from columns 27 to 31.
            /// </summary>
            public int[] energy = new int[5];
            public int new_hero;
            public int power_count;
            /// <summary>
            /// power_max, power_reload and reload_time each hold five floats, filled from columns
            /// 34–38, 39–43 and 44–48.
            /// </summary>
            public float[] power_max = new float[5];
            public float[] power_reload = new float[5];
            public float[] reload_time = new float[5];
            public string icon = string.Empty;
            /// <summary>
            /// summon and summonPreCount each hold three ints, filled from columns 50–52 and 53–55.
            /// </summary>
            public int[] summon = new int[3];
            public int[] summonPreCount = new int[3];
            public string special_reload = string.Empty;
            public int repeat_restore_item;
            public int repeat_restore_num;
            public int changeModel;
            public float strength_power_percent;
            public string summon_rate = string.Empty;
            public float fow_vision_range;

            public override Protocol Create()
            {
                return new Values();
            }
            public override string repository_id()
            {
                return "TBL.X_Hero.Data";
            }

            /// <summary>
            /// Delegates to the static Init so that the same reset applies whether it is called on
            /// an instance or with an explicit record.
            /// </summary>
            public override void Init()
            {
                Values.Init(this);
            }

            /// <summary>
            /// Sets every number to zero and every string to empty. Each array is replaced with a
            /// new one of its standard length rather than cleared, so an array another object still
            /// references is not zeroed by the reset.
            /// </summary>
            public static void Init(Values self)
            {
                self.id = 0;
                self.is_ai_open = 0;
                self.show_in_editor = 0;
                self.TypeID = 0;
                self.game_entity_type = 0;
                self.hero_name = string.Empty;
                self.hero_name_e = 0;
                self.hero_introduction = 0;
                self.share_introduction = 0;
                self.game_model = string.Empty;
                self.show_model = string.Empty;
                self.hero_bound_radius = 0;
                self.init_skill_count = 0;
                self.skill = new int[7];
                self.passivity_skill = new int[2];
                self.low_speed = 0;
                self.max_speed = 0;
                self.vision_field = 0;
                self.occupation = 0;
                self.buy_type_1 = 0;
                self.energy = new int[5];
                self.new_hero = 0;
                self.power_count = 0;
                self.power_max = new float[5];
                self.power_reload = new float[5];
                self.reload_time = new float[5];
                self.icon = string.Empty;
                self.summon = new int[3];
                self.summonPreCount = new int[3];
                self.special_reload = string.Empty;
                self.repeat_restore_item = 0;
                self.repeat_restore_num = 0;
                self.changeModel = 0;
                self.strength_power_percent = 0;
                self.summon_rate = string.Empty;
                self.fow_vision_range = 0;
            }

            /// <summary>
            /// Returns the registered singleton, which stays null until Factory.Init has been
            /// called.
            /// </summary>
            public override ProtocolFactory factoryObject()
            {
                return Values.Factory.Instance();
            }

            /// <summary>
            /// Assigns numbers and strings directly. Arrays are copied element by element into this
            /// record's own arrays, so afterwards the two records share no array, while sharing
            /// string references is harmless because strings are immutable. Both records need
            /// arrays of at least the standard lengths: 7, 2, 5, 5, 5, 5, 3 and 3.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.is_ai_open = arg.is_ai_open;
                this.show_in_editor = arg.show_in_editor;
                this.TypeID = arg.TypeID;
                this.game_entity_type = arg.game_entity_type;
                this.hero_name = arg.hero_name;
                this.hero_name_e = arg.hero_name_e;
                this.hero_introduction = arg.hero_introduction;
                this.share_introduction = arg.share_introduction;
                this.game_model = arg.game_model;
                this.show_model = arg.show_model;
                this.hero_bound_radius = arg.hero_bound_radius;
                this.init_skill_count = arg.init_skill_count;
                this.skill[0] = arg.skill[0];
                this.skill[1] = arg.skill[1];
                this.skill[2] = arg.skill[2];
                this.skill[3] = arg.skill[3];
                this.skill[4] = arg.skill[4];
                this.skill[5] = arg.skill[5];
                this.skill[6] = arg.skill[6];
                this.passivity_skill[0] = arg.passivity_skill[0];
                this.passivity_skill[1] = arg.passivity_skill[1];
                this.low_speed = arg.low_speed;
                this.max_speed = arg.max_speed;
                this.vision_field = arg.vision_field;
                this.occupation = arg.occupation;
                this.buy_type_1 = arg.buy_type_1;
                this.energy[0] = arg.energy[0];
                this.energy[1] = arg.energy[1];
                this.energy[2] = arg.energy[2];
                this.energy[3] = arg.energy[3];
                this.energy[4] = arg.energy[4];
                this.new_hero = arg.new_hero;
                this.power_count = arg.power_count;
                this.power_max[0] = arg.power_max[0];
                this.power_max[1] = arg.power_max[1];
                this.power_max[2] = arg.power_max[2];
                this.power_max[3] = arg.power_max[3];
                this.power_max[4] = arg.power_max[4];
                this.power_reload[0] = arg.power_reload[0];
                this.power_reload[1] = arg.power_reload[1];
                this.power_reload[2] = arg.power_reload[2];
                this.power_reload[3] = arg.power_reload[3];
                this.power_reload[4] = arg.power_reload[4];
                this.reload_time[0] = arg.reload_time[0];
                this.reload_time[1] = arg.reload_time[1];
                this.reload_time[2] = arg.reload_time[2];
                this.reload_time[3] = arg.reload_time[3];
                this.reload_time[4] = arg.reload_time[4];
                this.icon = arg.icon;
                this.summon[0] = arg.summon[0];
                this.summon[1] = arg.summon[1];
                this.summon[2] = arg.summon[2];
                this.summonPreCount[0] = arg.summonPreCount[0];
                this.summonPreCount[1] = arg.summonPreCount[1];
                this.summonPreCount[2] = arg.summonPreCount[2];
                this.special_reload = arg.special_reload;
                this.repeat_restore_item = arg.repeat_restore_item;
                this.repeat_restore_num = arg.repeat_restore_num;
                this.changeModel = arg.changeModel;
                this.strength_power_percent = arg.strength_power_percent;
                this.summon_rate = arg.summon_rate;
                this.fow_vision_range = arg.fow_vision_range;
            }
            /// <summary>
            /// Uses &amp;= instead of &amp;&amp; so every field is evaluated, and returns true only
            /// when all of them match. Floats use ==, so a NaN in either record never matches and
            /// 0.0 equals -0.0. Strings compare by value. Only the fixed array indices are checked,
            /// so any elements past the standard lengths are ignored.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool isSame = true;
                isSame &= id == arg.id;
                isSame &= is_ai_open == arg.is_ai_open;
                isSame &= show_in_editor == arg.show_in_editor;
                isSame &= TypeID == arg.TypeID;
                isSame &= game_entity_type == arg.game_entity_type;
                isSame &= hero_name == arg.hero_name;
                isSame &= hero_name_e == arg.hero_name_e;
                isSame &= hero_introduction == arg.hero_introduction;
                isSame &= share_introduction == arg.share_introduction;
                isSame &= game_model == arg.game_model;
                isSame &= show_model == arg.show_model;
                isSame &= hero_bound_radius == arg.hero_bound_radius;
                isSame &= init_skill_count == arg.init_skill_count;
                isSame &= skill[0] == arg.skill[0];
                isSame &= skill[1] == arg.skill[1];
                isSame &= skill[2] == arg.skill[2];
                isSame &= skill[3] == arg.skill[3];
                isSame &= skill[4] == arg.skill[4];
                isSame &= skill[5] == arg.skill[5];
                isSame &= skill[6] == arg.skill[6];
                isSame &= passivity_skill[0] == arg.passivity_skill[0];
                isSame &= passivity_skill[1] == arg.passivity_skill[1];
                isSame &= low_speed == arg.low_speed;
                isSame &= max_speed == arg.max_speed;
                isSame &= vision_field == arg.vision_field;
                isSame &= occupation == arg.occupation;
                isSame &= buy_type_1 == arg.buy_type_1;
                isSame &= energy[0] == arg.energy[0];
                isSame &= energy[1] == arg.energy[1];
                isSame &= energy[2] == arg.energy[2];
                isSame &= energy[3] == arg.energy[3];
                isSame &= energy[4] == arg.energy[4];
                isSame &= new_hero == arg.new_hero;
                isSame &= power_count == arg.power_count;
                isSame &= power_max[0] == arg.power_max[0];
                isSame &= power_max[1] == arg.power_max[1];
                isSame &= power_max[2] == arg.power_max[2];
                isSame &= power_max[3] == arg.power_max[3];
                isSame &= power_max[4] == arg.power_max[4];
                isSame &= power_reload[0] == arg.power_reload[0];
                isSame &= power_reload[1] == arg.power_reload[1];
                isSame &= power_reload[2] == arg.power_reload[2];
                isSame &= power_reload[3] == arg.power_reload[3];
                isSame &= power_reload[4] == arg.power_reload[4];
                isSame &= reload_time[0] == arg.reload_time[0];
                isSame &= reload_time[1] == arg.reload_time[1];
                isSame &= reload_time[2] == arg.reload_time[2];
                isSame &= reload_time[3] == arg.reload_time[3];
                isSame &= reload_time[4] == arg.reload_time[4];
                isSame &= icon == arg.icon;
                isSame &= summon[0] == arg.summon[0];
                isSame &= summon[1] == arg.summon[1];
                isSame &= summon[2] == arg.summon[2];
                isSame &= summonPreCount[0] == arg.summonPreCount[0];
                isSame &= summonPreCount[1] == arg.summonPreCount[1];
                isSame &= summonPreCount[2] == arg.summonPreCount[2];
                isSame &= special_reload == arg.special_reload;
                isSame &= repeat_restore_item == arg.repeat_restore_item;
                isSame &= repeat_restore_num == arg.repeat_restore_num;
                isSame &= changeModel == arg.changeModel;
                isSame &= strength_power_percent == arg.strength_power_percent;
                isSame &= summon_rate == arg.summon_rate;
                isSame &= fow_vision_range == arg.fow_vision_range;
                return isSame;
            }

            /// <summary>
            /// Protocol's own part is written first through Protocol.Write(packet, this), followed
            /// by the record fields through Values.Write.
            /// </summary>
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, this);
                Values.Write(packet, this);
            }
            /// <summary>
            /// arg is a local alias of this, because Read takes its target by ref. Read fills the
            /// existing fields and arrays of this instance instead of creating a new record.
            /// </summary>
            public override void ReadPacket(Packet packet)
            {
                Values arg = this;
                Values.Read(packet, ref arg);
            }

            /// <summary>
            /// The order of these calls is the wire format. Read consumes fields in exactly this
            /// order, so any field that is added, removed or moved must change in both methods.
            /// Each array is preceded by its Length as an int: skill, for example, writes 7
            /// followed by seven ints, and passivity_skill writes 2 followed by two ints.
            /// </summary>
            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.id);
                Protocol.Write(packet, arg.is_ai_open);
                Protocol.Write(packet, arg.show_in_editor);
                Protocol.Write(packet, arg.TypeID);
                Protocol.Write(packet, arg.game_entity_type);
                Protocol.Write(packet, arg.hero_name);
                Protocol.Write(packet, arg.hero_name_e);
                Protocol.Write(packet, arg.hero_introduction);
                Protocol.Write(packet, arg.share_introduction);
                Protocol.Write(packet, arg.game_model);
                Protocol.Write(packet, arg.show_model);
                Protocol.Write(packet, arg.hero_bound_radius);
                Protocol.Write(packet, arg.init_skill_count);
                Protocol.Write(packet, arg.skill.Length);
                foreach (int item in arg.skill)
                {
                    Protocol.Write(packet, item);
                }

                Protocol.Write(packet, arg.passivity_skill.Length);
                foreach (int item in arg.passivity_skill)
                {
                    Protocol.Write(packet, item);
                }
                Protocol.Write(packet, arg.low_speed);
                Protocol.Write(packet, arg.max_speed);
                Protocol.Write(packet, arg.vision_field);
                Protocol.Write(packet, arg.occupation);
                Protocol.Write(packet, arg.buy_type_1);
                Protocol.Write(packet, arg.energy.Length);
                foreach (int item in arg.energy)
                {
                    Protocol.Write(packet, item);
                }

                Protocol.Write(packet, arg.new_hero);
                Protocol.Write(packet, arg.power_count);
                Protocol.Write(packet, arg.power_max.Length);
                foreach (float item in arg.power_max)
                {
                    Protocol.Write(packet, item);
                }

                Protocol.Write(packet, arg.power_reload.Length);
                foreach (float item in arg.power_reload)
                {
                    Protocol.Write(packet, item);
                }

                Protocol.Write(packet, arg.reload_time.Length);
                foreach (float item in arg.reload_time)
                {
                    Protocol.Write(packet, item);
                }

                Protocol.Write(packet, arg.icon);
                Protocol.Write(packet, arg.summon.Length);
                foreach (int item in arg.summon)
                {
                    Protocol.Write(packet, item);
                }

                Protocol.Write(packet, arg.summonPreCount.Length);
                foreach (int item in arg.summonPreCount)
                {
                    Protocol.Write(packet, item);
                }

                Protocol.Write(packet, arg.special_reload);
                Protocol.Write(packet, arg.repeat_restore_item);
                Protocol.Write(packet, arg.repeat_restore_num);
                Protocol.Write(packet, arg.changeModel);
                Protocol.Write(packet, arg.strength_power_percent);
                Protocol.Write(packet, arg.summon_rate);
                Protocol.Write(packet, arg.fow_vision_range);
            }
            /// <summary>
            /// Mirrors Write field for field. For each array it reads an int length and then reads
            /// that many elements into the existing array, starting at index 0. A length smaller
            /// than the array leaves the later elements as they were. A length larger than the
            /// array, for example 8 for skill, indexes past the end and throws
            /// IndexOutOfRangeException.
            /// </summary>
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.is_ai_open);
                Protocol.Read(packet, ref arg.show_in_editor);
                Protocol.Read(packet, ref arg.TypeID);
                Protocol.Read(packet, ref arg.game_entity_type);
                Protocol.Read(packet, ref arg.hero_name);
                Protocol.Read(packet, ref arg.hero_name_e);
                Protocol.Read(packet, ref arg.hero_introduction);
                Protocol.Read(packet, ref arg.share_introduction);
                Protocol.Read(packet, ref arg.game_model);
                Protocol.Read(packet, ref arg.show_model);
                Protocol.Read(packet, ref arg.hero_bound_radius);
                Protocol.Read(packet, ref arg.init_skill_count);
                int skill_Length = 0;
                Protocol.Read(packet, ref skill_Length);
                for (int kk = 0; kk < skill_Length; kk++)
                {
                    Protocol.Read(packet, ref arg.skill[kk]);
                }
                int passivity_skill_Length = 0;
                Protocol.Read(packet, ref passivity_skill_Length);
                for (int kk = 0; kk < passivity_skill_Length; kk++)
                {
                    Protocol.Read(packet, ref arg.passivity_skill[kk]);
                }
                Protocol.Read(packet, ref arg.low_speed);
                Protocol.Read(packet, ref arg.max_speed);
                Protocol.Read(packet, ref arg.vision_field);
                Protocol.Read(packet, ref arg.occupation);
                Protocol.Read(packet, ref arg.buy_type_1);
                int energy_Length = 0;
                Protocol.Read(packet, ref energy_Length);
                for (int kk = 0; kk < energy_Length; kk++)
                {
                    Protocol.Read(packet, ref arg.energy[kk]);
                }
                Protocol.Read(packet, ref arg.new_hero);
                Protocol.Read(packet, ref arg.power_count);
                int power_max_Length = 0;
                Protocol.Read(packet, ref power_max_Length);
                for (int kk = 0; kk < power_max_Length; kk++)
                {
                    Protocol.Read(packet, ref arg.power_max[kk]);
                }
                int power_reload_Length = 0;
                Protocol.Read(packet, ref power_reload_Length);
                for (int kk = 0; kk < power_reload_Length; kk++)
                {
                    Protocol.Read(packet, ref arg.power_reload[kk]);
                }
                int reload_time_Length = 0;
                Protocol.Read(packet, ref reload_time_Length);
                for (int kk = 0; kk < reload_time_Length; kk++)
                {
                    Protocol.Read(packet, ref arg.reload_time[kk]);
                }
                Protocol.Read(packet, ref arg.icon);
                int summon_Length = 0;
                Protocol.Read(packet, ref summon_Length);
                for (int kk = 0; kk < summon_Length; kk++)
                {
                    Protocol.Read(packet, ref arg.summon[kk]);
                }
                int summonPreCount_Length = 0;
                Protocol.Read(packet, ref summonPreCount_Length);
                for (int kk = 0; kk < summonPreCount_Length; kk++)
                {
                    Protocol.Read(packet, ref arg.summonPreCount[kk]);
                }
                Protocol.Read(packet, ref arg.special_reload);
                Protocol.Read(packet, ref arg.repeat_restore_item);
                Protocol.Read(packet, ref arg.repeat_restore_num);
                Protocol.Read(packet, ref arg.changeModel);
                Protocol.Read(packet, ref arg.strength_power_percent);
                Protocol.Read(packet, ref arg.summon_rate);
                Protocol.Read(packet, ref arg.fow_vision_range);
            }
        }

        /// <summary>
        /// Appends to list and sets map[item.id]. With a repeated id, list holds both records while
        /// map keeps only the one added last.
        /// </summary>
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Fills list from the "Data" sheet of the spreadsheet at path. Any parse failure is
        /// rethrown with its sheet position, and the importer is disposed on every path out.
        /// </summary>
        public static void ExcelLoad(string path)
        {
            // Declared outside the try block so that the catch can report where the conversion
            // stopped.
            int row = 0;
            int col = 0;
            ExcelImporter ei = new ExcelImporter();
            try
            {
                ei.Open(path);
                string[,] sh = ei.GetSheet("Data");
                // Clearing list here means the duplicate scan below only sees rows from this load.
                list.Clear();

                // Parsing starts at row index 3, so the first three sheet rows are never read as
                // records and the first record comes from the fourth row.
                row = 3;
                for (; row < sh.GetLength(0); ++row)
                {
                    Values tb = new Values();
                    // col is reset for each row and advanced only after a conversion succeeds. If
                    // a conversion throws, col therefore still holds that column's index.
                    col = 0;

                    // Stops at the first row whose first cell is "EOF" in any letter case, or is
                    // empty. Later rows are ignored even if they contain data.
                    if (sh[row, 0].ToUpper() == "EOF" || sh[row, 0].Length == 0)
                        break;

                    // The literal column index and the col counter move in step. For example, if
                    // the value for skill[0] in column 13 fails to parse, col is 13 when the
                    // exception leaves the row. Numeric cells use Convert, so an empty or
                    // non-numeric cell throws FormatException.
                    tb.id = Convert.ToInt32(sh[row, 0]);++col;
                    tb.is_ai_open = Convert.ToInt32(sh[row, 1]);++col;
                    tb.show_in_editor = Convert.ToInt32(sh[row, 2]);++col;
                    tb.TypeID = Convert.ToInt32(sh[row, 3]);++col;
                    tb.game_entity_type = Convert.ToInt32(sh[row, 4]);++col;
                    tb.hero_name = Convert.ToString(sh[row, 5]);++col;
                    tb.hero_name_e = Convert.ToInt32(sh[row, 6]);++col;
                    tb.hero_introduction = Convert.ToInt32(sh[row, 7]);++col;
                    tb.share_introduction = Convert.ToInt32(sh[row, 8]);++col;
                    tb.game_model = Convert.ToString(sh[row, 9]);++col;
                    tb.show_model = Convert.ToString(sh[row, 10]);++col;
                    tb.hero_bound_radius = Convert.ToSingle(sh[row, 11]);++col;
                    tb.init_skill_count = Convert.ToInt32(sh[row, 12]);++col;
                    tb.skill[0] = Convert.ToInt32(sh[row, 13]);++col;
                    tb.skill[1] = Convert.ToInt32(sh[row, 14]);++col;
                    tb.skill[2] = Convert.ToInt32(sh[row, 15]);++col;
                    tb.skill[3] = Convert.ToInt32(sh[row, 16]);++col;
                    tb.skill[4] = Convert.ToInt32(sh[row, 17]);++col;
                    tb.skill[5] = Convert.ToInt32(sh[row, 18]);++col;
                    tb.skill[6] = Convert.ToInt32(sh[row, 19]);++col;
                    tb.passivity_skill[0] = Convert.ToInt32(sh[row, 20]);++col;
                    tb.passivity_skill[1] = Convert.ToInt32(sh[row, 21]);++col;
                    tb.low_speed = Convert.ToSingle(sh[row, 22]);++col;
                    tb.max_speed = Convert.ToSingle(sh[row, 23]);++col;
                    tb.vision_field = Convert.ToInt32(sh[row, 24]);++col;
                    tb.occupation = Convert.ToInt32(sh[row, 25]);++col;
                    tb.buy_type_1 = Convert.ToInt32(sh[row, 26]);++col;
                    tb.energy[0] = Convert.ToInt32(sh[row, 27]);++col;
                    tb.energy[1] = Convert.ToInt32(sh[row, 28]);++col;
                    tb.energy[2] = Convert.ToInt32(sh[row, 29]);++col;
                    tb.energy[3] = Convert.ToInt32(sh[row, 30]);++col;
                    tb.energy[4] = Convert.ToInt32(sh[row, 31]);++col;
                    tb.new_hero = Convert.ToInt32(sh[row, 32]);++col;
                    tb.power_count = Convert.ToInt32(sh[row, 33]);++col;
                    tb.power_max[0] = Convert.ToSingle(sh[row, 34]);++col;
                    tb.power_max[1] = Convert.ToSingle(sh[row, 35]);++col;
                    tb.power_max[2] = Convert.ToSingle(sh[row, 36]);++col;
                    tb.power_max[3] = Convert.ToSingle(sh[row, 37]);++col;
                    tb.power_max[4] = Convert.ToSingle(sh[row, 38]);++col;
                    tb.power_reload[0] = Convert.ToSingle(sh[row, 39]);++col;
                    tb.power_reload[1] = Convert.ToSingle(sh[row, 40]);++col;
                    tb.power_reload[2] = Convert.ToSingle(sh[row, 41]);++col;
                    tb.power_reload[3] = Convert.ToSingle(sh[row, 42]);++col;
                    tb.power_reload[4] = Convert.ToSingle(sh[row, 43]);++col;
                    tb.reload_time[0] = Convert.ToSingle(sh[row, 44]);++col;
                    tb.reload_time[1] = Convert.ToSingle(sh[row, 45]);++col;
                    tb.reload_time[2] = Convert.ToSingle(sh[row, 46]);++col;
                    tb.reload_time[3] = Convert.ToSingle(sh[row, 47]);++col;
                    tb.reload_time[4] = Convert.ToSingle(sh[row, 48]);++col;
                    tb.icon = Convert.ToString(sh[row, 49]);++col;
                    tb.summon[0] = Convert.ToInt32(sh[row, 50]);++col;
                    tb.summon[1] = Convert.ToInt32(sh[row, 51]);++col;
                    tb.summon[2] = Convert.ToInt32(sh[row, 52]);++col;
                    tb.summonPreCount[0] = Convert.ToInt32(sh[row, 53]);++col;
                    tb.summonPreCount[1] = Convert.ToInt32(sh[row, 54]);++col;
                    tb.summonPreCount[2] = Convert.ToInt32(sh[row, 55]);++col;
                    tb.special_reload = Convert.ToString(sh[row, 56]);++col;
                    tb.repeat_restore_item = Convert.ToInt32(sh[row, 57]);++col;
                    tb.repeat_restore_num = Convert.ToInt32(sh[row, 58]);++col;
                    tb.changeModel = Convert.ToInt32(sh[row, 59]);++col;
                    tb.strength_power_percent = Convert.ToSingle(sh[row, 60]);++col;
                    tb.summon_rate = Convert.ToString(sh[row, 61]);++col;
                    tb.fow_vision_range = Convert.ToSingle(sh[row, 62]);++col;

                    // Scans the records already added and prints a console message for a repeated
                    // id. The row is not skipped: Add still stores it, and map ends up holding the
                    // later row.
                    foreach(var item in list)
                    {
                        if (item.id == tb.id)
                            Console.WriteLine("Data.id:" + item.id + ") Duplicated!!");

                    }

                    Add(tb);
                }
            }
            catch (Exception ex)
            {
                // Reports a 1-based row and a column letter computed as 'A' plus col. For row
                // index 3 and col 2 the message reads "row:4 col:C". The full text of the original
                // exception is appended.
                throw new Exception(" convert failure : excel(X_Hero).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col + (int)'A') + "\n" + ex.ToString());
            }
            finally
            {
                // Runs after the catch has built its exception, so the importer is released
                // whether parsing succeeded or failed.
                ei.Dispose();
            }
        }

        /// <summary>
        /// Records in the order they were added; WriteFile serializes them in this order.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Id lookup table; Add overwrites an existing entry that has the same id.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        /// <summary>
        /// Each record becomes its own packet, and the packets are written to the stream back to
        /// back in list order. The single Packet is cleared before each record so no bytes carry
        /// over from the previous one, and only getPacketSize bytes of its buffer are written.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();
            foreach (Values item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

    }
}
