// Stand-in for the maker's bririlin ResourceManager (bririlin.unity.ui): an image or sound
// package (img, seb, sound). The art is blank: loading any package gives placeholder images,
// sprite sets and silent sounds; drawing draws nothing.

namespace bririlin.unity.ui
{
	public class ResourceManager
	{
		public const int SEBS = 512;
		public const int IMAGES = 256;
		public const int SOUNDS = 64;

		public Image[] img = new Image[0];
		public Seb[] seb = new Seb[0];
		public SoundBase[] sound = new SoundBase[0];
		private int recordNameBits_;

		public ResourceManager(object a, object b, object c, object d, object e, object f, object h)
		{
		}

		public ResourceManager SetRecordNameBits(int bits)
		{
			recordNameBits_ = bits;
			return this;
		}

		// flags: 1 images and sprites, 2 sounds
		public void Load(byte[] data, int flags)
		{
			if ((flags & 1) != 0)
			{
				img = new Image[IMAGES];
				for (int i = 0; i < img.Length; ++i)
				{
					img[i] = new Image("img" + i, Seb.SIZE, Seb.SIZE);
				}
				seb = new Seb[SEBS];
				for (int i = 0; i < seb.Length; ++i)
				{
					seb[i] = new Seb("seb" + i);
				}
			}
			if ((flags & 2) != 0)
			{
				sound = new SoundBase[SOUNDS];
				for (int i = 0; i < sound.Length; ++i)
				{
					sound[i] = new SoundBase();
				}
			}
		}

		// a package stored under a name
		public void Load(string name, int flags)
		{
			Load((byte[])null, flags);
		}

		// loading in the background: done at once
		public void LoadStart(byte[] data, int flags)
		{
			Load(data, flags);
		}

		public void Dispose()
		{
			Dispose(false);
		}

		public void Dispose(bool keep)
		{
			img = new Image[0];
			seb = new Seb[0];
			foreach (SoundBase s in sound)
			{
				if (s != null)
				{
					s.Stop();
				}
			}
			sound = new SoundBase[0];
		}

		public void DrawSeb(Graphics g, float x, float y, int sebId)
		{
			DrawSeb(g, x, y, sebId, 0);
		}

		public void DrawSeb(Graphics g, float x, float y, int sebId, int frame)
		{
			DrawSeb(g, x, y, sebId, frame, -1);
		}

		public void DrawSeb(Graphics g, float x, float y, int sebId, int frame, int layer)
		{
			if (sebId >= 0 && sebId < seb.Length)
			{
				seb[sebId].DrawFrame(g, x, y, img, frame, layer);
			}
		}

		public void DrawSeb(Graphics g, float x, float y, Seb s, Image[] imgs, int frame)
		{
			s.DrawFrame(g, x, y, imgs, frame, -1);
		}
	}
}
