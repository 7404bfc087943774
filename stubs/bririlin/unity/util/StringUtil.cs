// Stands in for the maker's bririlin StringUtil (bririlin.unity.util): splitting, <n> substitution,
// padding, and reading line lists from a jar.
using System.Collections.Generic;
using System.Text;
using bririlin.unity.io;
using java.io;

namespace bririlin.unity.util
{
	public static class StringUtil
	{
		// skipEmpty: leave out empty pieces; trim: strip white space off each piece;
		// keepDelim: each piece but the last keeps the delimiter that ended it.
		public static string[] Split(string str, string delim, bool skipEmpty = false, bool trim = false, bool keepDelim = false)
		{
			List<string> list = new List<string>();
			int pos = 0;
			while (true)
			{
				int end = str.IndexOf(delim, pos, System.StringComparison.Ordinal);
				string piece = end < 0 ? str.Substring(pos) : str.Substring(pos, end - pos + (keepDelim ? delim.Length : 0));
				if (trim)
				{
					piece = piece.Trim();
				}
				if (!skipEmpty || piece.Length > 0)
				{
					list.Add(piece);
				}
				if (end < 0)
				{
					break;
				}
				pos = end + delim.Length;
			}
			return list.ToArray();
		}

		// Puts the tab-separated args in place of <0>, <1>, ... in str.
		public static string Replace(string str, string args)
		{
			if (args == null)
			{
				return str;
			}
			string[] values = Split(args, "\t");
			for (int i = 0; i < values.Length; i++)
			{
				str = str.Replace("<" + i + ">", values[i]);
			}
			return str;
		}

		public static string Replace(string str, string from, string to)
		{
			return bririlin.common.StringUtil.Replace(str, from, to);
		}

		// str padded with pad up to width characters, at the front (padFront) or at the end.
		public static string FormatString(string str, int width, char pad, bool padFront)
		{
			return padFront ? str.PadLeft(width, pad) : str.PadRight(width, pad);
		}

		public static string FormatString(string str, int width, char pad)
		{
			return FormatString(str, width, pad, true);
		}

		// The lines of a UTF-8 text file in the jar (empty lines left out), or null when it is not there.
		public static string[] LoadStringArray(JarInflater ji, string name)
		{
			InputStream input = ji.GetInputStream(name);
			if (input == null)
			{
				return null;
			}
			string text;
			try
			{
				text = Encoding.UTF8.GetString(StreamUtil.Read(input));
			}
			finally
			{
				input.Close();
			}
			if (text.Length > 0 && text[0] == '\uFEFF')
			{
				text = text.Substring(1);
			}
			List<string> lines = new List<string>();
			foreach (string line in text.Split('\n'))
			{
				string l = line.TrimEnd('\r');
				if (l.Length > 0)
				{
					lines.Add(l);
				}
			}
			return lines.ToArray();
		}
	}
}
