// Stand-in for the maker's bririlin TouchEffect (bririlin.unity.surface): a short effect shown
// where the screen was touched. Nothing is drawn; it lives its frames and carries an argument.

namespace bririlin.unity.surface
{
	public class TouchEffect
	{
		public int type_;
		public int x_;
		public int y_;
		public int life_;
		public object arg_;

		public TouchEffect(int type, int x, int y, int life, object arg)
		{
			type_ = type;
			x_ = x;
			y_ = y;
			life_ = life;
			arg_ = arg;
		}
	}
}
