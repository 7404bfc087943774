// Stand-in for the maker's bririlin Image (bririlin.unity.ui): a blank placeholder picture
// with a name and a size; nothing is decoded.

namespace bririlin.unity.ui
{
	public class Image
	{
		public enum Format
		{
			Default,
			ARGB32,
		}

		public enum Filter
		{
			Default,
		}

		private string name_;
		private int width_;
		private int height_;

		public Image(string name, int width, int height)
		{
			name_ = name;
			width_ = width;
			height_ = height;
		}

		// a picture from file data: a blank placeholder of a fixed size
		public static Image Load(byte[] data, Format format, Filter filter)
		{
			if (data == null)
			{
				return null;
			}
			return new Image("image", 32, 32);
		}

		public string GetName()
		{
			return name_;
		}

		public int GetWidth()
		{
			return width_;
		}

		public int GetHeight()
		{
			return height_;
		}
	}
}
