// Stand-in for the maker's bririlin TouchComponent (bririlin.unity.surface): a touch area
// registered while drawing: id, value, rectangle on screen and option.

namespace bririlin.unity.surface
{
	public class TouchComponent
	{
		public int id;
		public int value;
		public int x;
		public int y;
		public int w;
		public int h;
		public TouchOption option;
		public object owner;

		public bool Contains(int px, int py)
		{
			int l = x, t = y, r = x + w, b = y + h;
			if (option != null)
			{
				l -= option.marginLeft_;
				r += option.marginRight_;
				t -= option.marginTop_;
				b += option.marginBottom_;
			}
			return px >= l && px < r && py >= t && py < b;
		}
	}
}
