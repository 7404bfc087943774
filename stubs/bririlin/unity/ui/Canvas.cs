// Stand-in for the maker's bririlin Canvas (bririlin.unity.ui): the screen the app shows.
// Keeps the key and keypad state and the touch state that the host feeds in; draws nothing.

using bririlin.unity.form;

namespace bririlin.unity.ui
{
	public class Canvas
	{
		private static Canvas instance_;

		public static Canvas GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new Canvas();
			}
			return instance_;
		}

		// last url the game asked to open (the host may print it)
		public static string LastUrl;

		// there is no browser: the address is kept for the host; true, it was handed on
		public static bool OpenBrowser(string url)
		{
			LastUrl = url;
			return true;
		}

		private int background_;
		private IApplication current_;
		private int pressed_;        // keys pressed since the last frame
		private int state_;          // keys down in this frame
		private int pulse_;
		private int repeat_;
		private int repeatInterval_ = 10;
		private int doubleInterval_ = 4;
		private bool linearFilter_ = true;
		private string softLabelL_ = string.Empty;
		private string softLabelR_ = string.Empty;

		// touch state fed by the host: a touch is down at (TouchX, TouchY)
		public bool TouchDown;
		public int TouchX;
		public int TouchY;

		// host: the back (end) key was pressed
		public bool BackPressed;

		public void SetBackground(int color)
		{
			background_ = color;
		}

		public void SetDisplayCurrent(IApplication app)
		{
			current_ = app;
		}

		// host: press keys (bit mask) for the next frame
		public void PressKey(int mask)
		{
			pressed_ |= mask;
		}

		// start of a frame: the keys pressed since the last one are down, newly (pulse and
		// repeat); the host only taps keys, so none is held over to the next frame
		internal void BeginFrame()
		{
			state_ = pressed_;
			pulse_ = pressed_;
			repeat_ = pressed_;
			pressed_ = 0;
		}

		public bool CheckKeyState(int mask)
		{
			return (state_ & mask) != 0;
		}

		public bool CheckKeyPulse(int mask)
		{
			return (pulse_ & mask) != 0;
		}

		public bool CheckKeyRepeat(int mask)
		{
			return (repeat_ & mask) != 0;
		}

		public int GetKeypadState()
		{
			return state_;
		}

		public void ClearKeyBuffer()
		{
			pulse_ = 0;
			repeat_ = 0;
			pressed_ = 0;
		}

		// takes the keys held now as already seen, so a held key gives no new pulse
		public void DecideKeyState()
		{
			pulse_ = 0;
			repeat_ = 0;
		}

		// the game presses a key itself
		public void KeyClick(int mask)
		{
			pressed_ |= mask;
		}

		public void SetKeyRepeatInterval(int frames)
		{
			repeatInterval_ = frames;
		}

		public void SetKeyDoubleInterval(int frames)
		{
			doubleInterval_ = frames < 1 ? 1 : frames;
		}

		public void SetLinearFilterEnable(bool enable)
		{
			linearFilter_ = enable;
		}

		public void SetSoftLabel(string left, string right, Image leftImage, Image rightImage)
		{
			softLabelL_ = left;
			softLabelR_ = right;
		}

		public string GetSoftLabelL()
		{
			return softLabelL_;
		}

		public string GetSoftLabelR()
		{
			return softLabelR_;
		}

		public void UpdateSoftLabel()
		{
			FormManagerBase fm = current_ != null ? current_.GetFormManager() : null;
			FormBase top = fm != null ? fm.GetTopForm() : null;
			if (top != null)
			{
				top.ApplySoftLabel();
			}
		}

		// blocking text entry: the host answers through InputPanel.Answer
		public string ImeOnBlock(string text, int mode, int type)
		{
			string ret = InputPanel.Answer != null ? InputPanel.Answer(string.Empty, text) : null;
			return ret != null ? ret : text;
		}
	}
}
