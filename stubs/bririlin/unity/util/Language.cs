// Stands in for the maker's bririlin Language (bririlin.unity.util): the language in use and the text
// and soft-key tables read from text.txt / softkey.txt. A table row is the Japanese text (the key the
// code writes) followed by its translations, one column per language after Japanese: en-US, zh-CN.
// The language code comes from the environment variable GAME_LANG (default ja-JP) until SetLanguageCode.
using System;
using System.Collections.Generic;

namespace bririlin.unity.util
{
	public static class Language
	{
		private static readonly string[] CODES = { "ja-JP", "en-US", "zh-CN" };

		private static Dictionary<string, string[]> text_ = new Dictionary<string, string[]>();
		private static Dictionary<string, string[]> softLabel_ = new Dictionary<string, string[]>();

		private static string code_;

		public static string GetLanguageCode()
		{
			if (code_ != null)
			{
				return code_;
			}
			string code = Environment.GetEnvironmentVariable("GAME_LANG");
			return string.IsNullOrEmpty(code) ? CODES[0] : code;
		}

		// Switches the language in use (in place of GAME_LANG) until the app ends.
		public static void SetLanguageCode(string code)
		{
			code_ = code;
		}

		// The language's number: its place in ja-JP, en-US, zh-CN (0 for a code not among them).
		public static int Get()
		{
			int i = Array.IndexOf(CODES, GetLanguageCode());
			return i < 0 ? 0 : i;
		}

		public static bool Japanese()
		{
			return GetLanguageCode().StartsWith("ja");
		}

		public static bool English()
		{
			return GetLanguageCode().StartsWith("en");
		}

		public static void SetTextTable(string[][] table)
		{
			text_ = MakeTable(table);
		}

		public static void SetSoftLabelTable(string[][] table)
		{
			softLabel_ = MakeTable(table);
		}

		private static Dictionary<string, string[]> MakeTable(string[][] table)
		{
			Dictionary<string, string[]> map = new Dictionary<string, string[]>();
			foreach (string[] row in table)
			{
				if (row.Length > 0)
				{
					map[row[0]] = row;
				}
			}
			return map;
		}

		// text in the language in use; withSoftLabels also looks in the soft-key table. A text with no
		// translation stays as it is.
		public static string TranslateText(string text, bool withSoftLabels)
		{
			string[] row;
			if (!text_.TryGetValue(text, out row) && !(withSoftLabels && softLabel_.TryGetValue(text, out row)))
			{
				return text;
			}
			int col = Get();
			return col < row.Length && row[col].Length > 0 ? row[col] : text;
		}

		// Translates text, then puts the tab-separated args in place of <0>, <1>, ...
		public static string LT(string text, string args)
		{
			return StringUtil.Replace(TranslateText(text, true), args);
		}
	}
}
