// Stands in for the maker's bririlin SecureString (bririlin.unity.util): a string kept masked in memory
// so it cannot be found and changed there.
namespace bririlin.unity.util
{
	public class SecureString
	{
		private static readonly char MASK = (char)new System.Random().Next(1, 0xffff);

		private readonly char[] value_;

		public SecureString(string value)
		{
			value_ = value.ToCharArray();
			for (int i = 0; i < value_.Length; i++)
			{
				value_[i] ^= MASK;
			}
		}

		public static string ToString(SecureString s)
		{
			return s == null ? null : s.ToString();
		}

		public override string ToString()
		{
			char[] c = (char[])value_.Clone();
			for (int i = 0; i < c.Length; i++)
			{
				c[i] ^= MASK;
			}
			return new string(c);
		}

		public bool EndsWith(string s)
		{
			return ToString().EndsWith(s, System.StringComparison.Ordinal);
		}
	}
}
