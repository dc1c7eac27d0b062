/*
 * Keeps an in-memory table of records. The table is filled from the "Data" sheet of a spreadsheet
 * or by callers of Add, and every record can be written to a stream as one packet apiece.
 * ExcelLoad turns each sheet row into a Values object, reading the columns in field order, and
 * hands it to Add. Add appends the record to list and indexes it in map by map_id. Values owns the
 * fields and their fixed array sizes, plus copy and compare helpers and the paired Write and Read
 * methods that define the binary layout. Values.Factory.Init must run before factoryObject returns
 * anything but null.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL.X_PVP
{
public class Data
	{
		/// <summary>
		/// Records in insertion order. WriteFile emits them in this order, and ExcelLoad clears it
		/// before reloading.
		/// </summary>
		static public List<Values> list = new List<Values>();
		/// <summary>
		/// Index by map_id. Add overwrites on a repeated key, so the entry is the last record added
		/// with that id, while list keeps all of them.
		/// </summary>
		static public Dictionary<string,Values> map = new Dictionary<string,Values>();
		/// <summary>
		/// Appends to list and indexes by map_id. ExcelLoad and the loader's ReadFile both store
		/// records through this method.
		/// </summary>
		static public void Add(Values item )
		{
			list.Add(item);
			map[item.map_id] = item;
		}
		/// <summary>
		/// Reads the "Data" sheet one record per row, starting at row index 3. It stops at the
		/// first row whose first cell is empty or is "EOF" in any letter case. A conversion error
		/// is rethrown with the failing position, and the importer is disposed in every case.
		/// </summary>
		static public void ExcelLoad(string path)
		{
			// row and col are declared outside the try so the catch can report where conversion
			// stopped.
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] sheet = importer.GetSheet("Data");
				// Only list is cleared here; map keeps earlier keys unless a new row reuses them.
				list.Clear();
				// Rows 0 to 2 are skipped, so data begins on the fourth sheet row.
				for (row = 3; row < sheet.GetLength(0); row++)
				{
					// Each field assignment advances col, so a field's column is fixed by field
					// order. For example, map_id is column 0, car_speed fills 6 to 10, and
					// resurgence_add_buff ends at 39, giving 40 columns per row.
					col = 0;
					Values item = new Values();
					// The check runs before any conversion, so a terminator row creates no record.
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					item.map_id = Convert.ToString(sheet[row, col]); col++;
					item.map_name = Convert.ToInt32(sheet[row, col]); col++;
					item.stop_car_time = Convert.ToSingle(sheet[row, col]); col++;
					item.show_car_time = Convert.ToSingle(sheet[row, col]); col++;
					item.occupy_speed = Convert.ToSingle(sheet[row, col]); col++;
					item.max_occupy_speed = Convert.ToSingle(sheet[row, col]); col++;
					// The loop step increments col together with i, so each array uses as many
					// adjacent columns as its Length. Changing an array size in Values shifts
					// every later column.
					for (int i = 0; i < item.car_speed.Length; i++, col++)
					{
						item.car_speed[i] = Convert.ToSingle(sheet[row, col]);
					}
					item.retrogress_car_speed = Convert.ToSingle(sheet[row, col]); col++;
					item.car_range = Convert.ToSingle(sheet[row, col]); col++;
					item.car_exp_range = Convert.ToSingle(sheet[row, col]); col++;
					for (int i = 0; i < item.transportation_time.Length; i++, col++)
					{
						item.transportation_time[i] = Convert.ToSingle(sheet[row, col]);
					}
					for (int i = 0; i < item.born_time_a.Length; i++, col++)
					{
						item.born_time_a[i] = Convert.ToSingle(sheet[row, col]);
					}
					for (int i = 0; i < item.born_time_b.Length; i++, col++)
					{
						item.born_time_b[i] = Convert.ToSingle(sheet[row, col]);
					}
					item.level_resurgence_param = Convert.ToSingle(sheet[row, col]); col++;
					item.expect_game_time = Convert.ToSingle(sheet[row, col]); col++;
					item.time_param = Convert.ToSingle(sheet[row, col]); col++;
					item.path_guide_time = Convert.ToSingle(sheet[row, col]); col++;
					item.boss_live_time = Convert.ToSingle(sheet[row, col]); col++;
					item.restart_time = Convert.ToInt32(sheet[row, col]); col++;
					for (int i = 0; i < item.born_add_buff.Length; i++, col++)
					{
						item.born_add_buff[i] = Convert.ToInt32(sheet[row, col]);
					}
					for (int i = 0; i < item.resurgence_add_buff.Length; i++, col++)
					{
						item.resurgence_add_buff[i] = Convert.ToInt32(sheet[row, col]);
					}
					// A repeated map_id is only reported on the console. The row is still added,
					// which leaves two list entries while map points at the newer one.
					foreach (Values existing in list)
					{
						if (existing.map_id == item.map_id)
						{
							Console.WriteLine("Data.map_id:" + existing.map_id + ") Duplicated!!");
						}
					}
					Add(item);
				}
			}
			catch (Exception err)
			{
				// row + 1 gives the 1-based sheet row and col + 65 the column letter. For example,
				// a failure at row 3, col 2 reads "row:4 col:C".
				throw new Exception(" convert failure : excel(X_PVP).sheet(Data) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65) + "\n" + err.ToString());
			}
			finally
			{
				// Runs on success and on failure, so the importer is released even when the
				// wrapped exception propagates.
				importer.Dispose();
			}
		}
		/// <summary>
		/// Serializes each record into one reused packet. clear resets it between records so no
		/// bytes of the previous record are written again, and only getPacketSize bytes of the
		/// buffer go to the stream.
		/// </summary>
		static public void WriteFile(Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (Values item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
		/// <summary>
		/// One table row. The array lengths set below decide how many spreadsheet columns each
		/// array takes and which indices CopyFrom and Compare touch.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public string	map_id = string.Empty	;//	매치Id
			public int	map_name	;//	펍Id
			public float	stop_car_time	;//	차량 멈춤시키는 시간
			public float	show_car_time	;//	신차 등장 시간
			public float	occupy_speed	;//	기본 점령速度
			public float	max_occupy_speed	;//	최대 점령速度
			public float[]	car_speed = new float[5];//	キャラの移动速度(麻雀/変换する时间/강강/변경하는 시간)
			public float	retrogress_car_speed	;//	キャラの逆进する时速
			public float	car_range	;//	차량 채도 범위
			public float	car_exp_range	;//	차량 경험치 범위
			public float[]	transportation_time = new float[5];//	속도 전환하는 시간
			public float[]	born_time_a = new float[5];//	캐릭터 출생 시간 A 진영(マージャン币의 출생 시간/강강habitual 출생 시간)
			public float[]	born_time_b = new float[5];//	캐릭터 출생 시간 B 진영(マージャン币의 출생 시간/강강habitual 출생 시간)
			public float	level_resurgence_param	;//	레벨 계수　부활 시간에 영향을 줌
			public float	expect_game_time	;//	예정 게임 시간
			public float	time_param	;//	시간에 영향을 줄 수있는 계수
			public float	path_guide_time	;//	길 안내 라벨 표시 시간
			public float	boss_live_time	;//	보스 몬스터의 부활 시간
			public int	restart_time	;//	죽어서 차량 부활한 후 부활 시간
			public int[]	born_add_buff = new int[2];//	부활하면 추가 속성
			public int[]	resurgence_add_buff = new int[3];//	캐릭터 부활　칸카운터　따라 부여
		public Values() {}
		/// <summary>
		/// Gives the protocol layer a fresh instance of this record type with default values.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			return new TBL.X_PVP.Data.Values();
		}
		public override string repository_id() { return "TBL.X_PVP.Data"; }
		public override void Init()
		{
			Init(this);
		}
		/// <summary>
		/// Resets every field to its default and replaces each array with a new one of the same
		/// size, so an array shared with another object is not cleared.
		/// </summary>
		static public void Init(Values self)
		{
			self.map_id = string.Empty;
			self.map_name = 0;
			self.stop_car_time = 0f;
			self.show_car_time = 0f;
			self.occupy_speed = 0f;
			self.max_occupy_speed = 0f;
			self.car_speed = new float[5];
			self.retrogress_car_speed = 0f;
			self.car_range = 0f;
			self.car_exp_range = 0f;
			self.transportation_time = new float[5];
			self.born_time_a = new float[5];
			self.born_time_b = new float[5];
			self.level_resurgence_param = 0f;
			self.expect_game_time = 0f;
			self.time_param = 0f;
			self.path_guide_time = 0f;
			self.boss_live_time = 0f;
			self.restart_time = 0;
			self.born_add_buff = new int[2];
			self.resurgence_add_buff = new int[3];
		}
		/// <summary>
		/// Returns null until Factory.Init has run.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject() { return Values.Factory.Instance(); }
		/// <summary>
		/// Copies element by element into this object's existing arrays, so afterwards the two
		/// records share no array. Both objects must hold arrays at least as long as the indices
		/// used here.
		/// </summary>
		public void CopyFrom(Values arg)
		{
			this.map_id = arg.map_id;
			this.map_name = arg.map_name;
			this.stop_car_time = arg.stop_car_time;
			this.show_car_time = arg.show_car_time;
			this.occupy_speed = arg.occupy_speed;
			this.max_occupy_speed = arg.max_occupy_speed;
			this.car_speed[0] = arg.car_speed[0];
			this.car_speed[1] = arg.car_speed[1];
			this.car_speed[2] = arg.car_speed[2];
			this.car_speed[3] = arg.car_speed[3];
			this.car_speed[4] = arg.car_speed[4];
			this.retrogress_car_speed = arg.retrogress_car_speed;
			this.car_range = arg.car_range;
			this.car_exp_range = arg.car_exp_range;
			this.transportation_time[0] = arg.transportation_time[0];
			this.transportation_time[1] = arg.transportation_time[1];
			this.transportation_time[2] = arg.transportation_time[2];
			this.transportation_time[3] = arg.transportation_time[3];
			this.transportation_time[4] = arg.transportation_time[4];
			this.born_time_a[0] = arg.born_time_a[0];
			this.born_time_a[1] = arg.born_time_a[1];
			this.born_time_a[2] = arg.born_time_a[2];
			this.born_time_a[3] = arg.born_time_a[3];
			this.born_time_a[4] = arg.born_time_a[4];
			this.born_time_b[0] = arg.born_time_b[0];
			this.born_time_b[1] = arg.born_time_b[1];
			this.born_time_b[2] = arg.born_time_b[2];
			this.born_time_b[3] = arg.born_time_b[3];
			this.born_time_b[4] = arg.born_time_b[4];
			this.level_resurgence_param = arg.level_resurgence_param;
			this.expect_game_time = arg.expect_game_time;
			this.time_param = arg.time_param;
			this.path_guide_time = arg.path_guide_time;
			this.boss_live_time = arg.boss_live_time;
			this.restart_time = arg.restart_time;
			this.born_add_buff[0] = arg.born_add_buff[0];
			this.born_add_buff[1] = arg.born_add_buff[1];
			this.resurgence_add_buff[0] = arg.resurgence_add_buff[0];
			this.resurgence_add_buff[1] = arg.resurgence_add_buff[1];
			this.resurgence_add_buff[2] = arg.resurgence_add_buff[2];
		}
		/// <summary>
		/// Uses &amp;= instead of an early return, so every field is compared. The result is true
		/// only if all 40 values match exactly, floats included.
		/// </summary>
		public bool Compare(Values arg)
		{
			bool isEquals = true;
			isEquals &= (this.map_id == arg.map_id);
			isEquals &= (this.map_name == arg.map_name);
			isEquals &= (this.stop_car_time == arg.stop_car_time);
			isEquals &= (this.show_car_time == arg.show_car_time);
			isEquals &= (this.occupy_speed == arg.occupy_speed);
			isEquals &= (this.max_occupy_speed == arg.max_occupy_speed);
			isEquals &= (this.car_speed[0] == arg.car_speed[0]);
			isEquals &= (this.car_speed[1] == arg.car_speed[1]);
			isEquals &= (this.car_speed[2] == arg.car_speed[2]);
			isEquals &= (this.car_speed[3] == arg.car_speed[3]);
			isEquals &= (this.car_speed[4] == arg.car_speed[4]);
			isEquals &= (this.retrogress_car_speed == arg.retrogress_car_speed);
			isEquals &= (this.car_range == arg.car_range);
			isEquals &= (this.car_exp_range == arg.car_exp_range);
			isEquals &= (this.transportation_time[0] == arg.transportation_time[0]);
			isEquals &= (this.transportation_time[1] == arg.transportation_time[1]);
			isEquals &= (this.transportation_time[2] == arg.transportation_time[2]);
			isEquals &= (this.transportation_time[3] == arg.transportation_time[3]);
			isEquals &= (this.transportation_time[4] == arg.transportation_time[4]);
			isEquals &= (this.born_time_a[0] == arg.born_time_a[0]);
			isEquals &= (this.born_time_a[1] == arg.born_time_a[1]);
			isEquals &= (this.born_time_a[2] == arg.born_time_a[2]);
			isEquals &= (this.born_time_a[3] == arg.born_time_a[3]);
			isEquals &= (this.born_time_a[4] == arg.born_time_a[4]);
			isEquals &= (this.born_time_b[0] == arg.born_time_b[0]);
			isEquals &= (this.born_time_b[1] == arg.born_time_b[1]);
			isEquals &= (this.born_time_b[2] == arg.born_time_b[2]);
			isEquals &= (this.born_time_b[3] == arg.born_time_b[3]);
			isEquals &= (this.born_time_b[4] == arg.born_time_b[4]);
			isEquals &= (this.level_resurgence_param == arg.level_resurgence_param);
			isEquals &= (this.expect_game_time == arg.expect_game_time);
			isEquals &= (this.time_param == arg.time_param);
			isEquals &= (this.path_guide_time == arg.path_guide_time);
			isEquals &= (this.boss_live_time == arg.boss_live_time);
			isEquals &= (this.restart_time == arg.restart_time);
			isEquals &= (this.born_add_buff[0] == arg.born_add_buff[0]);
			isEquals &= (this.born_add_buff[1] == arg.born_add_buff[1]);
			isEquals &= (this.resurgence_add_buff[0] == arg.resurgence_add_buff[0]);
			isEquals &= (this.resurgence_add_buff[1] == arg.resurgence_add_buff[1]);
			isEquals &= (this.resurgence_add_buff[2] == arg.resurgence_add_buff[2]);

			return isEquals;

		}
		
		/// <summary>
		/// Writes the protocol-level part for this object first, then the fields through the static
		/// Write.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		/// <summary>
		/// Read takes the record by ref, and this cannot be passed by ref in a class, so a local
		/// alias is used. Read still fills the fields of this same object.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			Values self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// Fields go out in declaration order, and each array is preceded by its Length as an int.
		/// For example, car_speed becomes the count 5 followed by five floats. Read must consume
		/// exactly the same sequence.
		/// </summary>
		static public void Write(ReaL.Packet packet , Values arg)
		{
			ReaL.Protocol.Write(packet, arg.map_id);
			ReaL.Protocol.Write(packet, arg.map_name);
			ReaL.Protocol.Write(packet, arg.stop_car_time);
			ReaL.Protocol.Write(packet, arg.show_car_time);
			ReaL.Protocol.Write(packet, arg.occupy_speed);
			ReaL.Protocol.Write(packet, arg.max_occupy_speed);
			ReaL.Protocol.Write(packet, arg.car_speed.Length);
			foreach (var item in arg.car_speed)
			{
				ReaL.Protocol.Write(packet, item);
			}
			ReaL.Protocol.Write(packet, arg.retrogress_car_speed);
			ReaL.Protocol.Write(packet, arg.car_range);
			ReaL.Protocol.Write(packet, arg.car_exp_range);
			ReaL.Protocol.Write(packet, arg.transportation_time.Length);
			foreach (var item in arg.transportation_time)
			{
				ReaL.Protocol.Write(packet, item);
			}
			ReaL.Protocol.Write(packet, arg.born_time_a.Length);
			foreach (var item in arg.born_time_a)
			{
				ReaL.Protocol.Write(packet, item);
			}
			ReaL.Protocol.Write(packet, arg.born_time_b.Length);
			foreach (var item in arg.born_time_b)
			{
				ReaL.Protocol.Write(packet, item);
			}
			ReaL.Protocol.Write(packet, arg.level_resurgence_param);
			ReaL.Protocol.Write(packet, arg.expect_game_time);
			ReaL.Protocol.Write(packet, arg.time_param);
			ReaL.Protocol.Write(packet, arg.path_guide_time);
			ReaL.Protocol.Write(packet, arg.boss_live_time);
			ReaL.Protocol.Write(packet, arg.restart_time);
			ReaL.Protocol.Write(packet, arg.born_add_buff.Length);
			foreach (var item in arg.born_add_buff)
			{
				ReaL.Protocol.Write(packet, item);
			}
			ReaL.Protocol.Write(packet, arg.resurgence_add_buff.Length);
			foreach (var item in arg.resurgence_add_buff)
			{
				ReaL.Protocol.Write(packet, item);
			}
		}
		/// <summary>
		/// Mirrors Write field by field. For each array it reads the stored count and fills that
		/// many leading elements of the array already on arg. The arrays must therefore be
		/// allocated beforehand, which the field initializers and Init provide.
		/// </summary>
		static public void Read(ReaL.Packet packet , ref Values arg)
		{
			ReaL.Protocol.Read(packet, ref arg.map_id);
			ReaL.Protocol.Read(packet, ref arg.map_name);
			ReaL.Protocol.Read(packet, ref arg.stop_car_time);
			ReaL.Protocol.Read(packet, ref arg.show_car_time);
			ReaL.Protocol.Read(packet, ref arg.occupy_speed);
			ReaL.Protocol.Read(packet, ref arg.max_occupy_speed);
			{
				int count = 0;
				ReaL.Protocol.Read(packet, ref count);
				for (int i=0; i<count; ++i) {
					ReaL.Protocol.Read(packet, ref arg.car_speed[i]);
				}
			}
			ReaL.Protocol.Read(packet, ref arg.retrogress_car_speed);
			ReaL.Protocol.Read(packet, ref arg.car_range);
			ReaL.Protocol.Read(packet, ref arg.car_exp_range);
			{
				int count = 0;
				ReaL.Protocol.Read(packet, ref count);
				for (int i=0; i<count; ++i) {
					ReaL.Protocol.Read(packet, ref arg.transportation_time[i]);
				}
			}
			{
				int count = 0;
				ReaL.Protocol.Read(packet, ref count);
				for (int i=0; i<count; ++i) {
					ReaL.Protocol.Read(packet, ref arg.born_time_a[i]);
				}
			}
			{
				int count = 0;
				ReaL.Protocol.Read(packet, ref count);
				for (int i=0; i<count; ++i) {
					ReaL.Protocol.Read(packet, ref arg.born_time_b[i]);
				}
			}
			ReaL.Protocol.Read(packet, ref arg.level_resurgence_param);
			ReaL.Protocol.Read(packet, ref arg.expect_game_time);
			ReaL.Protocol.Read(packet, ref arg.time_param);
			ReaL.Protocol.Read(packet, ref arg.path_guide_time);
			ReaL.Protocol.Read(packet, ref arg.boss_live_time);
			ReaL.Protocol.Read(packet, ref arg.restart_time);
			{
				int count = 0;
				ReaL.Protocol.Read(packet, ref count);
				for (int i=0; i<count; ++i) {
					ReaL.Protocol.Read(packet, ref arg.born_add_buff[i]);
				}
			}
			{
				int count = 0;
				ReaL.Protocol.Read(packet, ref count);
				for (int i=0; i<count; ++i) {
					ReaL.Protocol.Read(packet, ref arg.resurgence_add_buff[i]);
				}
			}
		}

			public class Factory : ReaL.ProtocolFactory
			{
				/// <summary>
				/// Single registered instance; it stays null until Init runs.
				/// </summary>
				static public Values.Factory selfInstance = null;
				public Factory() {}
				/// <summary>
				/// Registers a new factory with ProtocolBroker under "X_PVP" and id 0, and keeps
				/// the returned object. A second call returns at once, so registration happens only
				/// once.
				/// </summary>
				static public void Init()
				{
					if(selfInstance!=null) return;
					selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_PVP",(int) 0, new Values.Factory());
				}
				static public Values.Factory Instance()
				{
					return selfInstance;
				
				}
				public override string repository_id() { return "TBL.X_PVP.Data"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}

		}

	}
}
