/*
 * Holds the lucky wheel item table in memory and converts it between a spreadsheet, a
 * packet-encoded byte stream and Values objects. ExcelLoad parses the "Data" sheet row by row into
 * Values and registers each one through Add, which fills both the ordered list and the id-keyed
 * map. WriteFile serialises the list in order, one packet per row. Values mirrors its fields in
 * Write and Read, whose field order must match for a written stream to read back. The nested
 * Factory is registered once with ProtocolBroker and handed out by factoryObject.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ReaL;

namespace TBL.X_LuckyWheelItem
{
	public class Data
	{
		/// <summary>
		/// Rows in load order; WriteFile serialises this list, so its order decides the order of
		/// rows in the output.
		/// </summary>
		public static List<Values> list	= new List<Values>();
		/// <summary>
		/// Lookup by id. Add overwrites on a duplicate id, so the map keeps the last row with that
		/// id while the list keeps both.
		/// </summary>
		public static Dictionary<int, Values> map	= new Dictionary<int, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
			// Indexer assignment rather than Dictionary.Add, so a repeated id replaces the entry
			// instead of throwing.
			map[item.id] = item;
		}

		public static void ExcelLoad(string path)
		{
			// i and j live outside the try so the catch can report where conversion failed: the
			// row is i+1 and the column is the letter 'A'+j, e.g. a non-numeric weight at i=5, j=1
			// is reported as row 6, col B.
			int i = 0;
			int j = 0;
			ExcelImporter ei = new ExcelImporter();
			try
			{
				ei.Open(path);
				string[,] data = ei.GetSheet("Data");

				list.Clear();

				// Indexes 0 to 2 are skipped as header rows; the first data row is index 3.
				for (i=3; i<data.GetLength(0); i++)
				{
					j = 0;
					Values protocol = new Values();

					// Loading stops at the first row whose id cell is empty or reads EOF in any
					// letter case, and rows after it are ignored.
					if (data[i, 0].ToUpper() == "EOF" || data[i, 0].Length == 0)
					{
						break;
					}


					// Convert.ToInt32 throws on an empty or non-numeric cell, which the catch
					// turns into a row/column message; j is bumped after each field so it names
					// the cell being parsed.
					protocol.id = Convert.ToInt32(data[i, 0]);
					j++;
					protocol.weight = Convert.ToInt32(data[i, 1]);
					j++;
					protocol.item_id = Convert.ToInt32(data[i, 2]);
					j++;
					protocol.item_count = Convert.ToInt32(data[i, 3]);
					j++;
					protocol.special_icon = Convert.ToString(data[i, 4]);
					j++;
					protocol.special_effects = Convert.ToString(data[i, 5]);
					j++;
					protocol.background = Convert.ToInt32(data[i, 6]);
					j++;
					protocol.description = Convert.ToInt32(data[i, 7]);
					j++;



					// 로드시 Validator
					foreach (Values item in list)
					{
						// A duplicate id is only reported on the console; the row is still added
						// below.
						if (item.id ==  protocol.id )
						{
							Console.WriteLine("Data.id:"+item.id.ToString()+") Duplicated!!");
						}
					}

					// 데이터 등록
					Add(protocol);

				} //for

			}
			catch(System.Exception e)
			{
				throw new System.Exception(" convert failure : excel(X_LuckyWheelItem).sheet(Data)"+" row:"+(i+1).ToString()+" col:"+Convert.ToChar(j+65)+"\n"+e.ToString());
			}
			finally
			{
				// Disposes the importer whether parsing succeeded or threw.
				ei.Dispose();
			}
		}


		/// <summary>
		/// One Packet is reused: per row it is cleared, filled by WritePacket and appended, so the
		/// stream is every row's packet back to back in list order, and an empty list writes
		/// nothing.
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
		
		
#region Protocol
		/// <summary>
		/// One table row carried as a Protocol; the field initialisers give the same defaults that
		/// Init(self) restores.
		/// </summary>
		[Serializable]
		public class Values : Protocol
		{
		
			/// <summary>
			/// ==회차==
			/// </summary>
			public Int32 id;
			/// <summary>
			/// ==가중치==
			/// </summary>
			public Int32 weight;
			/// <summary>
			/// ==아이템==
			/// </summary>
			public Int32 item_id;
			/// <summary>
			/// ==갯수==
			/// </summary>
			public Int32 item_count;
			/// <summary>
			/// ==특별아이콘==
			/// </summary>
			public String special_icon = String.Empty;
			/// <summary>
			/// ==특별이펙트==
			/// </summary>
			public String special_effects = String.Empty;
			/// <summary>
			/// ==배경이미지==
			/// </summary>
			public Int32 background;
			/// <summary>
			/// ==설명==
			/// </summary>
			public Int32 description;
		
			public Values()
			{
			}



			public override Protocol Create()
			{
				return new Values();
			}

			/// <summary>
			/// ==Protocol 식별번호==
			/// </summary>
			public override String repository_id() 
			{
				// Loader.ReadFile switches on this id to route decoded protocols into this table,
				// and it matches Factory.repository_id.
				return "TBL.X_LuckyWheelItem.Data";
			}
		
			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Resets every field to its default: zero for numbers and the empty string for text.
			/// </summary>
			public static void Init(Values self)
			{
				
				self.id = 0;
				self.weight = 0;
				self.item_id = 0;
				self.item_count = 0;
				self.special_icon = String.Empty;
				self.special_effects = String.Empty;
				self.background = 0;
				self.description = 0;
			}

			// factoryObject
			public override ProtocolFactory factoryObject()
			{
				// Returns null until Factory.Init has run, because Instance hands back
				// selfInstance as it stands.
				return Factory.Instance();
			}

			/// <summary>
			/// 데이터 복사
			/// </summary>
			public void CopyFrom(Values arg)
			{
				
				
				// Field-by-field copy; string fields end up sharing the same string references.
				this.id = arg.id;
			
				
				
				
				this.weight = arg.weight;
			
				
				
				
				this.item_id = arg.item_id;
			
				
				
				
				this.item_count = arg.item_count;
			
				
				
				
				this.special_icon = arg.special_icon;
			
				
				
				
				this.special_effects = arg.special_effects;
			
				
				
				
				this.background = arg.background;
			
				
				
				
				this.description = arg.description;
			
				
				
				
				

			}
			/// <summary>
			/// 데이터 비교
			/// </summary>
			public bool Compare(Values arg)
			{
				// Starts true and ANDs in each field test with &=, so every field is compared and
				// any one difference yields false; string fields compare by value.
				bool result = true;

				
				result &= (this.id == arg.id);
				
				
				
				result &= (this.weight == arg.weight);
				
				
				
				result &= (this.item_id == arg.item_id);
				
				
				
				result &= (this.item_count == arg.item_count);
				
				
				
				result &= (this.special_icon == arg.special_icon);
				
				
				
				result &= (this.special_effects == arg.special_effects);
				
				
				
				result &= (this.background == arg.background);
				
				
				
				result &= (this.description == arg.description);
				


				return result;
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				// The base Protocol part goes first, then this row's fields through the static
				// Write.
				Protocol.Write(packet, (Protocol)this);
				Write(packet, this);
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public override void ReadPacket(Packet packet)
			{
				Values val = this;
				// Read fills the fields of this same instance; val is needed only because Read
				// takes its argument by ref.
				Read(packet, ref val);
			}

		
			/// <summary>
			/// ==파싱==
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				
					
				// This order is the wire format: Read must take the same fields in the same order,
				// so adding or moving a field means changing both.
				Protocol.Write(packet, arg.id);
						
				
					
				Protocol.Write(packet, arg.weight);
						
				
					
				Protocol.Write(packet, arg.item_id);
						
				
					
				Protocol.Write(packet, arg.item_count);
						
				
					
				Protocol.Write(packet, arg.special_icon);
						
				
					
				Protocol.Write(packet, arg.special_effects);
						
				
					
				Protocol.Write(packet, arg.background);
						
				
					
				Protocol.Write(packet, arg.description);
						

						
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public static void Read(Packet packet, ref Values arg)
			{
				
					
				Protocol.Read(packet, ref arg.id);
						
				
					
				Protocol.Read(packet, ref arg.weight);
						
				
					
				Protocol.Read(packet, ref arg.item_id);
						
				
					
				Protocol.Read(packet, ref arg.item_count);
						
				
					
				Protocol.Read(packet, ref arg.special_icon);
						
				
					
				Protocol.Read(packet, ref arg.special_effects);
						
				
					
				Protocol.Read(packet, ref arg.background);
						
				
					
				Protocol.Read(packet, ref arg.description);
						

						
			}

			/// <summary>
			/// ==프로토콜 팩토리==
			/// </summary>
			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public Factory()
				{
				}

				public static void Init()
				{
					// Registers at most once: later calls return early and keep the first
					// instance.
					if (selfInstance != null)
					{
						return;
					}

					// Registers under the name X_LuckyWheelItem with 0 as the second argument, and
					// what the broker returns becomes the shared instance.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_LuckyWheelItem", 0, new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override String repository_id()
				{
					return "TBL.X_LuckyWheelItem.Data";
				}

				public override Protocol Create()
				{
					return new Values();
				}
			}

		} //Values
		#endregion //Protocol
	} //Data
} //namespace
