/*
 * Drives the X_BattlePass table through the ReaL.ILoader steps. Init registers the row factory and
 * empties Data, and ExcelLoad fills Data from a spreadsheet. WriteFile turns Data into
 * X_BattlePass.bytes, and ReadFile rebuilds Data from such a byte stream. WriteFile goes through a
 * temporary file and only overwrites the target when the bytes differ.
 */
namespace TBL.X_BattlePass {
	using System;
	using System.IO;

	public class Loader: ReaL.ILoader {
		public					Loader() { }
		public void				Init() {
									// Registers the factory before clearing, so packets read
									// afterwards can be turned into rows; clearing both
									// collections keeps rows from an earlier load out of this one.
									Data.Values.Factory.Init();
									Data.list.Clear();
									Data.map.Clear();
								}
		public void				ExcelLoad(string path) {
									Data.ExcelLoad(path);
								}
		/// <summary>
		/// Copies the temporary file over fileName only when fileName is missing or differs in
		/// length or in any byte, so an identical output file is left untouched.
		/// </summary>
		public void				CheckReplaceFile(string tempFileName, string fileName) {
									if (File.Exists(fileName)) {
										bool		isEqual = true;
										BinaryReader	breader = new BinaryReader(File.OpenRead(fileName));
										BinaryReader	breadertemp = new BinaryReader(File.OpenRead(tempFileName));
										if (breader.BaseStream.Length != breadertemp.BaseStream.Length) { isEqual = false; }
										while (isEqual && breader.BaseStream.Length > breader.BaseStream.Position) {
											if (breader.ReadByte() != breadertemp.ReadByte()) { isEqual = false; break; }
										}
										breader.BaseStream.Close();
										breadertemp.BaseStream.Close();
										if (!isEqual) { File.Copy(tempFileName, fileName, true); }
									}
									else {
										File.Copy(tempFileName, fileName, true);
									}
								}
		public void				WriteFile(string path) {
									string		tempFileName = Path.GetTempFileName();
									System.IO.FileStream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
									Data.WriteFile(stream);
									stream.Close();
									// Appending a backslash makes GetDirectoryName return the
									// given folder itself, so "C:\out" yields
									// "C:\out\X_BattlePass.bytes".
									CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_BattlePass.bytes");
									File.Delete(tempFileName);
								}
		public string			GetFileName() { return "X_BattlePass"; }
		public void				ReadFile(Stream stream, string language) {
									if (language.Length > 0) { }
									byte[]		bytes = new byte[1024];
									int			l = 1;
									ReaL.Packet	packet = new ReaL.Packet();
									ReaL.PacketBuffer	pbuffer = new ReaL.PacketBuffer();

									pbuffer.Init();
									// l starts at 1 so the loop runs at least once, and the loop
									// stops when Read returns 0.
									while (l > 0) {
										try {
											l = stream.Read(bytes, 0, bytes.GetLength(0));
											pbuffer.addBuffer(bytes, l);
											// Chunks of up to 1024 bytes are appended, so a packet
											// split across two reads is completed on the next
											// pass.
											while (pbuffer.readPacket(ref packet)) {
												ReaL.Protocol		protocol = ReaL.ProtocolBroker.createProtocol(packet);
												// A packet the broker cannot turn into a protocol
												// ends this inner loop, and reading continues with
												// the next chunk.
												if (protocol == null) { break; }
												switch (protocol.repository_id()) {
												case "TBL.X_BattlePass.Data":		Data.Add((Data.Values)protocol); break;
												default: break;
												}
											}
										}
										catch (Exception exception) {
											System.Console.WriteLine(exception.ToString());
											// Any exception is logged and ends reading; rows added
											// before it stay in Data.
											l = 0;
										}
									}
									stream.Close();
								}
	}
}
