/*
 * Has two halves: static DrawButton and OnTouchEvent, which another form uses to show a language
 * button and open the chooser, and the form instance, which is the chooser itself. DrawButton
 * remembers the touch id and callback of the last button drawn, and OnTouchEvent opens the chooser
 * with that callback when that id is released. The chooser starts on the current language and
 * moves by keys or taps. On select it sets the language, pops itself, and then calls the callback.
 */
using System;
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.util;
using main;
using GameView = surface.GameView;

namespace system.form
{
	/// <summary>
	/// 言語の選択。
	/// 他のフォーム (タイトル) が DrawButton で言語ボタンを出し、OnTouchEvent でその押下を渡すと、
	/// このフォームが開きます。言語を選ぶと切り替えて閉じ、ボタンを出したフォームの処理 (onChanged) を呼びます。
	/// </summary>
	public class LanguageForm : MyFormBase
	{
		public const int FORMID_LANGUAGE = 902;

		/// <summary>
		/// A row's touch value carries this type in the high 16 bits and the row index in the low
		/// bits, and the touch value methods mask off the low bits to recognize it.
		/// </summary>
		private const int TOUCH_SELECT = 131072;

		private const int BUTTON_W = 64;
		private const int BUTTON_H = 18;
		private const int ROW_H = 24;

		/// <summary>
		/// CODES and NAMES are parallel arrays, so index i names language i, and both must keep the
		/// same length and order.
		/// </summary>
		private static readonly string[] CODES = { "ja-JP", "en-US", "zh-CN" };
		private static readonly string[] NAMES = { "日本語", "English", "简体中文" };

		// 言語ボタン (最後に描いたもの)
		private static int buttonTouchId_ = -1;
		private static Action buttonAction_;

		private Action onChanged_;
		private int select_;

		public LanguageForm(Action onChanged)
			: base(FORMID_LANGUAGE)
		{
			onChanged_ = onChanged;
		}

		/// <summary>
		/// 画面の右上に言語ボタンを描く
		/// touchId はボタンのタッチID (呼ぶフォームが自分のタッチと重ならない番号を渡す)
		/// onChanged は言語を切り替えた後に呼ばれます。
		/// </summary>
		public static void DrawButton(Graphics g, Action onChanged, int touchId)
		{
			buttonTouchId_ = touchId;
			buttonAction_ = onChanged;
			// Placed for a 240-wide screen: 240 - 64 - 2 = 174, so the button spans x 174 to 238.
			int x = 240 - BUTTON_W - 2;
			int y = 2;
			g.SetColor(255, 255, 255);
			g.FillRect(x, y, BUTTON_W, BUTTON_H);
			g.SetColor(43, 43, 43);
			g.DrawRect(x, y, BUTTON_W, BUTTON_H);
			g.DrawString("Language", x + BUTTON_W / 2, y + 3, Graphics.HCENTER);
			// Returning false for this id in OnTouchEvent keeps a click on it from reaching
			// GameView's tap, where value 0 would press SELECT.
			GameView.AddTouch(g, touchId, x, y, BUTTON_W, BUTTON_H, 0);
		}

		/// <summary>
		/// 言語ボタンが押されたら言語選択を開く
		/// 押されたのが言語ボタンなら処理済みとしてfalse、それ以外はtrue
		/// </summary>
		public static new bool OnTouchEvent(TouchEvent e)
		{
			if (e.component == null || e.component.id != buttonTouchId_)
			{
				return true;
			}
			if (e.type == TouchEvent.RELEASE)
			{
				// The chooser opens only on release; press and drag of the button are also marked
				// handled by the false result.
				AppData.GetInstance().Push(new LanguageForm(buttonAction_));
			}
			return false;
		}

		public override string ToString()
		{
			return "LanguageForm";
		}

		public override bool Init()
		{
			base.Init();
			// An unknown current code gives -1, so the cursor falls back to the first entry.
			select_ = Array.IndexOf(CODES, Language.GetLanguageCode());
			if (select_ < 0)
			{
				select_ = 0;
			}
			return true;
		}

		public override bool Update()
		{
			base.Update();
			if (canvas_.CheckKeyRepeat(131072))
			{
				// Adding the length before the modulo keeps the index from going negative: from 0,
				// (0 - 1 + 3) % 3 = 2 wraps to the last entry.
				select_ = (select_ - 1 + CODES.Length) % CODES.Length;
			}
			else if (canvas_.CheckKeyRepeat(524288))
			{
				select_ = (select_ + 1) % CODES.Length;
			}
			else if (canvas_.CheckKeyPulse(1048576))
			{
				// The language is set before onChanged_ runs, so the callback sees the new code.
				Language.SetLanguageCode(CODES[select_]);
				Pop();
				if (onChanged_ != null)
				{
					onChanged_();
				}
			}
			else if (apdat_.IsPushSoftLabel(1))
			{
				// Soft label 1 closes the chooser without changing the language or calling the
				// callback.
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			int w = 160;
			// With three languages, h = 24 * 3 + 30 = 102, so on a 240 square the box's top-left
			// corner is at (40, 69).
			int h = ROW_H * CODES.Length + 30;
			int x = (240 - w) / 2;
			int y = (240 - h) / 2;
			g.SetColor(255, 255, 255);
			g.FillRect(x, y, w, h);
			g.SetColor(43, 43, 43);
			g.DrawRect(x, y, w, h);
			g.DrawString("Language", x + w / 2, y + 6, Graphics.HCENTER);
			for (int i = 0; i < CODES.Length; i++)
			{
				// Rows start 24 below the box top, at y 93, 117 and 141.
				int rowY = y + 24 + ROW_H * i;
				if (i == select_)
				{
					g.SetColor(200, 200, 255);
					g.FillRect(x + 6, rowY, w - 12, ROW_H - 4);
				}
				g.SetColor(30, 30, 30);
				g.DrawString(NAMES[i], x + w / 2, rowY + 3, Graphics.HCENTER);
				// In GameView a first tap on a row sets select_ through SetTouchValue, and a
				// second tap on the same row presses SELECT, which confirms it.
				GameView.AddTouch(g, 3, x + 6, rowY, w - 12, ROW_H - 4, TOUCH_SELECT | i);
			}
		}

		public override int GetTouchValue(int type, int index)
		{
			// Masking through long keeps only the high bits: 131073 & -65536 gives 131072, the row
			// type.
			type = (int)((long)type & -65536L);
			if (TOUCH_SELECT != type)
			{
				return base.GetTouchValue(type, index);
			}
			return select_;
		}

		public override void SetTouchValue(int type, int value)
		{
			type = (int)((long)type & -65536L);
			if (TOUCH_SELECT != type)
			{
				base.SetTouchValue(type, value);
				return;
			}
			select_ = value;
		}
	}
}
