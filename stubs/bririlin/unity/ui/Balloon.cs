// Stand-in for the maker's bririlin Balloon (bririlin.unity.ui): a speech balloon with a short
// text. The balloon is not drawn; its text is handed to Graphics like any drawn string.

namespace bririlin.unity.ui
{
	public class Balloon
	{
		private string text_;
		private int color_;
		private int[] space_ = new int[4];
		public int FontSize = 12;
		public int TextColor;

		public Balloon(string text, int color)
		{
			text_ = text;
			color_ = color;
		}

		public void SetSpace(int left, int top, int right, int bottom, Image frame)
		{
			space_ = new int[] { left, top, right, bottom };
		}

		public void Draw(Graphics g, float x, float y)
		{
			int c = g.GetColor();
			g.SetColor(TextColor);
			g.DrawString(text_, x, y, Graphics.HCENTER);
			g.SetColor(c);
		}
	}
}
