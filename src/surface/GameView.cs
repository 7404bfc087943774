using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.surface;

namespace surface
{
	// the game's screen: its size, and the touch areas the forms register while drawing.
	// The areas of one frame are checked against the touch just before the next update of
	// the form that drew them (FormManagerBase.TouchCheck): press, drag and release go to
	// OnTouchEvent; a release inside the area the touch began in is a click, and a click not
	// taken by OnTouchEvent sets the area's value (SetTouchValue), or presses a key when the
	// value is a key id.
	public class GameView
	{
		// key ids (a touch value below 32 presses the key 1 << id)
		public const int KEYID_LEFT = 16;
		public const int KEYID_UP = 17;
		public const int KEYID_RIGHT = 18;
		public const int KEYID_DOWN = 19;
		public const int KEYID_SELECT = 20;
		public const int KEYID_SOFT1 = 21;
		public const int KEYID_SOFT2 = 22;

		private static GameView instance_;

		private List<TouchComponent> touches_ = new List<TouchComponent>();
		private List<TouchEffect> effects_ = new List<TouchEffect>();
		private TouchComponent firstTouch_;
		private TouchComponent cameraTouch_;
		private bool wasDown_;
		private int lastX_;
		private int lastY_;
		private int drawFrame_ = -1;
		private FormBase lastTapForm_;
		private int lastTapValue_;

		private GameView()
		{
			FormManagerBase.TouchCheck = Update;
		}

		public static GameView GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new GameView();
			}
			return instance_;
		}

		public int GetGameWidth()
		{
			return IApplication.GetCurrentApp().GetViewportWidth();
		}

		public int GetGameHeight()
		{
			return IApplication.GetCurrentApp().GetViewportHeight();
		}

		// screen pixels per game pixel
		public float GetScaleRatio()
		{
			return 1f;
		}

		// the touch now held began on the area with this id
		public bool CheckFirstTouch(int id)
		{
			return firstTouch_ != null && firstTouch_.id == id && Canvas.GetInstance().TouchDown;
		}

		public void ClearTouchComponent()
		{
			touches_.Clear();
		}

		// an effect where the screen was touched; life -1 lasts until the touch is released
		public TouchEffect AddEffect(int type, int x, int y, int life, object arg)
		{
			TouchEffect eff = new TouchEffect(type, x, y, life, arg);
			effects_.Add(eff);
			return eff;
		}

		// the whole screen, pressing SELECT
		public static void AddTouch(int id)
		{
			AddTouch(id, TouchOption.Create());
		}

		public static void AddTouch(int id, TouchOption option)
		{
			GameView view = GetInstance();
			view.Add(id, 0, 0, view.GetGameWidth(), view.GetGameHeight(), KEYID_SELECT, option);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h)
		{
			AddTouch(g, id, x, y, w, h, KEYID_SELECT, TouchOption.Create());
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value)
		{
			AddTouch(g, id, x, y, w, h, value, TouchOption.Create());
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			GetInstance().Add(id, x + g.GetOriginX(), y + g.GetOriginY(), w, h, value, option);
		}

		// the area of a sprite frame drawn at (x, y)
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value)
		{
			int[] s = seb.GetSprite(frame, 0);
			AddTouch(g, id, x + s[6], y + s[7], s[4], s[5], value, TouchOption.Create());
		}

		private void Add(int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			if (drawFrame_ != Graphics.GetFrameCount())
			{
				// first area of a new frame: the last frame's areas are gone
				drawFrame_ = Graphics.GetFrameCount();
				touches_.Clear();
			}
			TouchComponent c = new TouchComponent();
			c.id = id;
			c.x = x;
			c.y = y;
			c.w = w;
			c.h = h;
			c.value = value;
			c.option = option;
			FormManagerBase fm = IApplication.GetCurrentApp().GetFormManager();
			c.owner = fm != null ? fm.GetCurrentForm() : null;
			touches_.Add(c);
		}

		// checks the host's touch against the areas the form drew last frame
		public void Update(FormBase form)
		{
			Canvas cvs = Canvas.GetInstance();
			bool down = cvs.TouchDown;
			int x = cvs.TouchX;
			int y = cvs.TouchY;
			for (int i = effects_.Count - 1; i >= 0; --i)
			{
				TouchEffect eff = effects_[i];
				if (eff.life_ >= 0 && --eff.life_ <= 0 || eff.life_ < 0 && !down)
				{
					effects_.RemoveAt(i);
				}
			}
			if (down && !wasDown_)
			{
				firstTouch_ = Find(form, x, y);
				if (firstTouch_ != null)
				{
					Send(form, firstTouch_, TouchEvent.PRESS, x, y, 0, 0);
					Scroll(form, firstTouch_, y);
				}
				// a place of the build list (type 1310720) lies on the park's camera area (id 17): the camera
				// gets the touch too, as the list scrolls and chooses through it (OnTouchCamera)
				cameraTouch_ = firstTouch_ != null && (firstTouch_.value & -65536) == 1310720 ? Find(form, x, y, 17) : null;
				if (cameraTouch_ != null)
				{
					Send(form, cameraTouch_, TouchEvent.PRESS, x, y, 0, 0);
				}
			}
			else if (down && wasDown_)
			{
				if (firstTouch_ != null && firstTouch_.option != null && firstTouch_.option.IsDrag()
					&& (x != lastX_ || y != lastY_))
				{
					float dx = firstTouch_.option.dragX_ != 0 ? x - lastX_ : 0;
					float dy = firstTouch_.option.dragY_ != 0 ? y - lastY_ : 0;
					Send(form, firstTouch_, TouchEvent.DRAG, x, y, dx, dy);
				}
				if (firstTouch_ != null && y != lastY_)
				{
					Scroll(form, firstTouch_, y);
				}
				if (cameraTouch_ != null && (x != lastX_ || y != lastY_))
				{
					Send(form, cameraTouch_, TouchEvent.DRAG, x, y, x - lastX_, y - lastY_);
				}
			}
			else if (!down && wasDown_)
			{
				TouchComponent c = firstTouch_;
				firstTouch_ = null;
				if (c != null)
				{
					Send(form, c, TouchEvent.RELEASE, x, y, 0, 0);
					if (c.Contains(x, y) && Send(form, c, TouchEvent.CLICK, x, y, 0, 0))
					{
						Tap(form, c);
					}
				}
				if (cameraTouch_ != null)
				{
					Send(form, cameraTouch_, TouchEvent.RELEASE, x, y, 0, 0);
					cameraTouch_ = null;
				}
			}
			wasDown_ = down;
			lastX_ = x;
			lastY_ = y;
		}

		// the areas drawn in the last frame (the host's screen command lists them)
		internal List<TouchComponent> GetTouches()
		{
			return drawFrame_ == Graphics.GetFrameCount() ? touches_ : new List<TouchComponent>();
		}

		// the top-most area of the form under the point (of the given id, when one is given)
		private TouchComponent Find(FormBase form, int x, int y, int id = -1)
		{
			if (drawFrame_ != Graphics.GetFrameCount())
			{
				// nothing was registered in the last frame drawn
				return null;
			}
			for (int i = touches_.Count - 1; i >= 0; --i)
			{
				TouchComponent c = touches_[i];
				if (c.owner == form && (id < 0 || c.id == id) && c.Contains(x, y))
				{
					return c;
				}
			}
			return null;
		}

		private bool Send(FormBase form, TouchComponent c, int type, int x, int y, float dx, float dy)
		{
			TouchEvent e = new TouchEvent();
			e.component = c;
			e.type = type;
			e.x = x;
			e.y = y;
			e.dx = dx;
			e.dy = dy;
			return form.OnTouchEvent(e);
		}

		// a scroll bar held at y: the position along the bar goes to the bar's touch type
		private void Scroll(FormBase form, TouchComponent c, int y)
		{
			if (c.option == null || c.option.values_ == null || c.option.values_.Length < 3)
			{
				return;
			}
			int count = c.option.values_[1];
			if (count <= 0)
			{
				return;
			}
			int pos = c.h > 0 ? (y - c.y) * count / c.h : 0;
			pos = pos < 0 ? 0 : (pos >= count ? count - 1 : pos);
			int type = c.option.values_[2];
			form.SetTouchValue(type, pos);
		}

		private void Tap(FormBase form, TouchComponent c)
		{
			if (c.value >= 0 && c.value < 32)
			{
				// value 0: the area is a select button (the title's start)
				Canvas.GetInstance().KeyClick(1 << (c.value == 0 ? KEYID_SELECT : c.value));
			}
			else if ((c.value & -65536) == 131072 && form == lastTapForm_ && c.value == lastTapValue_)
			{
				// a list row (type 131072) tapped again is chosen: select
				Canvas.GetInstance().KeyClick(1 << KEYID_SELECT);
			}
			else
			{
				form.SetTouchValue(c.value, c.value & 0xFFFF);
			}
			lastTapForm_ = form;
			lastTapValue_ = c.value;
			if (c.option != null)
			{
				foreach (int v in c.option.extendValues_)
				{
					form.SetTouchValue(v, v & 0xFFFF);
				}
			}
		}
	}
}
