// Stands in for the maker's bririlin BririlinText (bririlin.unity.ui): the framework's own texts,
// translated through Language.
using bririlin.unity.util;

namespace bririlin.unity.ui
{
	public static class BririlinText
	{
		public static string LT(string text, string args)
		{
			return Language.LT(text, args);
		}

		public static string LT(string text, long value)
		{
			return Language.LT(text, java.lang.JString.ValueOf(value));
		}

		public static string LT(string text)
		{
			return Language.LT(text, null);
		}
	}
}
