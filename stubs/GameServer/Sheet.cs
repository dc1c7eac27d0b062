// Stand-in for the game's server: its catalogues (the mall's goods, the mystery box's prizes) are the rows of the shipped
// table sheets (tools/TableMaker/Sheets/X_Name.csv), read into the config messages that the server sends, column by field name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace GameServer
{
	public static class Sheet
	{
		/// <summary>
		/// The sheet's rows (after its three header rows) as T, each column set on T's field of that name ("name[i]"
		/// adds to the list field "name"); columns T lacks and empty cells are left out. No sheet gives no rows.
		/// </summary>
		public static List<T> Read<T>(string name) where T : new()
		{
			List<T> rows = new List<T>();
			string path = Find(Directory.GetCurrentDirectory(), name) ?? Find(AppContext.BaseDirectory, name);
			if (path == null)
				return rows;
			string[] lines = File.ReadAllLines(path, Encoding.UTF8);
			if (lines.Length < 3)
				return rows;
			List<string> header = Cells(lines[0]);
			for (int l = 3; l < lines.Length; l++)
			{
				List<string> cells = Cells(lines[l]);
				if (cells.Count == 0 || cells[0] == string.Empty)
					continue;
				T row = new T();
				for (int c = 0; c < header.Count && c < cells.Count; c++)
				{
					string column = header[c];
					int bracket = column.IndexOf('[');
					PropertyInfo p = typeof(T).GetProperty(bracket < 0 ? column : column.Substring(0, bracket));
					if (p == null || cells[c] == string.Empty)
						continue;
					if (bracket >= 0)
					{
						IList list = (IList)p.GetValue(row);
						list.Add(Convert.ChangeType(cells[c], p.PropertyType.GetGenericArguments()[0]));
					}
					else if (p.CanWrite)
						p.SetValue(row, Convert.ChangeType(cells[c], p.PropertyType));
				}
				rows.Add(row);
			}
			return rows;
		}

		/// <summary>
		/// The shipped English text of a text id (tools/TableMaker/Text/EN.tsv: id, tab, text), or empty.
		/// </summary>
		public static string Text(int id)
		{
			string path = Find(Directory.GetCurrentDirectory(), "EN", "Text", ".tsv") ?? Find(AppContext.BaseDirectory, "EN", "Text", ".tsv");
			string prefix = id + "\t";
			string line = path == null ? null : Array.Find(File.ReadAllLines(path, Encoding.UTF8), l => l.StartsWith(prefix, StringComparison.Ordinal));
			return line == null ? string.Empty : line.Substring(prefix.Length);
		}

		static string Find(string dir, string name, string folder = "Sheets", string extension = ".csv")
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "tools", "TableMaker", folder, name + extension);
				if (File.Exists(p))
					return p;
			}
			return null;
		}

		static List<string> Cells(string line)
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
			return cells;
		}
	}
}
