using System.IO;
using System.Text;
using DRALEBEX;
using Xunit;

namespace Tests
{
	// The tables are static and the files sit in the one persistent folder, so these run one at a time.
	[Collection("Tables")]
	public class TableTests : System.IDisposable
	{
		// The persistent folder may hold the player's own unpacked files: put back what was there.
		readonly string[] mFiles = { DirTool.PersistantPath + "/X_Mail.bytes", DirTool.PersistantPath + "/TESTLANG.bytes" };
		/// <summary>
		/// Slot i holds the earlier bytes of mFiles[i], or null where that file did not exist.
		/// </summary>
		readonly byte[][] mKept = new byte[2][];

		public TableTests()
		{
			for (int i = 0; i < mFiles.Length; i++)
				mKept[i] = File.Exists(mFiles[i]) ? File.ReadAllBytes(mFiles[i]) : null;
		}

		public void Dispose()
		{
			for (int i = 0; i < mFiles.Length; i++)
			{
				// A file that did not exist before is deleted, so nothing written here is left for
				// the next test or the game.
				if (mKept[i] != null)
					File.WriteAllBytes(mFiles[i], mKept[i]);
				else
					File.Delete(mFiles[i]);
			}
		}

		static string WriteTable(TBL.X_Mail.Data.Values row)
		{
			new TBL.X_Mail.Loader().Init();
			TBL.X_Mail.Data.Add(row);
			string path = DirTool.PersistantPath + "/X_Mail.bytes";
			using (FileStream stream = new FileStream(path, FileMode.Create))
			{
				TBL.X_Mail.Data.WriteFile(stream);
			}
			// The file is encoded in place; both table tests hand ReadTable_Sync only the encoded
			// form.
			Encryption.EncodeFile(path);
			new TBL.X_Mail.Loader().Init();
			return path;
		}

		static TBL.X_Mail.Data.Values Mail()
		{
			TBL.X_Mail.Data.Values row = new TBL.X_Mail.Data.Values();
			row.id = 7;
			row.title = 900123;
			row.begin_time_dt = "2026-01-01 00:00:00";
			row.attach_item_id[0] = 9000;
			row.attach_item_cnt[0] = 250;
			return row;
		}

		[Fact]
		public void TableWrittenAndEncodedIsReadBackByTableManager()
		{
			WriteTable(Mail());

			TableManager.Instance.ReadTable_Sync(new TBL.X_Mail.Loader());

			Assert.Single(TBL.X_Mail.Data.list);
			TBL.X_Mail.Data.Values back = TBL.X_Mail.Data.map[7];
			Assert.Equal(900123, back.title);
			Assert.Equal("2026-01-01 00:00:00", back.begin_time_dt);
			Assert.Equal(9000, back.attach_item_id[0]);
			Assert.Equal(250, back.attach_item_cnt[0]);
		}

		[Fact]
		public void TableWithBadChecksumIsLeftEmpty()
		{
			string path = WriteTable(Mail());
			byte[] bytes = File.ReadAllBytes(path);
			// Flipping bits in byte 3 of the encoded file must make the read fail and leave the
			// list empty, not half filled.
			bytes[3] ^= 0x5A;
			File.WriteAllBytes(path, bytes);

			TableManager.Instance.ReadTable_Sync(new TBL.X_Mail.Loader());

			Assert.Empty(TBL.X_Mail.Data.list);
		}

		[Fact]
		public void TextLoaderGivesTextById()
		{
			string path = DirTool.PersistantPath + "/TESTLANG.bytes";
			// In the source text x0=0x separates the id from the text and x0n0x stands for a line
			// break, as the assertions below show.
			File.WriteAllBytes(path, Encoding.UTF8.GetBytes("12x0=0xPlay\n13x0=0xTwo linesx0n0xof text\n"));
			Encryption.EncodeFile(path);

			Assert.Equal("Play", X_TextLoader.GetText("TESTLANG", 12));
			Assert.Equal("Two lines\nof text", X_TextLoader.GetText("TESTLANG", 13));
			// An id with no line gives an empty string, not null.
			Assert.Equal(string.Empty, X_TextLoader.GetText("TESTLANG", 14));
		}
	}
}
