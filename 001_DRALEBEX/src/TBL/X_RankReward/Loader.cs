/*
 * Loader for the X_RankReward table, moving its records between an Excel file read through
 * Data.ExcelLoad, the X_RankReward.bytes packet file, and the static list and map of Data.
 * WriteFile serialises to a temporary file and copies it over the target only when the target is
 * missing or different. ReadFile rebuilds records from packets and adds those whose repository_id
 * is TBL.X_RankReward.Data.
 */
using System;
using System.IO;
using ReaL;

namespace TBL.X_RankReward {
	public class Loader : ReaL.ILoader {
		public Loader() {}

		/// <summary>
		/// Empties list and map after calling Data.Values.Factory.Init; run it before any load.
		/// </summary>
		public void Init() {
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		public void ExcelLoad(string path) {
			Data.ExcelLoad( path );
		}
		public void CheckReplaceFile(string tempFileName, string fileName) {
			if( System.IO.File.Exists(fileName)) {
				bool isSame = true;
				BinaryReader befReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader aftReader = new BinaryReader(File.OpenRead(tempFileName));
				 // Different lengths skip the byte loop and force the copy.
				 if (befReader.BaseStream.Length != aftReader.BaseStream.Length) {
					 isSame = false;
				 }
				 while (isSame && befReader.BaseStream.Length > befReader.BaseStream.Position) {
					 if (befReader.ReadByte() != aftReader.ReadByte()) {
						 isSame = false;
						break;
					 }
				 }
				 befReader.BaseStream.Close();
				 aftReader.BaseStream.Close();
 
				 if (!isSame) {
					 File.Copy(tempFileName,fileName,true);
				 }
			}else {
				File.Copy(tempFileName,fileName,true);
			}
		}
		public void WriteFile(string path) {
			string fileName = Path.GetTempFileName();
			System.IO.FileStream stream = new System.IO.FileStream( fileName, FileMode.Create );
			Data.WriteFile( stream );
			stream.Close();

			// The output file is X_RankReward.bytes inside the directory named by path.
			CheckReplaceFile( fileName, Path.GetDirectoryName( path + "\\" ) + "\\X_RankReward.bytes" );
			File.Delete( fileName );
		}

		public string GetFileName() {
			return "X_RankReward";
		}

		public void ReadFile(System.IO.Stream stream, string language) {
			if( language.Length > 0 ) {
			}
			System.Byte[] buffer = new System.Byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			packetBuffer.Init();

			int readLength = 1;
			while( readLength > 0 ) {
				try {
					readLength = stream.Read( buffer, 0, buffer.GetLength(0) );
					packetBuffer.addBuffer( buffer, readLength );
					while( packetBuffer.readPacket( ref packet ) ) {
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						// A null result ends only the inner loop; reading goes on with the next
						// chunk.
						if( protocol == null ) {
							break;
						}

						switch(protocol.repository_id())
						{
							case "TBL.X_RankReward.Data" :
								Data.Add((Data.Values)protocol);
								break;
						}
					}
				}
				catch( Exception e ) {
					// On error the message is logged and reading stops, and the stream is still
					// closed below.
					Console.WriteLine(e.ToString());
					readLength = 0;
				}
			}
			stream.Close();
		}
	} // class Loader

}// namespace TBL.X_RankReward
