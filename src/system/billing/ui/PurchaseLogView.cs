/*
 * Builds dialog text from a title, a count and a log. When the count is zero or less, it picks one
 * of two empty messages by the history flag. Show pushes that text as a dialog.
 */
using form;

namespace system.billing.ui
{
	// 購入履歴・購入状態の表示(デバッグ用)
	public class PurchaseLogView
	{
		private readonly string title_;
		private string text_;

		public PurchaseLogView(string title)
		{
			title_ = title;
		}

		public void SetLog(int num, string log, bool history)
		{
			text_ = title_ + " " + num + "件\n" + (num > 0 ? log : history ? "購入履歴はありません" : "購入中のアイテムはありません");
		}

		public void Show()
		{
			FormManager.GetInstance().Push(SubForm.MakeDialog(text_));
		}
	}
}
