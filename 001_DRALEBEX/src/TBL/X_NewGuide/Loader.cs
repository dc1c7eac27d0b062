/*
 * Loader for the X_NewGuide table, working with the Data class of its namespace. Init registers
 * the record factory and clears the shared list and map, and ExcelLoad fills them from a
 * spreadsheet. WriteFile writes X_NewGuide.bytes only when its bytes change, and ReadFile decodes
 * packets from a stream back into Data.
 */
using System;
using System.IO;

using ReaL;

namespace TBL.X_NewGuide {
	public class Loader : ILoader
	{

		public Loader()
		{
		}

		public void Init() {
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		public void ExcelLoad( string path ) {
			Data.ExcelLoad( path );
		}

		/// <summary>
		/// Copies over fileName only when it is missing or when it differs from tempFileName in
		/// length or in any byte.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName ) {
			if( File.Exists( fileName ) ) {
				bool eqflag = true;
				BinaryReader r1 = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader r2 = new BinaryReader( File.OpenRead( tempFileName ) );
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
			// Appending a backslash before calling GetDirectoryName keeps path itself as the
			// target directory.
			CheckReplaceFile( tempfile, Path.GetDirectoryName( path + "\\" ) + "\\" + GetFileName() + ".bytes" );
			File.Delete( tempfile );
		}
		public string GetFileName() {
			return "X_NewGuide";
		}
		public void ReadFile( Stream stream, string language ) {

			if( language.Length > 0 )
			{
			}

			byte[] buf = new byte[1024];
			ReaL.Packet req = new ReaL.Packet();
			ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();

			buffer.Init();
			int readSize = 1;
			while( readSize > 0 ) {
				try {
					readSize = stream.Read(buf, 0, buf.GetLength(0));
					buffer.addBuffer(buf, readSize);

					// Drains every packet readPacket yields after each 1024-byte chunk. Only
					// records tagged TBL.X_NewGuide.Data are kept, and any exception is printed
					// and stops reading.
					while( buffer.readPacket(ref req)) {
						ReaL.Protocol nt = ReaL.ProtocolBroker.createProtocol(req);

						if( nt == null ) break;

						switch( nt.repository_id() ) {
						case "TBL.X_NewGuide.Data":
							Data.Add( (Data.Values)nt );
							break;

						}
					}
				} catch( Exception e ) {
					Console.WriteLine( e.ToString() );
					readSize = 0;
				}
			}
			// The stream is closed here, so callers must not use it afterwards.
			stream.Close();
		}

	}
}
