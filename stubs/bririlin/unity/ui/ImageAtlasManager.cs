// Stand-in for the maker's bririlin ImageAtlasManager (bririlin.unity.ui): the atlases by index.

using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class ImageAtlasManager
	{
		private static ImageAtlasManager instance_;
		private List<ImageAtlas> atlases_ = new List<ImageAtlas>();

		public static ImageAtlasManager GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new ImageAtlasManager();
			}
			return instance_;
		}

		public void CreateImageAtlas(int index, int width, int height, Image.Format format, Image.Filter filter)
		{
			while (atlases_.Count <= index)
			{
				atlases_.Add(null);
			}
			atlases_[index] = new ImageAtlas(width, height);
		}

		public ImageAtlas GetAtlas(int index)
		{
			if (index < 0 || index >= atlases_.Count)
			{
				return null;
			}
			return atlases_[index];
		}

		public int GetAtlasCount()
		{
			return atlases_.Count;
		}
	}
}
