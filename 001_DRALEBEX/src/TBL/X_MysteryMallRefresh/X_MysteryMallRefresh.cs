/*
 * Converts the refresh table between a spreadsheet, memory and a binary .bytes file. Loader is the
 * entry point, while Data and its Values records hold the rows and define their packet format.
 * Loader.Init registers the record factory and empties the shared list and map. ExcelLoad then
 * fills them from the sheet, WriteFile serializes them to a temporary file and copies it over the
 * target only when the bytes differ, and ReadFile decodes a stream of packets back into Data. Each
 * Values record carries five integer fields, which are written and read in the same order.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ReaL;

namespace TBL.X_MysteryMallRefresh {
	public class Loader : ILoader
	{

		public Loader()
		{
		}

		/// <summary>
		/// Call this before loading. It registers the Values factory with ProtocolBroker (only on
		/// the first call) and clears both the list and the map.
		/// </summary>
		public void Init() {
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		public void ExcelLoad( string path ) {
			Data.ExcelLoad( path );
		}

		/// <summary>
		/// Leaves fileName untouched when its contents equal tempFileName, so a rebuild with
		/// unchanged data does not rewrite the output. A target that does not exist is created by
		/// copying.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName ) {
			if( File.Exists( fileName ) ) {
				bool eqflag = true;
				BinaryReader r1 = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader r2 = new BinaryReader( File.OpenRead( tempFileName ) );
				// Different lengths settle the result at once. With equal lengths, the loop
				// compares byte by byte and stops at the first difference.
				if( r1.BaseStream.Length != r2.BaseStream.Length ) {
					eqflag = false;
				}
				while( eqflag && r1.BaseStream.Length  > r1.BaseStream.Position ) {
					if( r1.ReadByte() != r2.ReadByte() ) {
						eqflag = false;
						break;
					}
				}
				r1.BaseStream.Close();
				r2.BaseStream.Close();
				if( !eqflag )
					File.Copy( tempFileName, fileName, true );
			} else {
				File.Copy( tempFileName, fileName, true );
			}
		}
		public void WriteFile( string path ) {
			string tempfile = Path.GetTempFileName();
			FileStream fs = new FileStream( tempfile, FileMode.Create );
			Data.WriteFile( fs );
			fs.Close();
			// Appending a backslash makes GetDirectoryName return path itself rather than its
			// parent. For example, C:\out becomes C:\out\ and gives the target
			// C:\out\X_MysteryMallRefresh.bytes.
			CheckReplaceFile( tempfile, Path.GetDirectoryName( path + "\\" ) + "\\" + GetFileName() + ".bytes" );
			// The temporary file is deleted after its contents have been either copied or found
			// equal.
			File.Delete( tempfile );
		}
		public string GetFileName() {
			return "X_MysteryMallRefresh";
		}
		public void ReadFile( Stream stream, string language ) {

			if( language.Length > 0 )
			{
			}

			// The stream is read in 1024-byte chunks, each appended to the PacketBuffer. The inner
			// loop then takes out every packet readPacket yields before the next chunk is read.
			byte[] buf = new byte[1024];
			ReaL.Packet req = new ReaL.Packet();
			ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();

			buffer.Init();
			// Starting at 1 makes the loop run at least once. A read that returns 0 bytes ends it.
			int readSize = 1;
			while( readSize > 0 ) {
				try {
					readSize = stream.Read(buf, 0, buf.GetLength(0));
					buffer.addBuffer(buf, readSize);

					while( buffer.readPacket(ref req)) {
						ReaL.Protocol nt = ReaL.ProtocolBroker.createProtocol(req);

						// If no protocol can be created, draining stops for this chunk and reading
						// moves on to the next one.
						if( nt == null ) break;

						// Only records whose repository_id names this table are added to Data. Any
						// other protocol is dropped.
						switch( nt.repository_id() ) {
						case "TBL.X_MysteryMallRefresh.Data":
							Data.Add( (Data.Values)nt );
							break;

						}
					}
				} catch( Exception e ) {
					// Any exception is printed and ends reading, and the records added up to that
					// point stay in Data.
					Console.WriteLine( e.ToString() );
					readSize = 0;
				}
			}
			// The stream is closed here, so callers must not use it afterwards.
			stream.Close();
		}

	}
	public class Data {
		[Serializable]
		public new class Values : Protocol {

			public int id;
			public int start_count;
			public int end_count;
			public int consume_item_id;
			public int consume_item_count;

			public Values() : base() {
			}

			public override Protocol Create() {
				return new Values();
			}
			public override string repository_id() { 
				return "TBL.X_MysteryMallRefresh.Data"; 
			}
			public override void Init() {
				Init(this);
			}
			static public void Init( Values self ) {
				self.id			                = 0;
				self.start_count                = 0;
				self.end_count                  = 0;
				self.consume_item_id            = 0;
				self.consume_item_count         = 0;
			}
			public override ProtocolFactory factoryObject() { 
				return Values.Factory.Instance(); 
			}
			public void CopyFrom( Values arg ) {
				this.id			                = arg.id;
				this.start_count                = arg.start_count;
				this.end_count                  = arg.end_count;
				this.consume_item_id            = arg.consume_item_id;
				this.consume_item_count         = arg.consume_item_count;
			}
			/// <summary>
			/// Uses &amp;= so that all five fields are compared. The result is true only when every
			/// one matches.
			/// </summary>
			public bool Compare( Values arg ) {
				bool ret = true;
				ret &= id == arg.id;
				ret &= start_count == arg.start_count;
				ret &= end_count == arg.end_count;
				ret &= consume_item_id == arg.consume_item_id;
				ret &= consume_item_count == arg.consume_item_count;
				return ret;
			}

			public override void WritePacket( Packet packet ) {
				Protocol.Write( packet, (Protocol)this );
				Write( packet, this );
			}
			public override void ReadPacket( Packet packet ) {
				Values my = this;
				Read( packet, ref my );
			}
			/// <summary>
			/// Read must list the fields in the same order as this method, or the values land in
			/// the wrong fields.
			/// </summary>
			static public void Write( Packet packet, Values arg ){
				Protocol.Write( packet, arg.id );
				Protocol.Write( packet, arg.start_count );
				Protocol.Write( packet, arg.end_count );
				Protocol.Write( packet, arg.consume_item_id );
				Protocol.Write( packet, arg.consume_item_count );
			}
			static public void Read( Packet packet, ref Values arg ){
				Protocol.Read( packet, ref arg.id );
				Protocol.Read( packet, ref arg.start_count );
				Protocol.Read( packet, ref arg.end_count );
				Protocol.Read( packet, ref arg.consume_item_id );
				Protocol.Read( packet, ref arg.consume_item_count );
			}

			public new class Factory : ProtocolFactory {
				public static Factory selfInstance = null;

				public Factory()
				:
				base()
				{
				}
				static public void Init() {
					if( selfInstance != null ) return;
						// Registers only on the first call. Until then, Instance() and
						// factoryObject() return null.
						selfInstance = (Factory)ProtocolBroker.registProtocolFactory( "X_MysteryMallRefresh", 0, new Factory() );
				}
				static public Factory Instance() {
					return selfInstance;
				}
				public override string repository_id() { 
					return "TBL.X_MysteryMallRefresh.Data"; 
				}
				public override Protocol Create() { return new Values(); }
			}
		}

		/// <summary>
		/// list keeps every row, duplicates included. map keeps the row added last for each id.
		/// </summary>
		public static List <Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item) {
			list.Add(item);
			map[item.id] = item;
		}
		public static void ExcelLoad(string path) {
			int row = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try {
				excel.Open(path);
				string[,] tbl = excel.GetSheet( "Data" );
				list.Clear();

				// Rows start at index 3, and reading stops at the end of the sheet, at an EOF
				// marker or at an empty first cell. Here col is the index of the cell being read,
				// so the error letter names the failing column: a bad end_count at col 2 is
				// reported as column C.
				for( row = 3; row < tbl.GetLength( 0 ); row++ ) {
					Values item = new Values();
					if( tbl[row, 0].ToUpper() == "EOF" ) break;
					if( tbl[row, 0].Length == 0 ) break;
					col = 0;
					item.id = Convert.ToInt32(tbl[row,col] );
					col++;
					item.start_count = Convert.ToInt32(tbl[row,col] );
					col++;
					item.end_count = Convert.ToInt32(tbl[row,col] );
					col++;
					item.consume_item_id = Convert.ToInt32(tbl[row,col] );
					col++;
					item.consume_item_count = Convert.ToInt32(tbl[row,col] );
					col++;


					// A repeated id is only reported on the console, and the row is still added.
					foreach( Values existing in list ) if( existing.id == item.id ) Console.WriteLine( "Data.id:" + existing.id.ToString() + ") Duplicated!!" );
					Add( item );
				}
			} catch( Exception e ) {
				// The row is reported 1-based, so index 3 appears as row 4. The letter is col plus
				// 65.
				throw( new Exception
				( " convert failure : excel(X_MysteryMallRefresh).sheet(Data) row:" + (row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString() ) );
			} finally {
				excel.Dispose();
			}
		}
		/// <summary>
		/// Writes one packet per record in list order, clearing the shared Packet before each
		/// record.
		/// </summary>
		static public void WriteFile( Stream stream ) {
			Packet packet = new Packet();
			foreach( Values data in list ) {
				packet.clear();
				data.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
	}

}
