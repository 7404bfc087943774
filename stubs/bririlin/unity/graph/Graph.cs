// Stand-in for the maker's bririlin Graph (bririlin.unity.graph): easing curves.

namespace bririlin.unity.graph
{
	public class Graph
	{
		// value between from and to at frame of length frames; the curve is sin(t * angle)
		// scaled to reach 1 at the end (90: ease out, over 90: overshoot, small: nearly linear)
		public static int Easing(int from, int to, int length, int frame, int angle)
		{
			if (length <= 0 || frame >= length)
			{
				return to;
			}
			if (frame <= 0)
			{
				return from;
			}
			double t = (double)frame / length;
			double end = System.Math.Sin(angle * System.Math.PI / 180.0);
			double r = t;
			if (System.Math.Abs(end) > 0.0001)
			{
				r = System.Math.Sin(t * angle * System.Math.PI / 180.0) / end;
			}
			return from + (int)((to - from) * r);
		}
	}
}
