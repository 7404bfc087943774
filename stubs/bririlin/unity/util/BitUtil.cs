// Stands in for the maker's bririlin BitUtil (bririlin.unity.util): two shorts packed into one int.
namespace bririlin.unity.util
{
	public static class BitUtil
	{
		// high 16 bits: high, low 16 bits: low
		public static int Join(short high, short low)
		{
			return (high << 16) | (low & 0xFFFF);
		}

		// the inverse of Join: { high, low }
		public static short[] Split(int value)
		{
			return new short[] { (short)(value >> 16), (short)value };
		}
	}
}
