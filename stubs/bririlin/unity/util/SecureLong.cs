// Stands in for the maker's bririlin SecureLong (bririlin.unity.util): a long kept masked in memory so it
// cannot be found and changed there; converts to and from long.
namespace bririlin.unity.util
{
	public class SecureLong
	{
		private static readonly long MASK = new System.Random().NextInt64();

		private readonly long value_;

		public SecureLong(long value)
		{
			value_ = value ^ MASK;
		}

		public long Get()
		{
			return value_ ^ MASK;
		}

		public static SecureLong operator +(SecureLong a, long b)
		{
			return new SecureLong(a.Get() + b);
		}

		public static explicit operator SecureLong(long value)
		{
			return new SecureLong(value);
		}

		public static explicit operator long(SecureLong value)
		{
			return value.Get();
		}
	}
}
