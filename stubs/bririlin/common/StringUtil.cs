// Stands in for the maker's bririlin StringUtil (bririlin.common): plain replacement of every occurrence.
namespace bririlin.common
{
	public static class StringUtil
	{
		public static string Replace(string str, string from, string to)
		{
			return str.Replace(from, to);
		}
	}
}
