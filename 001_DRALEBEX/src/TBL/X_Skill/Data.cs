/*
 * Holds the skill table as static in-memory rows and moves it between three forms: an Excel sheet,
 * a list and an id map, and a binary packet stream. ExcelLoad parses sheet rows into Values
 * objects and registers each through Add, which feeds both the list and the map. WriteFile
 * serializes the list in order with each row's WritePacket, and the static Write/Read pair fixes
 * the field order on the wire. Rows are rebuilt from packets through the nested Factory, which
 * must be registered with ReaL.ProtocolBroker through Factory.Init before Factory.Instance or
 * factoryObject return anything but null.
 */
namespace TBL.X_Skill
{
	/// <summary>
	/// Static container for the table: every member that holds rows is static, so all callers in
	/// the process share one table.
	/// </summary>
	public class Data
	{
		/// <summary>
		/// Rows in the order they were added, duplicates included; WriteFile emits rows in exactly
		/// this order.
		/// </summary>
		static public System.Collections.Generic.List<Values> list = new System.Collections.Generic.List<Values>();
		/// <summary>
		/// Lookup by id; Add assigns by indexer, so a second row with the same id replaces the
		/// first here while the list keeps both.
		/// </summary>
		static public System.Collections.Generic.Dictionary<int,Values> map = new System.Collections.Generic.Dictionary<int,Values>();

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public int id;
			public string name = string.Empty;
			public int input_key;
			public int skill_style;
			public float power_cost;
			public float cd;
			public float fire_radius;
			public float max_fire_radius;
			public float select_radius;
			public float select_radius2;
			public float select_width;
			public float offset_radius;
			public float sputtering_radius;
			public int show_fire_range;
			/// <summary>
			/// Fixed at two slots: CopyFrom, Compare and ExcelLoad address only indices 0 and 1, so
			/// a shorter array would make them throw.
			/// </summary>
			public int[] select_type = new int[2];
			public float storage_capacity__time;
			public int show_power_bar;
			public int need_aways_find_target;
			public float base_circle_ratio;
			public float circle_ratio;
			public string icon = string.Empty;
			public int skill_type;
			public string action_sequence = string.Empty;
			public string passive_action_sequence = string.Empty;
			public int use_type;
			public int need_cancel_btn;
			public int need_joystick;
			public int fire_when_running;
			public int skill_target_type;
			public int is_multistage;
			public int using_can_stop;
			public float skill_time;
			public int other_skill_stop;
			public float btn_down_cd;
			public int powerID;
			public int AudioID;
			public int show_minimap_arrow;
			public int show_shield_ui;
			public int using_reload;
			public int stop_reload_when_firing;
			public string can_use_in_control = string.Empty;
			public int show_lifebar_skilltime;
			public string adaptive_indicator_type = string.Empty;
			public int cmd_put_queue;
			public int target_filtrate;
			public float lock_angle_time;
			public int no_target_fire;
			public float indicator_leftoffset;
			public float indicator_detectwidth;
			public float can_show_attack_sign_on_fire;
			public int is_down_reserve;
			public int cancel_fire_when_back_to_deadzone;
			public int hide_indicator_when_inside_deadzone;
			public string heal_add_param = string.Empty;
			public string shield_add_param = string.Empty;
			public int pc_skill_state_drag;
			public int pc_quick_release;
			public string right_side_ui_path = string.Empty;

			public Values() {}

			/// <summary>
			/// Gives the protocol layer a blank instance of this concrete type to fill from a
			/// packet.
			/// </summary>
			override public ReaL.Protocol Create()
			{
				return new Data.Values();
			}

			/// <summary>
			/// Type tag for this row type; the Factory below returns the same string, and a reader
			/// that dispatches on repository_id must use this exact text.
			/// </summary>
			override public string repository_id()
			{
				return "TBL.X_Skill.Data";
			}

			override public void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Puts every field back to the defaults a new instance has, so a pooled or reused
			/// object carries no data from its previous row.
			/// </summary>
			static public void Init(Values self)
			{
				self.id = 0;
				self.name = string.Empty;
				self.input_key = 0;
				self.skill_style = 0;
				self.power_cost = 0.0f;
				self.cd = 0.0f;
				self.fire_radius = 0.0f;
				self.max_fire_radius = 0.0f;
				self.select_radius = 0.0f;
				self.select_radius2 = 0.0f;
				self.select_width = 0.0f;
				self.offset_radius = 0.0f;
				self.sputtering_radius = 0.0f;
				self.show_fire_range = 0;
				// A fresh array rather than zeroing the old one, so an array another object still
				// holds is left unchanged.
				self.select_type = new int[2];
				self.storage_capacity__time = 0.0f;
				self.show_power_bar = 0;
				self.need_aways_find_target = 0;
				self.base_circle_ratio = 0.0f;
				self.circle_ratio = 0.0f;
				self.icon = string.Empty;
				self.skill_type = 0;
				self.action_sequence = string.Empty;
				self.passive_action_sequence = string.Empty;
				self.use_type = 0;
				self.need_cancel_btn = 0;
				self.need_joystick = 0;
				self.fire_when_running = 0;
				self.skill_target_type = 0;
				self.is_multistage = 0;
				self.using_can_stop = 0;
				self.skill_time = 0.0f;
				self.other_skill_stop = 0;
				self.btn_down_cd = 0.0f;
				self.powerID = 0;
				self.AudioID = 0;
				self.show_minimap_arrow = 0;
				self.show_shield_ui = 0;
				self.using_reload = 0;
				self.stop_reload_when_firing = 0;
				self.can_use_in_control = string.Empty;
				self.show_lifebar_skilltime = 0;
				self.adaptive_indicator_type = string.Empty;
				self.cmd_put_queue = 0;
				self.target_filtrate = 0;
				self.lock_angle_time = 0.0f;
				self.no_target_fire = 0;
				self.indicator_leftoffset = 0.0f;
				self.indicator_detectwidth = 0.0f;
				self.can_show_attack_sign_on_fire = 0.0f;
				self.is_down_reserve = 0;
				self.cancel_fire_when_back_to_deadzone = 0;
				self.hide_indicator_when_inside_deadzone = 0;
				self.heal_add_param = string.Empty;
				self.shield_add_param = string.Empty;
				self.pc_skill_state_drag = 0;
				self.pc_quick_release = 0;
				self.right_side_ui_path = string.Empty;
			}
			/// <summary>
			/// Returns the registered singleton, which stays null until Factory.Init has run.
			/// </summary>
			override public ReaL.ProtocolFactory factoryObject()
			{
				return Data.Values.Factory.Instance();
			}
			/// <summary>
			/// Copies field by field. Strings are shared by reference, which is harmless because
			/// they are immutable. The select_type elements are copied into this object's own
			/// array, so the two objects never share one array.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				name = arg.name;
				input_key = arg.input_key;
				skill_style = arg.skill_style;
				power_cost = arg.power_cost;
				cd = arg.cd;
				fire_radius = arg.fire_radius;
				max_fire_radius = arg.max_fire_radius;
				select_radius = arg.select_radius;
				select_radius2 = arg.select_radius2;
				select_width = arg.select_width;
				offset_radius = arg.offset_radius;
				sputtering_radius = arg.sputtering_radius;
				show_fire_range = arg.show_fire_range;
				// Element-wise copy keeps this object's array separate from arg's.
				select_type[0] = arg.select_type[0];
				select_type[1] = arg.select_type[1];
				storage_capacity__time = arg.storage_capacity__time;
				show_power_bar = arg.show_power_bar;
				need_aways_find_target = arg.need_aways_find_target;
				base_circle_ratio = arg.base_circle_ratio;
				circle_ratio = arg.circle_ratio;
				icon = arg.icon;
				skill_type = arg.skill_type;
				action_sequence = arg.action_sequence;
				passive_action_sequence = arg.passive_action_sequence;
				use_type = arg.use_type;
				need_cancel_btn = arg.need_cancel_btn;
				need_joystick = arg.need_joystick;
				fire_when_running = arg.fire_when_running;
				skill_target_type = arg.skill_target_type;
				is_multistage = arg.is_multistage;
				using_can_stop = arg.using_can_stop;
				skill_time = arg.skill_time;
				other_skill_stop = arg.other_skill_stop;
				btn_down_cd = arg.btn_down_cd;
				powerID = arg.powerID;
				AudioID = arg.AudioID;
				show_minimap_arrow = arg.show_minimap_arrow;
				show_shield_ui = arg.show_shield_ui;
				using_reload = arg.using_reload;
				stop_reload_when_firing = arg.stop_reload_when_firing;
				can_use_in_control = arg.can_use_in_control;
				show_lifebar_skilltime = arg.show_lifebar_skilltime;
				adaptive_indicator_type = arg.adaptive_indicator_type;
				cmd_put_queue = arg.cmd_put_queue;
				target_filtrate = arg.target_filtrate;
				lock_angle_time = arg.lock_angle_time;
				no_target_fire = arg.no_target_fire;
				indicator_leftoffset = arg.indicator_leftoffset;
				indicator_detectwidth = arg.indicator_detectwidth;
				can_show_attack_sign_on_fire = arg.can_show_attack_sign_on_fire;
				is_down_reserve = arg.is_down_reserve;
				cancel_fire_when_back_to_deadzone = arg.cancel_fire_when_back_to_deadzone;
				hide_indicator_when_inside_deadzone = arg.hide_indicator_when_inside_deadzone;
				heal_add_param = arg.heal_add_param;
				shield_add_param = arg.shield_add_param;
				pc_skill_state_drag = arg.pc_skill_state_drag;
				pc_quick_release = arg.pc_quick_release;
				right_side_ui_path = arg.right_side_ui_path;
			}
			/// <summary>
			/// Field-by-field equality. The &amp;= operator does not short-circuit, so every field
			/// is compared even after a mismatch. Strings compare by value. Floats compare exactly,
			/// so a NaN field makes the result false even against itself. Only the first two
			/// select_type entries are checked.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool result = true;
				result &= id == arg.id;
				result &= name == arg.name;
				result &= input_key == arg.input_key;
				result &= skill_style == arg.skill_style;
				result &= power_cost == arg.power_cost;
				result &= cd == arg.cd;
				result &= fire_radius == arg.fire_radius;
				result &= max_fire_radius == arg.max_fire_radius;
				result &= select_radius == arg.select_radius;
				result &= select_radius2 == arg.select_radius2;
				result &= select_width == arg.select_width;
				result &= offset_radius == arg.offset_radius;
				result &= sputtering_radius == arg.sputtering_radius;
				result &= show_fire_range == arg.show_fire_range;
				result &= select_type[0] == arg.select_type[0];
				result &= select_type[1] == arg.select_type[1];
				result &= storage_capacity__time == arg.storage_capacity__time;
				result &= show_power_bar == arg.show_power_bar;
				result &= need_aways_find_target == arg.need_aways_find_target;
				result &= base_circle_ratio == arg.base_circle_ratio;
				result &= circle_ratio == arg.circle_ratio;
				result &= icon == arg.icon;
				result &= skill_type == arg.skill_type;
				result &= action_sequence == arg.action_sequence;
				result &= passive_action_sequence == arg.passive_action_sequence;
				result &= use_type == arg.use_type;
				result &= need_cancel_btn == arg.need_cancel_btn;
				result &= need_joystick == arg.need_joystick;
				result &= fire_when_running == arg.fire_when_running;
				result &= skill_target_type == arg.skill_target_type;
				result &= is_multistage == arg.is_multistage;
				result &= using_can_stop == arg.using_can_stop;
				result &= skill_time == arg.skill_time;
				result &= other_skill_stop == arg.other_skill_stop;
				result &= btn_down_cd == arg.btn_down_cd;
				result &= powerID == arg.powerID;
				result &= AudioID == arg.AudioID;
				result &= show_minimap_arrow == arg.show_minimap_arrow;
				result &= show_shield_ui == arg.show_shield_ui;
				result &= using_reload == arg.using_reload;
				result &= stop_reload_when_firing == arg.stop_reload_when_firing;
				result &= can_use_in_control == arg.can_use_in_control;
				result &= show_lifebar_skilltime == arg.show_lifebar_skilltime;
				result &= adaptive_indicator_type == arg.adaptive_indicator_type;
				result &= cmd_put_queue == arg.cmd_put_queue;
				result &= target_filtrate == arg.target_filtrate;
				result &= lock_angle_time == arg.lock_angle_time;
				result &= no_target_fire == arg.no_target_fire;
				result &= indicator_leftoffset == arg.indicator_leftoffset;
				result &= indicator_detectwidth == arg.indicator_detectwidth;
				result &= can_show_attack_sign_on_fire == arg.can_show_attack_sign_on_fire;
				result &= is_down_reserve == arg.is_down_reserve;
				result &= cancel_fire_when_back_to_deadzone == arg.cancel_fire_when_back_to_deadzone;
				result &= hide_indicator_when_inside_deadzone == arg.hide_indicator_when_inside_deadzone;
				result &= heal_add_param == arg.heal_add_param;
				result &= shield_add_param == arg.shield_add_param;
				result &= pc_skill_state_drag == arg.pc_skill_state_drag;
				result &= pc_quick_release == arg.pc_quick_release;
				result &= right_side_ui_path == arg.right_side_ui_path;
				return result;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				// The cast selects the Write overload taking ReaL.Protocol instead of the Values
				// overload below, so the base protocol data is written before this row's fields.
				Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// A class method cannot pass this by ref, so a local alias is passed. Read fills
				// fields in place and does not reassign it, so this object receives the data.
				Values self = this;
				Read(packet, ref self);
			}

			/// <summary>
			/// Field order here is the wire format. Read must consume fields in the identical
			/// sequence, so any field added, removed or reordered must change both methods
			/// together.
			/// </summary>
			static public void Write(ReaL.Packet packet, Values arg)
			{
				Write(packet, arg.id);
				Write(packet, arg.name);
				Write(packet, arg.input_key);
				Write(packet, arg.skill_style);
				Write(packet, arg.power_cost);
				Write(packet, arg.cd);
				Write(packet, arg.fire_radius);
				Write(packet, arg.max_fire_radius);
				Write(packet, arg.select_radius);
				Write(packet, arg.select_radius2);
				Write(packet, arg.select_width);
				Write(packet, arg.offset_radius);
				Write(packet, arg.sputtering_radius);
				Write(packet, arg.show_fire_range);
                // select_type is written as a count followed by the elements; with the default
                // array this gives 2, then two ints.
                Write(packet, arg.select_type.Length);
                foreach (var item in arg.select_type)
                {
                    Write(packet, item);
                }
				Write(packet, arg.storage_capacity__time);
				Write(packet, arg.show_power_bar);
				Write(packet, arg.need_aways_find_target);
				Write(packet, arg.base_circle_ratio);
				Write(packet, arg.circle_ratio);
				Write(packet, arg.icon);
				Write(packet, arg.skill_type);
				Write(packet, arg.action_sequence);
				Write(packet, arg.passive_action_sequence);
				Write(packet, arg.use_type);
				Write(packet, arg.need_cancel_btn);
				Write(packet, arg.need_joystick);
				Write(packet, arg.fire_when_running);
				Write(packet, arg.skill_target_type);
				Write(packet, arg.is_multistage);
				Write(packet, arg.using_can_stop);
				Write(packet, arg.skill_time);
				Write(packet, arg.other_skill_stop);
				Write(packet, arg.btn_down_cd);
				Write(packet, arg.powerID);
				Write(packet, arg.AudioID);
				Write(packet, arg.show_minimap_arrow);
				Write(packet, arg.show_shield_ui);
				Write(packet, arg.using_reload);
				Write(packet, arg.stop_reload_when_firing);
				Write(packet, arg.can_use_in_control);
				Write(packet, arg.show_lifebar_skilltime);
				Write(packet, arg.adaptive_indicator_type);
				Write(packet, arg.cmd_put_queue);
				Write(packet, arg.target_filtrate);
				Write(packet, arg.lock_angle_time);
				Write(packet, arg.no_target_fire);
				Write(packet, arg.indicator_leftoffset);
				Write(packet, arg.indicator_detectwidth);
				Write(packet, arg.can_show_attack_sign_on_fire);
				Write(packet, arg.is_down_reserve);
				Write(packet, arg.cancel_fire_when_back_to_deadzone);
				Write(packet, arg.hide_indicator_when_inside_deadzone);
				Write(packet, arg.heal_add_param);
				Write(packet, arg.shield_add_param);
				Write(packet, arg.pc_skill_state_drag);
				Write(packet, arg.pc_quick_release);
				Write(packet, arg.right_side_ui_path);
			}

			/// <summary>
			/// Mirrors Write field for field. A mismatch in order or type shifts every later field,
			/// because nothing in the stream marks where a field starts.
			/// </summary>
			static public void Read(ReaL.Packet packet, ref Values arg)
			{
				Read(packet, ref arg.id);
				Read(packet, ref arg.name);
				Read(packet, ref arg.input_key);
				Read(packet, ref arg.skill_style);
				Read(packet, ref arg.power_cost);
				Read(packet, ref arg.cd);
				Read(packet, ref arg.fire_radius);
				Read(packet, ref arg.max_fire_radius);
				Read(packet, ref arg.select_radius);
				Read(packet, ref arg.select_radius2);
				Read(packet, ref arg.select_width);
				Read(packet, ref arg.offset_radius);
				Read(packet, ref arg.sputtering_radius);
				Read(packet, ref arg.show_fire_range);
				// Count read from the stream; the loop writes that many entries into the existing
				// select_type array.
				int len = 0;
                Read(packet, ref len);
                for (int i = 0; i < len; ++i)
                {
                    Read(packet, ref arg.select_type[i]);
                }
				Read(packet, ref arg.storage_capacity__time);
				Read(packet, ref arg.show_power_bar);
				Read(packet, ref arg.need_aways_find_target);
				Read(packet, ref arg.base_circle_ratio);
				Read(packet, ref arg.circle_ratio);
				Read(packet, ref arg.icon);
				Read(packet, ref arg.skill_type);
				Read(packet, ref arg.action_sequence);
				Read(packet, ref arg.passive_action_sequence);
				Read(packet, ref arg.use_type);
				Read(packet, ref arg.need_cancel_btn);
				Read(packet, ref arg.need_joystick);
				Read(packet, ref arg.fire_when_running);
				Read(packet, ref arg.skill_target_type);
				Read(packet, ref arg.is_multistage);
				Read(packet, ref arg.using_can_stop);
				Read(packet, ref arg.skill_time);
				Read(packet, ref arg.other_skill_stop);
				Read(packet, ref arg.btn_down_cd);
				Read(packet, ref arg.powerID);
				Read(packet, ref arg.AudioID);
				Read(packet, ref arg.show_minimap_arrow);
				Read(packet, ref arg.show_shield_ui);
				Read(packet, ref arg.using_reload);
				Read(packet, ref arg.stop_reload_when_firing);
				Read(packet, ref arg.can_use_in_control);
				Read(packet, ref arg.show_lifebar_skilltime);
				Read(packet, ref arg.adaptive_indicator_type);
				Read(packet, ref arg.cmd_put_queue);
				Read(packet, ref arg.target_filtrate);
				Read(packet, ref arg.lock_angle_time);
				Read(packet, ref arg.no_target_fire);
				Read(packet, ref arg.indicator_leftoffset);
				Read(packet, ref arg.indicator_detectwidth);
				Read(packet, ref arg.can_show_attack_sign_on_fire);
				Read(packet, ref arg.is_down_reserve);
				Read(packet, ref arg.cancel_fire_when_back_to_deadzone);
				Read(packet, ref arg.hide_indicator_when_inside_deadzone);
				Read(packet, ref arg.heal_add_param);
				Read(packet, ref arg.shield_add_param);
				Read(packet, ref arg.pc_skill_state_drag);
				Read(packet, ref arg.pc_quick_release);
				Read(packet, ref arg.right_side_ui_path);
			}
			/// <summary>
			/// Factory for this row type. It is registered once with the broker and then reached
			/// through the static singleton.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				/// <summary>
				/// Null until Init registers an instance; Instance and factoryObject return this
				/// field directly.
				/// </summary>
				static public Factory selfInstance = null;
				public Factory()
				{
				}
				static public void Init()
				{
					// Repeated calls are no-ops once registration has succeeded.
					if (selfInstance != null)
					{
						return;
					}
					// Registers a new factory under the key "X_Skill" and 0. The broker's return
					// value is cast back to Factory and kept as the singleton.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Skill", 0, new Data.Values.Factory());
				}
				static public Factory Instance()
				{
					return selfInstance;
				}
				override public string repository_id()
				{
					return "TBL.X_Skill.Data";
				}
				/// <summary>
				/// Same result as Values.Create, so rows built through the broker and rows built
				/// directly are the same type.
				/// </summary>
				override public ReaL.Protocol Create()
				{
					return new Data.Values();
				}
			}
		}
		public Data()
			{}

		/// <summary>
		/// Adds to the list and the map together. The list always grows, while the map keeps the
		/// last row seen for each id.
		/// </summary>
		static public void Add(Values item)
		{
			list.Add(item);
			map[item.id] = item;
		}

		/// <summary>
		/// Loads the "Data" sheet into the list. Any conversion error stops the load and is
		/// rethrown with a position. The importer is disposed in every case.
		/// </summary>
		static public void ExcelLoad(string path)
		{
			// Declared outside the try so the catch block can report them.
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);

				string[,] values = importer.GetSheet("Data");
				// Only the list is emptied here; map entries are replaced by id as rows are added.
				list.Clear();
				// Row indices 0 to 2 are skipped; parsing starts at index 3.
				for(row = 3; row < values.GetLength(0); ++row)
				{
					Values item = new Values();

					// Parsing stops at the first row whose first cell is empty or equals "EOF" in
					// any letter case, even if more rows follow.
					if(values[row, 0].ToUpper() == "EOF" || values[row, 0].Length == 0)
						break;
					// System.Convert throws on text that is not a number. The exception goes to
					// the catch below, and the rows added before it stay in the list.
					item.id = System.Convert.ToInt32(values[row, 0]);
					++col;

					item.name = System.Convert.ToString(values[row, 1]);
					++col;

					item.input_key = System.Convert.ToInt32(values[row, 2]);
					++col;

					item.skill_style = System.Convert.ToInt32(values[row, 3]);
					++col;

					item.power_cost = System.Convert.ToSingle(values[row, 4]);
					++col;

					item.cd = System.Convert.ToSingle(values[row, 5]);
					++col;

					item.fire_radius = System.Convert.ToSingle(values[row, 6]);
					++col;

					item.max_fire_radius = System.Convert.ToSingle(values[row, 7]);
					++col;

					item.select_radius = System.Convert.ToSingle(values[row, 8]);
					++col;

					item.select_radius2 = System.Convert.ToSingle(values[row, 9]);
					++col;

					item.select_width = System.Convert.ToSingle(values[row, 10]);
					++col;

					item.offset_radius = System.Convert.ToSingle(values[row, 11]);
					++col;

					item.sputtering_radius = System.Convert.ToSingle(values[row, 12]);
					++col;

					item.show_fire_range = System.Convert.ToInt32(values[row, 13]);
					++col;

					// Columns 14 and 15 fill the two select_type slots, so every column after them
					// is shifted one place relative to the field order.
					item.select_type[0] = System.Convert.ToInt32(values[row, 14]);
					++col;

					item.select_type[1] = System.Convert.ToInt32(values[row, 15]);
					++col;

					item.storage_capacity__time = System.Convert.ToSingle(values[row, 16]);
					++col;

					item.show_power_bar = System.Convert.ToInt32(values[row, 17]);
					++col;

					item.need_aways_find_target = System.Convert.ToInt32(values[row, 18]);
					++col;

					item.base_circle_ratio = System.Convert.ToSingle(values[row, 19]);
					++col;

					item.circle_ratio = System.Convert.ToSingle(values[row, 20]);
					++col;

					item.icon = System.Convert.ToString(values[row, 21]);
					++col;

					item.skill_type = System.Convert.ToInt32(values[row, 22]);
					++col;

					item.action_sequence = System.Convert.ToString(values[row, 23]);
					++col;

					item.passive_action_sequence = System.Convert.ToString(values[row, 24]);
					++col;

					item.use_type = System.Convert.ToInt32(values[row, 25]);
					++col;

					item.need_cancel_btn = System.Convert.ToInt32(values[row, 26]);
					++col;

					item.need_joystick = System.Convert.ToInt32(values[row, 27]);
					++col;

					item.fire_when_running = System.Convert.ToInt32(values[row, 28]);
					++col;

					item.skill_target_type = System.Convert.ToInt32(values[row, 29]);
					++col;

					item.is_multistage = System.Convert.ToInt32(values[row, 30]);
					++col;

					item.using_can_stop = System.Convert.ToInt32(values[row, 31]);
					++col;

					item.skill_time = System.Convert.ToSingle(values[row, 32]);
					++col;

					item.other_skill_stop = System.Convert.ToInt32(values[row, 33]);
					++col;

					item.btn_down_cd = System.Convert.ToSingle(values[row, 34]);
					++col;

					item.powerID = System.Convert.ToInt32(values[row, 35]);
					++col;

					item.AudioID = System.Convert.ToInt32(values[row, 36]);
					++col;

					item.show_minimap_arrow = System.Convert.ToInt32(values[row, 37]);
					++col;

					item.show_shield_ui = System.Convert.ToInt32(values[row, 38]);
					++col;

					item.using_reload = System.Convert.ToInt32(values[row, 39]);
					++col;

					item.stop_reload_when_firing = System.Convert.ToInt32(values[row, 40]);
					++col;

					item.can_use_in_control = System.Convert.ToString(values[row, 41]);
					++col;

					item.show_lifebar_skilltime = System.Convert.ToInt32(values[row, 42]);
					++col;

					item.adaptive_indicator_type = System.Convert.ToString(values[row, 43]);
					++col;

					item.cmd_put_queue = System.Convert.ToInt32(values[row, 44]);
					++col;

					item.target_filtrate = System.Convert.ToInt32(values[row, 45]);
					++col;

					item.lock_angle_time = System.Convert.ToSingle(values[row, 46]);
					++col;

					item.no_target_fire = System.Convert.ToInt32(values[row, 47]);
					++col;

					item.indicator_leftoffset = System.Convert.ToSingle(values[row, 48]);
					++col;

					item.indicator_detectwidth = System.Convert.ToSingle(values[row, 49]);
					++col;

					item.can_show_attack_sign_on_fire = System.Convert.ToSingle(values[row, 50]);
					++col;

					item.is_down_reserve = System.Convert.ToInt32(values[row, 51]);
					++col;

					item.cancel_fire_when_back_to_deadzone = System.Convert.ToInt32(values[row, 52]);
					++col;

					item.hide_indicator_when_inside_deadzone = System.Convert.ToInt32(values[row, 53]);
					++col;

					item.heal_add_param = System.Convert.ToString(values[row, 54]);
					++col;

					item.shield_add_param = System.Convert.ToString(values[row, 55]);
					++col;

					item.pc_skill_state_drag = System.Convert.ToInt32(values[row, 56]);
					++col;

					item.pc_quick_release = System.Convert.ToInt32(values[row, 57]);
					++col;

					item.right_side_ui_path = System.Convert.ToString(values[row, 58]);
					++col;

					// Linear scan of the rows already loaded for the same id. A duplicate only
					// prints a console message; the row is still added below.
					foreach (Values _item in list)
					{
						if(_item.id == item.id)
						{
							System.Console.WriteLine("Data.id:" + _item.id + ") Duplicated!!");
						}
					}

					// A duplicate id lands in the list twice, and the map keeps this later row.
					Add(item);
				}
			}
			catch(System.Exception e)
			{
				// Reports row + 1 and the character with code col + 65. For example, row 3 and col
				// 2 give "row:4 col:C". The inner exception text is appended after a line break.
				throw new System.Exception(" convert failure : excel(X_Skill).sheet(Data) row:" + (row + 1) + " col:" + System.Convert.ToChar(col + 65) + "\n" + e.ToString());
			}
			finally
			{
				// Runs on success and on failure, so the workbook is released even when the
				// rethrow above propagates.
				importer.Dispose();
			}
		}

		/// <summary>
		/// Writes each row as one packet, back to back, in list order; the stream is neither
		/// flushed nor closed here.
		/// </summary>
		static public void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();

			foreach(Values i in list)
			{
				// Clearing before each row stops data from the previous row from staying in the
				// reused packet.
				packet.clear();
				i.WritePacket(packet);
				packet.setValidPacket(false);
				// Copies only the first getPacketSize() bytes of the packet buffer to the stream.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

	}
}
