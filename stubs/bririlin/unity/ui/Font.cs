// Stand-in for the maker's bririlin Font (bririlin.unity.ui): a font size with text metrics
// worked out from the characters (full-width ones are one size wide, others half a size).
// OffsetX/OffsetY move the strings drawn with it (a layout font from MyFormBase.LF).

namespace bririlin.unity.ui
{
	public class Font
	{
		private int size_;
		public int OffsetX;
		public int OffsetY;

		public Font(int size)
		{
			size_ = size;
		}

		public void SetSize(int size, bool keep)
		{
			size_ = size;
		}

		public int GetSize()
		{
			return size_;
		}

		public int GetHeight()
		{
			return size_;
		}

		public float StringWidthF(string s)
		{
			if (s == null)
			{
				return 0f;
			}
			float w = 0f;
			foreach (char c in s)
			{
				if (c == '\n' || c == '\r')
				{
					continue;
				}
				bool half = c < 0x2E80 || (c >= 0xFF61 && c <= 0xFF9F);
				w += half ? size_ / 2f : size_;
			}
			return w;
		}

		public int StringWidth(string s)
		{
			return (int)StringWidthF(s);
		}
	}
}
