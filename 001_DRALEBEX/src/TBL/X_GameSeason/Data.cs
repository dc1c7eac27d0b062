/*
 * Defines one row of the season table as a packet-serializable record, plus static storage for all
 * rows. Rows enter either from the spreadsheet's Data sheet through ExcelLoad or through Add, and
 * they go into the shared list and the id-keyed map. WriteFile then serializes each row in list
 * order to a stream, one packet per row, using the Write field order, which Read must mirror
 * exactly. The nested Factory must be registered through its Init before factoryObject returns
 * anything but null.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;
using ReaL;

namespace TBL {
namespace X_GameSeason {
	public class Data {
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public override ReaL.Protocol Create() { return new TBL.X_GameSeason.Data.Values(); }
			public override string repository_id() { return "TBL.X_GameSeason.Data"; }
			public override void Init()
			{
				Init( this );
			}
			static public void Init(TBL.X_GameSeason.Data.Values self)
			{
				self.id = (int)0;
				self.Name = (int)0;
				self.BeginTime = string.Empty;
				self.EndTime = string.Empty;
				self.ShowRes = (int)0;
				// Both reward arrays hold exactly two slots, because CopyFrom, Compare and
				// ExcelLoad index 0 and 1 directly.
				self.RewardId = new int[2];
				self.RewardCnt = new int[2];
				self.MinDivistion = (int)0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }
			new public class Factory : ReaL.ProtocolFactory
			{
				static public Factory selfInstance = null;
				public Factory() {}
				/// <summary>
				/// Registers at most once: later calls return early, so selfInstance stays the
				/// object returned by registProtocolFactory on the first call.
				/// </summary>
				public static void Init() {
					if( Factory.selfInstance != null )
						return;
					Factory.selfInstance = (TBL.X_GameSeason.Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_GameSeason", 0, new TBL.X_GameSeason.Data.Values.Factory());
				}
				public static TBL.X_GameSeason.Data.Values.Factory Instance() { return Factory.selfInstance; }
				public override string repository_id() { return "TBL.X_GameSeason.Data"; }
				public override ReaL.Protocol Create() { return new TBL.X_GameSeason.Data.Values(); }
			}

		public int id;
		public int Name;
		public string BeginTime = string.Empty;
		public string EndTime = string.Empty;
		public int ShowRes;
		public int[] RewardId = new int[2];
		public int[] RewardCnt = new int[2];
		public int MinDivistion;
			/// <summary>
			/// Copies element by element into this object's own two-slot arrays, so the arrays of
			/// arg are not shared afterwards.
			/// </summary>
			public void CopyFrom(TBL.X_GameSeason.Data.Values arg)
			{
				this.id = (int)arg.id;
				this.Name = (int)arg.Name;
				this.BeginTime = (string)arg.BeginTime;
				this.EndTime = (string)arg.EndTime;
				this.ShowRes = (int)arg.ShowRes;
				this.RewardId[0] = (int)arg.RewardId[0];
				this.RewardCnt[0] = (int)arg.RewardCnt[0];
				this.RewardId[1] = (int)arg.RewardId[1];
				this.RewardCnt[1] = (int)arg.RewardCnt[1];
				this.MinDivistion = (int)arg.MinDivistion;
			}

			/// <summary>
			/// Uses &amp;= rather than &amp;&amp;, so every field is compared even after a
			/// mismatch; string fields compare by value.
			/// </summary>
			public bool Compare(TBL.X_GameSeason.Data.Values arg)
			{
				bool isSame = true;
				isSame &= (this.id == arg.id);
				isSame &= (this.Name == arg.Name);
				isSame &= (this.BeginTime == arg.BeginTime);
				isSame &= (this.EndTime == arg.EndTime);
				isSame &= (this.ShowRes == arg.ShowRes);
				isSame &= (this.RewardId[0] == arg.RewardId[0]);
				isSame &= (this.RewardCnt[0] == arg.RewardCnt[0]);
				isSame &= (this.RewardId[1] == arg.RewardId[1]);
				isSame &= (this.RewardCnt[1] == arg.RewardCnt[1]);
				isSame &= (this.MinDivistion == arg.MinDivistion);
				return isSame;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				// Writes the base Protocol part before the fields; ReadPacket reads only the field
				// part.
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				TBL.X_GameSeason.Data.Values.Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				TBL.X_GameSeason.Data.Values arg = this;
				TBL.X_GameSeason.Data.Values.Read(packet, ref arg);
			}

			public static void Write(ReaL.Packet packet, TBL.X_GameSeason.Data.Values arg)
			{
				ReaL.Protocol.Write(packet, (int)arg.id);
				ReaL.Protocol.Write(packet, (int)arg.Name);
				ReaL.Protocol.Write(packet, (string)arg.BeginTime);
				ReaL.Protocol.Write(packet, (string)arg.EndTime);
				ReaL.Protocol.Write(packet, (int)arg.ShowRes);
				// Each array goes out as its length followed by its elements, so a default row
				// writes 2 and then two ints.
				ReaL.Protocol.Write(packet, (int)arg.RewardId.Length);
				foreach( int j in arg.RewardId )
				{
					ReaL.Protocol.Write(packet, (int)j);
				}
				ReaL.Protocol.Write(packet, (int)arg.RewardCnt.Length);
				foreach( int j in arg.RewardCnt )
				{
					ReaL.Protocol.Write(packet, (int)j);
				}
				ReaL.Protocol.Write(packet, (int)arg.MinDivistion);
			}
			public static void Read(ReaL.Packet packet, ref TBL.X_GameSeason.Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				ReaL.Protocol.Read(packet, ref arg.Name);
				ReaL.Protocol.Read(packet, ref arg.BeginTime);
				ReaL.Protocol.Read(packet, ref arg.EndTime);
				ReaL.Protocol.Read(packet, ref arg.ShowRes);
				// The count read here decides how many elements are filled; elements past the
				// count keep their prior values.
				int i0 = 0;
				ReaL.Protocol.Read(packet, ref i0 );
				for( int i = 0; i < i0; i++ )
				{
					ReaL.Protocol.Read(packet, ref arg.RewardId[i]);
				}
				int i1 = 0;
				ReaL.Protocol.Read(packet, ref i1 );
				for( int i = 0; i < i1; i++ )
				{
					ReaL.Protocol.Read(packet, ref arg.RewardCnt[i]);
				}
				ReaL.Protocol.Read(packet, ref arg.MinDivistion);
			}
		}

		static public List<Data.Values> list = new List<Data.Values>();
		static public Dictionary<int,Data.Values> map = new Dictionary<int,Data.Values>();
		static public void Add(Data.Values item)
		{
			list.Add(item);
			// The map entry is overwritten when an id repeats, so map keeps the last row with that
			// id while list keeps both.
			map[item.id] = item;
		}

		static public void ExcelLoad(string path)
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter importer = new ExcelImporter();
			
			try
			{
				importer.Open(path);

				// Data
				{
					string[,] val = importer.GetSheet("Data");
					list.Clear();
					// Data starts at row index 3, so the first three sheet rows are skipped; a
					// first-column cell that is EOF in any case, or empty, ends the sheet.
					for(row = 3; row < val.GetLength(0); row++)
					{
						col = 0;
						Data.Values item = new Data.Values();
						if( val[row,0].ToUpper() == "EOF" || val[row,0].Length == 0 )
							break;
						item.id = Convert.ToInt32( val[row, 0] );
						// col advances only after each successful cell, so on failure it indexes
						// the cell being converted.
						col++;
						item.Name = Convert.ToInt32( val[row, 1] );
						col++;
						item.BeginTime = Convert.ToString( val[row, 2] );
						col++;
						item.EndTime = Convert.ToString( val[row, 3] );
						col++;
						item.ShowRes = Convert.ToInt32( val[row, 4] );
						col++;
						item.RewardId[0] = Convert.ToInt32( val[row, 5] );
						col++;
						item.RewardCnt[0] = Convert.ToInt32( val[row, 6] );
						col++;
						item.RewardId[1] = Convert.ToInt32( val[row, 7] );
						col++;
						item.RewardCnt[1] = Convert.ToInt32( val[row, 8] );
						col++;
						item.MinDivistion = Convert.ToInt32( val[row, 9] );
						col++;
						
						// A repeated id is only logged; the row is still added.
						foreach( Data.Values i in list )
						{
							if( i.id == item.id )
								Console.WriteLine("Data.id:" + i.id + ") Duplicated!!");
						}
						Add(item);
					}
				}
			}
			catch(Exception e)
			{
				// Reports a 1-based row and a column letter: row index 3 prints row:4, and col 5
				// becomes char 70, which is F.
				throw new Exception(" convert failure : excel(X_GameSeason).sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e);
			}
			finally
			{
				// Disposes the importer whether loading succeeded or threw.
				importer.Dispose();
			}
		}
		static public void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach( Data.Values arg in list )
			{
				// One packet is reused for every row; clearing it keeps the previous row's bytes
				// out of the next write.
				packet.clear();
				arg.WritePacket(packet);
				packet.setValidPacket(false);
				// Each row is written as getPacketSize bytes from the packet buffer, back to back
				// in list order.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
}
