// Stand-in for the maker's bririlin InputPanel (bririlin.unity.ui): the text entry panel.
// There is no keyboard: the host answers through the static Answer hook (title, text -> the
// entered text, or null for cancel); without a hook the entry is cancelled.

namespace bririlin.unity.ui
{
	public class InputPanel
	{
		public static System.Func<string, string, string> Answer;

		private string title_;
		private string text_;
		private int maxLength_;
		private int mode_;
		private string itemName_;

		public InputPanel(string title, string text, int maxLength, int mode, string itemName)
		{
			title_ = title;
			text_ = text;
			maxLength_ = maxLength;
			mode_ = mode;
			itemName_ = itemName;
		}

		public void SetItemName(string name)
		{
			itemName_ = name;
		}

		public void Show(Canvas canvas, System.Action<string> done)
		{
			string ret = Answer != null ? Answer(title_, text_) : null;
			if (ret != null && maxLength_ > 0 && ret.Length > maxLength_)
			{
				ret = ret.Substring(0, maxLength_);
			}
			done(ret);
		}
	}
}
