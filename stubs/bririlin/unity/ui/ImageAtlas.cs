// Stand-in for the maker's bririlin ImageAtlas (bririlin.unity.ui): a texture the images are
// packed into. Blank: it only keeps its size and hint.

namespace bririlin.unity.ui
{
	public class ImageAtlas
	{
		private Image image_;
		private string hint_;

		public ImageAtlas(int width, int height)
		{
			image_ = new Image("atlas", width, height);
		}

		public Image GetImage()
		{
			return image_;
		}

		public void SetHint(string hint)
		{
			hint_ = hint;
		}

		public string GetHint()
		{
			return hint_;
		}

		// nothing is packed into a blank atlas
		public void GetAtlasInfo(out int areaSize, out int usingSize, out int usingAmount, out int amount, out int placedAmount)
		{
			areaSize = image_.GetWidth() * image_.GetHeight();
			usingSize = 0;
			usingAmount = 0;
			amount = 0;
			placedAmount = 0;
		}
	}
}
