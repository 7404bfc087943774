// Stands in for the maker's bririlin SecureInt (bririlin.unity.util): an int kept masked in memory so it
// cannot be found and changed there.
namespace bririlin.unity.util
{
	public class SecureInt
	{
		private static readonly int MASK = new System.Random().Next();

		private readonly int value_;

		public SecureInt(int value)
		{
			value_ = value ^ MASK;
		}

		public int Get()
		{
			return value_ ^ MASK;
		}
	}
}
