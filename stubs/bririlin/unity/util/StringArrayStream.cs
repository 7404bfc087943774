// Stands in for the maker's bririlin StringArrayStream (bririlin.unity.util): reads the pieces of a text
// cut at a delimiter one after another, as strings or numbers.
using java.lang;

namespace bririlin.unity.util
{
	public class StringArrayStream
	{
		private readonly string[] items_;
		private int pos_;

		public StringArrayStream(string text, string delim)
		{
			items_ = StringUtil.Split(text, delim);
		}

		public string GetString()
		{
			return items_[pos_++];
		}

		public int GetInt()
		{
			return JInteger.ParseInt(GetString().Trim());
		}
	}
}
