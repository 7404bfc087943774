// Stand-in for the maker's bririlin SoundBase (bririlin.unity.ui): one sound of a package.
// Silent: it keeps its state. A sound that does not loop has played to its end at once.

namespace bririlin.unity.ui
{
	public class SoundBase
	{
		public const int STATE_STOP = 0;
		public const int STATE_PLAY = 1;
		public const int STATE_PAUSE = 2;
		public const int STATE_END = 3;

		private int state_ = STATE_STOP;
		private int loop_;          // -1: endless
		private int soundType_;     // 0: music, 1: effect

		public int GetState()
		{
			return state_;
		}

		public void SetLoop(int loop)
		{
			loop_ = loop;
		}

		public void SetSoundType(int type)
		{
			soundType_ = type;
		}

		public int GetSoundType()
		{
			return soundType_;
		}

		public void Play()
		{
			state_ = loop_ != 0 ? STATE_PLAY : STATE_END;
		}

		public void Stop()
		{
			state_ = STATE_STOP;
		}
	}
}
