// Stand-in for the maker's bririlin GamePad (bririlin.unity.ui): the on-screen pad overlay.
// The host has no pad on screen: it is hidden.

namespace bririlin.unity.ui
{
	public class GamePad
	{
		private static GamePad instance_;
		public bool hide_ = true;
		private int mode_;   // 0: off, 2: pad shown under the game

		public int GetMode()
		{
			return mode_;
		}

		// screen pixels per pad pixel
		public float GetScaleRatio()
		{
			return 1f;
		}

		public static GamePad GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new GamePad();
			}
			return instance_;
		}
	}
}
