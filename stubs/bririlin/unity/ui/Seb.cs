// Stand-in for the maker's bririlin Seb (bririlin.unity.ui): an animated sprite set of a
// resource package. The art is a blank placeholder: every frame has one layer, one 16x16
// sprite of image 0. A sprite is {flags, image, srcX, srcY, width, height, offX, offY}.

namespace bririlin.unity.ui
{
	public class Seb
	{
		public const int FRAMES = 4;
		public const int SIZE = 16;

		private string name_;
		private int frame_;

		public Seb(string name)
		{
			name_ = name;
		}

		public string GetName()
		{
			return name_;
		}

		public int GetMaxFrame()
		{
			return FRAMES;
		}

		public int GetLayersNum()
		{
			return 1;
		}

		// advances the animation a frame
		public void Frame()
		{
			frame_ = (frame_ + 1) % FRAMES;
		}

		public int[] GetSprite(int frame, int layer)
		{
			return new int[] { 0, 0, 0, 0, SIZE, SIZE, 0, 0 };
		}

		public int[][] GetSprites(int frame)
		{
			return new int[][] { GetSprite(frame, 0) };
		}

		public DepthInfo[] GetDepthInfo(int frame, int step, int baseDepth)
		{
			DepthInfo di = new DepthInfo();
			di.depth = baseDepth;
			di.start = 0;
			di.length = GetLayersNum();
			return new DepthInfo[] { di };
		}

		public void Draw(Graphics g, float x, float y, Image[] imgs, int layer)
		{
			DrawFrame(g, x, y, imgs, frame_, layer);
		}

		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame, int layer)
		{
			int[] s = GetSprite(frame, layer < 0 ? 0 : layer);
			if (imgs != null && s[1] < imgs.Length)
			{
				g.DrawImage(imgs[s[1]], x + s[6], y + s[7], s[2], s[3], s[4], s[5]);
			}
		}
	}
}
