using System.Collections.Generic;

/// <summary>
/// 区切り文字で分けた表データ。1行目は列名、以降の空でない行がデータ行。
/// </summary>
public class CSVData
{
	private List<string> columns = new List<string>();
	private List<string[]> rows = new List<string[]>();

	public CSVData(string text, char separator)
	{
		string[] lines = text.Replace("\r", "").Split('\n');
		bool isHeader = true;
		foreach (string line in lines) {
			if (line.Trim().Length == 0)
				continue;
			if (isHeader) {
				columns.AddRange(line.Split(separator));
				isHeader = false;
			} else {
				rows.Add(line.Split(separator));
			}
		}
	}

	//データ行の数（ヘッダーを除く）
	public int Count {
		get { return rows.Count; }
	}

	//行と列名から値を取得。列がない場合は空文字
	public string GetString(int row, string column)
	{
		int index = columns.IndexOf(column);
		if (index < 0 || index >= rows[row].Length)
			return string.Empty;
		return rows[row][index];
	}
}
