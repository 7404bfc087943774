// Stand-in for the maker's bririlin TouchEvent (bririlin.unity.surface): one touch event on
// a touch area. type: 0 press, 8 drag, 1 release, 5 click (released where pressed), 12 pinch.

namespace bririlin.unity.surface
{
	public class TouchEvent
	{
		public const int PRESS = 0;
		public const int RELEASE = 1;
		public const int CLICK = 5;
		public const int DRAG = 8;
		public const int PINCH = 12;

		public TouchComponent component;
		public int type;
		public int x;
		public int y;
		public float dx;
		public float dy;
		public int pinch;
	}
}
