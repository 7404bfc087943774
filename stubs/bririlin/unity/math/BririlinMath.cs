// Stands in for the maker's bririlin BririlinMath (bririlin.unity.math): small integer geometry helpers.
namespace bririlin.unity.math
{
	public static class BririlinMath
	{
		// the point (px, py) lies inside the rectangle at (x, y) of size w x h
		public static bool CheckHitPointRect(int px, int py, int x, int y, int w, int h)
		{
			return px >= x && px < x + w && py >= y && py < y + h;
		}

		// integer square root, rounded down
		public static long Sqrt(long value)
		{
			if (value <= 0)
			{
				return 0;
			}
			long r = (long)System.Math.Sqrt(value);
			while (r * r > value)
			{
				r--;
			}
			while ((r + 1) * (r + 1) <= value)
			{
				r++;
			}
			return r;
		}
	}
}
