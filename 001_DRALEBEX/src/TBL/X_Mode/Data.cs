/*
 * Defines one table row type for the X_Mode sheet and the static table that holds its rows. Rows
 * come in from a spreadsheet through ExcelLoad, which parses one Values per row and hands it to
 * Add, or from a packet stream, where ReadPacket fills a Values field by field. WriteFile sends
 * every row in list back out through WritePacket. Add keeps two views of the same objects: list in
 * load order and map keyed by Mode. Factory.Init must run before factoryObject returns anything
 * but null, and the field order shared by Write and Read is the wire format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;


namespace TBL.X_Mode
{
	public class Data
	{
		/// <summary>
		/// One row of the table. The four float arrays start with five elements, and CopyFrom,
		/// Compare, ExcelLoad and Read all index slots 0 to 4 directly, so they rely on that
		/// length.
		/// </summary>
		[Serializable]
		public class Values : ReaL.Protocol
		{
			public int Mode;
			public int name;
			public int description;
			public int type;
			/// <summary>
			/// Starts as an empty string rather than null, as do the other string fields, so a new
			/// instance never holds a null string.
			/// </summary>
			public string map_id = string.Empty;
			public int map_name;
			public int ReadyTime;
			public int EnemyReadyTiem;
			public int GameTime;
			public int EstimatedTime;
			public int BackMusicId;
			public int Mirrored;
			public string PromoteRegular = string.Empty;
			public float stop_car_time;
			public float show_time;
			public float occupy_speed;
			public float max_occupy_speed;
			public float occupy_point_speed;
			public float[] car_speed = new float[5];
			public float retrogress_car_speed;
			public float car_range;
			public float car_exp_range;
			public float[] transportation_time = new float[5];
			public float[] born_time_a = new float[5];
			public float[] born_time_b = new float[5];
			public float level_resurgence_param;
			public float expect_game_time;
			public float time_param1;
			public float time_param2;
			public float path_guide_time;
			public float boss_live_time;
			public int restart_time;
			public string born_add_buffs = string.Empty;
			public string resurgence_add_buffs = string.Empty;
			public float check_range;
			public float boss_range;
			public float boss_max_hp;
			public int enable_fow;


			/// <summary>
			/// Creates Values instances for the protocol broker; one instance is registered and
			/// kept in selfInstance.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				public Factory()
				{
				}

				public static void Init()
				{
					// Repeat calls return here, so registration under "X_Mode" happens at most
					// once while selfInstance stays set.
					if (selfInstance != null)
					{
						return;
					}

					// Stores whatever the broker returns for this registration, cast back to
					// Factory.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_Mode", 0, new Factory());
				}
				public static Factory Instance()
				{
					// Null until Init has run.
					return selfInstance;
				}
				public override string repository_id()
				{
					// This text must match exactly wherever records are dispatched by
					// repository_id, as the X_MysteryBox loader does with its own id.
					return "TBL.X_Mode.Data";
				}
				public override ReaL.Protocol Create()
				{
					return new Data.Values();
				}

				/// <summary>
				/// Public and static, so every caller shares it; Init is the only code here that
				/// sets it.
				/// </summary>
				public static Factory selfInstance = null;
			};

			public override ReaL.Protocol Create()
			{
				return new Data.Values();
			}
			public override string repository_id()
			{
				return "TBL.X_Mode.Data";
			}
	
			public override void Init()
			{
				// Forwards to the static overload so both entry points reset the same fields to
				// the same values.
				Init( this );
			}
			/// <summary>
			/// Resets every field to zero or empty. The arrays are replaced with new five-element
			/// arrays rather than zeroed in place, so another object still holding the old arrays
			/// does not see the change.
			/// </summary>
			public static void Init(Values self)
			{
				self.Mode = 0;
				self.name = 0;
				self.description = 0;
				self.type = 0;
				self.map_id = string.Empty;
				self.map_name = 0;
				self.ReadyTime = 0;
				self.EnemyReadyTiem = 0;
				self.GameTime = 0;
				self.EstimatedTime = 0;
				self.BackMusicId = 0;
				self.Mirrored = 0;
				self.PromoteRegular = string.Empty;
				self.stop_car_time = 0;
				self.show_time = 0;
				self.occupy_speed = 0;
				self.max_occupy_speed = 0;
				self.occupy_point_speed = 0;
				self.car_speed = new float[5];
				self.retrogress_car_speed = 0;
				self.car_range = 0;
				self.car_exp_range = 0;
				self.transportation_time = new float[5];
				self.born_time_a = new float[5];
				self.born_time_b = new float[5];
				self.level_resurgence_param = 0;
				self.expect_game_time = 0;
				self.time_param1 = 0;
				self.time_param2 = 0;
				self.path_guide_time = 0;
				self.boss_live_time = 0;
				self.restart_time = 0;
				self.born_add_buffs = string.Empty;
				self.resurgence_add_buffs = string.Empty;
				self.check_range = 0;
				self.boss_range = 0;
				self.boss_max_hp = 0;
				self.enable_fow = 0;
			}

			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}

			/// <summary>
			/// Array contents are copied slot by slot into this object's own arrays, so the two
			/// objects never share arrays, and arg's arrays must have at least five elements.
			/// Strings are assigned by reference, which is harmless because strings are immutable.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				Mode = arg.Mode;
				name = arg.name;
				description = arg.description;
				type = arg.type;
				map_id = arg.map_id;
				map_name = arg.map_name;
				ReadyTime = arg.ReadyTime;
				EnemyReadyTiem = arg.EnemyReadyTiem;
				GameTime = arg.GameTime;
				EstimatedTime = arg.EstimatedTime;
				BackMusicId = arg.BackMusicId;
				Mirrored = arg.Mirrored;
				PromoteRegular = arg.PromoteRegular;
				stop_car_time = arg.stop_car_time;
				show_time = arg.show_time;
				occupy_speed = arg.occupy_speed;
				max_occupy_speed = arg.max_occupy_speed;
				occupy_point_speed = arg.occupy_point_speed;
				car_speed[0] = arg.car_speed[0];
				car_speed[1] = arg.car_speed[1];
				car_speed[2] = arg.car_speed[2];
				car_speed[3] = arg.car_speed[3];
				car_speed[4] = arg.car_speed[4];
				retrogress_car_speed = arg.retrogress_car_speed;
				car_range = arg.car_range;
				car_exp_range = arg.car_exp_range;
				transportation_time[0] = arg.transportation_time[0];
				transportation_time[1] = arg.transportation_time[1];
				transportation_time[2] = arg.transportation_time[2];
				transportation_time[3] = arg.transportation_time[3];
				transportation_time[4] = arg.transportation_time[4];
				born_time_a[0] = arg.born_time_a[0];
				born_time_a[1] = arg.born_time_a[1];
				born_time_a[2] = arg.born_time_a[2];
				born_time_a[3] = arg.born_time_a[3];
				born_time_a[4] = arg.born_time_a[4];
				born_time_b[0] = arg.born_time_b[0];
				born_time_b[1] = arg.born_time_b[1];
				born_time_b[2] = arg.born_time_b[2];
				born_time_b[3] = arg.born_time_b[3];
				born_time_b[4] = arg.born_time_b[4];
				level_resurgence_param = arg.level_resurgence_param;
				expect_game_time = arg.expect_game_time;
				time_param1 = arg.time_param1;
				time_param2 = arg.time_param2;
				path_guide_time = arg.path_guide_time;
				boss_live_time = arg.boss_live_time;
				restart_time = arg.restart_time;
				born_add_buffs = arg.born_add_buffs;
				resurgence_add_buffs = arg.resurgence_add_buffs;
				check_range = arg.check_range;
				boss_range = arg.boss_range;
				boss_max_hp = arg.boss_max_hp;
				enable_fow = arg.enable_fow;
			}
			/// <summary>
			/// Using &amp;= evaluates every comparison rather than stopping at the first
			/// difference. Floats compare exactly, so 0.1f and 0.1000001f count as different.
			/// Strings compare by content. A null arg throws.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool res = true;
				res &= (Mode == arg.Mode);
				res &= (name == arg.name);
				res &= (description == arg.description);
				res &= (type == arg.type);
				res &= (map_id == arg.map_id);
				res &= (map_name == arg.map_name);
				res &= (ReadyTime == arg.ReadyTime);
				res &= (EnemyReadyTiem == arg.EnemyReadyTiem);
				res &= (GameTime == arg.GameTime);
				res &= (EstimatedTime == arg.EstimatedTime);
				res &= (BackMusicId == arg.BackMusicId);
				res &= (Mirrored == arg.Mirrored);
				res &= (PromoteRegular == arg.PromoteRegular);
				res &= (stop_car_time == arg.stop_car_time);
				res &= (show_time == arg.show_time);
				res &= (occupy_speed == arg.occupy_speed);
				res &= (max_occupy_speed == arg.max_occupy_speed);
				res &= (occupy_point_speed == arg.occupy_point_speed);
				res &= (car_speed[0] == arg.car_speed[0]);
				res &= (car_speed[1] == arg.car_speed[1]);
				res &= (car_speed[2] == arg.car_speed[2]);
				res &= (car_speed[3] == arg.car_speed[3]);
				res &= (car_speed[4] == arg.car_speed[4]);
				res &= (retrogress_car_speed == arg.retrogress_car_speed);
				res &= (car_range == arg.car_range);
				res &= (car_exp_range == arg.car_exp_range);
				res &= (transportation_time[0] == arg.transportation_time[0]);
				res &= (transportation_time[1] == arg.transportation_time[1]);
				res &= (transportation_time[2] == arg.transportation_time[2]);
				res &= (transportation_time[3] == arg.transportation_time[3]);
				res &= (transportation_time[4] == arg.transportation_time[4]);
				res &= (born_time_a[0] == arg.born_time_a[0]);
				res &= (born_time_a[1] == arg.born_time_a[1]);
				res &= (born_time_a[2] == arg.born_time_a[2]);
				res &= (born_time_a[3] == arg.born_time_a[3]);
				res &= (born_time_a[4] == arg.born_time_a[4]);
				res &= (born_time_b[0] == arg.born_time_b[0]);
				res &= (born_time_b[1] == arg.born_time_b[1]);
				res &= (born_time_b[2] == arg.born_time_b[2]);
				res &= (born_time_b[3] == arg.born_time_b[3]);
				res &= (born_time_b[4] == arg.born_time_b[4]);
				res &= (level_resurgence_param == arg.level_resurgence_param);
				res &= (expect_game_time == arg.expect_game_time);
				res &= (time_param1 == arg.time_param1);
				res &= (time_param2 == arg.time_param2);
				res &= (path_guide_time == arg.path_guide_time);
				res &= (boss_live_time == arg.boss_live_time);
				res &= (restart_time == arg.restart_time);
				res &= (born_add_buffs == arg.born_add_buffs);
				res &= (resurgence_add_buffs == arg.resurgence_add_buffs);
				res &= (check_range == arg.check_range);
				res &= (boss_range == arg.boss_range);
				res &= (boss_max_hp == arg.boss_max_hp);
				res &= (enable_fow == arg.enable_fow);
				return res;
			}

			/// <summary>
			/// The base ReaL.Protocol.Write of the object comes before the field data written by
			/// the static Write. ReadPacket reads the field data only.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				// Read takes its target by ref, so a local copy of the reference is passed.
				// Because Values is a class, the fields filled are still this object's own.
				Data.Values value = this;
				Read(packet, ref value);
			}
			/// <summary>
			/// Writes the fields in declaration order. Each array goes out as its length followed
			/// by its elements: car_speed with five slots becomes the int 5 and then five floats.
			/// Adding, removing or reordering a field here needs the same change in Read.
			/// </summary>
			public static void Write(ReaL.Packet packet, Data.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.Mode);
				ReaL.Protocol.Write(packet, arg.name);
				ReaL.Protocol.Write(packet, arg.description);
				ReaL.Protocol.Write(packet, arg.type);
				ReaL.Protocol.Write(packet, arg.map_id);
				ReaL.Protocol.Write(packet, arg.map_name);
				ReaL.Protocol.Write(packet, arg.ReadyTime);
				ReaL.Protocol.Write(packet, arg.EnemyReadyTiem);
				ReaL.Protocol.Write(packet, arg.GameTime);
				ReaL.Protocol.Write(packet, arg.EstimatedTime);
				ReaL.Protocol.Write(packet, arg.BackMusicId);
				ReaL.Protocol.Write(packet, arg.Mirrored);
				ReaL.Protocol.Write(packet, arg.PromoteRegular);
				ReaL.Protocol.Write(packet, arg.stop_car_time);
				ReaL.Protocol.Write(packet, arg.show_time);
				ReaL.Protocol.Write(packet, arg.occupy_speed);
				ReaL.Protocol.Write(packet, arg.max_occupy_speed);
				ReaL.Protocol.Write(packet, arg.occupy_point_speed);
				ReaL.Protocol.Write(packet, arg.car_speed.Length);
				foreach (var tmpEle in arg.car_speed)
				{
					ReaL.Protocol.Write(packet, tmpEle);
				}
				ReaL.Protocol.Write(packet, arg.retrogress_car_speed);
				ReaL.Protocol.Write(packet, arg.car_range);
				ReaL.Protocol.Write(packet, arg.car_exp_range);
				ReaL.Protocol.Write(packet, arg.transportation_time.Length);
				foreach (var tmpEle in arg.transportation_time)
				{
					ReaL.Protocol.Write(packet, tmpEle);
				}
				ReaL.Protocol.Write(packet, arg.born_time_a.Length);
				foreach (var tmpEle in arg.born_time_a)
				{
					ReaL.Protocol.Write(packet, tmpEle);
				}
				ReaL.Protocol.Write(packet, arg.born_time_b.Length);
				foreach (var tmpEle in arg.born_time_b)
				{
					ReaL.Protocol.Write(packet, tmpEle);
				}
				ReaL.Protocol.Write(packet, arg.level_resurgence_param);
				ReaL.Protocol.Write(packet, arg.expect_game_time);
				ReaL.Protocol.Write(packet, arg.time_param1);
				ReaL.Protocol.Write(packet, arg.time_param2);
				ReaL.Protocol.Write(packet, arg.path_guide_time);
				ReaL.Protocol.Write(packet, arg.boss_live_time);
				ReaL.Protocol.Write(packet, arg.restart_time);
				ReaL.Protocol.Write(packet, arg.born_add_buffs);
				ReaL.Protocol.Write(packet, arg.resurgence_add_buffs);
				ReaL.Protocol.Write(packet, arg.check_range);
				ReaL.Protocol.Write(packet, arg.boss_range);
				ReaL.Protocol.Write(packet, arg.boss_max_hp);
				ReaL.Protocol.Write(packet, arg.enable_fow);
			}
			/// <summary>
			/// Consumes fields in exactly the order Write emits them, so the two methods must
			/// change together.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.Mode);
				ReaL.Protocol.Read(packet, ref arg.name);
				ReaL.Protocol.Read(packet, ref arg.description);
				ReaL.Protocol.Read(packet, ref arg.type);
				ReaL.Protocol.Read(packet, ref arg.map_id);
				ReaL.Protocol.Read(packet, ref arg.map_name);
				ReaL.Protocol.Read(packet, ref arg.ReadyTime);
				ReaL.Protocol.Read(packet, ref arg.EnemyReadyTiem);
				ReaL.Protocol.Read(packet, ref arg.GameTime);
				ReaL.Protocol.Read(packet, ref arg.EstimatedTime);
				ReaL.Protocol.Read(packet, ref arg.BackMusicId);
				ReaL.Protocol.Read(packet, ref arg.Mirrored);
				ReaL.Protocol.Read(packet, ref arg.PromoteRegular);
				ReaL.Protocol.Read(packet, ref arg.stop_car_time);
				ReaL.Protocol.Read(packet, ref arg.show_time);
				ReaL.Protocol.Read(packet, ref arg.occupy_speed);
				ReaL.Protocol.Read(packet, ref arg.max_occupy_speed);
				ReaL.Protocol.Read(packet, ref arg.occupy_point_speed);
				// The count comes from the packet, while the elements land in the existing
				// five-slot array. A count of 3 fills slots 0 to 2 and leaves 3 and 4 as they
				// were. A count above five indexes past the array and throws.
				int car_speedTmpLength = 0;
				ReaL.Protocol.Read(packet, ref car_speedTmpLength);
				for (int i=0; i<car_speedTmpLength; i++)
				{
					ReaL.Protocol.Read(packet, ref arg.car_speed[i]);
				}
				ReaL.Protocol.Read(packet, ref arg.retrogress_car_speed);
				ReaL.Protocol.Read(packet, ref arg.car_range);
				ReaL.Protocol.Read(packet, ref arg.car_exp_range);
				int transportation_timeTmpLength = 0;
				ReaL.Protocol.Read(packet, ref transportation_timeTmpLength);
				for (int i=0; i<transportation_timeTmpLength; i++)
				{
					ReaL.Protocol.Read(packet, ref arg.transportation_time[i]);
				}
				int born_time_aTmpLength = 0;
				ReaL.Protocol.Read(packet, ref born_time_aTmpLength);
				for (int i=0; i<born_time_aTmpLength; i++)
				{
					ReaL.Protocol.Read(packet, ref arg.born_time_a[i]);
				}
				int born_time_bTmpLength = 0;
				ReaL.Protocol.Read(packet, ref born_time_bTmpLength);
				for (int i=0; i<born_time_bTmpLength; i++)
				{
					ReaL.Protocol.Read(packet, ref arg.born_time_b[i]);
				}
				ReaL.Protocol.Read(packet, ref arg.level_resurgence_param);
				ReaL.Protocol.Read(packet, ref arg.expect_game_time);
				ReaL.Protocol.Read(packet, ref arg.time_param1);
				ReaL.Protocol.Read(packet, ref arg.time_param2);
				ReaL.Protocol.Read(packet, ref arg.path_guide_time);
				ReaL.Protocol.Read(packet, ref arg.boss_live_time);
				ReaL.Protocol.Read(packet, ref arg.restart_time);
				ReaL.Protocol.Read(packet, ref arg.born_add_buffs);
				ReaL.Protocol.Read(packet, ref arg.resurgence_add_buffs);
				ReaL.Protocol.Read(packet, ref arg.check_range);
				ReaL.Protocol.Read(packet, ref arg.boss_range);
				ReaL.Protocol.Read(packet, ref arg.boss_max_hp);
				ReaL.Protocol.Read(packet, ref arg.enable_fow);
			}
		};

		/// <summary>
		/// A second item with the same Mode replaces the first in map while both stay in list, so
		/// map holds the last one added.
		/// </summary>
		public static void Add(Data.Values item)
		{
            list.Add(item);
			map[item.Mode] = item;
		}
		  

		/// <summary>
		/// Parses the "Data" sheet of the workbook at path into rows and adds each one through Add.
		/// </summary>
		public static void ExcelLoad(string path)
		{
			int iLine = 0;
			int iCol = 0;
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] values = importer.GetSheet("Data");
				list.Clear();
				// Rows 0 to 2 are never read; parsing starts at index 3.
				for (iLine = 3; iLine < values.GetLength(0); ++iLine)
				{
					Values item = new Values();
					// The table ends at the first row whose first cell is "EOF" in any letter case
					// or is empty, so any filled rows after it are ignored.
					if (( (values[iLine, 0].ToUpper() == "EOF")
						 || (values[iLine, 0].Length == 0) ))
					{
						break;
					}
					// Column 0 holds Mode, column 1 is not read, and name comes from column 2.
					// Convert.ToInt32 throws on an empty or non-numeric cell, and the catch below
					// reports the failure.
					item.Mode =Convert.ToInt32(values[iLine, 0]);
					++iCol;
					item.name =Convert.ToInt32(values[iLine, 2]);
					++iCol;
					item.description =Convert.ToInt32(values[iLine, 3]);
					++iCol;
					item.type =Convert.ToInt32(values[iLine, 4]);
					++iCol;
					item.map_id =Convert.ToString(values[iLine, 5]);
					++iCol;
					item.map_name =Convert.ToInt32(values[iLine, 6]);
					++iCol;
					item.ReadyTime =Convert.ToInt32(values[iLine, 7]);
					++iCol;
					item.EnemyReadyTiem =Convert.ToInt32(values[iLine, 8]);
					++iCol;
					item.GameTime =Convert.ToInt32(values[iLine, 9]);
					++iCol;
					item.EstimatedTime =Convert.ToInt32(values[iLine, 10]);
					++iCol;
					item.BackMusicId =Convert.ToInt32(values[iLine, 11]);
					++iCol;
					item.Mirrored =Convert.ToInt32(values[iLine, 12]);
					++iCol;
					item.PromoteRegular =Convert.ToString(values[iLine, 13]);
					++iCol;
					// Convert.ToSingle parses with the current culture's number format.
					item.stop_car_time =Convert.ToSingle(values[iLine, 14]);
					++iCol;
					item.show_time =Convert.ToSingle(values[iLine, 15]);
					++iCol;
					item.occupy_speed =Convert.ToSingle(values[iLine, 16]);
					++iCol;
					item.max_occupy_speed =Convert.ToSingle(values[iLine, 17]);
					++iCol;
					item.occupy_point_speed =Convert.ToSingle(values[iLine, 18]);
					++iCol;
					// Columns 19 to 23 fill the five car_speed slots in order. The other arrays
					// follow the same pattern in columns 27–31, 32–36 and 37–41.
					item.car_speed[0] =Convert.ToSingle(values[iLine, 19]);
					++iCol;
					item.car_speed[1] =Convert.ToSingle(values[iLine, 20]);
					++iCol;
					item.car_speed[2] =Convert.ToSingle(values[iLine, 21]);
					++iCol;
					item.car_speed[3] =Convert.ToSingle(values[iLine, 22]);
					++iCol;
					item.car_speed[4] =Convert.ToSingle(values[iLine, 23]);
					++iCol;

					item.retrogress_car_speed =Convert.ToSingle(values[iLine, 24]);
					++iCol;
					item.car_range =Convert.ToSingle(values[iLine, 25]);
					++iCol;
					item.car_exp_range =Convert.ToSingle(values[iLine, 26]);
					++iCol;

					item.transportation_time[0] =Convert.ToSingle(values[iLine, 27]);
					++iCol;
					item.transportation_time[1] =Convert.ToSingle(values[iLine, 28]);
					++iCol;
					item.transportation_time[2] =Convert.ToSingle(values[iLine, 29]);
					++iCol;
					item.transportation_time[3] =Convert.ToSingle(values[iLine, 30]);
					++iCol;
					item.transportation_time[4] =Convert.ToSingle(values[iLine, 31]);
					++iCol;

					item.born_time_a[0] =Convert.ToSingle(values[iLine, 32]);
					++iCol;
					item.born_time_a[1] =Convert.ToSingle(values[iLine, 33]);
					++iCol;
					item.born_time_a[2] =Convert.ToSingle(values[iLine, 34]);
					++iCol;
					item.born_time_a[3] =Convert.ToSingle(values[iLine, 35]);
					++iCol;
					item.born_time_a[4] =Convert.ToSingle(values[iLine, 36]);
					++iCol;

					item.born_time_b[0] =Convert.ToSingle(values[iLine, 37]);
					++iCol;
					item.born_time_b[1] =Convert.ToSingle(values[iLine, 38]);
					++iCol;
					item.born_time_b[2] =Convert.ToSingle(values[iLine, 39]);
					++iCol;
					item.born_time_b[3] =Convert.ToSingle(values[iLine, 40]);
					++iCol;
					item.born_time_b[4] =Convert.ToSingle(values[iLine, 41]);
					++iCol;

					item.level_resurgence_param =Convert.ToSingle(values[iLine, 42]);
					++iCol;
					item.expect_game_time =Convert.ToSingle(values[iLine, 43]);
					++iCol;
					item.time_param1 =Convert.ToSingle(values[iLine, 44]);
					++iCol;
					item.time_param2 =Convert.ToSingle(values[iLine, 45]);
					++iCol;
					item.path_guide_time =Convert.ToSingle(values[iLine, 46]);
					++iCol;
					item.boss_live_time =Convert.ToSingle(values[iLine, 47]);
					++iCol;
					item.restart_time =Convert.ToInt32(values[iLine, 48]);
					++iCol;
					item.born_add_buffs =Convert.ToString(values[iLine, 49]);
					++iCol;
					item.resurgence_add_buffs =Convert.ToString(values[iLine, 50]);
					++iCol;
					item.check_range =Convert.ToSingle(values[iLine, 51]);
					++iCol;
					item.boss_range =Convert.ToSingle(values[iLine, 52]);
					++iCol;
					item.boss_max_hp =Convert.ToSingle(values[iLine, 53]);
					++iCol;
					item.enable_fow =Convert.ToInt32(values[iLine, 54]);
					++iCol;
					// A repeated Mode is only logged. The row is still added, and map then points
					// to this later row.
					foreach(var tmpConfig in list)
					{
						if(tmpConfig.Mode == item.Mode)
						{
							Console.WriteLine("Data.Mode:"+tmpConfig.Mode.ToString()+") Duplicated!!");
						}
					}
					Add(item);
				}
			}
			catch (Exception ex)
			{
				// Wraps any failure with the sheet name and a one-based row number: a failure at
				// index 3 is reported as row 4. The original exception text is appended.
				throw new Exception(" convert failure : excel(X_Mode).sheet(Data)" + " row:" + (iLine+1).ToString()
					+ " col:" + Convert.ToChar(iCol + (int)('A')) +  "\n" + ex.ToString());
			}
			finally
			{
				// Runs on both the success and the failure path, so the importer is disposed
				// either way.
				importer.Dispose();
			}
		}

		/// <summary>
		/// Rows in load order; WriteFile walks this list.
		/// </summary>
		public static List<Data.Values> list = new List<Data.Values>();
		/// <summary>
		/// The same rows keyed by Mode; see Add for how duplicates resolve.
		/// </summary>
		public static Dictionary<int, Data.Values> map = new Dictionary<int, Data.Values>();

		/// <summary>
		/// Writes one packet per row, in list order, back to back into stream. The single packet
		/// object is cleared before each row so no bytes from the previous row remain. The stream
		/// is left open.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (var tmpConfig in list)
			{
				packet.clear();
				tmpConfig.WritePacket(packet);
				packet.setValidPacket(false);
				// Only the first getPacketSize() bytes of the buffer are written.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
};
