/*
 * Replaces words in a text using a table that is read on first use from gaojichange.txt, inside
 * the jar stored in record (1,14). Each row maps its first tab-separated column to its second.
 * Rows are applied in order, so a later row works on text that earlier rows have already changed.
 */
using bririlin.unity.io;
using bririlin.unity.util;

namespace Assets.Scripts.data
{
	/// <summary>
	/// 版号版 (審査版) で名前や説明の言葉を置き換える。
	/// 置き換え表はリソースのjar (レコード(1,14)) の gaojichange.txt で、一行が一組です。
	///	列 0 : 置き換える言葉
	///	列 1 : 置き換えた後の言葉
	/// </summary>
	public class MonkeyGaojiChange
	{
		private static string[][] table_;

		private static void LoadTable()
		{
			// The table is set to empty before reading. If reading throws, table_ is no longer
			// null, so later calls use the empty table and do not load again.
			table_ = new string[0][];
			JarInflater ji = null;
			try
			{
				ji = new JarInflater(RecordStore.ReadRecord(1, 14));
				string[] rows = StringUtil.LoadStringArray(ji, "gaojichange.txt");
				if (rows != null)
				{
					table_ = new string[rows.Length][];
					for (int i = 0; i < rows.Length; i++)
					{
						table_[i] = StringUtil.Split(rows[i], "\t");
					}
				}
			}
			finally
			{
				if (ji != null)
				{
					ji.Close();
				}
			}
		}

		public static string GetChangeToStr(string str)
		{
			if (str == null)
			{
				return str;
			}
			if (table_ == null)
			{
				LoadTable();
			}
			for (int i = 0; i < table_.Length; i++)
			{
				if (table_[i].Length >= 2 && table_[i][0].Length > 0)
				{
					str = StringUtil.Replace(str, table_[i][0], table_[i][1]);
				}
			}
			return str;
		}
	}
}
