/*
 * Drives the X_BattlePassChallenge table through the ReaL.ILoader steps. Init registers the row
 * factory and clears Data.list and Data.map, and ExcelLoad hands the spreadsheet path to Data.
 * WriteFile serializes Data into X_BattlePassChallenge.bytes through a temporary file and replaces
 * the target only when its bytes differ. ReadFile feeds a byte stream through ReaL.PacketBuffer
 * and adds each matching protocol to Data.
 */
namespace TBL.X_BattlePassChallenge {
	using System;
	using System.IO;

	public class Loader: ReaL.ILoader {
		public					Loader() { }
		public void				Init() {
									// The factory is registered before any read so createProtocol
									// can build rows for this table; the clears keep rows from
									// earlier loads out of this one.
									Data.Values.Factory.Init();
									Data.list.Clear();
									Data.map.Clear();
								}
		public void				ExcelLoad(string path) {
									Data.ExcelLoad(path);
								}
		/// <summary>
		/// Compares fileName with the temporary file, first by length and then byte by byte, and
		/// copies only when they differ or fileName does not exist yet.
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
									// The appended backslash makes GetDirectoryName return the
									// folder path itself, so the output lands as
									// X_BattlePassChallenge.bytes inside it.
									CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_BattlePassChallenge.bytes");
									File.Delete(tempFileName);
								}
		public string			GetFileName() { return "X_BattlePassChallenge"; }
		public void				ReadFile(Stream stream, string language) {
									if (language.Length > 0) { }
									byte[]		bytes = new byte[1024];
									int			l = 1;
									ReaL.Packet	packet = new ReaL.Packet();
									ReaL.PacketBuffer	pbuffer = new ReaL.PacketBuffer();

									pbuffer.Init();
									// Runs until Read returns 0 at the end of the stream or an
									// exception sets l to 0.
									while (l > 0) {
										try {
											l = stream.Read(bytes, 0, bytes.GetLength(0));
											pbuffer.addBuffer(bytes, l);
											while (pbuffer.readPacket(ref packet)) {
												ReaL.Protocol		protocol = ReaL.ProtocolBroker.createProtocol(packet);
												if (protocol == null) { break; }
												switch (protocol.repository_id()) {
												// Only protocols whose repository_id matches this
												// label are added; all others are skipped.
												case "TBL.X_BattlePassChallenge.Data":		Data.Add((Data.Values)protocol); break;
												default: break;
												}
											}
										}
										catch (Exception exception) {
											System.Console.WriteLine(exception.ToString());
											l = 0;
										}
									}
									// This method closes the stream it was given, so callers must
									// not reuse it.
									stream.Close();
								}
	}
}
