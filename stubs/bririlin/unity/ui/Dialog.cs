// Stand-in for the maker's bririlin Dialog (bririlin.unity.ui): a system message box that
// blocks until a button is chosen. There is no window: the host answers through the static
// Answer hook; without one the first button is chosen.

namespace bririlin.unity.ui
{
	public class Dialog
	{
		// types: 0 info, 1 warning, 2 error (button OK); 3 yes/no, 4 yes/no/cancel
		// buttons: OK 1, CANCEL 2, YES 4, NO 8
		public static System.Func<Dialog, int> Answer;

		private int type_;
		private string title_;
		private string text_ = string.Empty;

		public Dialog(int type, string title)
		{
			type_ = type;
			title_ = title;
		}

		public int Type
		{
			get { return type_; }
		}

		public string Title
		{
			get { return title_; }
		}

		public string Text
		{
			get { return text_; }
		}

		public void SetText(string text)
		{
			text_ = text;
		}

		public int Show()
		{
			if (Answer != null)
			{
				return Answer(this);
			}
			return (type_ == 3 || type_ == 4) ? 4 : 1;
		}
	}
}
