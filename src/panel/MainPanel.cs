using bririlin.unity.ui;

namespace panel
{
	/// <summary>
	/// 名前を入れるパネル (新しいゲームの公園の名前)。
	/// 入力は bririlin の InputPanel で行い、決めた名前 (取り消しならnull) を done に渡します。
	/// </summary>
	public class MainPanel
	{
		public const int NAME_MAX = 10;		// 名前の最大文字数
		public const int MODE_TEXT = 2;		// 文字の入力

		private string title_;
		private string text_;

		public MainPanel()
			: this(string.Empty, string.Empty)
		{
		}

		public MainPanel(string title, string text)
		{
			title_ = title;
			text_ = text;
		}

		public void Show(Canvas canvas, System.Action<string> done)
		{
			// an empty name is no name: as cancelled (null)
			new InputPanel(title_, text_, NAME_MAX, MODE_TEXT, title_).Show(canvas, delegate (string name)
			{
				done(name != null && name.Length == 0 ? null : name);
			});
		}
	}
}
