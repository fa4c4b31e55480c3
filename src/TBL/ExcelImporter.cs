/*
 * Reads a workbook for the table loaders. Open reads the file, GetSheet gives one sheet's cells as
 * strings by row and column (empty cells as ""), and Dispose closes the reader.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ExcelDataReader;

public class ExcelImporter
{
	FileStream stream = null;
	IExcelDataReader reader = null;

	public void Open(string path)
	{
		// The reader asks for code page 1252 even for .xlsx.
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		reader = ExcelReaderFactory.CreateReader(stream);
	}

	/// <summary>
	/// Every row has as many columns as the widest one. A workbook holds a single language, so
	/// the language does not change what is read.
	/// </summary>
	public string[,] GetSheet(string name, string language)
	{
		reader.Reset();
		while (reader.Name != name)
		{
			if (!reader.NextResult())
				throw new Exception("sheet(" + name + ") not found");
		}

		List<string[]> rows = new List<string[]>();
		int columns = 0;
		while (reader.Read())
		{
			string[] cells = new string[reader.FieldCount];
			for (int i = 0; i < cells.Length; i++)
			{
				cells[i] = Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
			}
			rows.Add(cells);
			columns = Math.Max(columns, cells.Length);
		}

		string[,] data = new string[rows.Count, columns];
		for (int row = 0; row < rows.Count; row++)
		{
			for (int col = 0; col < columns; col++)
			{
				data[row, col] = col < rows[row].Length ? rows[row][col] : string.Empty;
			}
		}
		return data;
	}

	public void Dispose()
	{
		if (reader != null) reader.Dispose();
		if (stream != null) stream.Dispose();
	}
}
