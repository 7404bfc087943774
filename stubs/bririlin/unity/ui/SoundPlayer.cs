// Stand-in for the maker's bririlin SoundPlayer (bririlin.unity.ui): the sound channels
// (0 music, 1 effects). Silent: it keeps volume, mute and what each channel plays.

namespace bririlin.unity.ui
{
	public class SoundPlayer
	{
		private static SoundPlayer instance_;
		private int[] volume_ = { 255, 255 };
		private bool[] mute_ = new bool[2];
		private SoundBase[] playing_ = new SoundBase[2];

		public static SoundPlayer GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new SoundPlayer();
			}
			return instance_;
		}

		public void SetVolume(int channel, int volume)
		{
			volume_[channel] = volume;
		}

		public void SetMute(int channel, bool mute)
		{
			mute_[channel] = mute;
		}

		// plays the sound on the channel of its type (music or effect)
		public void Play(SoundBase sound)
		{
			int ch = sound.GetSoundType() == 0 ? 0 : 1;
			if (playing_[ch] != null && playing_[ch] != sound)
			{
				playing_[ch].Stop();
			}
			playing_[ch] = sound;
			sound.Play();
		}

		// the sound the channel plays (null when none)
		public SoundBase GetPlaying(int channel)
		{
			return playing_[channel];
		}

		public void Stop(int channel)
		{
			if (playing_[channel] != null)
			{
				playing_[channel].Stop();
				playing_[channel] = null;
			}
		}
	}
}
