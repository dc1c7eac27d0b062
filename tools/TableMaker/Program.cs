using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DRALEBEX;
using MiniExcelLibs;

/// <summary>
/// The table tool's work, done the way the game's code expects it:
/// 1. each Sheets/X_Name.csv (the table's "Data" sheet: three header rows, then the rows) becomes a
///    workbook that the table's Loader.ExcelLoad reads; Data.WriteFile writes the rows and
///    Encryption.EncodeFile encodes the file (a table without a sheet is written empty);
/// 2. each Text/LANG.tsv (id, tab, text) becomes LANG.bytes in the form X_TextLoader reads;
/// 3. the AI trees and the robots' state machine are written by Trees, the battle maps by Maps, the skills' action
///    sequences by Skills, the Lua scripts by LuaUtils.PackageLuaFiles, the shadow settings and the skill effects'
///    names;
/// 4. the files are packed with MergeLogic.Record into StreamingAssets/1.bytes.. and
///    Description.bytes, which UnpackLogic unpacks into the persistent path.
/// X_StaticText is read from Resources before anything is unpacked, so it goes there as written.
/// Usage: dotnet run --project tools/TableMaker [repo root]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string root = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
		string tool = Path.Combine(root, "tools", "TableMaker");
		string streaming = Path.Combine(root, "Assets", "StreamingAssets");
		string resources = Path.Combine(root, "Assets", "Resources");
		string work = Path.Combine(Path.GetTempPath(), "TableMaker." + Environment.ProcessId);
		Directory.CreateDirectory(work);
		Directory.CreateDirectory(streaming);
		Directory.CreateDirectory(resources);

		List<string> packed = new List<string>();
		foreach (Type type in typeof(TBL.X_Hero.Loader).Assembly.GetTypes())
		{
			if (type.Name != "Loader" || !typeof(ReaL.ILoader).IsAssignableFrom(type) || type.Namespace == null || !type.Namespace.StartsWith("TBL."))
				continue;
			ReaL.ILoader loader = (ReaL.ILoader)Activator.CreateInstance(type);
			string name = loader.GetFileName();
			loader.Init();
			string sheet = Path.Combine(tool, "Sheets", name + ".csv");
			if (File.Exists(sheet))
			{
				string book = Path.Combine(work, name + ".xlsx");
				MiniExcel.SaveAs(book, new Dictionary<string, object> { { "Data", ReadCsv(sheet) } }, printHeader: false);
				loader.ExcelLoad(book);
			}

			bool isStaticText = name == "X_StaticText";
			string file = Path.Combine(isStaticText ? resources : work, name + ".bytes");
			using (FileStream stream = new FileStream(file, FileMode.Create))
			{
				Type data = type.Assembly.GetType(type.Namespace + ".Data");
				if (data != null && data.GetMethod("WriteFile", new Type[] { typeof(Stream) }) != null)
					data.GetMethod("WriteFile", new Type[] { typeof(Stream) }).Invoke(null, new object[] { stream });
			}
			Console.WriteLine("table " + name + ": " + (File.Exists(sheet) ? "from " + Path.GetFileName(sheet) : "empty"));
			if (isStaticText)
				continue;
			Encryption.EncodeFile(file);
			packed.Add(file);
		}

		foreach (string text in Directory.GetFiles(Path.Combine(tool, "Text"), "*.tsv"))
		{
			StringBuilder lines = new StringBuilder();
			foreach (string line in File.ReadAllLines(text, Encoding.UTF8))
			{
				int tab = line.IndexOf('\t');
				if (tab <= 0)
					continue;
				lines.Append(line.Substring(0, tab)).Append("x0=0x").Append(line.Substring(tab + 1).Replace("\\n", "x0n0x")).Append('\n');
			}
			string file = Path.Combine(work, Path.GetFileNameWithoutExtension(text) + ".bytes");
			File.WriteAllBytes(file, Encoding.UTF8.GetBytes(lines.ToString()));
			Encryption.EncodeFile(file);
			packed.Add(file);
			Console.WriteLine("text " + Path.GetFileName(file));
		}

		Trees.Write(work, packed);
		Maps.Write(work, packed);
		Skills.Write(work, packed);

		// The Lua scripts (Assets/uLua/Lua) as LuaUtils.PackageLuaFiles packs them into LuaPackage.bytes, which
		// unpacking expands into the persistent path's Lua folder.
		Directory.CreateDirectory(Path.GetDirectoryName(LuaUtils.OUTPUT_FILE));
		LuaUtils.PackageLuaFiles();
		string lua = Path.Combine(work, LuaUtils.OUTPUT_FILE_NAME);
		File.Move(LuaUtils.OUTPUT_FILE, lua);
		Directory.Delete(Path.GetDirectoryName(LuaUtils.OUTPUT_FILE));
		packed.Add(lua);
		Console.WriteLine("lua " + LuaUtils.OUTPUT_FILE_NAME);

		// The shadow settings that BattleToMainSceneLogic.InitShadowData and SetShadowPlane.ReadConfig
		// read: game light direction, game color, hall light direction, hall color, at the code's defaults.
		string shadow = Path.Combine(work, SetShadowPlane.FILE_NAME);
		using (StreamTool st = new StreamTool(shadow, true))
		{
			foreach (float f in new float[] { -1, 1, 1, 0, 0, 0, 1, -1, 1, 1, 0, 0, 0, 1 })
				st.Out.Write(f);
			st.Flush();
		}
		packed.Add(shadow);

		// The skill effects' names that SkillResNameTool.GetSkillResData reads when a battle scene is
		// made; no effect art ships, so the table names none.
		string skillRes = Path.Combine(work, "SkillResData.bytes");
		SerializeTool.SaveData(new SkillResData(), skillRes);
		Encryption.EncodeFile(skillRes);
		packed.Add(skillRes);

		// The skill effects' shield shapes that KShieldData.LoadShieldData reads when the battle kernel's scene is made;
		// with no effect art, none.
		string shield = Path.Combine(work, "ShieldData.bytes");
		using (StreamTool st = new StreamTool(shield, true))
		{
			st.Clear();
			new KShieldData().Encode(st.Out);
			st.Flush();
		}
		Encryption.EncodeFile(shield);
		packed.Add(shield);

		// As MergeLogic.MergeFiles packs: a new record when a file no longer fits, ids from 1.
		foreach (string old in Directory.GetFiles(streaming, "*.bytes"))
			File.Delete(old);
		List<MergeLogic.Record> records = new List<MergeLogic.Record>();
		MergeLogic.Record record = null;
		foreach (string file in packed)
		{
			if (record == null || !record.Insert(file, Path.GetFileName(file)))
			{
				record = new MergeLogic.Record();
				records.Add(record);
				record.mID = records.Count;
				record.Insert(file, Path.GetFileName(file));
			}
		}
		long totalBytes = 0;
		foreach (MergeLogic.Record r in records)
			totalBytes += r.SaveData(streaming);
		using (StreamTool tool1 = new StreamTool(Path.Combine(streaming, MergeLogic.DESCRIPTION), true))
		{
			tool1.Clear();
			tool1.Out.Write(records.Count);
			tool1.Out.Write(packed.Count);
			tool1.Out.Write((int)(totalBytes / 1024 / 1024));
			tool1.Flush();
		}
		Directory.Delete(work, true);
		Console.WriteLine(records.Count + " pack(s), " + packed.Count + " files, into " + streaming);
		return 0;
	}

	/// <summary>
	/// A row of the sheet a line: cells split at commas, a cell in double quotes may hold commas
	/// and "" for a quote. Columns are keyed A, B, .. as in a workbook.
	/// </summary>
	static List<Dictionary<string, object>> ReadCsv(string path)
	{
		List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
		int width = 0;
		List<List<string>> lines = new List<List<string>>();
		foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
				else if (c == '"') quoted = !quoted;
				else if (c == ',' && !quoted) { cells.Add(cell.ToString()); cell.Clear(); }
				else cell.Append(c);
			}
			cells.Add(cell.ToString());
			width = Math.Max(width, cells.Count);
			lines.Add(cells);
		}
		foreach (List<string> cells in lines)
		{
			Dictionary<string, object> row = new Dictionary<string, object>();
			for (int c = 0; c < width; c++)
				row.Add(Column(c), c < cells.Count ? cells[c] : string.Empty);
			rows.Add(row);
		}
		return rows;
	}

	static string Column(int index)
	{
		string name = string.Empty;
		for (index++; index > 0; index = (index - 1) / 26)
			name = (char)('A' + (index - 1) % 26) + name;
		return name;
	}
}
