using System.Collections.Generic;

namespace Library
{
	public static class CSVReader
	{
		/// <summary>
		/// Grid indexed [column, row], a row for each line that is not empty.
		/// </summary>
		public static string[,] SplitCsvGrid(string text)
		{
			List<string[]> rows = new List<string[]>();
			int width = 0;

			foreach(string line in text.Split('\n'))
			{
				string trimmed = line.TrimEnd('\r');
				if(trimmed == string.Empty)
					continue;

				string[] cells = trimmed.Split(',');
				rows.Add(cells);
				if(cells.Length > width)
					width = cells.Length;
			}

			string[,] grid = new string[width, rows.Count];
			for(int row=0; row<rows.Count; row++)
			{
				for(int col=0; col<rows[row].Length; col++)
				{
					grid[col, row] = rows[row][col];
				}
			}
			return grid;
		}
	}
}
