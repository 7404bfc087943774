// Stand-in for the maker's bririlin TouchOption (bririlin.unity.surface): how a touch area
// reacts: flags, drag in x and/or y, and extra margins around the area.

namespace bririlin.unity.surface
{
	public class TouchOption
	{
		public int flag_;
		public int dragX_;
		public int dragY_;
		public int marginLeft_;
		public int marginRight_;
		public int marginTop_;
		public int marginBottom_;
		public object arg_;
		public int[] values_;
		public int[] extendValues_ = new int[0];

		public static TouchOption Create()
		{
			return new TouchOption();
		}

		public static TouchOption Create(int flag)
		{
			TouchOption o = new TouchOption();
			o.flag_ = flag;
			return o;
		}

		// a scroll bar: {position, count, touch type set while it is dragged}
		public static TouchOption Create(int[] values)
		{
			TouchOption o = new TouchOption();
			o.values_ = values;
			return o;
		}

		public static TouchOption Drag(int x, int y)
		{
			TouchOption o = new TouchOption();
			o.dragX_ = x;
			o.dragY_ = y;
			return o;
		}

		public TouchOption Flag(int flag)
		{
			flag_ |= flag;
			return this;
		}

		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			marginLeft_ = left;
			marginRight_ = right;
			marginTop_ = top;
			marginBottom_ = bottom;
			return this;
		}

		// an argument kept with the area
		public TouchOption Arg(object arg)
		{
			arg_ = arg;
			return this;
		}

		// more touch values set together with the area's own value
		public TouchOption ExtendValues(params int[] values)
		{
			extendValues_ = values;
			return this;
		}

		public bool IsDrag()
		{
			return dragX_ != 0 || dragY_ != 0;
		}
	}
}
