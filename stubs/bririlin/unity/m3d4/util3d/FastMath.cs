// Stand-in for the maker's bririlin FastMath (bririlin.unity.m3d4.util3d): table-free trig.

namespace bririlin.unity.m3d4.util3d
{
	public class FastMath
	{
		// sine of an angle in degrees
		public static float Sin(int degree)
		{
			return (float)System.Math.Sin(degree * System.Math.PI / 180.0);
		}
	}
}
