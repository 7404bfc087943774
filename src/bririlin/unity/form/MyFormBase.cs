using bririlin.unity.ui;
using bririlin.unity.util;
using form;
using main;
using surface;

namespace bririlin.unity.form
{
	// the base of every form of the game: the shared objects (app data, canvas, view, form
	// manager, pad, app), dialog and result, soft labels, windows with their inner box, and
	// text helpers
	public class MyFormBase : FormBase
	{
		// DrawWindow result indices
		public const int WNDRET_LEFT = 0;
		public const int WNDRET_TOP = 1;
		public const int WNDRET_RIGHT = 2;
		public const int WNDRET_BOTTOM = 3;
		public const int WNDRET_BOX_LEFT = 4;
		public const int WNDRET_BOX_TOP = 5;
		public const int WNDRET_BOX_RIGHT = 6;
		public const int WNDRET_BOX_BOTTOM = 7;
		public const int WNDRET_BOX_WIDTH = 8;
		public const int WNDRET_BOX_END = 9;

		// DrawWindow flags
		public const int WNDFLAG_BOX = 1;
		public const int WNDFLAG_LEFT_ARW = 2;
		public const int WNDFLAG_RIGHT_ARW = 4;

		private const int WINDOW_TITLE_HEIGHT = 15;
		private const int DEFAULT_FONT_SIZE = 12;

		private AppData apdatCache_;
		public Canvas canvas_;
		public GameView view_;
		public FormManager formMan_;
		public GamePad pad_;
		public IApplication app_;
		public SubForm dialog_;
		public int result_;

		// touch drag of the lists and the map
		public int oldEx = int.MaxValue;
		public int newEx = int.MaxValue;
		public bool nowSlideDone_;
		public bool nowSlideReduce_;
		public bool notDragNow_;
		public bool enableListDrag_ = true;

		public MyFormBase(int id)
			: base(id)
		{
			canvas_ = Canvas.GetInstance();
			view_ = GameView.GetInstance();
			formMan_ = FormManager.GetInstance();
			pad_ = GamePad.GetInstance();
			app_ = IApplication.GetCurrentApp();
		}

		// taken when first used: forms may be made while AppData itself is being made
		public AppData apdat_
		{
			get
			{
				if (apdatCache_ == null)
				{
					apdatCache_ = AppData.GetInstance();
				}
				return apdatCache_;
			}
			set
			{
				apdatCache_ = value;
			}
		}

		// a button was pressed while the window is selected; true when it was handled
		public virtual bool CheckMainWindow()
		{
			return false;
		}

		// this form is the one the player works with now
		public bool Active()
		{
			return formMan_.GetTopForm() == this;
		}

		// the settings (設定変更, SubForm.CONFIG_VALUES): screen quality (0 = 描画優先), game speed
		// (saveDataEx_[20]: 1 普通, 2 高速; the value is 1 for 普通), BGM and sound-effect volume (0-5)
		public override int GetTouchValue(int type, int index)
		{
			switch (type & -65536)
			{
			case 393216:
				return apdat_.sysSave_.ints[17];
			case 458752:
				return 2 - GameForm.saveDataEx_[GameForm.SAVE_DATA_EX_GAMESPEED];
			case 524288:
				return apdat_.sysSave_.ints[3];
			case 589824:
				return apdat_.sysSave_.ints[4];
			default:
				return base.GetTouchValue(type, index);
			}
		}

		public override void SetTouchValue(int type, int value)
		{
			switch (type & -65536)
			{
			case 393216:
				apdat_.sysSave_.ints[17] = value;
				break;
			case 458752:
				GameForm.saveDataEx_[GameForm.SAVE_DATA_EX_GAMESPEED] = 2 - value;
				break;
			case 524288:
			case 589824:
				int channel = (type & -65536) == 524288 ? 0 : 1;
				apdat_.sysSave_.ints[3 + channel] = value;
				SoundPlayer.GetInstance().SetVolume(channel, value * 51);
				SoundPlayer.GetInstance().SetMute(channel, value == 0);
				break;
			default:
				base.SetTouchValue(type, value);
				break;
			}
		}

		// shows a message over this form
		public bool Push(string message)
		{
			return Push(SubForm.MakeDialog(message));
		}

		// asks the player with the tab-separated buttons over this form; the answer is dialog_.result_
		public bool Push(string message, string buttons)
		{
			dialog_ = SubForm.MakeDialog(message, buttons);
			return Push(dialog_);
		}

		// soft labels by index of AppData.softLabels_
		public virtual void SetSoftLabel(int left, int right)
		{
			SetSoftLabel(AppData.softLabels_[left], AppData.softLabels_[right], null, null);
		}

		public void SetSoftLabel(string left, string right)
		{
			SetSoftLabel(left, right, null, null);
		}

		// ---- text ----
		public static string LT(string text)
		{
			return Language.LT(text, null);
		}

		// text with <0>, <1>... replaced by the tab-separated args
		public static string LT(string text, string args)
		{
			return Language.LT(text, args);
		}

		// text with <0> replaced by the number (an empty text gives the number)
		public static string LT(string text, long value)
		{
			if (text == null || text.Length == 0)
			{
				return string.Empty + value;
			}
			return Language.LT(text, string.Empty + value);
		}

		public static bool Jp()
		{
			string code = Language.GetLanguageCode();
			return code != null && code.StartsWith("ja");
		}

		// font for a layout "size,offsetX,offsetY" (each may be empty; offsets may have a sign)
		public static Font LF(string layout)
		{
			string[] parts = layout.Split(',');
			Font f = new Font(ParseLayoutValue(parts, 0, DEFAULT_FONT_SIZE));
			f.OffsetX = ParseLayoutValue(parts, 1, 0);
			f.OffsetY = ParseLayoutValue(parts, 2, 0);
			return f;
		}

		private static int ParseLayoutValue(string[] parts, int index, int def)
		{
			if (index >= parts.Length || parts[index].Trim().Length == 0)
			{
				return def;
			}
			return int.Parse(parts[index].Trim().TrimStart('+'));
		}

		// the number right-aligned in digits columns
		public static string Format(int value, int digits)
		{
			return StringUtil.FormatString(string.Empty + value, digits, ' ');
		}

		public static string Comma(long value)
		{
			return AppData.CommaSeparate(value);
		}

		public static string YEN(long value)
		{
			return AppData.CommaSeparate(value) + AppData.YEN_STR_LAN;
		}

		// ---- windows ----
		// a window of w x h in the middle of the 240 x 240 area with a title bar; the inner box
		// is boxSide in from the sides, boxTop below the title bar and boxBottom above the foot
		public int[] DrawWindow(Graphics g, int w, int h, string title, int boxSide, int boxTop, int boxBottom, int flags)
		{
			return DrawWindow(g, w, h, title, boxSide, boxTop, boxBottom, flags, 0, 0);
		}

		// the page/total is added to the title and arrows to the other pages are shown
		public int[] DrawWindow(Graphics g, int w, int h, string title, int boxSide, int boxTop, int boxBottom, int flags, int page, int total)
		{
			if (total > 1)
			{
				title = title + " " + (page + 1) + "/" + total;
				if (page > 0)
				{
					flags |= WNDFLAG_LEFT_ARW;
				}
				if (page < total - 1)
				{
					flags |= WNDFLAG_RIGHT_ARW;
				}
			}
			int[] ret = GetWindowRect(w, h, boxSide, boxTop, boxBottom);
			apdat_.DrawWindow(g, w, h, 0, title);
			DrawWindowParts(g, ret, flags);
			return ret;
		}

		// as DrawWindow; the window is dimmed behind by alpha
		public int[] DrawWindow2(Graphics g, int w, int h, string title, int boxSide, int boxTop, int boxBottom, int alpha, int flags)
		{
			int[] ret = GetWindowRect(w, h, boxSide, boxTop, boxBottom);
			int c = g.GetColor();
			g.SetColor(0, 0, 0, alpha);
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetColor(c);
			apdat_.DrawWindow(g, w, h, 0, title);
			DrawWindowParts(g, ret, flags);
			return ret;
		}

		private static int[] GetWindowRect(int w, int h, int boxSide, int boxTop, int boxBottom)
		{
			int[] ret = new int[WNDRET_BOX_END];
			ret[WNDRET_LEFT] = (240 - w) / 2;
			ret[WNDRET_TOP] = 120 - h / 2 + WINDOW_TITLE_HEIGHT;
			ret[WNDRET_RIGHT] = ret[WNDRET_LEFT] + w;
			ret[WNDRET_BOTTOM] = ret[WNDRET_TOP] + h - WINDOW_TITLE_HEIGHT;
			ret[WNDRET_BOX_LEFT] = ret[WNDRET_LEFT] + boxSide;
			ret[WNDRET_BOX_TOP] = ret[WNDRET_TOP] + boxTop;
			ret[WNDRET_BOX_RIGHT] = ret[WNDRET_RIGHT] - boxSide;
			ret[WNDRET_BOX_BOTTOM] = ret[WNDRET_BOTTOM] - boxBottom;
			ret[WNDRET_BOX_WIDTH] = ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT];
			return ret;
		}

		// the inner box and the page arrows (touching them presses left / right)
		private void DrawWindowParts(Graphics g, int[] ret, int flags)
		{
			if ((flags & WNDFLAG_BOX) != 0)
			{
				apdat_.DrawBox(g, ret[WNDRET_BOX_LEFT], ret[WNDRET_BOX_TOP], ret[WNDRET_BOX_RIGHT], ret[WNDRET_BOX_BOTTOM]);
			}
			int arrowY = ret[WNDRET_TOP] - WINDOW_TITLE_HEIGHT / 2;
			if ((flags & WNDFLAG_LEFT_ARW) != 0)
			{
				apdat_.resCom_.DrawSeb(g, ret[WNDRET_LEFT] + 4, arrowY, 55, 3);
				GameView.AddTouch(g, 1, ret[WNDRET_LEFT] + 4, arrowY, apdat_.resCom_.seb[55], 3, GameView.KEYID_LEFT);
			}
			if ((flags & WNDFLAG_RIGHT_ARW) != 0)
			{
				apdat_.resCom_.DrawSeb(g, ret[WNDRET_RIGHT] - 20, arrowY, 55, 2);
				GameView.AddTouch(g, 1, ret[WNDRET_RIGHT] - 20, arrowY, apdat_.resCom_.seb[55], 2, GameView.KEYID_RIGHT);
			}
		}

		// line for a heading at the top of a window's inner box
		public static int GetBoxHeaderY(int boxTop)
		{
			return boxTop + 4;
		}

		// line for the buttons under a window's inner box
		public static int GetBoxFooterY(int boxBottom)
		{
			return boxBottom + 4;
		}
	}
}
