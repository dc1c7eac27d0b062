using System;
using System.Collections.Generic;
using System.IO;
using MiniExcelLibs;

/// <summary>
/// Reads a workbook for the tables' Data.ExcelLoad: Open keeps the file open, GetSheet gives a
/// sheet's cells as text (a blank cell is an empty string), Dispose closes the file. The
/// spreadsheet reading is done by the MiniExcel package.
/// </summary>
public class ExcelImporter : IDisposable
{
	Stream mStream;

	public ExcelImporter()
	{
	}

	public void Open(string path)
	{
		Dispose();
		mStream = File.OpenRead(path);
	}

	/// <summary>
	/// Rows and columns keep their places in the sheet: cell [r, c] is row r + 1, column 'A' + c.
	/// </summary>
	public string[,] GetSheet(string sheetName)
	{
		mStream.Position = 0;
		List<IDictionary<string, object>> rows = new List<IDictionary<string, object>>();
		int columnCount = 0;
		foreach (IDictionary<string, object> row in mStream.Query(false, sheetName))
		{
			rows.Add(row);
			foreach (string key in row.Keys)
			{
				columnCount = Math.Max(columnCount, ColumnIndex(key) + 1);
			}
		}

		string[,] cells = new string[rows.Count, columnCount];
		for (int r = 0; r < rows.Count; r++)
		{
			for (int c = 0; c < columnCount; c++)
			{
				cells[r, c] = string.Empty;
			}
			foreach (KeyValuePair<string, object> cell in rows[r])
			{
				if (cell.Value != null)
				{
					cells[r, ColumnIndex(cell.Key)] = Convert.ToString(cell.Value);
				}
			}
		}
		return cells;
	}

	public void Dispose()
	{
		if (mStream != null)
		{
			mStream.Dispose();
			mStream = null;
		}
	}

	/// <summary>
	/// "A" gives 0, "Z" 25, "AA" 26.
	/// </summary>
	static int ColumnIndex(string column)
	{
		int index = 0;
		for (int i = 0; i < column.Length; i++)
		{
			index = index * 26 + (column[i] - 'A' + 1);
		}
		return index - 1;
	}
}
