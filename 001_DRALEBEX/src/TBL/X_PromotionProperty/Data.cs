/////////////////////////////////////////////
//             X_PromotionProperty.cs
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TBL
{
	namespace X_PromotionProperty
	{
		/// <summary>
		/// Data keeps the loaded promotion rows in the static list and map. Every member except the
		/// constructor is static, so all callers share a single table.
		/// </summary>
		public class Data {
			/// <summary>
			/// Values is one spreadsheet row. It derives from ReaL.Protocol so it can be written to
			/// a packet and read back, and its heroID is the key that Data.map uses.
			/// </summary>
			[System.Serializable]
			public class Values : ReaL.Protocol
			{
				public int heroID;
				public int level;
				public int hp;
				public int base_attack;
				public int cr_rand;
				public int cr_pow;
				public int def;
				public float speed;
				public float atk_inc_ratio;
				public float cure_inc_ratio;
				public float dps_inc_ratio;
				public float recover_off_play;
				public float normal_atk_inc_ratio;
				public float skill_atk_inc_ratio;
				/// <summary>
				/// talent_1 and talent_2 each start with exactly two slots. ExcelLoad fills them
				/// from two adjacent columns, and Read writes into these same arrays instead of
				/// creating new ones.
				/// </summary>
				public int[] talent_1 = new int[2];
				public string talent_icon_1 = string.Empty;
				public int description_1;
				public int[] talent_2 = new int[2];
				public string talent_icon_2 = string.Empty;
				public int description_2;
				public Values() {}
				public override ReaL.Protocol Create () { return new X_PromotionProperty.Data.Values(); }
				public override string repository_id() { return "TBL.X_PromotionProperty.Data"; }
				public override void Init() { Init(this); }
				/// <summary>
				/// Init sets numbers to zero and strings to empty, and gives each talent array a
				/// fresh two-slot array, so a reset object shares no array with any other object.
				/// </summary>
				public static void Init(X_PromotionProperty.Data.Values self) {
					self.heroID = 0;
					self.level = 0;
					self.hp = 0;
					self.base_attack = 0;
					self.cr_rand = 0;
					self.cr_pow = 0;
					self.def = 0;
					self.speed = 0f;
					self.atk_inc_ratio = 0f;
					self.cure_inc_ratio = 0f;
					self.dps_inc_ratio = 0f;
					self.recover_off_play = 0f;
					self.normal_atk_inc_ratio = 0f;
					self.skill_atk_inc_ratio = 0f;
					self.talent_1 = new int[2];
					self.talent_icon_1 = string.Empty;
					self.description_1 = 0;
					self.talent_2 = new int[2];
					self.talent_icon_2 = string.Empty;
					self.description_2 = 0;
				}
				/// <summary>
				/// Factory.Init registers only once, because it returns early when selfInstance is
				/// already set. Until Init has run, Instance returns null, and factoryObject
				/// returns that same null.
				/// </summary>
				public class Factory : ReaL.ProtocolFactory
				{
					public Factory() {}
					public static void Init() {
						if (selfInstance != null) return;
						// The broker returns the registered factory, which is cast back to this
						// type and kept in selfInstance.
						selfInstance = (X_PromotionProperty.Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_PromotionProperty", 0, new X_PromotionProperty.Data.Values.Factory());
					}
					public static X_PromotionProperty.Data.Values.Factory Instance()
					{
						return selfInstance;
					}
					public override string repository_id() { return "TBL.X_PromotionProperty.Data"; }
					public override ReaL.Protocol Create() { return new X_PromotionProperty.Data.Values(); }
					public static X_PromotionProperty.Data.Values.Factory selfInstance = null;
				}
				public override ReaL.ProtocolFactory factoryObject() { return X_PromotionProperty.Data.Values.Factory.Instance(); }
				/// <summary>
				/// CopyFrom writes arg's talent values into this object's own arrays element by
				/// element instead of taking arg's arrays, so later changes to arg's arrays do not
				/// reach this object. Only indexes 0 and 1 are copied.
				/// </summary>
				public void CopyFrom(Values arg) {
					heroID = arg.heroID;
					level = arg.level;
					hp = arg.hp;
					base_attack = arg.base_attack;
					cr_rand = arg.cr_rand;
					cr_pow = arg.cr_pow;
					def = arg.def;
					speed = arg.speed;
					atk_inc_ratio = arg.atk_inc_ratio;
					cure_inc_ratio = arg.cure_inc_ratio;
					dps_inc_ratio = arg.dps_inc_ratio;
					recover_off_play = arg.recover_off_play;
					normal_atk_inc_ratio = arg.normal_atk_inc_ratio;
					skill_atk_inc_ratio = arg.skill_atk_inc_ratio;
					talent_1[0] = arg.talent_1[0];
					talent_1[1] = arg.talent_1[1];
					talent_icon_1 = arg.talent_icon_1;
					description_1 = arg.description_1;
					talent_2[0] = arg.talent_2[0];
					talent_2[1] = arg.talent_2[1];
					talent_icon_2 = arg.talent_icon_2;
					description_2 = arg.description_2;
				}
				/// <summary>
				/// Every field is checked with &amp;=, with no early exit. Floats must match
				/// exactly under ==, and strings are compared by content.
				/// </summary>
				public bool Compare(Values arg) {
					bool ret = true;
					ret &= heroID == arg.heroID;
					ret &= level == arg.level;
					ret &= hp == arg.hp;
					ret &= base_attack == arg.base_attack;
					ret &= cr_rand == arg.cr_rand;
					ret &= cr_pow == arg.cr_pow;
					ret &= def == arg.def;
					ret &= speed == arg.speed;
					ret &= atk_inc_ratio == arg.atk_inc_ratio;
					ret &= cure_inc_ratio == arg.cure_inc_ratio;
					ret &= dps_inc_ratio == arg.dps_inc_ratio;
					ret &= recover_off_play == arg.recover_off_play;
					ret &= normal_atk_inc_ratio == arg.normal_atk_inc_ratio;
					ret &= skill_atk_inc_ratio == arg.skill_atk_inc_ratio;
					ret &= talent_1[0] == arg.talent_1[0];
					ret &= talent_1[1] == arg.talent_1[1];
					ret &= talent_icon_1 == arg.talent_icon_1;
					ret &= description_1 == arg.description_1;
					ret &= talent_2[0] == arg.talent_2[0];
					ret &= talent_2[1] == arg.talent_2[1];
					ret &= talent_icon_2 == arg.talent_icon_2;
					ret &= description_2 == arg.description_2;
					return ret;
				}
				/// <summary>
				/// The Protocol overload writes the base part first, then static Write appends the
				/// fields. ReadPacket reads only the fields, through static Read.
				/// </summary>
				public override void WritePacket(ReaL.Packet packet)
				{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					X_PromotionProperty.Data.Values.Write(packet, this);
				}
				public override void ReadPacket(ReaL.Packet packet)
				{
					Values arg = this;
					X_PromotionProperty.Data.Values.Read(packet, ref arg);
				}
				/// <summary>
				/// The write order is the binary layout, and Read must consume the same fields in
				/// the same order, so adding or moving a field means changing both methods. Each
				/// array is written as its length followed by its elements; for example, talent_1
				/// {5, 7} writes 2, 5, 7.
				/// </summary>
				public static void Write(ReaL.Packet packet, Values arg)
				{
					ReaL.Protocol.Write(packet, arg.heroID);
					ReaL.Protocol.Write(packet, arg.level);
					ReaL.Protocol.Write(packet, arg.hp);
					ReaL.Protocol.Write(packet, arg.base_attack);
					ReaL.Protocol.Write(packet, arg.cr_rand);
					ReaL.Protocol.Write(packet, arg.cr_pow);
					ReaL.Protocol.Write(packet, arg.def);
					ReaL.Protocol.Write(packet, arg.speed);
					ReaL.Protocol.Write(packet, arg.atk_inc_ratio);
					ReaL.Protocol.Write(packet, arg.cure_inc_ratio);
					ReaL.Protocol.Write(packet, arg.dps_inc_ratio);
					ReaL.Protocol.Write(packet, arg.recover_off_play);
					ReaL.Protocol.Write(packet, arg.normal_atk_inc_ratio);
					ReaL.Protocol.Write(packet, arg.skill_atk_inc_ratio);
					ReaL.Protocol.Write(packet, arg.talent_1.Length);
					foreach( int v in arg.talent_1 ) {
						ReaL.Protocol.Write(packet, v);
					}
					ReaL.Protocol.Write(packet, arg.talent_icon_1);
					ReaL.Protocol.Write(packet, arg.description_1);
					ReaL.Protocol.Write(packet, arg.talent_2.Length);
					foreach( int v in arg.talent_2 ) {
						ReaL.Protocol.Write(packet, v);
					}
					ReaL.Protocol.Write(packet, arg.talent_icon_2);
					ReaL.Protocol.Write(packet, arg.description_2);
				}
				/// <summary>
				/// Read fills arg's fields through ref. Before each array it reads a count, and
				/// that count says how many slots of the existing array receive values: 2 for data
				/// produced by Write.
				/// </summary>
				public static void Read(ReaL.Packet packet, ref Values arg)
				{
					ReaL.Protocol.Read(packet, ref arg.heroID);
					ReaL.Protocol.Read(packet, ref arg.level);
					ReaL.Protocol.Read(packet, ref arg.hp);
					ReaL.Protocol.Read(packet, ref arg.base_attack);
					ReaL.Protocol.Read(packet, ref arg.cr_rand);
					ReaL.Protocol.Read(packet, ref arg.cr_pow);
					ReaL.Protocol.Read(packet, ref arg.def);
					ReaL.Protocol.Read(packet, ref arg.speed);
					ReaL.Protocol.Read(packet, ref arg.atk_inc_ratio);
					ReaL.Protocol.Read(packet, ref arg.cure_inc_ratio);
					ReaL.Protocol.Read(packet, ref arg.dps_inc_ratio);
					ReaL.Protocol.Read(packet, ref arg.recover_off_play);
					ReaL.Protocol.Read(packet, ref arg.normal_atk_inc_ratio);
					ReaL.Protocol.Read(packet, ref arg.skill_atk_inc_ratio);
					int talent_1Size = 0; ReaL.Protocol.Read(packet, ref talent_1Size);
					for(int talent_1I = 0; talent_1I < talent_1Size; ++ talent_1I) {
						ReaL.Protocol.Read(packet, ref arg.talent_1[talent_1I]);
					}
					ReaL.Protocol.Read(packet, ref arg.talent_icon_1);
					ReaL.Protocol.Read(packet, ref arg.description_1);
					int talent_2Size = 0; ReaL.Protocol.Read(packet, ref talent_2Size);
					for(int talent_2I = 0; talent_2I < talent_2Size; ++ talent_2I) {
						ReaL.Protocol.Read(packet, ref arg.talent_2[talent_2I]);
					}
					ReaL.Protocol.Read(packet, ref arg.talent_icon_2);
					ReaL.Protocol.Read(packet, ref arg.description_2);
				}
			}
			/// <summary>
			/// list keeps rows in insertion order, which WriteFile follows. map indexes the same
			/// objects by heroID.
			/// </summary>
			public static List<X_PromotionProperty.Data.Values> list = new List<X_PromotionProperty.Data.Values>();
			public static Dictionary<int, X_PromotionProperty.Data.Values>  map = new Dictionary<int, X_PromotionProperty.Data.Values>();
			public Data() {}
			/// <summary>
			/// Add stores into map through the indexer. If a heroID repeats, list holds both rows,
			/// while map points only to the later one.
			/// </summary>
			public static void Add(X_PromotionProperty.Data.Values item)
			{
				list.Add(item);
				map[item.heroID] = item;
			}
			/// <summary>
			/// ExcelLoad reads the sheet named "Data" and turns each row into one Values object
			/// until an end marker or the end of the sheet. It clears list but not map.
			/// </summary>
			public static void ExcelLoad(string path)
			{
				int row = 0, col = 0;
				ExcelImporter excel = new ExcelImporter();
				try
				{
					excel.Open(path);
					string[,] sheet = excel.GetSheet("Data");
					list.Clear();
					// Row indexes 0 to 2 are skipped, so data starts at the fourth row of the
					// sheet.
					for(row = 3; row < sheet.GetLength(0); ++row) {
						// col counts the conversions already done in this row, so after a failure
						// it points at the failing column. For example, if hp (index 2) fails to
						// convert, col is 2 and the message shows column C.
						col = 0;
						X_PromotionProperty.Data.Values arg = new X_PromotionProperty.Data.Values();
						// A first cell of "EOF" in any letter case, or an empty first cell, ends
						// the load; rows below it are ignored.
						if(sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) break;
						arg.heroID = Convert.ToInt32(sheet[row, 0]); col++;
						arg.level = Convert.ToInt32(sheet[row, 1]); col++;
						arg.hp = Convert.ToInt32(sheet[row, 2]); col++;
						arg.base_attack = Convert.ToInt32(sheet[row, 3]); col++;
						arg.cr_rand = Convert.ToInt32(sheet[row, 4]); col++;
						arg.cr_pow = Convert.ToInt32(sheet[row, 5]); col++;
						arg.def = Convert.ToInt32(sheet[row, 6]); col++;
						arg.speed = Convert.ToSingle(sheet[row, 7]); col++;
						arg.atk_inc_ratio = Convert.ToSingle(sheet[row, 8]); col++;
						arg.cure_inc_ratio = Convert.ToSingle(sheet[row, 9]); col++;
						arg.dps_inc_ratio = Convert.ToSingle(sheet[row, 10]); col++;
						arg.recover_off_play = Convert.ToSingle(sheet[row, 11]); col++;
						arg.normal_atk_inc_ratio = Convert.ToSingle(sheet[row, 12]); col++;
						arg.skill_atk_inc_ratio = Convert.ToSingle(sheet[row, 13]); col++;
						arg.talent_1[0] = Convert.ToInt32(sheet[row, 14]); col++;
						arg.talent_1[1] = Convert.ToInt32(sheet[row, 15]); col++;
						arg.talent_icon_1 = Convert.ToString(sheet[row, 16]); col++;
						arg.description_1 = Convert.ToInt32(sheet[row, 17]); col++;
						arg.talent_2[0] = Convert.ToInt32(sheet[row, 18]); col++;
						arg.talent_2[1] = Convert.ToInt32(sheet[row, 19]); col++;
						arg.talent_icon_2 = Convert.ToString(sheet[row, 20]); col++;
						arg.description_2 = Convert.ToInt32(sheet[row, 21]); col++;
						// A repeated heroID is only logged to the console; the row is still added
						// below.
						foreach(X_PromotionProperty.Data.Values prevItem in list)
						{
							if(prevItem.heroID == arg.heroID)
							{
								Console.WriteLine("Data.heroID:" + prevItem.heroID + ") Duplicated!!");
							}
						}
						X_PromotionProperty.Data.Add(arg);
					}
				}
				catch(Exception e)
				{
					// The message gives a 1-based row and a column letter: loop index 3 appears as
					// row:4, and col 21 appears as V. The original exception text follows on a new
					// line.
					throw new Exception(" convert failure : excel(X_PromotionProperty).sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col + (int)'A') + "\n" + e);
				}
				finally
				{
					// The importer is disposed whether the conversion finished or threw.
					excel.Dispose();
				}
			}
			/// <summary>
			/// One packet is reused for every row. It is cleared before each row so no bytes from
			/// the previous row remain, and then getPacketSize bytes of its buffer go to the stream
			/// in list order. The stream is not closed here.
			/// </summary>
			public static void WriteFile(System.IO.Stream stream)
			{
				ReaL.Packet packet = new ReaL.Packet();
				foreach(X_PromotionProperty.Data.Values arg in list)
				{
					packet.clear();
					arg.WritePacket(packet);
					packet.setValidPacket(false);
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
		}
	}
}
