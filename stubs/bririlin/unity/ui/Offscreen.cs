// Stand-in for the maker's bririlin Offscreen (bririlin.unity.ui): a picture drawn once and
// reused (the map's still parts). No pixels: rendering runs the game's render method on a
// Graphics of its own; the picture is a blank placeholder.

namespace bririlin.unity.ui
{
	public class Offscreen
	{
		public delegate bool MultiRenderMethod(Graphics g, Offscreen offscreen, int id);

		private Image image_;
		private Graphics g_ = new Graphics();
		private bool empty_ = true;
		private int offsetX_;
		private int offsetY_;

		public Offscreen(int width, int height)
		{
			image_ = new Image("offscreen", width, height);
		}

		public Image Image
		{
			get { return image_; }
		}

		public bool IsEmpty
		{
			get { return empty_; }
		}

		public void SetStaticsTransform(int x, int y, int z, float scaleX, float scaleY)
		{
			offsetX_ = x;
			offsetY_ = y;
		}

		// renders the still part with the given id
		public void RenderMultiStatics(int id, MultiRenderMethod method)
		{
			g_.SetOrigin(offsetX_, offsetY_);
			method(g_, this, id);
			empty_ = false;
		}

		public void Dispose()
		{
			empty_ = true;
		}
	}
}
