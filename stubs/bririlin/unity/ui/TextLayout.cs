// Stand-in for the maker's bririlin TextLayout (bririlin.unity.ui): text wrapped into a box
// and shown a few characters a frame (a message window); its colour tags are not shown.
// Nothing is drawn: Draw hands each shown line to Graphics, which remembers it for the host.

using System.Collections.Generic;
using System.Text;

namespace bririlin.unity.ui
{
	public class TextLayout
	{
		private float width_ = 240f;
		private float height_;
		private int color_;
		private int lineSpace_;
		private int anchor_;
		private int speed_;           // characters shown per 1000 frames; 0: all at once
		private int fontSize_ = 12;
		private int checkSize_;
		private string text_ = string.Empty;
		private List<string> lines_ = new List<string>();
		private int textLength_;
		private int shown_;           // characters shown, times 1000
		private bool flushOnSet_;

		public TextLayout()
		{
		}

		public TextLayout(bool vertical, bool flush)
		{
			flushOnSet_ = flush;
		}

		public void SetSize(float w, float h)
		{
			width_ = w;
			height_ = h;
			Layout();
		}

		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetLineSpace(int space)
		{
			lineSpace_ = space;
		}

		public void SetAnchor(int anchor)
		{
			anchor_ = anchor;
		}

		public void SetSpeed(int speed)
		{
			speed_ = speed;
		}

		public void SetFontSize(int size)
		{
			fontSize_ = size;
			Layout();
		}

		public void SetTextCheckSize(int size)
		{
			checkSize_ = size;
		}

		public void SetText(string text)
		{
			text_ = text == null ? string.Empty : Graphics.EraseTags(text);
			Layout();
			shown_ = (speed_ == 0 || flushOnSet_) ? textLength_ * 1000 : 0;
		}

		// one frame of the typing
		public void Frame()
		{
			if (shown_ < textLength_ * 1000)
			{
				shown_ += speed_ == 0 ? textLength_ * 1000 : speed_;
			}
		}

		// shows the whole text at once
		public void Flush()
		{
			shown_ = textLength_ * 1000;
		}

		public bool IsEnd()
		{
			return shown_ >= textLength_ * 1000;
		}

		// height of the laid-out text
		public int GetHeight()
		{
			return lines_.Count * (fontSize_ + lineSpace_);
		}

		public void Draw(Graphics g, float x, float y)
		{
			int rest = shown_ / 1000;
			int c = g.GetColor();
			g.SetColor(color_);
			for (int i = 0; i < lines_.Count && rest > 0; ++i)
			{
				string line = lines_[i];
				if (line.Length > rest)
				{
					line = line.Substring(0, rest);
				}
				rest -= lines_[i].Length;
				g.DrawString(line, x, y + i * (fontSize_ + lineSpace_), anchor_);
			}
			g.SetColor(c);
		}

		public static void Draw(Graphics g, string text, float x, float y, int color, int anchor)
		{
			Draw(g, text, x, y, -1, -1, color, 0, anchor);
		}

		public static void Draw(Font font, Graphics g, string text, float x, float y, int color, int anchor)
		{
			Draw(g, text, x + font.OffsetX, y + font.OffsetY, -1, -1, color, 0, anchor);
		}

		// the text wrapped to w (-1: no wrap), each line drawn below the last
		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor)
		{
			TextLayout tl = new TextLayout();
			tl.width_ = w;
			tl.fontSize_ = g.GetFont(null).GetSize();
			tl.lineSpace_ = lineSpace;
			tl.color_ = color;
			tl.anchor_ = anchor;
			tl.SetText(text);
			tl.Flush();
			tl.Draw(g, x, y);
		}

		private void Layout()
		{
			lines_.Clear();
			textLength_ = 0;
			Font f = new Font(fontSize_);
			string[] paras = text_.Replace("<br>", "\n").Replace("\r", string.Empty).Split('\n');
			foreach (string p in paras)
			{
				StringBuilder sb = new StringBuilder();
				foreach (char ch in p)
				{
					if (width_ > 0 && sb.Length > 0 && f.StringWidthF(sb.ToString() + ch) > width_)
					{
						lines_.Add(sb.ToString());
						sb.Length = 0;
					}
					sb.Append(ch);
				}
				lines_.Add(sb.ToString());
			}
			foreach (string l in lines_)
			{
				textLength_ += l.Length;
			}
		}
	}
}
